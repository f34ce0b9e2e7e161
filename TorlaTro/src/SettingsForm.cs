/*
 * Shows a two-tab settings dialog for TWAIN scanning, page clean-up and TIFF storage, and writes
 * the result into the ScanSettings object handed to the constructor. The constructor resolves the
 * saved source name to a DTWAIN handle and builds the preview image. Load then fills the storage
 * tab from the settings and the scanner tab from what the source reports; LoadSourceSettings opens
 * the source for this and closes it again. Test Settings either acquires one page with the values
 * on screen, delivered through TwainCallbackProc during a blocking acquire call, or reprocesses
 * the held raw image. Both paths use a clone of the settings. OK copies every control back and
 * saves, while Cancel closes without copying the controls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace TorlaTro
{
    /// <summary>
    /// The form keeps one ScanSettings object for its whole life and reads the dialog's state back
    /// into it only in btn_ok_Click. The paper size handler and LoadSourceSettings also change that
    /// object. Test scans work on clones, so the object is not touched by a preview.
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>
        /// Handles drag-to-zoom on the preview box. It is given ResetZoomButton along with the box,
        /// and ResetZoom sets that button back to disabled after a reset.
        /// </summary>
        private PictureBoxSelectZoom pictureBoxSelectZoom;
        /// <summary>
        /// The Zoom and Rotation drop-down handlers forward their choices to this manager, which
        /// works on settingsImagePreview and the Zoom menu item it was given.
        /// </summary>
        private ScanPreviewToolbarManager scanPreviewToolbarManager;
        private KeyboardShortcutManager keyboardShortcutManager;

        /// <summary>
        /// Created in scanPage only when ScannerHacks reports that the scanner has no progress
        /// display of its own. ScannedImagesDoneLoading closes and disposes it after the scan ends.
        /// </summary>
        private ProgressForm ProgressBarForm = null;
        /// <summary>
        /// Set once in the constructor from the saved source name. Every DTWAIN call in the form
        /// uses this handle, including the static SetScanningSettings and SetPaperSize, which
        /// receive it as a parameter.
        /// </summary>
        private IntPtr SelectedSource = IntPtr.Zero;
        /// <summary>
        /// Holds both the raw page and its processed copy. UpdatePreviewImageFromSettings replaces
        /// it with a new object rather than editing it. It stays null when the form is opened
        /// without an image, and several handlers check for that before using it.
        /// </summary>
        public  ScannedImage previewImage = null;

        /// <summary>
        /// The caller's settings. Load reads from it, btn_ok_Click writes every control into it and
        /// then saves it, and LoadCurrentPreviewSettings clones it for tests.
        /// </summary>
        private ScanSettings scanSettings;
        /// <summary>
        /// The clone built for the latest test. TwainCallbackProc reads its Resolution for the page
        /// DPI, and UpdatePreviewImageFromSettings processes with it, so it must be assigned before
        /// either of them runs.
        /// </summary>
        private ScanSettings currentScanningSettings;

        /// <summary>
        /// Its ScannerName is set in scanPage from the product name read back from the open source.
        /// Right after that, its flags decide whether a progress form is created and whether the
        /// scanner UI is forced on.
        /// </summary>
        private ScannerHacks scannerHacks;
        // Held for the whole test scan, so the callback that DTWAIN calls is not collected meanwhile.
        private Dynarithmic.TwainAPI.DTwainCallback64 myCallback;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// SourceLabel shows this text when no source could be loaded. Load and the tab-change
        /// handler compare the label with it to decide whether the first tab's Test Settings may
        /// run.
        /// </summary>
        private const string NO_SOURCE_SELECTED_TEXT = "No Source Selected";

        /// <summary>
        /// DTWAIN calls take and return ints for yes and no, so these two constants name the values
        /// used in comparisons and arguments throughout the form.
        /// </summary>
        private const int TRUE = 1;
        private const int FALSE = 0;

        /// <summary>
        /// The extra spaces line up the columns, because the threshold combo box is given a
        /// monospaced font in the constructor.
        /// </summary>
        public const string BLANKTHRESHOLD_LAX3 = "Aggressive (III) 98.60%";
        public const string BLANKTHRESHOLD_LAX2 = "Aggressive (II)  98.80%";
        public const string BLANKTHRESHOLD_LAX1 = "Aggressive (I)   99.00%";
        public const string BLANKTHRESHOLD_STRICT1 = "Tolerant   (I)   99.20%";
        public const string BLANKTHRESHOLD_STRICT2 = "Tolerant   (II)  99.40%";
        public const string BLANKTHRESHOLD_STRICT3 = "Tolerant   (III) 99.60%";
        /// <summary>
        /// The percentage in each label is display text only. The value that is stored comes from
        /// ScanSettings.BlankThresholdValues at the same index, so the two lists must keep the same
        /// length and order.
        /// </summary>
        public const string BLANKTHRESHOLD_DEFAULT = "Default          99.80%";

        /// <summary>
        /// The collection of the different Tiff color depth enums described in plain english
        /// </summary>
        public static readonly System.Collections.ObjectModel.ReadOnlyCollection<string> TiffColorDepthDescriptions = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new string[]
        {
            "Color",
            "Grayscale",
            "Black & White"
        });


        /// <summary>
        /// THE COLLECTION OF THE DIFFERENT DESCRIPTIONS OF THRESHOLDS
        /// </summary>
        public static readonly System.Collections.ObjectModel.ReadOnlyCollection<string> BlankThresholdDescriptions = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new string[]
        {
            BLANKTHRESHOLD_LAX3,
            BLANKTHRESHOLD_LAX2,
            BLANKTHRESHOLD_LAX1,
            BLANKTHRESHOLD_STRICT1,
            BLANKTHRESHOLD_STRICT2,
            BLANKTHRESHOLD_STRICT3,
            BLANKTHRESHOLD_DEFAULT
        });

        //for event handling outside the class
        private event EventHandler TestScanStart;
        private event EventHandler TestScanDone;

        private Button btn_cancel;
        private Button btn_ok;
        private PictureBox settingsImagePreview;
        private Panel PicturePanel;
        private ToolStripContainer SettingsImagePreviewToolstripContainer;
        private ToolStrip ScanPreviewToolStrip;
        private ToolStripDropDownButton PreviewSizeButton;
        private ToolStripMenuItem NormalToolStripMenuItem;
        private ToolStripMenuItem ZoomToolStripMenuItem;
        private ToolStripButton ResetZoomButton;
        private ToolStripDropDownButton PreviewRotateButton;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripButton toolStripTestSettingsButton;
        private TabPage tabPage3;
        private GroupBox groupBox2;
        private CheckBox DeskewImage;
        private CheckBox BlackBorderRemoval;
        private GroupBox groupBox4;
        /// <summary>
        /// Filled in Load from TiffColorDepthDescriptions. Its selected index is used directly as
        /// an index into ScanSettings.TiffColorDepthValues when saving and when building the
        /// preview settings.
        /// </summary>
        private ComboBox TiffColorDepth;
        private ComboBox TiffResolution;
        private Label label5;
        private Label label3;
        private TabPage tabPage1;
        /// <summary>
        /// The spin box is limited to -5 to 5 in the designer. Each step stands for 200 units in
        /// the stored brightness, so 5 saves as 1000.
        /// </summary>
        private NumericUpDown BrightnessSetting;
        private NumericUpDown ContrastSetting;
        private GroupBox groupBox1;
        /// <summary>
        /// The four scan area spin boxes have one decimal place and keep the default range of 0 to
        /// 100. Assigning a stored value outside that range throws in LoadSourceSettings.
        /// </summary>
        private NumericUpDown ScanAreaTopOffset;
        private NumericUpDown ScanAreaLeftOffset;
        private NumericUpDown ScanAreaHeight;
        private NumericUpDown ScanAreaWidth;
        /// <summary>
        /// Units are listed in the order the source reports them, so the index is not the unit
        /// code. SetPaperSize maps the unit name back to a code instead.
        /// </summary>
        private ComboBox ScanAreaUnitComboBox;
        /// <summary>
        /// Starts with the single designer item "Custom". LoadSourceSettings appends the source's
        /// sizes after it, so "Custom" is always index 0.
        /// </summary>
        private ComboBox PaperSizeComboBox;
        private ComboBox PaperRotationComboBox;
        private GroupBox ScanSettingsGroupBox;
        /// <summary>
        /// A fixed designer list from 75 to 1200. The chosen text is parsed as a number in
        /// SetScanningSettings and again in TwainCallbackProc for the bitmap DPI.
        /// </summary>
        private ComboBox ResolutionComboBox;
        /// <summary>
        /// Entries come from the source's pixel types in LoadSourceSettings. SetScanningSettings
        /// compares its text against the same names, so a name changed in one place must be changed
        /// in the other.
        /// </summary>
        private ComboBox ColorModeComboBox;
        private ComboBox ScanSideComboBox;
        /// <summary>
        /// ADF is at index 0 and Flatbed at index 1. Load, OK and the preview settings all rely on
        /// that order.
        /// </summary>
        private ComboBox ScanMethodComboBox;
        private Label label1;
        /// <summary>
        /// Index 0 is the Scanner Settings tab and index 1 is the Storage Settings tab. ResetZoom,
        /// the tab-change handler and Test Settings all branch on this index.
        /// </summary>
        private TabControl SettingsTabControl;
        private CheckBox Despeckle;
        private ComboBox DespeckleComboBox;
        private CheckBox ScannerAutoDeskewCheckBox;
        private CheckBox ScannerAutoBorderDetectCheckBox;
        /// <summary>
        /// Its text also serves as state. Both the designer text "TwainSource" and
        /// NO_SOURCE_SELECTED_TEXT mean that no usable source was loaded.
        /// </summary>
        private Label SourceLabel;
        private GroupBox BlankPageDetectionGroup;
        private Label ThresholdLabel;
        /// <summary>
        /// Items are added in Load from BlankThresholdDescriptions. The selected index picks the
        /// stored value from ScanSettings.BlankThresholdValues.
        /// </summary>
        private ComboBox AdvBlankThresholdComboBox;
        private Label SettingsImagePreviewLabel;
        private GroupBox groupBox3;
        private CheckBox SignOutAfterUpload;
        private GroupBox ColorDropoutGroup;
        private TextBox DropoutColor1Sample;
        private CheckBox DropoutColor1;
        private Button DropoutColor1ColorPicker;
        private TextBox DropoutColor1HexText;
        private CheckBox Darken;
        /// <summary>
        /// One dialog serves both dropout colours, so it opens on whichever colour was loaded or
        /// picked last.
        /// </summary>
        private ColorDialog colorDialog;
        private CheckBox DiscardBlankPagesCheckBox;
        private TextBox DropoutColor2Sample;
        private CheckBox DropoutColor2;
        private Button DropoutColor2ColorPicker;
        private TextBox DropoutColor2HexText;
        private CheckBox ScannerShowScannerUICheckbox;
        /// <summary>
        /// The trackbar runs from 0 to 128 in the designer, and unchecking the colour resets it to
        /// 64. When the colour is off, btn_ok_Click stores 192 instead. Load never assigns that
        /// stored value to the trackbar, because it skips the trackbar when the colour text is
        /// empty.
        /// </summary>
        private TrackBar color2brightness;
        private TrackBar color1brightness;
        private CheckBox ScannerDTWAINLoggingCheckbox;

        /// <summary>
        /// previewImageParam may be null, which leaves previewImage null and makes Load shrink the
        /// form to the settings column. When it is not null it must be a Bitmap, because of the
        /// cast below.
        /// </summary>
        public SettingsForm(ref ScanSettings refScanningSettings,
                            PrivateFontCollection pfc,
                            System.Drawing.Image previewImageParam)
        {
            // InitializeComponent must run first, because every later line uses controls the
            // designer code creates.
            InitializeComponent();
            // Only the object is kept. The ref parameter is never assigned, so the caller's
            // variable keeps pointing at the same object.
            scanSettings = refScanningSettings;

            // The source is only looked up when a name is saved. SelectedSource stays zero
            // otherwise, which LoadSourceSettings and scanPage treat as having no source.
            if (!scanSettings.isSourceEmpty())
                SelectedSource = Dynarithmic.TwainAPI.DTWAIN_SelectSourceByName(scanSettings.SelectedSourceName);

            //setup current image from passed in image directly from main form
            if (previewImageParam != null)
            {
                // The passed-in image is kept as the raw copy, and a processed copy is made with
                // the saved settings. The two tabs show one or the other.
                previewImage = new ScannedImage(scanSettings);
                previewImage.setUnprocessedImage(previewImageParam);
                // The cast needs the passed-in image to be a Bitmap.
                previewImage.setImage(previewImage.applyImageProcessing((Bitmap)previewImageParam));
            }

            // The toolbar manager and the zoom helper both act on settingsImagePreview, so they
            // work on whatever image is in that box at the time.
            scanPreviewToolbarManager = new ScanPreviewToolbarManager(this.settingsImagePreview, this.PreviewSizeButton, this.ZoomToolStripMenuItem);
            keyboardShortcutManager = new KeyboardShortcutManager();

            // The helper receives the box's mouse and paint events through the four
            // settingsImagePreview handlers further down.
            pictureBoxSelectZoom = new PictureBoxSelectZoom(this.settingsImagePreview,this.ResetZoomButton);

            // Its ScannerName is only set in scanPage, right before its flags are read.
            scannerHacks = new ScannerHacks();

            //for event handling outside the class
            this.TestScanStart += new EventHandler(this.TestScanStartLoading);
            // Both handlers check that the sender is this form, so raising the events from
            // elsewhere does nothing.
            this.TestScanDone += new EventHandler(this.ScannedImagesDoneLoading);

            // A monospaced font keeps the padded threshold labels aligned in columns.
            this.AdvBlankThresholdComboBox.Font = FontLoader.UseFontFromCollection(pfc, "Bitstream Vera Sans Mono", 9F);            
        }

        /// <summary>
        /// The handlers added in the constructor are removed before the base class tears the
        /// controls down.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //for event handling outside the class
            this.TestScanStart -= new EventHandler(this.TestScanStartLoading);
            // A new delegate for the same target and method is equal to the one added in the
            // constructor, so this removes that handler.
            this.TestScanDone -= new EventHandler(this.ScannedImagesDoneLoading);

            // The designer code never assigns components, so this branch only runs if a container
            // is added to the form later.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs after the constructor, so SelectedSource and previewImage are already set. It fills
        /// the storage tab from the saved settings first, then counts TWAIN sources, and fills the
        /// scanner tab only when a saved source opens.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            if (previewImage != null)
            {
                // The raw image is shown because the designer selects tab 0, and tab 0 always
                // shows the unprocessed page.
                settingsImagePreview.Image = previewImage.getUnprocessedImage();
            }
            else
            {
                // With no preview image, the form shrinks to the settings column and the preview
                // area is hidden. Mono scales the controls by font (base 6x13): the size follows.
                this.Size = DialogUtils.ScaledByFont(this, 335, 570);
            }

            DeskewImage.Checked = scanSettings.DeskewPage;
            BlackBorderRemoval.Checked = scanSettings.BlackBorderRemoval;
            Despeckle.Checked = scanSettings.Despeckle;
            // The despeckle index selects Low, Medium or High, so the stored level must be 0 to 2
            // or the setter throws.
            DespeckleComboBox.SelectedIndex = scanSettings.DespeckleLevel;
            Darken.Checked = scanSettings.DarkenPage;

            SignOutAfterUpload.Checked = scanSettings.SignOutAfterUpload;

            // Cleared before filling, so the box holds exactly the three descriptions, in the same
            // order as the values list.
            TiffColorDepth.Items.Clear();
            TiffColorDepth.Items.AddRange(TiffColorDepthDescriptions.ToArray<string>());
            // TiffColorDepthDescriptions and ScanSettings.TiffColorDepthValues are parallel lists,
            // so entry i of one describes entry i of the other. If the stored depth is not in the
            // values list, IndexOf returns -1 and the indexer throws.
            TiffColorDepth.SelectedItem = TiffColorDepthDescriptions[ScanSettings.TiffColorDepthValues.IndexOf(scanSettings.TiffColorDepth)];

            // The number is matched by its string form against the designer items 200, 240 and
            // 300. A stored 150, for example, selects nothing, and the box stays empty.
            TiffResolution.SelectedItem = scanSettings.TiffResolution.ToString();

            DiscardBlankPagesCheckBox.Checked = scanSettings.DiscardBlankPages;
            // Cleared and refilled so that the entries are exactly the seven threshold labels, in
            // the order of the values list.
            AdvBlankThresholdComboBox.Items.Clear();
            AdvBlankThresholdComboBox.Items.AddRange(BlankThresholdDescriptions.ToArray());
            // BlankThresholdDescriptions and ScanSettings.BlankThresholdValues are matched by
            // position. A stored threshold that is not in the values list gives -1 here, and the
            // indexer throws.
            AdvBlankThresholdComboBox.SelectedItem = BlankThresholdDescriptions[ScanSettings.BlankThresholdValues.IndexOf(scanSettings.BlankPageThreshold)];

            // An empty string means that dropout colour is off. This is the value btn_ok_Click
            // stores when the box is unchecked.
            if (!scanSettings.DropoutColor1.Equals(""))
            {
                // Checking the box raises DropoutColor1_CheckedChanged, which enables the same
                // controls again. The colour is set after that, so the handler cannot clear it.
                this.DropoutColor1.Checked = true;
                this.DropoutColor1HexText.Enabled = true;
                this.DropoutColor1ColorPicker.Enabled = true;
                // The shared colour dialog is preset here. For colour 2 it is set again below, so
                // the dialog opens on the last colour loaded.
                this.colorDialog.Color = ColorTranslator.FromHtml(scanSettings.DropoutColor1);
                // The sample and the hex text are both built from the parsed colour. A stored
                // "#ff0080" therefore shows as "#FF0080", in the upper-case form that OK saves
                // back.
                this.DropoutColor1Sample.BackColor = this.colorDialog.Color;
                this.DropoutColor1HexText.Text = getHexColorText(this.colorDialog.Color);

                this.color1brightness.Enabled = true;
                // The trackbar runs from 0 to 128, and a stored value outside that range throws.
                this.color1brightness.Value = scanSettings.DropoutColor1Brightness;
            }

            if (!scanSettings.DropoutColor2.Equals(""))
            {
                this.DropoutColor2.Checked = true;
                this.DropoutColor2HexText.Enabled = true;
                this.DropoutColor2ColorPicker.Enabled = true;
                this.colorDialog.Color = ColorTranslator.FromHtml(scanSettings.DropoutColor2);
                this.DropoutColor2Sample.BackColor = this.colorDialog.Color;

                this.DropoutColor2HexText.Text = getHexColorText(this.colorDialog.Color);

                this.color2brightness.Enabled = true;
                // The trackbar runs from 0 to 128, and a stored value outside that range throws.
                this.color2brightness.Value = scanSettings.DropoutColor2Brightness;
            }

            // DTWAIN fills an array handle with the installed sources. Only its count is used, and
            // the array is destroyed right after it is counted.
            IntPtr SourceArray = IntPtr.Zero;
            var TWAINReturnCode = Dynarithmic.TwainAPI.DTWAIN_EnumSources(ref SourceArray);

            int SourceCount = Dynarithmic.TwainAPI.DTWAIN_ArrayGetCount(SourceArray);
            Dynarithmic.TwainAPI.DTWAIN_ArrayDestroy(SourceArray);
            // With no TWAIN sources installed, every control on the scanner tab is disabled and
            // test scans are blocked. The storage tab stays usable.
            if (SourceCount <= 0)
            {
                // TabPages[0] is the Scanner Settings page. Only its direct children are walked,
                // but disabling a group box also disables everything inside it.
                var controls = SettingsTabControl.TabPages[0].Controls;

                foreach (Control mycontrol in controls)
                {
                    mycontrol.Enabled = false;
                }

                toolStripTestSettingsButton.Enabled = false;
            }
            else
            {
                if (!scanSettings.isSourceEmpty())
                {
                    // The label shows the source name only if the source opened. An open failure
                    // has already been reported in a message box.
                    if (LoadSourceSettings())
                        SourceLabel.Text = scanSettings.SelectedSourceName;
                    else
                        SourceLabel.Text = NO_SOURCE_SELECTED_TEXT;
                }
                else
                    SourceLabel.Text = NO_SOURCE_SELECTED_TEXT;

                // "TwainSource" is the label's designer text and means no source was loaded. The
                // test scan is enabled only when a source name has replaced it.
                toolStripTestSettingsButton.Enabled = !SourceLabel.Text.Equals("TwainSource") && !SourceLabel.Text.Equals(NO_SOURCE_SELECTED_TEXT);
            }
        }

        /// <summary>
        /// This opens the source, fills the scanner controls from its capabilities and closes it
        /// again. It returns false without changing any control if no source is selected or the
        /// source will not open.
        /// </summary>
        private bool LoadSourceSettings()
        {
            // A zero handle means the constructor looked up no source, so nothing can be opened or
            // queried.
            if (SelectedSource == IntPtr.Zero)
            {
                return false;
            }

            // The capability queries below need an open source. A return of 0 is treated as
            // failure.
            var openReturnCode = Dynarithmic.TwainAPI.DTWAIN_OpenSource(SelectedSource);

            if (openReturnCode == 0)
            {
                MessageBox.Show("Error Opening Scanner Source", "TWAIN Error", MessageBoxButtons.OK);
                return false;
            }

            // A source without a feeder is forced to flatbed, and the stored setting is changed to
            // match. That change is only saved if OK is pressed.
            if (Dynarithmic.TwainAPI.DTWAIN_IsFeederSupported(SelectedSource))
            {
                ScanMethodComboBox.Enabled = true;

                // The combo entries are in the order ADF, then Flatbed.
                if (scanSettings.UseDocumentFeeder)
                    ScanMethodComboBox.SelectedIndex = 0;
                else
                    ScanMethodComboBox.SelectedIndex = 1;
            }
            else
            {
                // Index 1 is Flatbed. The box keeps its disabled designer state here, so ADF
                // cannot be chosen for this source.
                ScanMethodComboBox.SelectedIndex = 1;
                scanSettings.UseDocumentFeeder = false;
            }

            // These variables are reused across the capability sections below. Each array handle
            // is destroyed inside the branch that filled it.
            IntPtr List = IntPtr.Zero;
            double a;
            double b;
            double c;
            double d;
            bool paperSizeComboBoxEnabled;
            int PaperSizeCount;
            int SourceUnitCount;
            double rotation;

            // enumerate color modes
            if (Dynarithmic.TwainAPI.DTWAIN_EnumPixelTypes(SelectedSource, ref List) == TRUE)
            {
                // The number of pixel types the source reports. Each one is read back by position
                // in the loop.
                int count = Dynarithmic.TwainAPI.DTWAIN_ArrayGetCount(List);
                IntPtr Type = IntPtr.Zero;

                for (int i = 0; i < count; i++)
                {
                    // The box is enabled on the first entry, so a source that reports no pixel
                    // types leaves it disabled.
                    if (i == 0)
                        ColorModeComboBox.Enabled = true;

                    // Copies entry i of the DTWAIN array into Type, which is then compared as an
                    // int code.
                    Dynarithmic.TwainAPI.DTWAIN_ArrayGetAt(List, i, ref Type);

                    // Codes 0 to 3 get readable names. Any other code is added as its raw value,
                    // which appears in the list as a number.
                    if ((int)Type == 0)
                        ColorModeComboBox.Items.Add("Black & White");
                    else if ((int)Type == 1)
                        ColorModeComboBox.Items.Add("Grayscale");
                    else if ((int)Type == 2)
                        ColorModeComboBox.Items.Add("Red-Green-Blue");
                    else if ((int)Type == 3)
                        ColorModeComboBox.Items.Add("Color");
                    else
                        ColorModeComboBox.Items.Add(Type);
                }
                Dynarithmic.TwainAPI.DTWAIN_ArrayDestroy(List);
            }

            //add a default if all else failed because otherwise things usually break if this isn't here. Highly unlikely you'll get this
            if (ColorModeComboBox.Items.Count == 0) {
                ColorModeComboBox.Items.Add("Black & White");
            }

            // Setting Text only selects an entry if one matches the stored mode. If none matches,
            // the box stays unselected.
            ColorModeComboBox.Text = scanSettings.ColorMode;

            // brightness
            a = 0;

            // The read only serves as a support check. The value written into a is never used, and
            // the spin box is filled from the saved setting instead.
            if (Dynarithmic.TwainAPI.DTWAIN_GetBrightness(SelectedSource, ref a))
            {
                // For this source name, brightness and contrast are locked at 0 in black-and-white
                // mode. This matches ColorModeComboBox_SelectedIndexChanged and the capability
                // changes made in SetScanningSettings.
                if (scanSettings.SelectedSourceName.Equals(ScannerHacks.HP_7000_S3) && ColorModeComboBox.Text.Equals("Black & White") ) {
                    this.BrightnessSetting.Enabled = false;
                    this.BrightnessSetting.Value = 0;
                }
                else this.BrightnessSetting.Enabled = true;

                // This reverses the factor of 200 used when saving: a stored 600 shows as 3. The
                // spin box only accepts -5 to 5, so a stored value outside -1000 to 1000 cannot be
                // shown here.
                if (this.BrightnessSetting.Enabled) BrightnessSetting.Value = (decimal)(scanSettings.Brightness / 200);
            }

            // contrast
            b = 0;

            // Uses the same pattern as brightness: the value read into b is ignored, and a
            // successful read only shows that contrast is supported.
            if (Dynarithmic.TwainAPI.DTWAIN_GetContrast(SelectedSource, ref b))
            {
                if (scanSettings.SelectedSourceName.Equals(ScannerHacks.HP_7000_S3) && ColorModeComboBox.Text.Equals("Black & White")) {
                    this.ContrastSetting.Enabled = false;
                    this.ContrastSetting.Value = 0;
                }
                else this.ContrastSetting.Enabled = true;

                // This reverses the factor of 200 used when saving: a stored -400 shows as -2. The
                // factor must match the one in btn_ok_Click and LoadCurrentPreviewSettings.
                if (this.ContrastSetting.Enabled) ContrastSetting.Value = (decimal)(scanSettings.Contrast / 200);
            }

            // resolution
            c = 0;

            // The resolution list is fixed in the designer. The source is only asked whether it
            // reports a resolution.
            if (Dynarithmic.TwainAPI.DTWAIN_GetResolution(SelectedSource, ref c))
            {
                // Setting Text to a value that is not in the fixed list leaves the box unselected.
                ResolutionComboBox.Enabled = true;
                ResolutionComboBox.Text = scanSettings.Resolution;
            }

            // duplex supported
            if (Dynarithmic.TwainAPI.DTWAIN_IsDuplexSupported(SelectedSource))
            {
                ScanSideComboBox.Enabled = true;
                // The entries are Simplex, then Duplex, so index 1 means duplex here and in
                // btn_ok_Click.
                ScanSideComboBox.SelectedIndex = 0;

                if (scanSettings.UseDuplex)
                    ScanSideComboBox.SelectedIndex = 1;
            }

            // paper rotation
            rotation = 0;

            // The result is compared with TRUE, so only a return of exactly 1 enables the rotation
            // box.
            if (Dynarithmic.TwainAPI.DTWAIN_GetRotation(SelectedSource, ref rotation) == TRUE)
            {
                // The stored text must be one of the designer entries 0°, 90°, 180° or 270° to
                // select anything.
                PaperRotationComboBox.Text = scanSettings.PaperRotation;
                PaperRotationComboBox.Enabled = true;
            }

            // paper size
            paperSizeComboBoxEnabled = false;

            // The box stays disabled while it is filled. The flag set below decides its final
            // state after the scan area visibility has been updated.
            PaperSizeComboBox.Enabled = false;

            SourceUnitCount = 0;

            // get current selected paper dimensions
            
            a = 0;
            b = 0;
            c = 0;
            d = 0;
            int unittype = 0;

            // The area the source reports is not used. The call only shows that the source
            // supports an acquire area before the custom area fields are enabled.
            if (Dynarithmic.TwainAPI.DTWAIN_GetAcquireArea2(SelectedSource, ref a, ref b, ref c, ref d, ref unittype))
            {
                // Each field is enabled before its saved value is assigned. A stored value above
                // 100, the default maximum, throws here.
                ScanAreaWidth.Enabled = true;
                ScanAreaWidth.Value = scanSettings.ScanAreaWidth;

                ScanAreaHeight.Enabled = true;
                ScanAreaHeight.Value = scanSettings.ScanAreaHeight;

                ScanAreaLeftOffset.Enabled = true;
                ScanAreaLeftOffset.Value = scanSettings.ScanAreaLeftOffset;

                ScanAreaTopOffset.Enabled = true;
                ScanAreaTopOffset.Value = scanSettings.ScanAreaTopOffset;

                IntPtr List2 = IntPtr.Zero;

                // enumerate source units
                if (Dynarithmic.TwainAPI.DTWAIN_EnumSourceUnits(SelectedSource, ref List2) == TRUE)
                {
                    // The number of unit codes the source supports. Each code is read back in the
                    // loop below.
                    SourceUnitCount = Dynarithmic.TwainAPI.DTWAIN_ArrayGetCount(List2);

                    IntPtr SourceUnit = IntPtr.Zero;

                    // Disabled while it is filled. It is enabled afterwards only if at least one
                    // known unit was added.
                    ScanAreaUnitComboBox.Enabled = false;

                    for (int i = 0; i < SourceUnitCount; i++)
                    {
                        Dynarithmic.TwainAPI.DTWAIN_ArrayGetAt(List2, i, ref SourceUnit);

                        // The codes here must match those in SetPaperSize: 0 inches, 1
                        // centimeters, 2 picas, 3 points, 4 twips, 5 pixels. Any other code is
                        // skipped, so list positions do not match source codes.
                        if ((long)SourceUnit == 0)
                            ScanAreaUnitComboBox.Items.Add("Inches");
                        else if ((long)SourceUnit == 1)
                            ScanAreaUnitComboBox.Items.Add("Centimeters");
                        else if ((long)SourceUnit == 2)
                            ScanAreaUnitComboBox.Items.Add("Picas");
                        else if ((long)SourceUnit == 3)
                            ScanAreaUnitComboBox.Items.Add("Points");
                        else if ((long)SourceUnit == 4)
                            ScanAreaUnitComboBox.Items.Add("Twips");
                        else if ((long)SourceUnit == 5)
                            ScanAreaUnitComboBox.Items.Add("Pixels");
                    }
                    Dynarithmic.TwainAPI.DTWAIN_ArrayDestroy(List2);
                }

                if (ScanAreaUnitComboBox.Items.Count > 0)
                {
                    ScanAreaUnitComboBox.Enabled = true;
                    // The saved unit name selects an entry only if the source listed that unit.
                    ScanAreaUnitComboBox.Text = scanSettings.ScanAreaUnit;
                }
                else { ScanAreaUnitComboBox.Items.Add("Inches");  }
            }

            // enumerate source paper sizes
            IntPtr List3 = IntPtr.Zero;
            // Reset so that the fallback entry below is also added when enumeration fails.
            PaperSizeCount = 0;

            if (Dynarithmic.TwainAPI.DTWAIN_EnumPaperSizes(SelectedSource, ref List3) == TRUE)
            {
                PaperSizeCount = Dynarithmic.TwainAPI.DTWAIN_ArrayGetCount(List3);

                if (PaperSizeCount > 0)
                {
                    IntPtr PaperSize = IntPtr.Zero;

                    for (int i = 0; i < PaperSizeCount; i++)
                    {
                        // Each paper size code is read into PaperSize by position before it is
                        // matched.
                        Dynarithmic.TwainAPI.DTWAIN_ArrayGetAt(List3, i, ref PaperSize);

                        // Each code here is turned into a label, and SetPaperSize turns the label
                        // back into a code by exact string comparison. A label edited in one place
                        // must be edited the same way in the other, character for character, or
                        // that size is never sent to the source.
                        if ((int)PaperSize == 1)
                            PaperSizeComboBox.Items.Add("A4 (8.27\" x 11.69\"");
                        else if ((int)PaperSize == 2)
                            PaperSizeComboBox.Items.Add("B5 (8.5\" x 10\")");
                        else if ((int)PaperSize == 3)
                            PaperSizeComboBox.Items.Add("US Letter (8.5\" x 11\")");
                        else if ((int)PaperSize == 4)
                            PaperSizeComboBox.Items.Add("US Legal (8.5\" x 14\")");
                        else if ((int)PaperSize == 5)
                            PaperSizeComboBox.Items.Add("A5 (14\" x 11\")");
                        else if ((int)PaperSize == 6)
                            PaperSizeComboBox.Items.Add("B4 (13.5\" x 11\")");
                        else if ((int)PaperSize == 7)
                            PaperSizeComboBox.Items.Add("B6 (5.04\" x 7.17\")");
                        else if ((int)PaperSize == 9)
                            PaperSizeComboBox.Items.Add("US Ledger (17\" x 11\")");
                        else if ((int)PaperSize == 10)
                            PaperSizeComboBox.Items.Add("US Executive (7.5\" x 10\")");
                        else if ((int)PaperSize == 11)
                            PaperSizeComboBox.Items.Add("A3 (11.75\" x 16.5\")");
                        else if ((int)PaperSize == 12)
                            PaperSizeComboBox.Items.Add("B3 (14.33\" x 20.24\")");
                        else if ((int)PaperSize == 13)
                            PaperSizeComboBox.Items.Add("A6 (4.13\" x 5.83\")");
                        else if ((int)PaperSize == 14)
                            PaperSizeComboBox.Items.Add("C4 (9\" x 12.8\")");
                        else if ((int)PaperSize == 15)
                            PaperSizeComboBox.Items.Add("C5 (6.4\" x 9\")");
                        else if ((int)PaperSize == 16)
                            PaperSizeComboBox.Items.Add("C6 (4.5\" x 6.4\")");
                        else if ((int)PaperSize == 17)
                            PaperSizeComboBox.Items.Add("4A0 (66.2\" × 93.6\")");
                        else if ((int)PaperSize == 18)
                            PaperSizeComboBox.Items.Add("2A0 (46.8\" × 66.2\")");
                        else if ((int)PaperSize == 19)
                            PaperSizeComboBox.Items.Add("A0 (33.11\" x 46.81\")");
                        else if ((int)PaperSize == 20)
                            PaperSizeComboBox.Items.Add("A1 (23.39\" x 33.11\")");
                        else if ((int)PaperSize == 21)
                            PaperSizeComboBox.Items.Add("A2 (16.54\" x 23.39\")");
                        else if ((int)PaperSize == 1)
                            PaperSizeComboBox.Items.Add("A4 (8.27\" x 11.69\")");
                        else if ((int)PaperSize == 22)
                            PaperSizeComboBox.Items.Add("A7 (2.91\" x 4.13\")");
                        else if ((int)PaperSize == 23)
                            PaperSizeComboBox.Items.Add("A8 (2\" × 2.9\")");
                        else if ((int)PaperSize == 24)
                            PaperSizeComboBox.Items.Add("A9 (1.5\" × 2\"");
                        else if ((int)PaperSize == 25)
                            PaperSizeComboBox.Items.Add("A10 (1\" × 1.5\")");
                        else if ((int)PaperSize == 26)
                            PaperSizeComboBox.Items.Add("ISO B0 (1000 × 1414 mm)");
                        else if ((int)PaperSize == 27)
                            PaperSizeComboBox.Items.Add("ISO B1 (707 × 1000 mm)");
                        else if ((int)PaperSize == 28)
                            PaperSizeComboBox.Items.Add("ISO B2 (500 × 707 mm)");
                        else if ((int)PaperSize == 12)
                            PaperSizeComboBox.Items.Add("ISO B3 (353 × 500 mm)");
                        else if ((int)PaperSize == 6)
                            PaperSizeComboBox.Items.Add("ISO B4 (250 × 353 mm)");
                        else if ((int)PaperSize == 29)
                            PaperSizeComboBox.Items.Add("ISO B5 (176 × 250 mm)");
                        else if ((int)PaperSize == 7)
                            PaperSizeComboBox.Items.Add("ISO B6 (125 × 176 mm)");
                        else if ((int)PaperSize == 30)
                            PaperSizeComboBox.Items.Add("ISO B7 (88 × 125 mm)");
                        else if ((int)PaperSize == 31)
                            PaperSizeComboBox.Items.Add("ISO B8 (62 × 88 mm)");
                        else if ((int)PaperSize == 32)
                            PaperSizeComboBox.Items.Add("ISO B9 (44 × 62 mm)");
                        else if ((int)PaperSize == 33)
                            PaperSizeComboBox.Items.Add("ISO B10 (31 × 44 mm)");
                        else if ((int)PaperSize == 34)
                            PaperSizeComboBox.Items.Add("JIS B0 (40.6\" x 57.3\")");
                        else if ((int)PaperSize == 35)
                            PaperSizeComboBox.Items.Add("JIS B1 (28.7\" x 40.6\")");
                        else if ((int)PaperSize == 36)
                            PaperSizeComboBox.Items.Add("JIS B2 (20.3\" x 28.7\")");
                        else if ((int)PaperSize == 37)
                            PaperSizeComboBox.Items.Add("JIS B3 (14.3\" x 20.3\")");
                        else if ((int)PaperSize == 38)
                            PaperSizeComboBox.Items.Add("JIS B4 (10.1\" x 14.3\")");
                        else if ((int)PaperSize == 2)
                            PaperSizeComboBox.Items.Add("JIS B5 (7.2\" x 10.1\")");
                        else if ((int)PaperSize == 39)
                            PaperSizeComboBox.Items.Add("JIS B6 (5.0\" x 7.2\")");
                        else if ((int)PaperSize == 40)
                            PaperSizeComboBox.Items.Add("JIS B7 (3.6\" x 5.0\")");
                        else if ((int)PaperSize == 41)
                            PaperSizeComboBox.Items.Add("JIS B8 (2.5\" x 3.6\")");
                        else if ((int)PaperSize == 42)
                            PaperSizeComboBox.Items.Add("JIS B9 (1.8\" x 2.5\")");
                        else if ((int)PaperSize == 43)
                            PaperSizeComboBox.Items.Add("JIS B10 (1.3\" x 1.8\")");
                        else if ((int)PaperSize == 44)
                            PaperSizeComboBox.Items.Add("C0 (36.1\" x 51.5\")");
                        else if ((int)PaperSize == 45)
                            PaperSizeComboBox.Items.Add("C1 (25.5\" x 36.1\")");
                        else if ((int)PaperSize == 46)
                            PaperSizeComboBox.Items.Add("C2 (18\" x 25.5\")");
                        else if ((int)PaperSize == 47)
                            PaperSizeComboBox.Items.Add("C3 (12.8\" x 18\")");
                        else if ((int)PaperSize == 14)
                            PaperSizeComboBox.Items.Add("C4 (9\" x 12.8\")");
                        else if ((int)PaperSize == 15)
                            PaperSizeComboBox.Items.Add("C5 (6.4\" x 9\")");
                        else if ((int)PaperSize == 16)
                            PaperSizeComboBox.Items.Add("C6 (4.5\" x 6.4\")");
                        else if ((int)PaperSize == 48)
                            PaperSizeComboBox.Items.Add("C7 (3.2\" x 4.5\")");
                        else if ((int)PaperSize == 49)
                            PaperSizeComboBox.Items.Add("C8 (2.2\" x 3.2\")");
                        else if ((int)PaperSize == 50)
                            PaperSizeComboBox.Items.Add("C9 (1.6\" x 2.2\")");
                        else if ((int)PaperSize == 51)
                            PaperSizeComboBox.Items.Add("C10 (1.1\" x 1.6\")");
                        else if ((int)PaperSize == 52)
                            PaperSizeComboBox.Items.Add("US Statement (5.5\" x 8.5\")");
                        else if ((int)PaperSize == 53)
                            PaperSizeComboBox.Items.Add("Business card (3.5\" x 2\")");

                        // set the paper size text to that previously selected by the user
                        if (scanSettings.PaperSize != null || scanSettings.PaperSize != "")
                            PaperSizeComboBox.Text = scanSettings.PaperSize;
                    }

                    // The box becomes usable once the source reported at least one size, even if
                    // none of the codes matched a label.
                    paperSizeComboBoxEnabled = true;
                }
                Dynarithmic.TwainAPI.DTWAIN_ArrayDestroy(List3);
            }

            // A source that reports no paper sizes still gets one entry, but the box stays
            // disabled.
            if (!(PaperSizeCount > 0)) {
                paperSizeComboBoxEnabled = false;
                PaperSizeComboBox.Items.Add("US Letter (8.5\" x 11\")");
            }

            // update scan area labels/units

            HideScanAreaUnlessCustomPaperSize();

            // Applied after HideScanAreaUnlessCustomPaperSize, so the area fields' visibility
            // already matches the selected text when the box is enabled.
            PaperSizeComboBox.Enabled = paperSizeComboBoxEnabled;

            // auto border detect supported
            if (Dynarithmic.TwainAPI.DTWAIN_IsAutoBorderDetectSupported(SelectedSource) == TRUE)
            {
                // The saved choice is shown only when the source supports it. Otherwise the
                // designer's checked, disabled box stays as it is, and OK saves it as checked.
                ScannerAutoBorderDetectCheckBox.Enabled = true;
                ScannerAutoBorderDetectCheckBox.Checked = scanSettings.ScannerAutoBorderDetect;
            }

            // auto deskew supported
            if (Dynarithmic.TwainAPI.DTWAIN_IsAutoDeskewSupported(SelectedSource) == TRUE)
            {
                // Uses the same rule as border detect: without support, the box stays disabled and
                // checked from the designer, and that state is what OK saves.
                ScannerAutoDeskewCheckBox.Enabled = true;
                ScannerAutoDeskewCheckBox.Checked = scanSettings.ScannerAutoDeskew;
            }

            // The Show UI box is enabled only when the source can run without its own UI.
            // Otherwise scanPage forces the UI on.
            if (Dynarithmic.TwainAPI.DTWAIN_IsUIControllable(SelectedSource) == TRUE)
            {
                this.ScannerShowScannerUICheckbox.Enabled = true;
                this.ScannerShowScannerUICheckbox.Checked = scanSettings.ScannerShowUI;
            }

            // The logging box is filled from the settings only here, so it shows the saved value
            // only when a source has opened.
            this.ScannerDTWAINLoggingCheckbox.Enabled = true;
            this.ScannerDTWAINLoggingCheckbox.Checked = scanSettings.ScannerDTWAINLogging;

            // The source is closed before returning, so it is only open while this method runs.
            Dynarithmic.TwainAPI.DTWAIN_CloseSource(SelectedSource);

            // True means the source opened and the scanner controls now reflect its capabilities.
            return true;
        }

        /// <summary>
        /// The area fields and unit box are visible only for the "Custom" paper size. Every other
        /// size sets the area from the paper size.
        /// </summary>
        private void HideScanAreaUnlessCustomPaperSize()
        {
            // Any text other than "Custom", including empty text when nothing is selected, hides
            // the area fields.
            if (PaperSizeComboBox.Text != "Custom")
            {
                ScanAreaWidth.Hide();
                ScanAreaHeight.Hide();
                ScanAreaLeftOffset.Hide();
                ScanAreaTopOffset.Hide();
                ScanAreaUnitComboBox.Hide();
            }
            else
            {
                ScanAreaWidth.Show();
                ScanAreaHeight.Show();
                ScanAreaLeftOffset.Show();
                ScanAreaTopOffset.Show();
                ScanAreaUnitComboBox.Show();
            }
        }

        /// <summary>
        /// This turns off every control that depends on a source. It leaves out the auto border
        /// detect and logging boxes.
        /// </summary>
        private void DisableSourceSettings()
        {
            ScanMethodComboBox.Enabled = false;
            ScanSideComboBox.Enabled = false;
            ColorModeComboBox.Enabled = false;
            ResolutionComboBox.Enabled = false;

            PaperRotationComboBox.Enabled = false;

            PaperRotationComboBox.Enabled = false;
            PaperSizeComboBox.Enabled = false;

            ScanAreaWidth.Enabled = false;
            ScanAreaHeight.Enabled = false;
            ScanAreaLeftOffset.Enabled = false;
            ScanAreaTopOffset.Enabled = false;
            ScanAreaUnitComboBox.Enabled = false;

            ContrastSetting.Enabled = false;
            BrightnessSetting.Enabled = false;

            DiscardBlankPagesCheckBox.Enabled = false;

            ScannerAutoDeskewCheckBox.Enabled = false;
            ScannerShowScannerUICheckbox.Enabled = false;
        }

        /// <summary>
        /// The preview is cleared and its PictureBox disposed, but nothing is written back to the
        /// settings. Only changes already made to scanSettings, such as a paper size choice,
        /// remain.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // previewImage is set only when the form was opened with an image or after a test
            // scan, so the picture box is disposed only in those cases.
            if (previewImage != null)
            {
                previewImage.Clear();
                settingsImagePreview.Dispose();
            }

            Close();
        }

        /// <summary>
        /// Scanner fields are only copied when a source is saved. Without one, the scanner controls
        /// may never have been filled from a source, so their values would mean nothing.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            // apply general scan settings

            if (!scanSettings.isSourceEmpty())
            {
                // An index of -1, meaning nothing is selected, leaves UseDocumentFeeder as it was.
                if (ScanMethodComboBox.SelectedIndex == 0) { scanSettings.UseDocumentFeeder = true; }
                else if (ScanMethodComboBox.SelectedIndex == 1) { scanSettings.UseDocumentFeeder = false; }

                // With nothing selected the text is empty, and SetScanningSettings then falls
                // through to black and white.
                scanSettings.ColorMode = ColorModeComboBox.Text;
                // convert the trackbar value to the correct brightness value that twain uses and store
                scanSettings.Brightness = (int)BrightnessSetting.Value * 200;
                // convert the trackbar value to the correct contrast value that twain uses and store
                scanSettings.Contrast = (int)ContrastSetting.Value * 200;
                // Empty when nothing is selected. SetScanningSettings then leaves the source's
                // resolution alone, but the DPI parse in TwainCallbackProc needs a number.
                scanSettings.Resolution = ResolutionComboBox.Text;
                scanSettings.PaperRotation = PaperRotationComboBox.Text;
                // "Custom" is saved like any other name. SetPaperSize then uses the stored scan
                // area values instead of a standard size.
                scanSettings.PaperSize = PaperSizeComboBox.Text;
                // Index 1 is "Duplex". Any other index, including -1 for no selection, is stored
                // as simplex.
                scanSettings.UseDuplex = ScanSideComboBox.SelectedIndex == 1;
                // The unit and area values are saved whether or not Custom is selected.
                // SetPaperSize only reads them for Custom or an empty size name.
                scanSettings.ScanAreaUnit = ScanAreaUnitComboBox.Text;
                scanSettings.ScanAreaWidth = ScanAreaWidth.Value;
                scanSettings.ScanAreaHeight = ScanAreaHeight.Value;
                scanSettings.ScanAreaLeftOffset = ScanAreaLeftOffset.Value;
                scanSettings.ScanAreaTopOffset = ScanAreaTopOffset.Value;
                scanSettings.ScannerAutoBorderDetect = ScannerAutoBorderDetectCheckBox.Checked;
                scanSettings.ScannerAutoDeskew = ScannerAutoDeskewCheckBox.Checked;
                scanSettings.ScannerShowUI = ScannerShowScannerUICheckbox.Checked;
            }

            // Logging is saved even without a source, because its box is always enabled.
            scanSettings.ScannerDTWAINLogging = ScannerDTWAINLoggingCheckbox.Checked;

            // apply image settings
            scanSettings.BlackBorderRemoval = BlackBorderRemoval.Checked;
            scanSettings.DeskewPage = DeskewImage.Checked;
            scanSettings.DarkenPage = Darken.Checked;
            scanSettings.Despeckle = Despeckle.Checked;
            // The index is the stored level, so Low, Medium and High are saved as 0, 1 and 2.
            scanSettings.DespeckleLevel = DespeckleComboBox.SelectedIndex;
            scanSettings.DiscardBlankPages = DiscardBlankPagesCheckBox.Checked;
            // SelectedIndex is -1 when nothing is selected, and the values indexer then throws.
            // Keep this list in the same order as BlankThresholdDescriptions.
            scanSettings.BlankPageThreshold = ScanSettings.BlankThresholdValues[AdvBlankThresholdComboBox.SelectedIndex];

            scanSettings.SignOutAfterUpload = SignOutAfterUpload.Checked;

            if (DropoutColor1.Checked)
            {
                // The hex text has the "#RRGGBB" form that getHexColorText produces and that Load
                // parses back with ColorTranslator.FromHtml. The trackbar value from 0 to 128 is
                // stored with it.
                scanSettings.DropoutColor1 = DropoutColor1HexText.Text;
                scanSettings.DropoutColor1Brightness = color1brightness.Value;
            }
            else {
                // An unchecked colour is stored as an empty string, with fixed values of 192 for
                // brightness and 25 for sensitivity. Load tests for the empty string and then
                // leaves the box unchecked.
                scanSettings.DropoutColor1 = "";
                scanSettings.DropoutColor1Brightness = 192;
                scanSettings.Dropout1Sensitivity = 25;
            }

            if (DropoutColor2.Checked)
            {
                scanSettings.DropoutColor2 = DropoutColor2HexText.Text;
                scanSettings.DropoutColor2Brightness = color2brightness.Value;
            }
            else
            {
                scanSettings.DropoutColor2 = "";
                scanSettings.DropoutColor2Brightness = 192;
                scanSettings.Dropout2Sensitivity = 25;
            }

            // Save the TIFF settings
            scanSettings.TiffColorDepth = ScanSettings.TiffColorDepthValues[TiffColorDepth.SelectedIndex];
            // int.Parse throws if no resolution is selected, because Text is then empty. The
            // drop-down list only offers 200, 240 and 300.
            scanSettings.TiffResolution = int.Parse(TiffResolution.Text);

            // Write to the user's profile
            scanSettings.SaveSettings();

            if (scanSettings.ScannerDTWAINLogging)
            {
                // The DTWAIN log is placed in the folder Logger.getLogPath returns, joined with a
                // backslash.
                var logPath = Logger.getLogPath() + "\\DTWAIN.log";
                // Logging starts as soon as the setting is saved, with the log file placed beside
                // the application log.
                Dynarithmic.TwainAPI.DTWAIN_SetTwainLog(4294899711u, logPath);
            }

            // The same cleanup as Cancel. It runs after saving, so an exception above leaves the
            // preview in place.
            if (previewImage != null)
            {
                previewImage.Clear();
                settingsImagePreview.Dispose();
            }

            Close();
        }

        /// <summary>
        /// This owner draw paints each item from its index. e.Index is -1 when the box has no
        /// selection, and item 0 is then drawn in its place.
        /// </summary>
        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Every item is drawn in black on the box's own background colour, so the drawing does
            // not depend on whether the item is selected.
            Brush mybrush = Brushes.Black;
            // One handler serves every owner-drawn combo box, so the box to draw comes from
            // sender.
            ComboBox cmb = (ComboBox)sender;
            // The background and the text are both drawn in e.Bounds.
            int i = e.Index >= 0 ? e.Index : 0;
            using (Brush background = new System.Drawing.SolidBrush(cmb.BackColor))
                e.Graphics.FillRectangle(background, e.Bounds);
            // An empty box only gets a background, because index 0 does not exist.
            if (i < cmb.Items.Count)
            {
                // The text is drawn with the default format inside the item bounds.
                e.Graphics.DrawString(cmb.Items[i].ToString(), e.Font, mybrush, e.Bounds, StringFormat.GenericDefault);
            }
        }

        private void previewStretchButton_DropDownItemClicked(object sender,
                                                              ToolStripItemClickedEventArgs e)
        {
            Logger.WriteLine("Selected size mode " + e.ClickedItem.Text, Logger.INFO);
            // The manager receives the clicked menu item itself rather than its text.
            scanPreviewToolbarManager.SetSelectedSize(e.ClickedItem);
        }

        private void PreviewRotateButton_DropDownItemClicked(object sender,
                                                             ToolStripItemClickedEventArgs e)
        {
            Logger.WriteLine("Want to Rotate " + e.ClickedItem.Text, Logger.INFO);
            // Matched on the menu texts set in the designer. A menu item renamed there without the
            // same change here makes its click do nothing.
            switch (e.ClickedItem.Text)
                {
                    case "Left":
                        scanPreviewToolbarManager.SetSelectedRotateType("ROTATE_LEFT");
                        break;
                    case "Right":
                        scanPreviewToolbarManager.SetSelectedRotateType("ROTATE_RIGHT");
                        break;
                    case "180 degrees":
                        scanPreviewToolbarManager.SetSelectedRotateType("ROTATE_180");
                        break;
                }
        }

        private void settingsImagePreview_MouseDoubleClick(object sender,
                                                           MouseEventArgs e)
        {
            // A double-click resets the zoom in the same way as the toolbar button.
            ResetZoom();
        }

        private void settingsImagePreview_MouseDown(object sender,
                                                    MouseEventArgs e)
        {
            // The mouse and paint events of the preview box are passed on unchanged to the zoom
            // helper.
            pictureBoxSelectZoom.OnMouseDown(sender, e);
        }

        private void settingsImagePreview_MouseMove(object sender,
                                                    MouseEventArgs e)
        {
            pictureBoxSelectZoom.OnMouseMove(sender, e);
        }

        private void settingsImagePreview_MouseUp(object sender,
                                                  MouseEventArgs e)
        {
            pictureBoxSelectZoom.OnMouseUp(sender, e);
        }

        private void settingsImagePreview_Paint(object sender,
                                                PaintEventArgs e)
        {
            pictureBoxSelectZoom.OnPaint(sender, e);
        }

        private void ResetZoomButton_Click(object sender, EventArgs e)
        {           
            ResetZoom();
        }

        private void ResetZoom()
        {
            // The image that was shown is disposed before the unzoomed one is loaded. This assumes
            // the getters return a fresh image each time.
            if (settingsImagePreview.Image != null)
            {
                settingsImagePreview.Image.Dispose();
            }

            // Tab 0 shows the raw scan and tab 1 the processed one, which matches
            // SettingsTabControl_SelectedIndexChanged.
            switch (SettingsTabControl.SelectedIndex)
            {
                case 0:
                    // This needs a preview image. The preview box only has an image to
                    // double-click once previewImage is set.
                    settingsImagePreview.Image = previewImage.getUnprocessedImage();
                    break;
                case 1:
                    settingsImagePreview.Image = previewImage.getImage();
                    break;
            }
            // Disabled after a reset, since there is no zoom left to undo.
            ResetZoomButton.Enabled = false;
        }

        private void SettingsTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Without a preview image, switching tabs changes nothing, including the test button.
            if (previewImage != null)
            {
                if (settingsImagePreview.Image != null)
                {
                    settingsImagePreview.Image.Dispose();
                }

                switch (SettingsTabControl.SelectedIndex)
                {
                    case 0:
                        // The label differs by tab because only the first tab's test scans a new
                        // page.
                        SettingsImagePreviewLabel.Text = "Preview settings changes by using the Test Settings button to scan a page.";
                        settingsImagePreview.Image = previewImage.getUnprocessedImage();
                        // On the scanner tab a test needs a real source. The label still holds its
                        // designer text "TwainSource" when no source has been loaded.
                        toolStripTestSettingsButton.Enabled = !SourceLabel.Text.Equals("TwainSource") && !SourceLabel.Text.Equals(NO_SOURCE_SELECTED_TEXT);
                        break;
                    case 1:
                        SettingsImagePreviewLabel.Text = "Preview settings changes by using the Test Settings button.";
                        settingsImagePreview.Image = previewImage.getImage();
                        // On the storage tab the test only reprocesses the held image, so no
                        // source is needed.
                        toolStripTestSettingsButton.Enabled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies every control into a clone of scanSettings, the same fields btn_ok_Click saves.
        /// Two things differ: duplex is forced off, and the dropout fields come from the controls
        /// without the defaults OK uses for an unchecked colour. It also hands the clone to
        /// previewImage, so previewImage must be set before this is called.
        /// </summary>
        private ScanSettings LoadCurrentPreviewSettings()
        {
            // A clone is edited so that a test scan never changes the settings the caller holds.
            // Only btn_ok_Click writes to scanSettings.
            ScanSettings previewScanSettings = (ScanSettings)scanSettings.Clone();

            // An index of -1 leaves the value cloned from scanSettings.
            if (ScanMethodComboBox.SelectedIndex == 0) { previewScanSettings.UseDocumentFeeder = true; }
            else if (ScanMethodComboBox.SelectedIndex == 1) { previewScanSettings.UseDocumentFeeder = false; }

            previewScanSettings.ColorMode = ColorModeComboBox.Text;
            // convert the trackbar value to the correct brightness value that twain uses and store
            previewScanSettings.Brightness = (int)BrightnessSetting.Value * 200;
            // convert the trackbar value to the correct contrast value that twain uses and store
            previewScanSettings.Contrast = (int)ContrastSetting.Value * 200;
            previewScanSettings.Resolution = ResolutionComboBox.Text;
            previewScanSettings.UseDuplex = ScanSideComboBox.SelectedIndex == 1;
            // A preview is always a single-sided scan, whatever Scan Side is set to.
            previewScanSettings.UseDuplex = false;
            previewScanSettings.ScanAreaUnit = ScanAreaUnitComboBox.Text;
            previewScanSettings.ScanAreaWidth = ScanAreaWidth.Value;
            previewScanSettings.ScanAreaHeight = ScanAreaHeight.Value;
            previewScanSettings.ScanAreaLeftOffset = ScanAreaLeftOffset.Value;
            previewScanSettings.ScanAreaTopOffset = ScanAreaTopOffset.Value;
            previewScanSettings.ScannerAutoBorderDetect = ScannerAutoBorderDetectCheckBox.Checked;
            previewScanSettings.ScannerAutoDeskew = ScannerAutoDeskewCheckBox.Checked;
            previewScanSettings.ScannerShowUI = ScannerShowScannerUICheckbox.Checked;
            // The logging flag is copied as well, though only btn_ok_Click starts the DTWAIN log.
            previewScanSettings.ScannerDTWAINLogging = ScannerDTWAINLoggingCheckbox.Checked;

            previewScanSettings.BlackBorderRemoval = BlackBorderRemoval.Checked;
            previewScanSettings.DeskewPage = DeskewImage.Checked;
            previewScanSettings.Despeckle = Despeckle.Checked;
            previewScanSettings.DespeckleLevel = DespeckleComboBox.SelectedIndex;
            previewScanSettings.DarkenPage = Darken.Checked;
            previewScanSettings.DiscardBlankPages = DiscardBlankPagesCheckBox.Checked;
            previewScanSettings.BlankPageThreshold = ScanSettings.BlankThresholdValues[AdvBlankThresholdComboBox.SelectedIndex];

            // The hex text boxes are copied as they are. An unchecked dropout box has empty text,
            // because its CheckedChanged handler clears it.
            previewScanSettings.DropoutColor1 = DropoutColor1HexText.Text;
            previewScanSettings.DropoutColor2 = DropoutColor2HexText.Text;
            // Unlike OK, the trackbar values are copied even when a colour is off. An unchecked
            // colour has already had its trackbar reset to 64 by its CheckedChanged handler.
            previewScanSettings.DropoutColor1Brightness = color1brightness.Value;
            previewScanSettings.DropoutColor2Brightness = color2brightness.Value;

            previewScanSettings.SignOutAfterUpload = SignOutAfterUpload.Checked;

            // These parse the same way as in btn_ok_Click, so an empty selection throws here
            // before any scan starts.
            previewScanSettings.TiffColorDepth = ScanSettings.TiffColorDepthValues[TiffColorDepth.SelectedIndex];
            previewScanSettings.TiffResolution = int.Parse(TiffResolution.Text);

            // The preview image is given the new settings, so reprocessing on the second tab uses
            // the values on screen.
            previewImage.Settings = previewScanSettings;

            return previewScanSettings;
        }

        /// <summary>
        /// Disposes the image shown, then either scans a new page or reprocesses the held one,
        /// depending on the selected tab.
        /// </summary>
        private void toolStripTestSettingsButton_Click(object sender, EventArgs e)
        {
            if (settingsImagePreview.Image != null)
            {
                // The image shown is disposed before it is replaced, so each switch does not leave
                // an undisposed bitmap behind.
                settingsImagePreview.Image.Dispose();
            }

            switch (SettingsTabControl.SelectedIndex)
            {
                case 0:
                    
                    // scanPage blocks until acquisition ends. Each page arrives through
                    // TwainCallbackProc, which replaces previewImage before the next line reads
                    // it.
                    scanPage();
                    // After a scan, the first tab shows the raw page. Cleanup results are shown
                    // only on the second tab.
                    settingsImagePreview.Image = previewImage.getUnprocessedImage();

                    break;
                case 1:
                    // The second tab does not scan. It runs the current cleanup settings again on
                    // the unprocessed image already held.
                    Cursor.Current = Cursors.WaitCursor;
                    // The clone becomes currentScanningSettings, which
                    // UpdatePreviewImageFromSettings uses to process the image.
                    currentScanningSettings = LoadCurrentPreviewSettings();

                    // The unprocessed image is passed in, and previewImage is then replaced.
                    var bmp = (Bitmap)previewImage.getUnprocessedImage();

                    UpdatePreviewImageFromSettings(bmp);

                    settingsImagePreview.Image = previewImage.getImage();

                    // This bitmap is disposed after the new preview has been built from it.
                    bmp.Dispose();
                    Cursor.Current = Cursors.Default;
                    break;
            }
        }

        /// <summary>
        /// Runs one test acquisition with the values on screen. It builds the clone, starts the
        /// scan through MainForm.BeginScanning, pushes the settings to the source, and then blocks
        /// in the acquire call while TwainCallbackProc handles each page. Every path that got past
        /// BeginScanning ends in MainForm.EndScanning.
        /// </summary>
        private void  scanPage()
        {
            if (SelectedSource != IntPtr.Zero)
            {
                // The clone is built first because its values are both pushed to the source and
                // used for the DPI written to each page in the callback.
                currentScanningSettings = LoadCurrentPreviewSettings();

                // If MainForm refuses to start, the method returns before any progress form,
                // callback or acquisition array exists.
                if (!MainForm.BeginScanning(SelectedSource, currentScanningSettings.SelectedSourceName, 
                                            currentScanningSettings.UseDocumentFeeder))
                {
                    return;
                }

                // The settings are pushed to the source once it is open, just before scanning, so
                // a test scan uses the values on screen rather than the saved ones.
                SetScanningSettings(SelectedSource, currentScanningSettings);

                // The product name is read back from the open source and replaces the stored name,
                // and ScannerHacks is keyed on this exact string.
                var ProductName = new System.Text.StringBuilder(256);
                Dynarithmic.TwainAPI.DTWAIN_GetSourceProductName(SelectedSource, ProductName,
                                                                 ProductName.Capacity - 1);
                // The name read back replaces the stored name only in the clone, never in
                // scanSettings.
                currentScanningSettings.SelectedSourceName = ProductName.ToString();
                scannerHacks.ScannerName = currentScanningSettings.SelectedSourceName;

                // Some scanners show their own progress, so the form's progress dialog is only
                // created when ScannerHacks says they do not.
                if (!scannerHacks.HasOwnScanningProgressBar)
                {
                    // The progress form is shown as its own top-level window while the blocking
                    // acquire call runs.
                    ProgressBarForm = new ProgressForm("Scanning Images", true);
                    ProgressBarForm.TopLevel = true;
                    ProgressBarForm.Show();
                }

                // Every exit path after this point calls MainForm.EndScanning with this array.
                // That covers a failed acquire, status ACQUIREFAILED or ACQUIRECANCELLED, zero
                // images, an exception and success. EndScanning also raises TestScanDone, which
                // re-enables the button and closes the progress form.
                IntPtr SourceArray = Dynarithmic.TwainAPI.DTWAIN_CreateAcquisitionArray();
                try
                {  
                    // for event handling outside the class
                    TestScanStart?.Invoke(this, EventArgs.Empty);

                    // Notifications must be enabled and the callback registered before the acquire
                    // call, because pages arrive through TwainCallbackProc while that call runs.
                    Dynarithmic.TwainAPI.DTWAIN_EnableMsgNotify(TRUE);
                    myCallback = new Dynarithmic.TwainAPI.DTwainCallback64(TwainCallbackProc);
                    Dynarithmic.TwainAPI.DTWAIN_SetCallback64(myCallback, 0);

                    // The UI is forced on in two cases: when ScannerHacks says the scanner needs
                    // it, and when the source reports that its UI cannot be suppressed. The
                    // operator's choice only applies when neither is true.
                    int showUI = currentScanningSettings.ScannerShowUI ? TRUE : FALSE;
                    if (showUI == FALSE && scannerHacks.MustShowUi)
                        showUI = TRUE;
                    if (showUI == FALSE)
                    {
                        // The source is asked about UI control only when the UI would otherwise
                        // stay hidden.
                        var isUIControllable = Dynarithmic.TwainAPI.DTWAIN_IsUIControllable(SelectedSource);
                        if (isUIControllable == FALSE)
                        {
                            Logger.WriteLine("Forcing showUI to 'TRUE' because UI is not controllable", Logger.INFO);
                            showUI = TRUE;
                        }
                    }

                    Logger.WriteLine(string.Format("Starting Scan. showUI={0}", showUI), Logger.INFO);

                    // The acquire call writes a DTWAIN notification code here, which is then
                    // compared with ACQUIRECANCELLED and ACQUIREFAILED.
                    int status = 0;

                    // This call blocks until acquisition ends. The pages are handled in the
                    // callback during the call, not read from SourceArray afterwards.
                    if (Dynarithmic.TwainAPI.DTWAIN_AcquireBufferedEx(SelectedSource, Dynarithmic.TwainAPI.DTWAIN_PT_DEFAULT, 1, showUI, 
                                                                      TRUE, SourceArray, ref status) == FALSE)
                    {
                        Logger.WriteLine("Acquisition Failed", Logger.INFO);
                        // clean up the array which contains these images
                        MainForm.EndScanning(SourceArray, SelectedSource, TestScanDone, this);

                        // Status ACQUIRECANCELLED ends the scan without a message, both here and
                        // below. Any other status after a failed acquire is shown to the operator
                        // along with its number.
                        if (status != Dynarithmic.TwainAPI.DTWAIN_TN_ACQUIRECANCELLED)
                        {
                            MessageBox.Show(string.Format("Scan failed with status code: {0}", status), "Scan Error");
                        }
                        return;
                    }

                    Logger.WriteLine("Scan completed with status: " + status.ToString(), Logger.INFO);

                    // The acquire call can return success and still report status ACQUIREFAILED.
                    // That case is treated as a failure.
                    if (status == Dynarithmic.TwainAPI.DTWAIN_TN_ACQUIREFAILED)
                    {
                        MainForm.EndScanning(SourceArray, SelectedSource, TestScanDone, this);
                        MessageBox.Show("Acquisition Failed", "TWAIN Error");
                        return;
                    }

                    if (status == Dynarithmic.TwainAPI.DTWAIN_TN_ACQUIRECANCELLED)
                    {
                        MainForm.EndScanning(SourceArray, SelectedSource, TestScanDone, this);
                        return;
                    }

                    // A successful call can still deliver no pages, and the array count shows
                    // this.
                    int count = Dynarithmic.TwainAPI.DTWAIN_ArrayGetCount(SourceArray);

                    // Zero pages is not an exception, so it needs its own message.
                    if (count == 0)
                    {
                        MainForm.EndScanning(SourceArray, SelectedSource, TestScanDone, this);
                        MessageBox.Show("No Images Acquired", "");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MainForm.EndScanning(SourceArray, SelectedSource, TestScanDone, this);
                    MessageBox.Show(ex.Message, "Error during scan");
                    return;
                }
                // This is the success path, the single EndScanning call reached when none of the
                // returns above ran.
                MainForm.EndScanning(SourceArray, SelectedSource, TestScanDone, this);
                
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No scan source selected", "Scan Cancelled");
            }
        }

        /// <summary>
        /// Apply the settings that the user provideed in the scaning drop down
        /// </summary>
        public static void SetScanningSettings(IntPtr selectedSourceParam, ScanSettings scanSettingsParam)
        {
            // Blank page detection is set up here with fixed values on every scan. The operator's
            // threshold is not passed to the source in this method.
            Dynarithmic.TwainAPI.DTWAIN_SetBlankPageDetection(selectedSourceParam, 98.5, 65535, false);

            // Settings are sent in a fixed order: feeder, resolution, duplex, pixel type, paper
            // size, rotation, then brightness, contrast and the auto features. Only the results of
            // rotation and the last four are checked.
            Dynarithmic.TwainAPI.DTWAIN_EnableFeeder(selectedSourceParam, scanSettingsParam.UseDocumentFeeder);
            // Auto feed is only turned on with the feeder. It is never turned off here when the
            // flatbed is chosen.
            if (scanSettingsParam.UseDocumentFeeder) Dynarithmic.TwainAPI.DTWAIN_EnableAutoFeed(selectedSourceParam, true);

            // An empty resolution leaves the source's current resolution alone. Double.Parse
            // throws on text that is not a number.
            if (scanSettingsParam.Resolution != null && scanSettingsParam.Resolution != "")
            {
                // A stored "300" becomes 300.0. Double.Parse uses the current culture for any
                // decimal separator.
                double res = Double.Parse(scanSettingsParam.Resolution);
                Dynarithmic.TwainAPI.DTWAIN_SetResolution(selectedSourceParam, res);
            }

            Dynarithmic.TwainAPI.DTWAIN_EnableDuplex(selectedSourceParam, scanSettingsParam.UseDuplex);
            // The mode names must match the entries added in LoadSourceSettings. Any name not
            // matched here, including a raw numeric type, falls through to black and white at 1
            // bit.
            if (scanSettingsParam.ColorMode.Equals("Color"))
            {
                // "Color" sends pixel code 3 at 24 bits, the same code LoadSourceSettings names
                // Color.
                Dynarithmic.TwainAPI.DTWAIN_SetPixelType(selectedSourceParam, 3, 24, true);
            }
            else if (scanSettingsParam.ColorMode.Equals("Red-Green-Blue"))
            {
                Dynarithmic.TwainAPI.DTWAIN_SetPixelType(selectedSourceParam, 2, 24, true);
            }
            else if (scanSettingsParam.ColorMode.Equals("Grayscale"))
            {
                // Grayscale is sent as pixel code 1 at 8 bits, matching the code that
                // LoadSourceSettings names Grayscale.
                Dynarithmic.TwainAPI.DTWAIN_SetPixelType(selectedSourceParam, 1, 8, true);
            } 
            else 
            {
                //default it as black and white
                Dynarithmic.TwainAPI.DTWAIN_SetPixelType(selectedSourceParam, 0, 1, true);

                // weird hack for those stupid HP scanners with their stupid 'legal black and letter white' cap
                if (scanSettingsParam.SelectedSourceName.Equals(ScannerHacks.HP_7000_S3))
                {
		            // Each vendor capability is set only when the source reports that it supports
		            // it.
		            bool capfastBW = Dynarithmic.TwainAPI.DTWAIN_IsCapSupported(selectedSourceParam, HPTwain.CAP_HP_FAST_BW_ENABLED);
                    if (capfastBW) { 
                        double fastBWoff = 0;
			            IntPtr fastBWoffArray;
			            // Each capability value is sent as a one-element array, and the array is
			            // destroyed after use whether or not the set succeeded.
			            fastBWoffArray = Dynarithmic.TwainAPI.DTWAIN_ArrayCreate(2, 1);
			            // The one-element array holds a single 0, written as a long.
			            Dynarithmic.TwainAPI.DTWAIN_ArraySetAtLong(fastBWoffArray, 0, (int)fastBWoff);
			            var isoff = Dynarithmic.TwainAPI.DTWAIN_SetCapValuesEx2(selectedSourceParam, HPTwain.CAP_HP_FAST_BW_ENABLED, 6, 32, 6, fastBWoffArray);
			            // A result of 1 is logged as success. In either case the method goes on
			            // with the next capability.
			            if (isoff == 1) { Logger.WriteLine("DTWAIN_SetCapValuesEx2 turning off CAP_HP_FAST_BW_ENABLED was a success",Logger.INFO); } else { Logger.WriteLine("DTWAIN_SetCapValuesEx2 turning off CAP_HP_FAST_BW_ENABLED failed!",Logger.INFO); };
			            Dynarithmic.TwainAPI.DTWAIN_ArrayDestroy(fastBWoffArray);
		            }
		            // This is the real hack that works!
		            bool multistreammode = Dynarithmic.TwainAPI.DTWAIN_IsCapSupported(selectedSourceParam, HPTwain.CAP_HP_MULTISTREAM_COLORMODE);
		            if (multistreammode) {
			            IntPtr multiStreamModeArray;
			            multiStreamModeArray = Dynarithmic.TwainAPI.DTWAIN_ArrayCreate(2, 1);
                        int multiStreamBWint = 0;
			            Dynarithmic.TwainAPI.DTWAIN_ArraySetAtLong(multiStreamModeArray, 0, multiStreamBWint);
			            var ismulti = Dynarithmic.TwainAPI.DTWAIN_SetCapValuesEx2(selectedSourceParam, HPTwain.CAP_HP_MULTISTREAM_COLORMODE, 6, 32, 4, multiStreamModeArray);
			            if (ismulti == 1) { Logger.WriteLine("DTWAIN_SetCapValuesEx2 setting CAP_HP_MULTISTREAM_COLORMODE B&W was a success",Logger.INFO); } else { Logger.WriteLine("DTWAIN_SetCapValuesEx2 setting CAP_HP_MULTISTREAM_COLORMODE B&W failed!",Logger.INFO); };
			            Dynarithmic.TwainAPI.DTWAIN_ArrayDestroy(multiStreamModeArray);
		            }
                }
            }

            // The paper size is set after the pixel type and before rotation.
            SetPaperSize(scanSettingsParam, selectedSourceParam);

            // An empty rotation name skips the call, so the source keeps its current rotation.
            if (scanSettingsParam.PaperRotation != null && scanSettingsParam.PaperRotation != "")
            {
                var rotation = 0.0;

                // A rotation name that matches no branch, including "0°", sends 0.
                if (scanSettingsParam.PaperRotation.Equals("90°")) { rotation = 90; }
                else if (scanSettingsParam.PaperRotation.Equals("180°")) { rotation = 180; }
                else if (scanSettingsParam.PaperRotation.Equals("270°")) { rotation = 270; }

                if (Dynarithmic.TwainAPI.DTWAIN_SetRotation(selectedSourceParam, rotation) == FALSE)
                {
                    Logger.WriteLine("Setting page rotation failed!", Logger.INFO);
                }
            }

            // A failure to set brightness, contrast, auto deskew or auto border detect is only
            // logged. The scan goes ahead either way.
            if (Dynarithmic.TwainAPI.DTWAIN_SetBrightness(selectedSourceParam, scanSettingsParam.Brightness) == FALSE)
            {
                Logger.WriteLine("Setting brightness failed!", Logger.INFO);
            }

            // Contrast is sent as stored, like brightness above, already multiplied by 200. A spin
            // box value of -2, for example, arrives as -400.
            if (Dynarithmic.TwainAPI.DTWAIN_SetContrast(selectedSourceParam, scanSettingsParam.Contrast) == FALSE)
            {
                Logger.WriteLine("Setting contrast failed!", Logger.INFO);
            }

            if ((Dynarithmic.TwainAPI.DTWAIN_EnableAutoDeskew(selectedSourceParam, scanSettingsParam.ScannerAutoDeskew) == FALSE)) {
                Logger.WriteLine("Setting auto deskew failed!", Logger.INFO);
            }

            if (Dynarithmic.TwainAPI.DTWAIN_EnableAutoBorderDetect(selectedSourceParam, scanSettingsParam.ScannerAutoBorderDetect) == FALSE) {
                Logger.WriteLine("Setting auto border detect failed!", Logger.INFO);
            }
        }

        /// <summary>
        /// Sends either a standard paper size or a custom acquire area to the source. A name other
        /// than "Custom", null or empty is turned into a DTWAIN paper code. For "Custom", null or
        /// empty, code 0 is sent and the stored offset, size and unit are written as the acquire
        /// area.
        /// </summary>
        private static void SetPaperSize(ScanSettings newSettings, 
                                         IntPtr newSource)
        {
            if (newSettings.PaperSize != null && newSettings.PaperSize != "" && newSettings.PaperSize != "Custom")
            {
                // set papersize requested

                int paperSize = 0;

                // These labels must match the ones added in LoadSourceSettings exactly. A name
                // that matches nothing leaves paperSize at 0, and that 0 is still passed to
                // DTWAIN_SetPaperSize.
                if (newSettings.PaperSize == "A4 (8.27\" x 11.69\"")
                { paperSize = 1; }
                else if (newSettings.PaperSize == "B5 (8.5\" x 10\")")
                { paperSize = 2; }
                else if (newSettings.PaperSize == "US Letter (8.5\" x 11\")")
                { paperSize = 3; }
                else if (newSettings.PaperSize == "US Legal (8.5\" x 14\")")
                { paperSize = 4; }
                else if (newSettings.PaperSize == "A5 (14\" x 11\")")
                { paperSize = 5; }
                else if (newSettings.PaperSize == "B4 (13.5\" x 11\")")
                { paperSize = 6; }
                else if (newSettings.PaperSize == "B6 (5.04\" x 7.17\")")
                { paperSize = 7; }
                else if (newSettings.PaperSize == "US Ledger (17\" x 11\")")
                { paperSize = 9; }
                else if (newSettings.PaperSize == "US Executive (7.5\" x 10\")")
                { paperSize = 10; }
                else if (newSettings.PaperSize == "A3 (11.75\" x 16.5\")")
                { paperSize = 11; }
                else if (newSettings.PaperSize == "B3 (14.33\" x 20.24\")")
                { paperSize = 12; }
                else if (newSettings.PaperSize == "A6 (4.13\" x 5.83\")")
                { paperSize = 13; }
                else if (newSettings.PaperSize == "C4 (9\" x 12.8\")")
                { paperSize = 14; }
                else if (newSettings.PaperSize == "C5 (6.4\" x 9\")")
                { paperSize = 15; }
                else if (newSettings.PaperSize == "C6 (4.5\" x 6.4\")")
                { paperSize = 16; }
                else if (newSettings.PaperSize == "4A0 (66.2\" × 93.6\")")
                { paperSize = 17; }
                else if (newSettings.PaperSize == "2A0 (46.8\" × 66.2\")")
                { paperSize = 18; }
                else if (newSettings.PaperSize == "A0 (33.11\" x 46.81\")")
                { paperSize = 19; }
                else if (newSettings.PaperSize == "A1 (23.39\" x 33.11\")")
                { paperSize = 20; }
                else if (newSettings.PaperSize == "A2 (16.54\" x 23.39\")")
                { paperSize = 21; }
                else if (newSettings.PaperSize == "A4 (8.27\" x 11.69\")")
                { paperSize = 1; }
                else if (newSettings.PaperSize == "A7 (2.91\" x 4.13\")")
                { paperSize = 22; }
                else if (newSettings.PaperSize == "A8 (2\" × 2.9\")")
                { paperSize = 23; }
                else if (newSettings.PaperSize == "A9 (1.5\" × 2\"")
                { paperSize = 24; }
                else if (newSettings.PaperSize == "A10 (1\" × 1.5\")")
                { paperSize = 25; }
                else if (newSettings.PaperSize == "ISO B0 (1000 × 1414 mm)")
                { paperSize = 26; }
                else if (newSettings.PaperSize == "ISO B1 (707 × 1000 mm)")
                { paperSize = 27; }
                else if (newSettings.PaperSize == "ISO B2 (500 × 707 mm)")
                { paperSize = 28; }
                else if (newSettings.PaperSize == "ISO B3 (353 × 500 mm)")
                { paperSize = 12; }
                else if (newSettings.PaperSize == "ISO B4 (250 × 353 mm)")
                { paperSize = 6; }
                else if (newSettings.PaperSize == "ISO B5 (176 × 250 mm)")
                { paperSize = 29; }
                else if (newSettings.PaperSize == "ISO B6 (125 × 176 mm)")
                { paperSize = 7; }
                else if (newSettings.PaperSize == "ISO B7 (88 × 125 mm)")
                { paperSize = 30; }
                else if (newSettings.PaperSize == "ISO B8 (62 × 88 mm)")
                { paperSize = 31; }
                else if (newSettings.PaperSize == "ISO B9 (44 × 62 mm)")
                { paperSize = 32; }
                else if (newSettings.PaperSize == "ISO B10 (31 × 44 mm)")
                { paperSize = 33; }
                else if (newSettings.PaperSize == "JIS B0 (40.6\" x 57.3\")")
                { paperSize = 34; }
                else if (newSettings.PaperSize == "JIS B1 (28.7\" x 40.6\")")
                { paperSize = 35; }
                else if (newSettings.PaperSize == "JIS B2 (20.3\" x 28.7\")")
                { paperSize = 36; }
                else if (newSettings.PaperSize == "JIS B3 (14.3\" x 20.3\")")
                { paperSize = 37; }
                else if (newSettings.PaperSize == "JIS B4 (10.1\" x 14.3\")")
                { paperSize = 38; }
                else if (newSettings.PaperSize == "JIS B5 (7.2\" x 10.1\")")
                { paperSize = 2; }
                else if (newSettings.PaperSize == "JIS B6 (5.0\" x 7.2\")")
                { paperSize = 39; }
                else if (newSettings.PaperSize == "JIS B7 (3.6\" x 5.0\")")
                { paperSize = 40; }
                else if (newSettings.PaperSize == "JIS B8 (2.5\" x 3.6\")")
                { paperSize = 41; }
                else if (newSettings.PaperSize == "JIS B9 (1.8\" x 2.5\")")
                { paperSize = 42; }
                else if (newSettings.PaperSize == "JIS B10 (1.3\" x 1.8\")")
                { paperSize = 43; }
                else if (newSettings.PaperSize == "C0 (36.1\" x 51.5\")")
                { paperSize = 44; }
                else if (newSettings.PaperSize == "C1 (25.5\" x 36.1\")")
                { paperSize = 45; }
                else if (newSettings.PaperSize == "C2 (18\" x 25.5\")")
                { paperSize = 46; }
                else if (newSettings.PaperSize == "C3 (12.8\" x 18\")")
                { paperSize = 47; }
                else if (newSettings.PaperSize == "C4 (9\" x 12.8\")")
                { paperSize = 14; }
                else if (newSettings.PaperSize == "C5 (6.4\" x 9\")")
                { paperSize = 15; }
                else if (newSettings.PaperSize == "C6 (4.5\" x 6.4\")")
                { paperSize = 16; }
                else if (newSettings.PaperSize == "C7 (3.2\" x 4.5\")")
                { paperSize = 48; }
                else if (newSettings.PaperSize == "C8 (2.2\" x 3.2\")")
                { paperSize = 49; }
                else if (newSettings.PaperSize == "C9 (1.6\" x 2.2\")")
                { paperSize = 50; }
                else if (newSettings.PaperSize == "C10 (1.1\" x 1.6\")")
                { paperSize = 51; }
                else if (newSettings.PaperSize == "US Statement (5.5\" x 8.5\")")
                { paperSize = 52; }
                else if (newSettings.PaperSize == "Business card (3.5\" x 2\")")
                { paperSize = 53; }

                // The acquire area is reset to zeros before the standard size is set, so a custom
                // area left from earlier does not override it.
                Dynarithmic.TwainAPI.DTWAIN_SetAcquireArea2(newSource, 0, 0, 0, 0, 0, 0);
                // The mapped code is sent after the area reset, so the standard size is what the
                // source ends up with.
                Dynarithmic.TwainAPI.DTWAIN_SetPaperSize(newSource, paperSize, 1);

                Logger.WriteLine("Set paper size to " + newSettings.PaperSize, Logger.INFO);
            } 
            else
            {
                //pretend to set paper size, just for future measurement defaults

                Dynarithmic.TwainAPI.DTWAIN_SetPaperSize(newSource, 0, 1);
                // These start at zero. The area query overwrites them, and the stored offsets and
                // sizes then replace the corner values.
                var left = 0.0;
                var top = 0.0;
                var right = 0.0;
                var bottom = 0.0;
                var unit = 0;

                // The query only decides whether an area is written. Its corner values are
                // replaced below, and its unit code is kept only when the stored unit name matches
                // none of the six names.
                var gotArea = Dynarithmic.TwainAPI.DTWAIN_GetAcquireArea2(newSource, ref left, ref top, ref right, ref bottom, ref unit);
                if (gotArea)
                {
                    var leftOffset = newSettings.ScanAreaLeftOffset;
                    var topOffset = newSettings.ScanAreaTopOffset;

                    // The source takes two corners, while the settings store an offset plus a
                    // size. With a left offset of 0.5 and a width of 8, the right edge is 8.5.
                    // With a top offset of 1 and a height of 10, the bottom edge is 11.
                    left = (double)leftOffset;
                    top = (double)topOffset;                    
                    right = (double)(newSettings.ScanAreaWidth + leftOffset);
                    bottom = (double)(newSettings.ScanAreaHeight + topOffset);
                    

                    // With no unit name stored, the area is never written, so the source keeps the
                    // area it reported.
                    if (newSettings.ScanAreaUnit != null && newSettings.ScanAreaUnit != "")
                    {
                        // The source's units are counted only to decide whether the unit name is
                        // mapped. The array itself is destroyed without being read.
                        IntPtr SourceUnitArray = IntPtr.Zero;
                        Dynarithmic.TwainAPI.DTWAIN_EnumSourceUnits(newSource, ref SourceUnitArray);
                        var SourceUnitCount = Dynarithmic.TwainAPI.DTWAIN_ArrayGetCount(SourceUnitArray);
                        Dynarithmic.TwainAPI.DTWAIN_ArrayDestroy(SourceUnitArray);

                        // The unit codes match the order used for the unit list in
                        // LoadSourceSettings: 0 inches up to 5 pixels. If the source reports no
                        // units, the unit read back from the source is kept.
                        if (SourceUnitCount > 0)
                        {
                            if (newSettings.ScanAreaUnit == "Inches") { unit = 0; }
                            else if (newSettings.ScanAreaUnit == "Centimeters") { unit = 1; }
                            else if (newSettings.ScanAreaUnit == "Picas") { unit = 2; }
                            else if (newSettings.ScanAreaUnit == "Points") { unit = 3; }
                            else if (newSettings.ScanAreaUnit == "Twips") { unit = 4; }
                            else if (newSettings.ScanAreaUnit == "Pixels") { unit = 5; }
                        }

                        // The area is only applied for Custom paper, or when no paper size name is
                        // stored.
                        Dynarithmic.TwainAPI.DTWAIN_SetAcquireArea2(newSource, left, top, right, bottom, unit, 1);
                        Logger.WriteLine(string.Format("Set custom paper size. unit={0}, right={1}, bottom={2}", newSettings.ScanAreaUnit, right, bottom), Logger.INFO);
                    }
                }
            }
        }

        /// <summary>
        /// DTWAIN calls this during DTWAIN_AcquireBufferedEx with a notification code in wParam.
        /// lParam and UserParam are not read.
        /// </summary>
        private int TwainCallbackProc(int wParam,
                              int lParam,
                              long UserParam)
        {
            // These four notifications return at once without logging. Any other code is logged by
            // name before it is handled.
            if (wParam == MainForm.TN_TRANSFERSTRIPREADY ||
                wParam == MainForm.TN_TRANSFERSTRIPDONE ||
                wParam == MainForm.TN_TWAINTRIPLETBEGIN ||
                wParam == MainForm.TN_TWAINTRIPLETEND)
            {
                return TRUE;
            }
            else
            {
                // getAPICallbackCodeFromParm turns the code into a readable name for the log.
                Logger.WriteLine("TwainCallbackProc wParam=" + MainForm.getAPICallbackCodeFromParm(wParam), Logger.INFO);

                // This code delivers one page during acquisition. The page is processed straight
                // into the preview, so with several pages only the last one remains in
                // previewImage.
                if (wParam == Dynarithmic.TwainAPI.DTWAIN_TN_QUERYPAGEDISCARD)
                {
                    // The handle is the page DTWAIN is currently asking about. It is converted to
                    // a GDI bitmap handle on the next line.
                    IntPtr image = Dynarithmic.TwainAPI.DTWAIN_GetCurrentAcquiredImage(SelectedSource);

                    var ptr = Dynarithmic.TwainAPI.DTWAIN_ConvertDIBToBitmap(image, IntPtr.Zero);

                    // The using block disposes this bitmap once the handler returns.
                    // UpdatePreviewImageFromSettings must therefore not keep a reference to it.
                    using (Bitmap bmp = Bitmap.FromHbitmap(ptr, IntPtr.Zero))
                    {
                        // FromHbitmap makes its own copy, so the handle is released at once.
                        MainForm.DeleteObject(ptr);
                        Logger.WriteLine("Obtained an image from DTWAIN.", Logger.INFO);
                        // The DPI written to the bitmap comes from the resolution text in the
                        // settings, so that text must parse as a number. float.Parse throws on
                        // empty text.
                        bmp.SetResolution(float.Parse(currentScanningSettings.Resolution), float.Parse(currentScanningSettings.Resolution));
                        Logger.WriteLine(string.Format("Image width={0}, height={1}, DPI={2}", bmp.Width, bmp.Height, bmp.HorizontalResolution), Logger.INFO);
                        // The page's raw and processed versions replace previewImage before the
                        // handler returns.
                        UpdatePreviewImageFromSettings(bmp);
                    }
                }
                else if (wParam == Dynarithmic.TwainAPI.DTWAIN_TN_GENERALERROR)
                {
                    // A 256-character buffer for the error text, whose capacity is passed as its
                    // limit.
                    var sb = new System.Text.StringBuilder(256);
                    // DTWAIN_GetLastError is called twice, once for the text and once for the
                    // number. Both calls run in sequence, with nothing between them here that sets
                    // a new error.
                    Dynarithmic.TwainAPI.DTWAIN_GetErrorString(Dynarithmic.TwainAPI.DTWAIN_GetLastError(), sb, sb.Capacity);

                    Logger.WriteLine(String.Format("Error {0}: {1}", Dynarithmic.TwainAPI.DTWAIN_GetLastError(), sb.ToString()), Logger.INFO);
                }

                // Every notification returns TRUE, so acquisition goes on no matter which code
                // arrived.
                return TRUE;
            }
        }

        /// <summary>
        /// Called from the Test Settings handler to reprocess an image and from TwainCallbackProc
        /// for a new page. In both cases the caller disposes the bitmap after this returns.
        /// </summary>
        private void UpdatePreviewImageFromSettings(Bitmap image)
        {
            if (previewImage != null)
                previewImage.Clear();
            // Any earlier preview is cleared before it is replaced. The new image is processed
            // with currentScanningSettings, so that field must be set first.
            previewImage = new ScannedImage(currentScanningSettings);
            // Uses the same order as the constructor: the raw image first, then the result of
            // applyImageProcessing as the processed image.
            previewImage.setUnprocessedImage(image);
            previewImage.setImage(previewImage.applyImageProcessing(image));
        }

        /// <summary>
        /// Only this form raises the event. The sender check ignores calls from anywhere else.
        /// </summary>
        private void TestScanStartLoading(object sender, EventArgs e)
        {
            // We use this so that the click event only works when called by another event
            // We want to avoid e.Click and this fixes that
            if (!(sender is SettingsForm))
                return;
            Logger.WriteLine("START Settings Form Scan", Logger.INFO);
            // Blocks a second test while one is running. ScannedImagesDoneLoading enables the
            // button again.
            toolStripTestSettingsButton.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
        }

        private void ScannedImagesDoneLoading(object sender, EventArgs e)
        {
            // We use this so that the click event only works when called by another event
            // We want to avoid e.Click and this fixes that
            if (!(sender is SettingsForm))
                return;

            // ProgressBarForm is only created when the scanner has no progress bar of its own, so
            // it can be null here.
            if (ProgressBarForm != null) {
                ProgressBarForm.Close();
                ProgressBarForm.Dispose();
            }
            Logger.WriteLine("END Settings Form Scan", Logger.INFO);
            // Re-enabled at the end of every scan, success or failure, since each path calls
            // EndScanning.
            toolStripTestSettingsButton.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        private void PaperSizeComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Choosing Custom clears the area to zero and selects the first unit. Units are listed
            // in source order, so that is inches only when the source lists inches first.
            if (PaperSizeComboBox.Text == "Custom") {
                ScanAreaWidth.Value = System.Convert.ToDecimal(0.0);
                ScanAreaHeight.Value = System.Convert.ToDecimal(0.0);
                ScanAreaLeftOffset.Value = System.Convert.ToDecimal(0.0);
                ScanAreaTopOffset.Value = System.Convert.ToDecimal(0.0);
                // A source that reports no acquire area leaves the unit list empty.
                if (ScanAreaUnitComboBox.Items.Count > 0)
                    ScanAreaUnitComboBox.SelectedIndex = 0; // inches is safe
            }
            // This writes to the caller's settings object straight away and applies the size to
            // the source, even if the dialog is later cancelled.
            scanSettings.PaperSize = PaperSizeComboBox.Text;
            // SetPaperSize is called here without opening the source first.
            SetPaperSize(scanSettings, this.SelectedSource);
            // The area fields are shown or hidden for the new choice after the size has been sent
            // to the source.
            HideScanAreaUnlessCustomPaperSize();
        }

        /// <summary>
        /// The alpha channel is dropped and each channel becomes two upper-case hex digits: R 255,
        /// G 0, B 128 gives "#FF0080". The load code reads this format back with
        /// ColorTranslator.FromHtml.
        /// </summary>
        private string getHexColorText(Color color)
        {
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        private void DropoutColor1ColorPicker_Click(object sender, EventArgs e)
        {
            // Cancel keeps the colour shown.
            if (colorDialog.ShowDialog() != DialogResult.OK) return;
            // Both the sample and the hex text are set, but only the hex text is saved.
            this.DropoutColor1Sample.BackColor = colorDialog.Color;
            this.DropoutColor1HexText.Text = getHexColorText(colorDialog.Color);
        }

        /// <summary>
        /// Unchecking clears the hex text and resets the trackbar to 64. The hex text is what
        /// btn_ok_Click and the preview read.
        /// </summary>
        private void DropoutColor1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.DropoutColor1.Checked)
            {
                this.DropoutColor1ColorPicker.Enabled = true;
                this.DropoutColor1HexText.Enabled = true;
                this.color1brightness.Enabled = true;
            }
            else
            {
                this.DropoutColor1ColorPicker.Enabled = false;
                this.DropoutColor1HexText.Enabled = false;
                this.DropoutColor1HexText.Text = "";
                this.color1brightness.Enabled = false;
                // 64 is the midpoint of the trackbar's 0 to 128 range.
                this.color1brightness.Value = 64;
                this.DropoutColor1Sample.BackColor = Color.White;
            }
        }

        private void DropoutColor2ColorPicker_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() != DialogResult.OK) return;
            this.DropoutColor2Sample.BackColor = colorDialog.Color;
            this.DropoutColor2HexText.Text = getHexColorText(colorDialog.Color);
        }

        /// <summary>
        /// This repeats the lock applied in LoadSourceSettings, so the rule also holds when the
        /// mode is changed by hand: the "HP TWAIN USB" source in black and white gets brightness
        /// and contrast fixed at 0.
        /// </summary>
        private void ColorModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (scanSettings.SelectedSourceName.Equals(ScannerHacks.HP_7000_S3) && ColorModeComboBox.Text.Equals("Black & White")) {
                this.BrightnessSetting.Enabled = false;
                this.BrightnessSetting.Value = 0;
            }
            else this.BrightnessSetting.Enabled = true;

            if (scanSettings.SelectedSourceName.Equals(ScannerHacks.HP_7000_S3) && ColorModeComboBox.Text.Equals("Black & White")) {
                this.ContrastSetting.Enabled = false;
                this.ContrastSetting.Value = 0;
            }
            else this.ContrastSetting.Enabled = true;
        }

        /// <summary>
        /// This works the same as DropoutColor1_CheckedChanged. Unchecking empties the hex text
        /// that is saved as "off".
        /// </summary>
        private void DropoutColor2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.DropoutColor2.Checked)
            {
                this.DropoutColor2ColorPicker.Enabled = true;
                this.DropoutColor2HexText.Enabled = true;
                this.color2brightness.Enabled = true;
            }
            else
            {
                this.DropoutColor2ColorPicker.Enabled = false;
                this.DropoutColor2HexText.Enabled = false;
                this.DropoutColor2HexText.Text = "";
                this.color2brightness.Enabled = false;
                this.color2brightness.Value = 64;
                this.DropoutColor2Sample.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Designer layout code that creates and places every control, sets list items, ranges and
        /// starting enabled states, and wires the event handlers. The rest of the form relies on
        /// several values set only here: the combo box item orders, the -5 to 5 spin ranges, the 0
        /// to 128 trackbars and the "TwainSource" label text.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label ScanMethodLabel;
            System.Windows.Forms.Label ScanSideLabel;
            System.Windows.Forms.Label ColorModeLabel;
            System.Windows.Forms.Label ResolutionLabel;
            System.Windows.Forms.Label OrientationLabel;
            System.Windows.Forms.Label WidthLabel;
            System.Windows.Forms.Label HeightLabel;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label BrightnessLabel;
            System.Windows.Forms.Label ContrastLabel;
            System.Windows.Forms.Label ScanAreaUnitLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.SettingsImagePreviewLabel = new System.Windows.Forms.Label();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.settingsImagePreview = new System.Windows.Forms.PictureBox();
            this.SettingsImagePreviewToolstripContainer = new System.Windows.Forms.ToolStripContainer();
            this.PicturePanel = new System.Windows.Forms.Panel();
            this.ScanPreviewToolStrip = new System.Windows.Forms.ToolStrip();
            this.PreviewSizeButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.ZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NormalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ResetZoomButton = new System.Windows.Forms.ToolStripButton();
            this.PreviewRotateButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTestSettingsButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.BlankPageDetectionGroup = new System.Windows.Forms.GroupBox();
            this.DiscardBlankPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.ThresholdLabel = new System.Windows.Forms.Label();
            this.AdvBlankThresholdComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Darken = new System.Windows.Forms.CheckBox();
            this.Despeckle = new System.Windows.Forms.CheckBox();
            this.DespeckleComboBox = new System.Windows.Forms.ComboBox();
            this.DeskewImage = new System.Windows.Forms.CheckBox();
            this.BlackBorderRemoval = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.TiffColorDepth = new System.Windows.Forms.ComboBox();
            this.TiffResolution = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ColorDropoutGroup = new System.Windows.Forms.GroupBox();
            this.color2brightness = new System.Windows.Forms.TrackBar();
            this.color1brightness = new System.Windows.Forms.TrackBar();
            this.DropoutColor2Sample = new System.Windows.Forms.TextBox();
            this.DropoutColor2 = new System.Windows.Forms.CheckBox();
            this.DropoutColor2ColorPicker = new System.Windows.Forms.Button();
            this.DropoutColor2HexText = new System.Windows.Forms.TextBox();
            this.DropoutColor1Sample = new System.Windows.Forms.TextBox();
            this.DropoutColor1 = new System.Windows.Forms.CheckBox();
            this.DropoutColor1ColorPicker = new System.Windows.Forms.Button();
            this.DropoutColor1HexText = new System.Windows.Forms.TextBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.SourceLabel = new System.Windows.Forms.Label();
            this.ScannerAutoBorderDetectCheckBox = new System.Windows.Forms.CheckBox();
            this.ScannerAutoDeskewCheckBox = new System.Windows.Forms.CheckBox();
            this.BrightnessSetting = new System.Windows.Forms.NumericUpDown();
            this.ContrastSetting = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ScanAreaTopOffset = new System.Windows.Forms.NumericUpDown();
            this.ScanAreaLeftOffset = new System.Windows.Forms.NumericUpDown();
            this.ScanAreaHeight = new System.Windows.Forms.NumericUpDown();
            this.ScanAreaWidth = new System.Windows.Forms.NumericUpDown();
            this.ScanAreaUnitComboBox = new System.Windows.Forms.ComboBox();
            this.PaperSizeComboBox = new System.Windows.Forms.ComboBox();
            this.PaperRotationComboBox = new System.Windows.Forms.ComboBox();
            this.ScanSettingsGroupBox = new System.Windows.Forms.GroupBox();
            this.ScannerDTWAINLoggingCheckbox = new System.Windows.Forms.CheckBox();
            this.ScannerShowScannerUICheckbox = new System.Windows.Forms.CheckBox();
            this.ResolutionComboBox = new System.Windows.Forms.ComboBox();
            this.ColorModeComboBox = new System.Windows.Forms.ComboBox();
            this.ScanSideComboBox = new System.Windows.Forms.ComboBox();
            this.ScanMethodComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SettingsTabControl = new System.Windows.Forms.TabControl();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.SignOutAfterUpload = new System.Windows.Forms.CheckBox();
            ScanMethodLabel = new System.Windows.Forms.Label();
            ScanSideLabel = new System.Windows.Forms.Label();
            ColorModeLabel = new System.Windows.Forms.Label();
            ResolutionLabel = new System.Windows.Forms.Label();
            OrientationLabel = new System.Windows.Forms.Label();
            WidthLabel = new System.Windows.Forms.Label();
            HeightLabel = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            BrightnessLabel = new System.Windows.Forms.Label();
            ContrastLabel = new System.Windows.Forms.Label();
            ScanAreaUnitLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.settingsImagePreview)).BeginInit();
            this.SettingsImagePreviewToolstripContainer.ContentPanel.SuspendLayout();
            this.SettingsImagePreviewToolstripContainer.TopToolStripPanel.SuspendLayout();
            this.SettingsImagePreviewToolstripContainer.SuspendLayout();
            this.PicturePanel.SuspendLayout();
            this.ScanPreviewToolStrip.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.BlankPageDetectionGroup.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.ColorDropoutGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.color2brightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color1brightness)).BeginInit();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BrightnessSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContrastSetting)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScanAreaTopOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScanAreaLeftOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScanAreaHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScanAreaWidth)).BeginInit();
            this.ScanSettingsGroupBox.SuspendLayout();
            this.SettingsTabControl.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScanMethodLabel
            // 
            ScanMethodLabel.AutoSize = true;
            ScanMethodLabel.Enabled = false;
            ScanMethodLabel.Location = new System.Drawing.Point(6, 47);
            ScanMethodLabel.Name = "ScanMethodLabel";
            ScanMethodLabel.Size = new System.Drawing.Size(74, 13);
            ScanMethodLabel.TabIndex = 0;
            ScanMethodLabel.Text = "Scan Method:";
            // 
            // ScanSideLabel
            // 
            ScanSideLabel.AutoSize = true;
            ScanSideLabel.Enabled = false;
            ScanSideLabel.Location = new System.Drawing.Point(6, 74);
            ScanSideLabel.Name = "ScanSideLabel";
            ScanSideLabel.Size = new System.Drawing.Size(59, 13);
            ScanSideLabel.TabIndex = 1;
            ScanSideLabel.Text = "Scan Side:";
            // 
            // ColorModeLabel
            // 
            ColorModeLabel.AutoSize = true;
            ColorModeLabel.Enabled = false;
            ColorModeLabel.Location = new System.Drawing.Point(6, 101);
            ColorModeLabel.Name = "ColorModeLabel";
            ColorModeLabel.Size = new System.Drawing.Size(62, 13);
            ColorModeLabel.TabIndex = 2;
            ColorModeLabel.Text = "Scan Color:";
            // 
            // ResolutionLabel
            // 
            ResolutionLabel.AutoSize = true;
            ResolutionLabel.Enabled = false;
            ResolutionLabel.Location = new System.Drawing.Point(6, 128);
            ResolutionLabel.Name = "ResolutionLabel";
            ResolutionLabel.Size = new System.Drawing.Size(87, 13);
            ResolutionLabel.TabIndex = 3;
            ResolutionLabel.Text = "Resolution (DPI):";
            // 
            // OrientationLabel
            // 
            OrientationLabel.AutoSize = true;
            OrientationLabel.Enabled = false;
            OrientationLabel.Location = new System.Drawing.Point(6, 29);
            OrientationLabel.Name = "OrientationLabel";
            OrientationLabel.Size = new System.Drawing.Size(61, 13);
            OrientationLabel.TabIndex = 0;
            OrientationLabel.Text = "Orientation:";
            // 
            // WidthLabel
            // 
            WidthLabel.AutoSize = true;
            WidthLabel.Enabled = false;
            WidthLabel.Location = new System.Drawing.Point(6, 87);
            WidthLabel.Name = "WidthLabel";
            WidthLabel.Size = new System.Drawing.Size(38, 13);
            WidthLabel.TabIndex = 9;
            WidthLabel.Text = "Width:";
            // 
            // HeightLabel
            // 
            HeightLabel.AutoSize = true;
            HeightLabel.Enabled = false;
            HeightLabel.Location = new System.Drawing.Point(6, 114);
            HeightLabel.Name = "HeightLabel";
            HeightLabel.Size = new System.Drawing.Size(41, 13);
            HeightLabel.TabIndex = 11;
            HeightLabel.Text = "Height:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Enabled = false;
            label6.Location = new System.Drawing.Point(166, 87);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(59, 13);
            label6.TabIndex = 19;
            label6.Text = "Left Offset:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Enabled = false;
            label4.Location = new System.Drawing.Point(166, 114);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(60, 13);
            label4.TabIndex = 20;
            label4.Text = "Top Offset:";
            // 
            // BrightnessLabel
            // 
            BrightnessLabel.AutoSize = true;
            BrightnessLabel.Enabled = false;
            BrightnessLabel.Location = new System.Drawing.Point(13, 421);
            BrightnessLabel.Name = "BrightnessLabel";
            BrightnessLabel.Size = new System.Drawing.Size(59, 13);
            BrightnessLabel.TabIndex = 12;
            BrightnessLabel.Text = "Brightness:";
            // 
            // ContrastLabel
            // 
            ContrastLabel.AutoSize = true;
            ContrastLabel.Enabled = false;
            ContrastLabel.Location = new System.Drawing.Point(13, 390);
            ContrastLabel.Name = "ContrastLabel";
            ContrastLabel.Size = new System.Drawing.Size(49, 13);
            ContrastLabel.TabIndex = 13;
            ContrastLabel.Text = "Contrast:";
            // 
            // ScanAreaUnitLabel
            // 
            ScanAreaUnitLabel.AutoSize = true;
            ScanAreaUnitLabel.Enabled = false;
            ScanAreaUnitLabel.Location = new System.Drawing.Point(143, 143);
            ScanAreaUnitLabel.Name = "ScanAreaUnitLabel";
            ScanAreaUnitLabel.Size = new System.Drawing.Size(82, 13);
            ScanAreaUnitLabel.TabIndex = 23;
            ScanAreaUnitLabel.Text = "Scan Area Unit:";
            // 
            // SettingsImagePreviewLabel
            // 
            this.SettingsImagePreviewLabel.AutoSize = true;
            this.SettingsImagePreviewLabel.Enabled = false;
            this.SettingsImagePreviewLabel.Location = new System.Drawing.Point(340, 6);
            this.SettingsImagePreviewLabel.Name = "SettingsImagePreviewLabel";
            this.SettingsImagePreviewLabel.Size = new System.Drawing.Size(363, 13);
            this.SettingsImagePreviewLabel.TabIndex = 7;
            this.SettingsImagePreviewLabel.Text = "Preview settings changes by using the Test Settings button to scan a page.";
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(237, 530);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(92, 30);
            this.btn_cancel.TabIndex = 8;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(139, 530);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(92, 30);
            this.btn_ok.TabIndex = 7;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // settingsImagePreview
            // 
            this.settingsImagePreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsImagePreview.Location = new System.Drawing.Point(0, 0);
            this.settingsImagePreview.Name = "settingsImagePreview";
            this.settingsImagePreview.Size = new System.Drawing.Size(432, 507);
            this.settingsImagePreview.TabIndex = 10;
            this.settingsImagePreview.TabStop = false;
            this.settingsImagePreview.Paint += new System.Windows.Forms.PaintEventHandler(this.settingsImagePreview_Paint);
            this.settingsImagePreview.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.settingsImagePreview_MouseDoubleClick);
            this.settingsImagePreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.settingsImagePreview_MouseDown);
            this.settingsImagePreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.settingsImagePreview_MouseMove);
            this.settingsImagePreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.settingsImagePreview_MouseUp);
            // 
            // SettingsImagePreviewToolstripContainer
            // 
            this.SettingsImagePreviewToolstripContainer.BottomToolStripPanelVisible = false;
            this.SettingsImagePreviewToolstripContainer.ContentPanel.Controls.Add(this.PicturePanel);
            this.SettingsImagePreviewToolstripContainer.ContentPanel.Size = new System.Drawing.Size(432, 507);
            this.SettingsImagePreviewToolstripContainer.LeftToolStripPanelVisible = false;
            this.SettingsImagePreviewToolstripContainer.Location = new System.Drawing.Point(335, 24);
            this.SettingsImagePreviewToolstripContainer.Name = "SettingsImagePreviewToolstripContainer";
            this.SettingsImagePreviewToolstripContainer.RightToolStripPanelVisible = false;
            this.SettingsImagePreviewToolstripContainer.Size = new System.Drawing.Size(432, 532);
            this.SettingsImagePreviewToolstripContainer.TabIndex = 1;
            this.SettingsImagePreviewToolstripContainer.Text = "toolStripContainer1";
            this.SettingsImagePreviewToolstripContainer.TopToolStripPanel.Controls.Add(this.ScanPreviewToolStrip);
            this.SettingsImagePreviewToolstripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // PicturePanel
            // 
            this.PicturePanel.AutoScroll = true;
            this.PicturePanel.AutoSize = true;
            this.PicturePanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.PicturePanel.Controls.Add(this.settingsImagePreview);
            this.PicturePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PicturePanel.Location = new System.Drawing.Point(0, 0);
            this.PicturePanel.Name = "PicturePanel";
            this.PicturePanel.Size = new System.Drawing.Size(432, 507);
            this.PicturePanel.TabIndex = 0;
            // 
            // ScanPreviewToolStrip
            // 
            this.ScanPreviewToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.ScanPreviewToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ScanPreviewToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewSizeButton,
            this.ResetZoomButton,
            this.PreviewRotateButton,
            this.toolStripTestSettingsButton});
            this.ScanPreviewToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.ScanPreviewToolStrip.Location = new System.Drawing.Point(3, 0);
            this.ScanPreviewToolStrip.Name = "ScanPreviewToolStrip";
            this.ScanPreviewToolStrip.Size = new System.Drawing.Size(279, 25);
            this.ScanPreviewToolStrip.TabIndex = 2;
            // 
            // PreviewSizeButton
            // 
            this.PreviewSizeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.PreviewSizeButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZoomToolStripMenuItem,
            this.NormalToolStripMenuItem});
            this.PreviewSizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviewSizeButton.Name = "PreviewSizeButton";
            this.PreviewSizeButton.Size = new System.Drawing.Size(52, 22);
            this.PreviewSizeButton.Text = "Zoom";
            this.PreviewSizeButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.previewStretchButton_DropDownItemClicked);
            // 
            // ZoomToolStripMenuItem
            // 
            this.ZoomToolStripMenuItem.Name = "ZoomToolStripMenuItem";
            this.ZoomToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.ZoomToolStripMenuItem.Text = "Fit Page";
            // 
            // NormalToolStripMenuItem
            // 
            this.NormalToolStripMenuItem.Name = "NormalToolStripMenuItem";
            this.NormalToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.NormalToolStripMenuItem.Text = "Normal";
            // 
            // ResetZoomButton
            // 
            this.ResetZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ResetZoomButton.Enabled = false;
            this.ResetZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ResetZoomButton.Name = "ResetZoomButton";
            this.ResetZoomButton.Size = new System.Drawing.Size(74, 22);
            this.ResetZoomButton.Text = "Reset Zoom";
            this.ResetZoomButton.Click += new System.EventHandler(this.ResetZoomButton_Click);
            // 
            // PreviewRotateButton
            // 
            this.PreviewRotateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.PreviewRotateButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
            this.PreviewRotateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviewRotateButton.Name = "PreviewRotateButton";
            this.PreviewRotateButton.Size = new System.Drawing.Size(65, 22);
            this.PreviewRotateButton.Text = "Rotation";
            this.PreviewRotateButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.PreviewRotateButton_DropDownItemClicked);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem4.Text = "Left";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem5.Text = "Right";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem6.Text = "180 degrees";
            // 
            // toolStripTestSettingsButton
            // 
            this.toolStripTestSettingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripTestSettingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripTestSettingsButton.Name = "toolStripTestSettingsButton";
            this.toolStripTestSettingsButton.Size = new System.Drawing.Size(76, 22);
            this.toolStripTestSettingsButton.Text = "Test Settings";
            this.toolStripTestSettingsButton.Click += new System.EventHandler(this.toolStripTestSettingsButton_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox3);
            this.tabPage3.Controls.Add(this.BlankPageDetectionGroup);
            this.tabPage3.Controls.Add(this.groupBox2);
            this.tabPage3.Controls.Add(this.groupBox4);
            this.tabPage3.Controls.Add(this.ColorDropoutGroup);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(324, 500);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Storage Settings";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // BlankPageDetectionGroup
            // 
            this.BlankPageDetectionGroup.Controls.Add(this.DiscardBlankPagesCheckBox);
            this.BlankPageDetectionGroup.Controls.Add(this.ThresholdLabel);
            this.BlankPageDetectionGroup.Controls.Add(this.AdvBlankThresholdComboBox);
            this.BlankPageDetectionGroup.Location = new System.Drawing.Point(14, 244);
            this.BlankPageDetectionGroup.Name = "BlankPageDetectionGroup";
            this.BlankPageDetectionGroup.Size = new System.Drawing.Size(295, 79);
            this.BlankPageDetectionGroup.TabIndex = 2;
            this.BlankPageDetectionGroup.TabStop = false;
            this.BlankPageDetectionGroup.Text = "Blank Page Detection";
            // 
            // DiscardBlankPagesCheckBox
            // 
            this.DiscardBlankPagesCheckBox.AutoSize = true;
            this.DiscardBlankPagesCheckBox.Checked = true;
            this.DiscardBlankPagesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DiscardBlankPagesCheckBox.Location = new System.Drawing.Point(6, 19);
            this.DiscardBlankPagesCheckBox.Name = "DiscardBlankPagesCheckBox";
            this.DiscardBlankPagesCheckBox.Size = new System.Drawing.Size(123, 17);
            this.DiscardBlankPagesCheckBox.TabIndex = 4;
            this.DiscardBlankPagesCheckBox.Text = "Discard blank pages";
            this.DiscardBlankPagesCheckBox.UseVisualStyleBackColor = true;
            // 
            // ThresholdLabel
            // 
            this.ThresholdLabel.AutoSize = true;
            this.ThresholdLabel.Location = new System.Drawing.Point(18, 46);
            this.ThresholdLabel.Name = "ThresholdLabel";
            this.ThresholdLabel.Size = new System.Drawing.Size(65, 13);
            this.ThresholdLabel.TabIndex = 3;
            this.ThresholdLabel.Text = "Threshold %";
            // 
            // AdvBlankThresholdComboBox
            // 
            this.AdvBlankThresholdComboBox.FormattingEnabled = true;
            this.AdvBlankThresholdComboBox.Location = new System.Drawing.Point(92, 43);
            this.AdvBlankThresholdComboBox.Name = "AdvBlankThresholdComboBox";
            this.AdvBlankThresholdComboBox.Size = new System.Drawing.Size(185, 21);
            this.AdvBlankThresholdComboBox.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Darken);
            this.groupBox2.Controls.Add(this.Despeckle);
            this.groupBox2.Controls.Add(this.DespeckleComboBox);
            this.groupBox2.Controls.Add(this.DeskewImage);
            this.groupBox2.Controls.Add(this.BlackBorderRemoval);
            this.groupBox2.Location = new System.Drawing.Point(14, 111);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(295, 125);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Post Scan Image Clean up";
            // 
            // Darken
            // 
            this.Darken.AutoSize = true;
            this.Darken.Location = new System.Drawing.Point(6, 95);
            this.Darken.Name = "Darken";
            this.Darken.Size = new System.Drawing.Size(61, 17);
            this.Darken.TabIndex = 4;
            this.Darken.Text = "Darken";
            this.Darken.UseVisualStyleBackColor = true;
            // 
            // Despeckle
            // 
            this.Despeckle.AutoSize = true;
            this.Despeckle.Location = new System.Drawing.Point(6, 72);
            this.Despeckle.Name = "Despeckle";
            this.Despeckle.Size = new System.Drawing.Size(77, 17);
            this.Despeckle.TabIndex = 3;
            this.Despeckle.Text = "Despeckle";
            this.Despeckle.UseVisualStyleBackColor = true;
            // 
            // DespeckleComboBox
            // 
            this.DespeckleComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DespeckleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DespeckleComboBox.FormattingEnabled = true;
            this.DespeckleComboBox.Items.AddRange(new object[] {
            "Low",
            "Medium",
            "High"});
            this.DespeckleComboBox.Location = new System.Drawing.Point(96, 70);
            this.DespeckleComboBox.Name = "DespeckleComboBox";
            this.DespeckleComboBox.Size = new System.Drawing.Size(185, 21);
            this.DespeckleComboBox.TabIndex = 2;
            this.DespeckleComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            // 
            // DeskewImage
            // 
            this.DeskewImage.AutoSize = true;
            this.DeskewImage.Location = new System.Drawing.Point(6, 49);
            this.DeskewImage.Name = "DeskewImage";
            this.DeskewImage.Size = new System.Drawing.Size(88, 17);
            this.DeskewImage.TabIndex = 1;
            this.DeskewImage.Text = "Auto deskew";
            this.DeskewImage.UseVisualStyleBackColor = true;
            // 
            // BlackBorderRemoval
            // 
            this.BlackBorderRemoval.AutoSize = true;
            this.BlackBorderRemoval.Location = new System.Drawing.Point(6, 26);
            this.BlackBorderRemoval.Name = "BlackBorderRemoval";
            this.BlackBorderRemoval.Size = new System.Drawing.Size(126, 17);
            this.BlackBorderRemoval.TabIndex = 0;
            this.BlackBorderRemoval.Text = "Black border removal";
            this.BlackBorderRemoval.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.TiffColorDepth);
            this.groupBox4.Controls.Add(this.TiffResolution);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Location = new System.Drawing.Point(14, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(295, 90);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "TIFF Storage";
            // 
            // TiffColorDepth
            // 
            this.TiffColorDepth.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.TiffColorDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TiffColorDepth.FormattingEnabled = true;
            this.TiffColorDepth.Location = new System.Drawing.Point(96, 57);
            this.TiffColorDepth.Name = "TiffColorDepth";
            this.TiffColorDepth.Size = new System.Drawing.Size(185, 21);
            this.TiffColorDepth.TabIndex = 5;
            this.TiffColorDepth.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            // 
            // TiffResolution
            // 
            this.TiffResolution.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.TiffResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TiffResolution.FormattingEnabled = true;
            this.TiffResolution.Items.AddRange(new object[] {
            "200",
            "240",
            "300"});
            this.TiffResolution.Location = new System.Drawing.Point(96, 26);
            this.TiffResolution.Name = "TiffResolution";
            this.TiffResolution.Size = new System.Drawing.Size(185, 21);
            this.TiffResolution.TabIndex = 4;
            this.TiffResolution.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Color mode:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Resolution (DPI):";
            // 
            // ColorDropoutGroup
            // 
            this.ColorDropoutGroup.Controls.Add(this.color2brightness);
            this.ColorDropoutGroup.Controls.Add(this.color1brightness);
            this.ColorDropoutGroup.Controls.Add(this.DropoutColor2Sample);
            this.ColorDropoutGroup.Controls.Add(this.DropoutColor2);
            this.ColorDropoutGroup.Controls.Add(this.DropoutColor2ColorPicker);
            this.ColorDropoutGroup.Controls.Add(this.DropoutColor2HexText);
            this.ColorDropoutGroup.Controls.Add(this.DropoutColor1Sample);
            this.ColorDropoutGroup.Controls.Add(this.DropoutColor1);
            this.ColorDropoutGroup.Controls.Add(this.DropoutColor1ColorPicker);
            this.ColorDropoutGroup.Controls.Add(this.DropoutColor1HexText);
            this.ColorDropoutGroup.Location = new System.Drawing.Point(14, 331);
            this.ColorDropoutGroup.Margin = new System.Windows.Forms.Padding(2);
            this.ColorDropoutGroup.Name = "ColorDropoutGroup";
            this.ColorDropoutGroup.Padding = new System.Windows.Forms.Padding(2);
            this.ColorDropoutGroup.Size = new System.Drawing.Size(295, 100);
            this.ColorDropoutGroup.TabIndex = 5;
            this.ColorDropoutGroup.TabStop = false;
            this.ColorDropoutGroup.Text = "Color Dropout";
            // 
            // color2brightness
            // 
            this.color2brightness.AutoSize = false;
            this.color2brightness.BackColor = System.Drawing.SystemColors.Window;
            this.color2brightness.Enabled = false;
            this.color2brightness.Location = new System.Drawing.Point(185, 64);
            this.color2brightness.Maximum = 128;
            this.color2brightness.Name = "color2brightness";
            this.color2brightness.Size = new System.Drawing.Size(96, 27);
            this.color2brightness.TabIndex = 12;
            this.color2brightness.TickFrequency = 32;
            this.color2brightness.Value = 128;
            // 
            // color1brightness
            // 
            this.color1brightness.AutoSize = false;
            this.color1brightness.BackColor = System.Drawing.SystemColors.Window;
            this.color1brightness.Enabled = false;
            this.color1brightness.Location = new System.Drawing.Point(185, 27);
            this.color1brightness.Maximum = 128;
            this.color1brightness.Name = "color1brightness";
            this.color1brightness.Size = new System.Drawing.Size(96, 27);
            this.color1brightness.TabIndex = 11;
            this.color1brightness.TickFrequency = 32;
            this.color1brightness.Value = 128;
            // 
            // DropoutColor2Sample
            // 
            this.DropoutColor2Sample.Enabled = false;
            this.DropoutColor2Sample.Location = new System.Drawing.Point(158, 67);
            this.DropoutColor2Sample.Margin = new System.Windows.Forms.Padding(2);
            this.DropoutColor2Sample.Name = "DropoutColor2Sample";
            this.DropoutColor2Sample.ReadOnly = true;
            this.DropoutColor2Sample.Size = new System.Drawing.Size(20, 20);
            this.DropoutColor2Sample.TabIndex = 10;
            // 
            // DropoutColor2
            // 
            this.DropoutColor2.AutoSize = true;
            this.DropoutColor2.Location = new System.Drawing.Point(6, 67);
            this.DropoutColor2.Margin = new System.Windows.Forms.Padding(2);
            this.DropoutColor2.Name = "DropoutColor2";
            this.DropoutColor2.Size = new System.Drawing.Size(62, 17);
            this.DropoutColor2.TabIndex = 9;
            this.DropoutColor2.Text = "Color 2:";
            this.DropoutColor2.UseVisualStyleBackColor = true;
            this.DropoutColor2.CheckedChanged += new System.EventHandler(this.DropoutColor2_CheckedChanged);
            // 
            // DropoutColor2ColorPicker
            // 
            this.DropoutColor2ColorPicker.BackColor = System.Drawing.Color.White;
            this.DropoutColor2ColorPicker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DropoutColor2ColorPicker.BackgroundImage")));
            this.DropoutColor2ColorPicker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.DropoutColor2ColorPicker.Enabled = false;
            this.DropoutColor2ColorPicker.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DropoutColor2ColorPicker.Location = new System.Drawing.Point(128, 67);
            this.DropoutColor2ColorPicker.Margin = new System.Windows.Forms.Padding(2);
            this.DropoutColor2ColorPicker.Name = "DropoutColor2ColorPicker";
            this.DropoutColor2ColorPicker.Size = new System.Drawing.Size(20, 20);
            this.DropoutColor2ColorPicker.TabIndex = 8;
            this.DropoutColor2ColorPicker.UseVisualStyleBackColor = false;
            this.DropoutColor2ColorPicker.Click += new System.EventHandler(this.DropoutColor2ColorPicker_Click);
            // 
            // DropoutColor2HexText
            // 
            this.DropoutColor2HexText.Enabled = false;
            this.DropoutColor2HexText.Location = new System.Drawing.Point(70, 67);
            this.DropoutColor2HexText.Margin = new System.Windows.Forms.Padding(2);
            this.DropoutColor2HexText.Name = "DropoutColor2HexText";
            this.DropoutColor2HexText.ReadOnly = true;
            this.DropoutColor2HexText.Size = new System.Drawing.Size(49, 20);
            this.DropoutColor2HexText.TabIndex = 7;
            // 
            // DropoutColor1Sample
            // 
            this.DropoutColor1Sample.Enabled = false;
            this.DropoutColor1Sample.Location = new System.Drawing.Point(158, 30);
            this.DropoutColor1Sample.Margin = new System.Windows.Forms.Padding(2);
            this.DropoutColor1Sample.Name = "DropoutColor1Sample";
            this.DropoutColor1Sample.ReadOnly = true;
            this.DropoutColor1Sample.Size = new System.Drawing.Size(20, 20);
            this.DropoutColor1Sample.TabIndex = 6;
            // 
            // DropoutColor1
            // 
            this.DropoutColor1.AutoSize = true;
            this.DropoutColor1.Location = new System.Drawing.Point(6, 30);
            this.DropoutColor1.Margin = new System.Windows.Forms.Padding(2);
            this.DropoutColor1.Name = "DropoutColor1";
            this.DropoutColor1.Size = new System.Drawing.Size(62, 17);
            this.DropoutColor1.TabIndex = 5;
            this.DropoutColor1.Text = "Color 1:";
            this.DropoutColor1.UseVisualStyleBackColor = true;
            this.DropoutColor1.CheckedChanged += new System.EventHandler(this.DropoutColor1_CheckedChanged);
            // 
            // DropoutColor1ColorPicker
            // 
            this.DropoutColor1ColorPicker.BackColor = System.Drawing.Color.White;
            this.DropoutColor1ColorPicker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DropoutColor1ColorPicker.BackgroundImage")));
            this.DropoutColor1ColorPicker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.DropoutColor1ColorPicker.Enabled = false;
            this.DropoutColor1ColorPicker.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DropoutColor1ColorPicker.Location = new System.Drawing.Point(128, 30);
            this.DropoutColor1ColorPicker.Margin = new System.Windows.Forms.Padding(2);
            this.DropoutColor1ColorPicker.Name = "DropoutColor1ColorPicker";
            this.DropoutColor1ColorPicker.Size = new System.Drawing.Size(20, 20);
            this.DropoutColor1ColorPicker.TabIndex = 2;
            this.DropoutColor1ColorPicker.UseVisualStyleBackColor = false;
            this.DropoutColor1ColorPicker.Click += new System.EventHandler(this.DropoutColor1ColorPicker_Click);
            // 
            // DropoutColor1HexText
            // 
            this.DropoutColor1HexText.Enabled = false;
            this.DropoutColor1HexText.Location = new System.Drawing.Point(70, 30);
            this.DropoutColor1HexText.Margin = new System.Windows.Forms.Padding(2);
            this.DropoutColor1HexText.Name = "DropoutColor1HexText";
            this.DropoutColor1HexText.ReadOnly = true;
            this.DropoutColor1HexText.Size = new System.Drawing.Size(49, 20);
            this.DropoutColor1HexText.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.SourceLabel);
            this.tabPage1.Controls.Add(this.ScannerAutoBorderDetectCheckBox);
            this.tabPage1.Controls.Add(this.ScannerAutoDeskewCheckBox);
            this.tabPage1.Controls.Add(this.BrightnessSetting);
            this.tabPage1.Controls.Add(this.ContrastSetting);
            this.tabPage1.Controls.Add(ContrastLabel);
            this.tabPage1.Controls.Add(BrightnessLabel);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.ScanSettingsGroupBox);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(324, 500);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Scanner Settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // SourceLabel
            // 
            this.SourceLabel.AutoSize = true;
            this.SourceLabel.Location = new System.Drawing.Point(106, 18);
            this.SourceLabel.Name = "SourceLabel";
            this.SourceLabel.Size = new System.Drawing.Size(70, 13);
            this.SourceLabel.TabIndex = 20;
            this.SourceLabel.Text = "TwainSource";
            // 
            // ScannerAutoBorderDetectCheckBox
            // 
            this.ScannerAutoBorderDetectCheckBox.AutoSize = true;
            this.ScannerAutoBorderDetectCheckBox.Checked = true;
            this.ScannerAutoBorderDetectCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ScannerAutoBorderDetectCheckBox.Enabled = false;
            this.ScannerAutoBorderDetectCheckBox.Location = new System.Drawing.Point(176, 388);
            this.ScannerAutoBorderDetectCheckBox.Name = "ScannerAutoBorderDetectCheckBox";
            this.ScannerAutoBorderDetectCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ScannerAutoBorderDetectCheckBox.Size = new System.Drawing.Size(117, 17);
            this.ScannerAutoBorderDetectCheckBox.TabIndex = 19;
            this.ScannerAutoBorderDetectCheckBox.Text = "Auto Border Detect";
            this.ScannerAutoBorderDetectCheckBox.UseVisualStyleBackColor = true;
            // 
            // ScannerAutoDeskewCheckBox
            // 
            this.ScannerAutoDeskewCheckBox.AutoSize = true;
            this.ScannerAutoDeskewCheckBox.Checked = true;
            this.ScannerAutoDeskewCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ScannerAutoDeskewCheckBox.Enabled = false;
            this.ScannerAutoDeskewCheckBox.Location = new System.Drawing.Point(176, 411);
            this.ScannerAutoDeskewCheckBox.Name = "ScannerAutoDeskewCheckBox";
            this.ScannerAutoDeskewCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ScannerAutoDeskewCheckBox.Size = new System.Drawing.Size(90, 17);
            this.ScannerAutoDeskewCheckBox.TabIndex = 18;
            this.ScannerAutoDeskewCheckBox.Text = "Auto Deskew";
            this.ScannerAutoDeskewCheckBox.UseVisualStyleBackColor = true;
            // 
            // BrightnessSetting
            // 
            this.BrightnessSetting.Enabled = false;
            this.BrightnessSetting.Location = new System.Drawing.Point(74, 418);
            this.BrightnessSetting.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.BrightnessSetting.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            -2147483648});
            this.BrightnessSetting.Name = "BrightnessSetting";
            this.BrightnessSetting.Size = new System.Drawing.Size(43, 20);
            this.BrightnessSetting.TabIndex = 16;
            this.BrightnessSetting.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ContrastSetting
            // 
            this.ContrastSetting.Enabled = false;
            this.ContrastSetting.Location = new System.Drawing.Point(74, 388);
            this.ContrastSetting.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.ContrastSetting.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            -2147483648});
            this.ContrastSetting.Name = "ContrastSetting";
            this.ContrastSetting.Size = new System.Drawing.Size(43, 20);
            this.ContrastSetting.TabIndex = 14;
            this.ContrastSetting.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(ScanAreaUnitLabel);
            this.groupBox1.Controls.Add(this.ScanAreaTopOffset);
            this.groupBox1.Controls.Add(this.ScanAreaLeftOffset);
            this.groupBox1.Controls.Add(label4);
            this.groupBox1.Controls.Add(label6);
            this.groupBox1.Controls.Add(this.ScanAreaHeight);
            this.groupBox1.Controls.Add(this.ScanAreaWidth);
            this.groupBox1.Controls.Add(this.ScanAreaUnitComboBox);
            this.groupBox1.Controls.Add(HeightLabel);
            this.groupBox1.Controls.Add(WidthLabel);
            this.groupBox1.Controls.Add(this.PaperSizeComboBox);
            this.groupBox1.Controls.Add(this.PaperRotationComboBox);
            this.groupBox1.Controls.Add(OrientationLabel);
            this.groupBox1.Location = new System.Drawing.Point(7, 208);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 170);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Scan Area";
            // 
            // ScanAreaTopOffset
            // 
            this.ScanAreaTopOffset.DecimalPlaces = 1;
            this.ScanAreaTopOffset.Enabled = false;
            this.ScanAreaTopOffset.Location = new System.Drawing.Point(237, 112);
            this.ScanAreaTopOffset.Name = "ScanAreaTopOffset";
            this.ScanAreaTopOffset.Size = new System.Drawing.Size(66, 20);
            this.ScanAreaTopOffset.TabIndex = 22;
            this.ScanAreaTopOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ScanAreaLeftOffset
            // 
            this.ScanAreaLeftOffset.DecimalPlaces = 1;
            this.ScanAreaLeftOffset.Enabled = false;
            this.ScanAreaLeftOffset.Location = new System.Drawing.Point(237, 85);
            this.ScanAreaLeftOffset.Name = "ScanAreaLeftOffset";
            this.ScanAreaLeftOffset.Size = new System.Drawing.Size(66, 20);
            this.ScanAreaLeftOffset.TabIndex = 21;
            this.ScanAreaLeftOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ScanAreaHeight
            // 
            this.ScanAreaHeight.DecimalPlaces = 1;
            this.ScanAreaHeight.Enabled = false;
            this.ScanAreaHeight.Location = new System.Drawing.Point(67, 112);
            this.ScanAreaHeight.Name = "ScanAreaHeight";
            this.ScanAreaHeight.Size = new System.Drawing.Size(66, 20);
            this.ScanAreaHeight.TabIndex = 18;
            this.ScanAreaHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ScanAreaWidth
            // 
            this.ScanAreaWidth.DecimalPlaces = 1;
            this.ScanAreaWidth.Enabled = false;
            this.ScanAreaWidth.Location = new System.Drawing.Point(67, 85);
            this.ScanAreaWidth.Name = "ScanAreaWidth";
            this.ScanAreaWidth.Size = new System.Drawing.Size(66, 20);
            this.ScanAreaWidth.TabIndex = 15;
            this.ScanAreaWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ScanAreaUnitComboBox
            // 
            this.ScanAreaUnitComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ScanAreaUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ScanAreaUnitComboBox.Enabled = false;
            this.ScanAreaUnitComboBox.FormattingEnabled = true;
            this.ScanAreaUnitComboBox.Location = new System.Drawing.Point(237, 140);
            this.ScanAreaUnitComboBox.Name = "ScanAreaUnitComboBox";
            this.ScanAreaUnitComboBox.Size = new System.Drawing.Size(65, 21);
            this.ScanAreaUnitComboBox.TabIndex = 13;
            this.ScanAreaUnitComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            // 
            // PaperSizeComboBox
            // 
            this.PaperSizeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.PaperSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PaperSizeComboBox.Enabled = false;
            this.PaperSizeComboBox.FormattingEnabled = true;
            this.PaperSizeComboBox.Items.AddRange(new object[] {
            "Custom"});
            this.PaperSizeComboBox.Location = new System.Drawing.Point(6, 53);
            this.PaperSizeComboBox.Name = "PaperSizeComboBox";
            this.PaperSizeComboBox.Size = new System.Drawing.Size(296, 21);
            this.PaperSizeComboBox.TabIndex = 7;
            this.PaperSizeComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            this.PaperSizeComboBox.SelectionChangeCommitted += new System.EventHandler(this.PaperSizeComboBox_SelectionChangeCommitted);
            // 
            // PaperRotationComboBox
            // 
            this.PaperRotationComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.PaperRotationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PaperRotationComboBox.Enabled = false;
            this.PaperRotationComboBox.FormattingEnabled = true;
            this.PaperRotationComboBox.Items.AddRange(new object[] {
            "0°",
            "90°",
            "180°",
            "270°"});
            this.PaperRotationComboBox.Location = new System.Drawing.Point(73, 26);
            this.PaperRotationComboBox.Name = "PaperRotationComboBox";
            this.PaperRotationComboBox.Size = new System.Drawing.Size(98, 21);
            this.PaperRotationComboBox.TabIndex = 7;
            this.PaperRotationComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            // 
            // ScanSettingsGroupBox
            // 
            this.ScanSettingsGroupBox.Controls.Add(this.ScannerDTWAINLoggingCheckbox);
            this.ScanSettingsGroupBox.Controls.Add(this.ScannerShowScannerUICheckbox);
            this.ScanSettingsGroupBox.Controls.Add(this.ResolutionComboBox);
            this.ScanSettingsGroupBox.Controls.Add(this.ColorModeComboBox);
            this.ScanSettingsGroupBox.Controls.Add(this.ScanSideComboBox);
            this.ScanSettingsGroupBox.Controls.Add(this.ScanMethodComboBox);
            this.ScanSettingsGroupBox.Controls.Add(ResolutionLabel);
            this.ScanSettingsGroupBox.Controls.Add(ColorModeLabel);
            this.ScanSettingsGroupBox.Controls.Add(ScanSideLabel);
            this.ScanSettingsGroupBox.Controls.Add(ScanMethodLabel);
            this.ScanSettingsGroupBox.Location = new System.Drawing.Point(7, 46);
            this.ScanSettingsGroupBox.Name = "ScanSettingsGroupBox";
            this.ScanSettingsGroupBox.Size = new System.Drawing.Size(311, 156);
            this.ScanSettingsGroupBox.TabIndex = 2;
            this.ScanSettingsGroupBox.TabStop = false;
            this.ScanSettingsGroupBox.Text = "Scan Settings";
            // 
            // ScannerDTWAINLoggingCheckbox
            // 
            this.ScannerDTWAINLoggingCheckbox.AutoSize = true;
            this.ScannerDTWAINLoggingCheckbox.Location = new System.Drawing.Point(195, 20);
            this.ScannerDTWAINLoggingCheckbox.Name = "ScannerDTWAINLoggingCheckbox";
            this.ScannerDTWAINLoggingCheckbox.Size = new System.Drawing.Size(111, 17);
            this.ScannerDTWAINLoggingCheckbox.TabIndex = 22;
            this.ScannerDTWAINLoggingCheckbox.Text = "DTWAIN Logging";
            this.ScannerDTWAINLoggingCheckbox.UseVisualStyleBackColor = true;
            // 
            // ScannerShowScannerUICheckbox
            // 
            this.ScannerShowScannerUICheckbox.AutoSize = true;
            this.ScannerShowScannerUICheckbox.Enabled = false;
            this.ScannerShowScannerUICheckbox.Location = new System.Drawing.Point(9, 21);
            this.ScannerShowScannerUICheckbox.Name = "ScannerShowScannerUICheckbox";
            this.ScannerShowScannerUICheckbox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ScannerShowScannerUICheckbox.Size = new System.Drawing.Size(166, 17);
            this.ScannerShowScannerUICheckbox.TabIndex = 21;
            this.ScannerShowScannerUICheckbox.Text = "Show Scanner User Interface";
            this.ScannerShowScannerUICheckbox.UseVisualStyleBackColor = true;
            // 
            // ResolutionComboBox
            // 
            this.ResolutionComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ResolutionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ResolutionComboBox.Enabled = false;
            this.ResolutionComboBox.FormattingEnabled = true;
            this.ResolutionComboBox.Items.AddRange(new object[] {
            "75",
            "100",
            "200",
            "300",
            "600",
            "1200"});
            this.ResolutionComboBox.Location = new System.Drawing.Point(102, 125);
            this.ResolutionComboBox.Name = "ResolutionComboBox";
            this.ResolutionComboBox.Size = new System.Drawing.Size(200, 21);
            this.ResolutionComboBox.TabIndex = 6;
            this.ResolutionComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            // 
            // ColorModeComboBox
            // 
            this.ColorModeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ColorModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColorModeComboBox.Enabled = false;
            this.ColorModeComboBox.FormattingEnabled = true;
            this.ColorModeComboBox.Location = new System.Drawing.Point(102, 98);
            this.ColorModeComboBox.Name = "ColorModeComboBox";
            this.ColorModeComboBox.Size = new System.Drawing.Size(200, 21);
            this.ColorModeComboBox.TabIndex = 5;
            this.ColorModeComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            this.ColorModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ColorModeComboBox_SelectedIndexChanged);
            // 
            // ScanSideComboBox
            // 
            this.ScanSideComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ScanSideComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ScanSideComboBox.Enabled = false;
            this.ScanSideComboBox.FormattingEnabled = true;
            this.ScanSideComboBox.Items.AddRange(new object[] {
            "Simplex",
            "Duplex"});
            this.ScanSideComboBox.Location = new System.Drawing.Point(102, 71);
            this.ScanSideComboBox.Name = "ScanSideComboBox";
            this.ScanSideComboBox.Size = new System.Drawing.Size(200, 21);
            this.ScanSideComboBox.TabIndex = 4;
            this.ScanSideComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            // 
            // ScanMethodComboBox
            // 
            this.ScanMethodComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ScanMethodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ScanMethodComboBox.Enabled = false;
            this.ScanMethodComboBox.FormattingEnabled = true;
            this.ScanMethodComboBox.Items.AddRange(new object[] {
            "ADF",
            "Flatbed"});
            this.ScanMethodComboBox.Location = new System.Drawing.Point(102, 44);
            this.ScanMethodComboBox.Name = "ScanMethodComboBox";
            this.ScanMethodComboBox.Size = new System.Drawing.Size(200, 21);
            this.ScanMethodComboBox.TabIndex = 3;
            this.ScanMethodComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "TWAIN source:";
            // 
            // SettingsTabControl
            // 
            this.SettingsTabControl.Controls.Add(this.tabPage1);
            this.SettingsTabControl.Controls.Add(this.tabPage3);
            this.SettingsTabControl.Location = new System.Drawing.Point(1, 2);
            this.SettingsTabControl.Name = "SettingsTabControl";
            this.SettingsTabControl.SelectedIndex = 0;
            this.SettingsTabControl.Size = new System.Drawing.Size(332, 526);
            this.SettingsTabControl.TabIndex = 0;
            this.SettingsTabControl.SelectedIndexChanged += new System.EventHandler(this.SettingsTabControl_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.SignOutAfterUpload);
            this.groupBox3.Location = new System.Drawing.Point(14, 440);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(295, 49);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "User Interface";
            // 
            // SignOutAfterUpload
            // 
            this.SignOutAfterUpload.AutoSize = true;
            this.SignOutAfterUpload.Location = new System.Drawing.Point(6, 20);
            this.SignOutAfterUpload.Name = "SignOutAfterUpload";
            this.SignOutAfterUpload.Size = new System.Drawing.Size(168, 17);
            this.SignOutAfterUpload.TabIndex = 0;
            this.SignOutAfterUpload.Text = "Sign out after uploading batch";
            this.SignOutAfterUpload.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(773, 568);
            this.ControlBox = false;
            this.Controls.Add(this.SettingsImagePreviewToolstripContainer);
            this.Controls.Add(this.SettingsImagePreviewLabel);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.SettingsTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.settingsImagePreview)).EndInit();
            this.SettingsImagePreviewToolstripContainer.ContentPanel.ResumeLayout(false);
            this.SettingsImagePreviewToolstripContainer.ContentPanel.PerformLayout();
            this.SettingsImagePreviewToolstripContainer.TopToolStripPanel.ResumeLayout(false);
            this.SettingsImagePreviewToolstripContainer.TopToolStripPanel.PerformLayout();
            this.SettingsImagePreviewToolstripContainer.ResumeLayout(false);
            this.SettingsImagePreviewToolstripContainer.PerformLayout();
            this.PicturePanel.ResumeLayout(false);
            this.ScanPreviewToolStrip.ResumeLayout(false);
            this.ScanPreviewToolStrip.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.BlankPageDetectionGroup.ResumeLayout(false);
            this.BlankPageDetectionGroup.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ColorDropoutGroup.ResumeLayout(false);
            this.ColorDropoutGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.color2brightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color1brightness)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BrightnessSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContrastSetting)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScanAreaTopOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScanAreaLeftOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScanAreaHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScanAreaWidth)).EndInit();
            this.ScanSettingsGroupBox.ResumeLayout(false);
            this.ScanSettingsGroupBox.PerformLayout();
            this.SettingsTabControl.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
