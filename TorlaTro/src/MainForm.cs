/*
 * Drives one batch of document pages from acquisition to upload. Pages come either from a TWAIN
 * scanner, through DTWAIN callbacks on the UI thread, or from multi-page TIF files on a
 * BackgroundWorker. Each page becomes a ScanTreeNode in DocumentTree and is posted to an
 * ActionBlock, which runs image processing and barcode reading on up to eight threads. Once that
 * block completes, addNewlyScannedDocuments settles the node labels, and UpdateInfoLabel runs
 * CheckMissingBarcodeSupport, which colours bad or unsupported missing barcodes red and counts
 * them. UploadBatch checks those counts, then a worker packs every node into one DocumentData for
 * the EvnoTra connection; a successful upload resets the batch through initSettings.
 */
namespace TorlaTro
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing.Text;
    using System.Windows.Forms;
    using System.Text;
    using DTWAIN = Dynarithmic.TwainAPI;
    using System.Threading.Tasks.Dataflow;
    using System.Drawing.Printing;
    using BitMiracle.LibTiff.Classic;
    using System.Diagnostics;
    using System.Threading;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class provides the main user interface and logic for the graphical user interface (GUI).
    /// It provides the user with scan,scan and upload, import and delete image commands,
    /// accesses the Scanner and TIF - reading (or writing) and
    /// sets all the propeties needed for the scanning service.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Used as MaxDegreeOfParallelism for both the scan and the import ActionBlock, so at most
        /// eight pages run through processScannedImage at the same moment.
        /// </summary>
        private const int IMG_THREADS_PROCESSING = 8;
        private const int IMG_MAX_QUEUE_SIZE = 16;
        /// <summary>
        /// DTWAIN functions take and return int flags, so calls are passed these values and their
        /// results are compared against them rather than against C# bool.
        /// </summary>
        private const int TRUE = 1;
        private const int FALSE = 0;
        private const string TEXT_IMPORTING_IMAGE = "Importing image...";
        /// <summary>
        /// Label text that marks a page without a barcode. BarcodeScanner.scan results are compared
        /// with it, CheckMissingBarcodeSupport and UploadBatchWorker_DoWork test node text against
        /// it, and ClearBarcodeButton_Click writes it.
        /// </summary>
        public const string TEXT_MISSING_BARCODE = "Missing Barcode";
        // TWAIN notifications that are passed on without logging
        internal const int TN_TRANSFERSTRIPREADY = 1022;
        internal const int TN_TRANSFERSTRIPDONE = 1023;
        internal const int TN_TWAINTRIPLETBEGIN = 1183;
        internal const int TN_TWAINTRIPLETEND = 1184;
        /// <summary>
        /// DTWAIN last-error value that SelectTwainSource reads as the user closing the source
        /// dialog; it then returns true without showing an error.
        /// </summary>
        private const int ERR_SOURCE_SELECTION_CANCELLED = -1050;
        // UI properties/members
        private IntPtr dsSelectedSource = IntPtr.Zero;
        /// <summary>
        /// Created in MainForm_Load and replaced in ChangeLiveConnectURLButton_Click. It is passed
        /// by ref to the login and URL forms, supplies sUserId, sBatchImportDirectory and
        /// saMissingBarcodeSupport, and performs SendDocumentData.
        /// </summary>
        private EvnoTra.EvnoTraScanning connection;
        /// <summary>
        /// These two counters are reset and recounted by CheckMissingBarcodeSupport, and
        /// UploadBatch and UpdateInfoLabel read them only right after that call, so their values
        /// always match the current tree.
        /// </summary>
        private int iMissingBarcodeCount = 0;
        private int iErroneousMissingBarcodeCount = 0;
        /// <summary>
        /// initSettings creates a new instance on every run, and the settings forms receive it by
        /// ref, so no other object should keep an older reference to it.
        /// </summary>
        private ScanSettings scanSettings;
        private AboutDialog AboutDialog;
        private ScanPreviewToolbarManager scanPreviewToolbarManager;
        private KeyboardShortcutManager keyboardShortcutManager;
        private PictureBoxSelectZoom pictureBoxSelectZoom;
        private TreeViewBarcodeEntry treeViewBarcodeEntry;
        /// <summary>
        /// Built on the first import only. Later imports reuse the same dialog with the
        /// configuration it was first given.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private PrintDialog printDialog;
        private PrintDocument printDoc;
        private ScannerHacks scannerHacks;
        /// <summary>
        /// One slot shared by scan, import, upload and batch delete. Each operation assigns a new
        /// ProgressForm, and that operation's completion path closes and disposes it.
        /// </summary>
        private ProgressForm ProgressBarForm;
        /// <summary>
        /// Holds the embedded monospace font. It stays alive for the form's lifetime because
        /// DocumentTree.Font comes from it, and BarcodeEntryForm and SettingsForm receive it too.
        /// </summary>
        private PrivateFontCollection pfc;
        /// <summary>
        /// StartLoadingImages is raised before a scan or import begins. DoneLoadingImages is raised
        /// by EndScanning or by the import worker's completion. initSettings attaches both
        /// handlers.
        /// </summary>
        private event EventHandler StartLoadingImages;
        private event EventHandler DoneLoadingImages;
        /// <summary>
        /// Paths of every TIF imported into the current batch. They are deleted from disk after a
        /// successful upload, and initSettings empties the list so a later batch cannot delete them
        /// again.
        /// </summary>
        private ArrayList ImportedFiles = new ArrayList();
        /// <summary>
        /// Lets DocumentTree_AfterSelect restore the background of the node that was highlighted
        /// before.
        /// </summary>
        private TreeNode _lastSelectedNode = null;

        /// <summary>
        /// Recreated at the start of each scan or import. Completion is requested from
        /// TwainCallbackProc for a scan and after the file loop for an import, and Completion.Wait
        /// then blocks until every posted node has been processed.
        /// </summary>
        ActionBlock<ScanTreeNode> workerImageProcessingBlock;
        // Held for the whole scan, so the callback that DTWAIN calls is not collected meanwhile.
        private DTWAIN.DTwainCallback64 TwainCallback;

        /// <summary>
        /// Frees the HBITMAP that DTWAIN_ConvertDIBToBitmap creates for each scanned page, once
        /// Image.FromHbitmap has copied it.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hObject);

        private const int BATCH_SIZE_WARNING = 100; // everything over this number prompts user with warning

        /// <summary>
        /// Creates the GUI window based on the given specifications in the form designer.cs.
        /// </summary>
        public MainForm()
        {
            // The three banner lines mark where each application run begins in the shared log,
            // with the assembly version in the middle line.
            Logger.WriteLine("------------------------------------------", Logger.FACILITY_INFORMATIONAL);
            Logger.WriteLine("Application start up - Version "+this.GetType().Assembly.GetName().Version.ToString(), Logger.FACILITY_INFORMATIONAL);
            Logger.WriteLine("------------------------------------------", Logger.FACILITY_INFORMATIONAL);
            // Must run first, because the helper objects below are handed ScanPreview,
            // PreviewSizeButton and ResetZoomButton, which exist only after InitializeComponent.
            InitializeComponent();

            // The three helpers keep their own state for zoom mode, key tracking and the selection
            // rectangle, and the event handlers below only forward to them.
            scanPreviewToolbarManager = new ScanPreviewToolbarManager(ScanPreview, PreviewSizeButton, ZoomToolStripMenuItem);
            keyboardShortcutManager = new KeyboardShortcutManager();
            pictureBoxSelectZoom = new PictureBoxSelectZoom(ScanPreview, ResetZoomButton);

            // initial settings
            this.AboutDialog = new AboutDialog();

            // This maintains a private collection of fonts within the assembly for use in various places in the UI design
            Stream fontStream = FontLoader.GetFontStreamFromResource(this, "TorlaTro.VeraMono.ttf");
            // The font is read from the embedded resource stream into pfc, and the tree's font is
            // then taken from that collection by family name.
            pfc = new PrivateFontCollection();
            FontLoader.LoadIntoCollection(fontStream, pfc);
            DocumentTree.Font = FontLoader.UseFontFromCollection(pfc, "Bitstream Vera Sans Mono");

            // Delete DTWAIN log file on start up
            if (File.Exists(Logger.getLogPath() + "\\DTWAIN.log"))
            {
                // The file named DTWAIN.log in the log folder is removed at every start, so
                // whatever is written to it later begins from an empty file.
                System.IO.File.Delete(Logger.getLogPath() + "\\DTWAIN.log");
            }

            // DTWAIN is initialised only when TWAIN is reported as available; otherwise the Scan
            // and Select Source buttons stay disabled for the whole session and only file import
            // can fill a batch.
            if (DTWAIN.DTWAIN_IsTwainAvailable() != FALSE)
            {
                // start twain
                DTWAIN.DTWAIN_SysInitialize();

                // turn off scanner UI if only one scanner is connected
                DTWAIN.DTWAIN_OpenSourcesOnSelect(FALSE);

                // Start TWAIN Session
                DTWAIN.DTWAIN_SetAppInfo(this.GetType().Assembly.GetName().Version.ToString(), "Fabrikam", "Fabrikam", "Fabrikam Scanning");
            }
            else
            {
                // Logged at user facility so that a missing TWAIN installation shows up as an
                // error rather than a trace message.
                Logger.WriteLine("TWAIN is unavailable TWAIN Error", Logger.FACILITY_USER);
                ScanButton.Enabled = false;
                SelectScannerButton.Enabled = false;
            }

            // initSettings comes before ReloadProfileSelector, because the profile list and the
            // selected index are read from the scanSettings that initSettings creates.
            initSettings();
            ReloadProfileSelector();
        }

        /// <summary>
        /// This function is used when the application is terminated.
        /// It cleans all used resources.
        /// </summary>
        /// <param name="disposing">'False" indicates finalizer was called</param>
        protected override void Dispose(bool disposing)
        {
            // DTWAIN_SysDestroy runs on every Dispose call, whether or not TWAIN was initialised,
            // and before the designer components are disposed.
            DTWAIN.DTWAIN_SysDestroy();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gives visual feedback about processes in background and disables the entire UI.
        /// </summary>
        private void DisableUI()
        {
            // The preview mouse and keyboard handlers also test ScanPreviewToolStrip.Enabled, so
            // disabling it here silences them as well as the toolbar.
            Cursor.Current = Cursors.WaitCursor;
            MainRibbon.Enabled = false;
            DocumentTree.Enabled = false;
            ScanPreviewToolStrip.Enabled = false;
        }

        /// <summary>
        /// Gives visual feedback about processes in background and enables the UI.
        /// </summary>
        private void EnableUI()
        {
            // Must mirror DisableUI exactly. Any control disabled there but not re-enabled here
            // would stay locked after a scan, import, upload or delete.
            Cursor.Current = Cursors.Default;
            MainRibbon.Enabled = true;
            DocumentTree.Enabled = true;
            ScanPreviewToolStrip.Enabled = true;
        }

        /// <summary>
        /// Calls 'DisableUI()' while scanning or importing.
        /// </summary>
        /// <param name="sender">Originated from 'StartLoadingImages'-Event</param>
        /// <param name="e">EventHandler</param>
        private void ScannedImagesStartLoading(object sender, EventArgs e)
        {
            // Both loading events are raised with the form as sender, and EndScanning passes its
            // form argument on, so a call from any other sender does nothing.
            if (!(sender is MainForm)) return;

            // Clearing the preview stops it from showing a page while new nodes arrive, and makes
            // the preview input handlers return early until a node is selected again.
            ScanPreview.Image = null;

            DisableUI();
        }

        /// <summary>
        /// Calls 'EnableUI()' after scanning or importing.
        /// </summary>
        /// <param name="sender">Originated from 'DoneLoadingImages'-Event</param>
        /// <param name="e">EventHandler</param>
        private void ScannedImagesDoneLoading(object sender, EventArgs e)
        {
            if (!(sender is MainForm)) return;

            // The field can be null when the scanner shows its own progress bar and scanAuto_Click
            // created no form.
            if (ProgressBarForm != null)
            {
                ProgressBarForm.Close();
                ProgressBarForm.Dispose();
            }

            EnableUI();

            // Focus moves to the tree only when there is something to select, which also runs
            // DocumentTree_Enter to enable the page buttons.
            if (DocumentTree.Nodes.Count > 0) DocumentTree.Focus();
        }

        /// <summary>
        /// Updates the information label in lower left corner and shows, how many pages might have missing/wrong barcode entered.
        /// </summary>
        private void UpdateInfoLabel()
        {
            // Three cases. An empty tree reached off the UI thread (batch delete) shows "Cleared
            // batch". An empty tree on the UI thread shows the scan source. Otherwise the document
            // count shows, with any barcode errors.
            if (InfoLabel.InvokeRequired && DocumentTree.Nodes.Count == 0) {
                InfoLabel.Invoke(new MethodInvoker(() => {
                    InfoLabel.Text = "Cleared batch";
                }));
            } else if (DocumentTree.Nodes.Count == 0) {
                // isSourceEmpty decides between the hint to pick a scanner and the name stored by
                // SelectTwainSource.
                if (scanSettings.isSourceEmpty())
                    InfoLabel.Text = "No scan source selected";
                else
                    InfoLabel.Text = "Scan source: " + scanSettings.SelectedSourceName;
            } else {
                // Recolours the nodes and refreshes the two counters before the text is built from
                // them.
                CheckMissingBarcodeSupport();
                // Example: 3 nodes with one erroneous barcode give "1 of 3 documents needs barcode
                // correction"; a single clean node gives "1 document" with no plural s.
                string sText = DocumentTree.Nodes.Count.ToString() + " document";
                if (DocumentTree.Nodes.Count != 1) sText += "s";

                if (iErroneousMissingBarcodeCount > 0) {
                    sText = iErroneousMissingBarcodeCount.ToString() + " of " + sText + " needs barcode correction";
                }

                InfoLabel.Text = sText;
            }
        }

        /// <summary>
        /// Disables UI-Buttons like upload batch or clear barcode.
        /// </summary>
        private void DocumentTreeNodesChanged()
        {
            // An empty tree disables every batch and page command. A non-empty tree enables only
            // Upload and Delete Batch; the per-page buttons wait for a selection in
            // DocumentTree_AfterSelect or DocumentTree_Enter.
            if (DocumentTree.Nodes.Count == 0) {
                UploadBatchButton.Enabled = false;
                DeleteBatchButton.Enabled = false;
                CorrectBarcodeButton.Enabled = false;
                ClearBarcodeButton.Enabled = false;
                DeletePageButton.Enabled = false;

                // PrintButton belongs to the preview ToolStrip, so when this runs off the UI
                // thread it is switched through DocumentTree.Invoke.
                if (DocumentTree.InvokeRequired) {
                    DocumentTree.Invoke(new MethodInvoker(() => {
                        PrintButton.Enabled = false;
                    }));
                } else {
                    PrintButton.Enabled = false;
                }
            } else {
                UploadBatchButton.Enabled = true;
                DeleteBatchButton.Enabled = true;
            }
        }

        /// <summary>
        /// Each node's ScannedImage.Clear is called before the nodes are dropped, so page data is
        /// released while the nodes can still be reached. Every node is cast to ScanTreeNode.
        /// </summary>
        private void clearDocumentTree()
        {
            for (int i = 0; i < DocumentTree.Nodes.Count; i++)
            {
                ((ScanTreeNode)this.DocumentTree.Nodes[i]).ScannedImage.Clear();
            }
            // Mono selects the next node while clearing, which would load a deleted page.
            this.DocumentTree.SelectedNode = null;
            // Clearing the nodes must be followed by DocumentTreeNodesChanged, or the upload and
            // page buttons would stay enabled for pages that no longer exist.
            this.DocumentTree.Nodes.Clear();
            // Runs after the clear so the empty tree is what it sees.
            DocumentTreeNodesChanged();
        }

        /// <summary>
        /// Clear all data and repeals scanning process.
        /// </summary>
        private void initSettings()
        {
            // Every run starts from a new ScanSettings, so settings changed in dialogs for the old
            // batch are read again from ScanSettings itself.
            scanSettings = new ScanSettings();
            // This can run on the DeleteBatchWorker thread, so the preview and the tree are
            // cleared on the UI thread.
            if (DocumentTree.InvokeRequired) {
                // DeleteBatchWorker_DoWork calls initSettings on a worker thread, so the preview
                // and tree are cleared through Invoke in that case.
                DocumentTree.Invoke(new MethodInvoker(() => {
                    ScanPreview.Image = null;
                    clearDocumentTree();
                }));
            } else {
                ScanPreview.Image = null;
                clearDocumentTree();
            }
            // Emptied after an upload or delete, so files of a finished batch are not deleted by a
            // later successful upload.
            ImportedFiles.Clear();

            Logger.WriteLine("Scan Properties:", Logger.FACILITY_INFORMATIONAL);
            // Every public property of ScanSettings is written to the log via reflection. Array
            // properties are joined, e.g. an array holding A and B is logged as Name = '[A, B]'.
            foreach (System.Reflection.PropertyInfo i in scanSettings.GetType().GetProperties()) {
                if (i.PropertyType.IsArray) {
                    // render arrays, e.g. missing barcode management
                    string sArrayText = i.Name + " = '[";
                    System.Array currentArray = i.GetValue(scanSettings, null) as Array;

                    for (int k = 0; k < currentArray.Length; k++) {
                        if (k > 0) sArrayText += ", ";
                        sArrayText += String.Format("{0}", currentArray.GetValue(k));
                    }

                    sArrayText += "]'";
                    Logger.WriteLine(sArrayText, Logger.FACILITY_INFORMATIONAL);
                } else {
                    Logger.WriteLine(String.Format("{0} = '{1}'", i.Name, i.GetValue(scanSettings, null)), Logger.FACILITY_INFORMATIONAL);
                }
            }

            // Update info label
            UpdateInfoLabel();

            // Recreated so it holds the new scanSettings rather than the one just replaced.
            treeViewBarcodeEntry = new TreeViewBarcodeEntry(scanSettings, DocumentTree);
            // A new ScannerHacks per batch; scanAuto_Click sets its ScannerName before reading its
            // flags.
            scannerHacks = new ScannerHacks();
            // Removed first, so that each event has its handler once however often this runs.
            this.StartLoadingImages -= new EventHandler(ScannedImagesStartLoading);
            this.DoneLoadingImages -= new EventHandler(ScannedImagesDoneLoading);
            this.StartLoadingImages += new EventHandler(ScannedImagesStartLoading);
            this.DoneLoadingImages += new EventHandler(ScannedImagesDoneLoading);
        }

        /// <summary>
        /// Loads available settings profiles and overwrites default profile with last saved settings.
        /// </summary>
        private void ReloadProfileSelector()
        {
            // populate profile selector with last saved settings
            ProfileSelector.DropDownItems.Clear();
            // One drop-down entry per stored profile. The entry's text is the profile name, which
            // ProfileSelector_DropDownItemClicked later passes back to ChangeProfile.
            StringCollection scProfiles = scanSettings.GetAllProfiles();

            RibbonItem[] tbiProfiles = new RibbonItem[scProfiles.Count];
            for (int i = 0; i < scProfiles.Count; i++) {
                RibbonButton rbScanProfile = new RibbonButton();
                rbScanProfile.Text = scProfiles[i];
                rbScanProfile.Name = "scanProfileButton" + scProfiles[i];
                rbScanProfile.Style = RibbonButtonStyle.DropDownListItem;
                tbiProfiles[i] = rbScanProfile;
            }
            ProfileSelector.DropDownItems.AddRange(tbiProfiles);
            // The selector is set to the index that scanSettings reports for its current profile.
            ProfileSelector.SelectedIndex = scanSettings.GetProfileIndex();
        }

        /// <summary>
        /// Creates the connection on startup and asks for the connection URL if none is set.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">EventHandler</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Logger.WriteLine("MainForm_Load", Logger.FACILITY_INFORMATIONAL);
            
            // The assembly version is passed to the connection along with the stored URL and a log
            // callback.
            string appVersion = this.GetType().Assembly.GetName().Version.ToString();

            // create EvnoTra object
            this.connection = new EvnoTra.EvnoTraScanning(
                Properties.Settings.Default.LiveconnectURL, appVersion, (sMessage) => Logger.WriteLine(sMessage, Logger.FACILITY_INFORMATIONAL)
            );
            // The connection is put into debug mode straight after creation.
            this.connection.SetDebugMode();

            // When no URL is stored, the URL dialog edits the connection in place. If the setting
            // is still empty after it closes, the form closes, and MainForm_Shown then returns
            // early.
            if (Properties.Settings.Default.LiveconnectURL is null ||
                Properties.Settings.Default.LiveconnectURL.Equals("")) {
                var f = new EditLiveConnectURLForm(ref this.connection);
                f.TopLevel = true;
                f.ShowDialog();
                if (Properties.Settings.Default.LiveconnectURL is null || Properties.Settings.Default.LiveconnectURL.Equals("")) this.Close();
            }
        }

        private void ShowLoginForm()
        {
            // The login form receives the connection by ref and fills in sUserId.
            var f = new LoginForm(ref this.connection) {
                TopLevel = true
            };
            f.ShowDialog();
            // An empty sUserId after the dialog means no login happened, so the application
            // closes.
            if (connection.sUserId == "") Close();
            // The logout panel caption shows the logged-in operator id.
            ribbonPanelLogout.Text = connection.sUserId;
            Logger.WriteLine("Logged in as operator " + ribbonPanelLogout.Text, Logger.FACILITY_INFORMATIONAL);
        }

        /// <summary>
        /// Prompts login form when the graphical user interface has been opened and loaded.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventHandler</param>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Shown runs after Load, so the login dialog appears only once the main window is
            // visible.
            Logger.WriteLine("MainForm_Shown", Logger.FACILITY_INFORMATIONAL);
            // Mono raises Shown even after MainForm_Load closed the form.
            if (IsDisposed) return;
            ShowLoginForm();
        }

        /// <summary>
        /// Deletes the scannedImages when the application is terminated while there are unsaved data.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void ClosingFormHandler(object sender, FormClosingEventArgs e)
        {
            // During a Windows shutdown the unsaved-batch prompt is skipped. For other close
            // reasons a No answer cancels the close.
            if (e.CloseReason != CloseReason.WindowsShutDown)
            {
                // If there's stuff in the active window do the prompt
                if (hasUnsavedScansPrompt())
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Page data of every node is released before the application exits.
            clearDocumentTree();

            Logger.WriteLine("Application exiting.", Logger.FACILITY_INFORMATIONAL);
        }

        /// <summary>
        /// Opens the default TWAIN source selection dialog.
        /// </summary>
        /// <returns>'false' if no source could be selected</returns>
        private bool SelectTwainSource()
        {
            // Returns false when no source exists, when an error other than a cancel occurs, or
            // when the dialog returns no handle with no error set. Returns true for a cancel or
            // for a chosen source.
            try {
                // Get all sources in array if user opens source selection dialog the first time
                IntPtr pDataSources = IntPtr.Zero;
                // pSource is set later by DTWAIN_SelectSource.
                IntPtr pSource;

                // Every source is listed in the log before the dialog opens, and the DTWAIN array
                // is destroyed on both branches.
                if (DTWAIN.DTWAIN_EnumSources(ref pDataSources) == TRUE) {
                    // Product names are read into a 255-character buffer.
                    for (int i = 0; i < DTWAIN.DTWAIN_ArrayGetCount(pDataSources); i++) {
                        IntPtr pSrcNewSource = IntPtr.Zero;
                        DTWAIN.DTWAIN_ArrayGetAt(pDataSources, i, ref pSrcNewSource);
                        StringBuilder sSourceBuffer = new StringBuilder(255);
                        DTWAIN.DTWAIN_GetSourceProductName(pSrcNewSource, sSourceBuffer, 255);
                        Logger.WriteLine(String.Format("Available TWAIN source {0} is '{1}'", i, sSourceBuffer.ToString()), Logger.FACILITY_INFORMATIONAL);
                    }
                    DTWAIN.DTWAIN_ArrayDestroy(pDataSources);
                } else {
                    // Cleanup TWAIN array
                    DTWAIN.DTWAIN_ArrayDestroy(pDataSources);
                    // Reaching this message means DTWAIN_EnumSources reported failure, so no list
                    // of sources exists.
                    string sSrcError = "No TWAIN sources found on workstation.  Check that 64bit TWAIN drivers have been installed.";
                    Logger.WriteLine(sSrcError, Logger.FACILITY_INFORMATIONAL);
                    MessageBox.Show(sSrcError, "Source Selection Failed");
                    return false;
                }

                // Let user select a source via default TWAIN dialog
                pSource = DTWAIN.DTWAIN_SelectSource();

                // Compare selected source with initial value, to check if user selected a source
                if (pSource.Equals(IntPtr.Zero)) {
                    // Check last API Error in case something went wrong by selecting source
                    int iLastErr = DTWAIN.DTWAIN_GetLastError();
                    // An error value of 0 means the dialog returned no handle without reporting a
                    // failure; that case falls through and the method returns false.
                    if (iLastErr != 0) {
                        if (iLastErr == ERR_SOURCE_SELECTION_CANCELLED) {
                            // A cancel counts as success, so scanAuto_Click continues with the
                            // stored source name and leaves the outcome to
                            // DTWAIN_SelectSourceByName.
                            return true;
                        }
                        StringBuilder sErrorString = new StringBuilder(256);
                        DTWAIN.DTWAIN_GetErrorString(iLastErr, sErrorString, sErrorString.Capacity);
                        string sErrorFull = String.Format("Error {0}: {1}", iLastErr, sErrorString.ToString());
                        Logger.WriteLine(sErrorFull, Logger.FACILITY_INFORMATIONAL);
                        MessageBox.Show(sErrorFull, "Source Selection Failed");
                    }
                } else {
                    // Read the selected source of the data-source-array and put it into a StringBuilder
                    StringBuilder strSource = new StringBuilder(256);
                    DTWAIN.DTWAIN_GetSourceProductName(pSource, strSource, 255);

                    // write selected scanner to log
                    Logger.WriteLine("New scan source selected: " + strSource, Logger.FACILITY_INFORMATIONAL);

                    // Print selected source on screen
                    scanSettings.SelectedSourceName = strSource.ToString();
                    // The saved name survives restarts, so later scans skip the selection dialog
                    // because isSourceEmpty no longer holds.
                    scanSettings.SaveSettings();
                    return true;
                }
            } catch (Exception ex) {
                // Any exception from the DTWAIN calls is logged and shown, and the method returns
                // false.
                Logger.WriteLine(ex.Message, Logger.FACILITY_INFORMATIONAL);
                MessageBox.Show(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Calls the 'Select Source'-Function and updates label.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventHandler</param>
        private void selectSource_Click(object sender, EventArgs e)
        {
            // The result is not checked here; the label is refreshed either way so it shows
            // whatever source is stored now.
            SelectTwainSource();
            UpdateInfoLabel();
        }

        /// <summary>
        /// Merges variables and parameters from the settings form.
        /// Checks for the selected source and if its offline or the scanner is empty.
        /// </summary>
        /// <param name="dsSelectedSource">Handler to the selected scan source</param>
        /// <param name="sSourceName">Name of the selected scan source</param>
        /// <param name="bUseDocumentFeeder">Indicate use of the scanner's automatic document feeder</param>
        /// <returns>'false' when there's some issues prompted, otherwise 'true'</returns>
        public static bool BeginScanning(IntPtr dsSelectedSource, string sSourceName, bool bUseDocumentFeeder)
        {
            // Open physical source
            if (DTWAIN.DTWAIN_OpenSource(dsSelectedSource) == FALSE) {
                // Nothing was opened yet, so there is nothing to close on this path.
                Logger.WriteLine("ERROR: Source " + sSourceName + " could not be opened.", Logger.FACILITY_INFORMATIONAL);
                MessageBox.Show("The source " + sSourceName + " could not be opened. Check power and connection.", "Scan Failed");
                return false;
            }

            // Check if opened source (physical) is online i.e. TWAIN driver recognizes it
            if (DTWAIN.DTWAIN_IsDeviceOnLine(dsSelectedSource) == FALSE) {
                // From here on the source is open, so every failure path closes it before
                // returning false.
                Logger.WriteLine("ERROR: Source " + sSourceName + " offline or open source failed.", Logger.FACILITY_INFORMATIONAL);
                MessageBox.Show("The source " + sSourceName + " is offline. Check power and connection and try again.", "Scan Failed");
                DTWAIN.DTWAIN_CloseSource(dsSelectedSource);
                return false;
            }

            // Check feeder is loaded
            if (bUseDocumentFeeder && DTWAIN.DTWAIN_IsFeederLoaded(dsSelectedSource) == FALSE) {
                // The feeder check runs only when the settings ask for the document feeder.
                Logger.WriteLine("User was prompted to add paper to the feeder.", Logger.FACILITY_INFORMATIONAL);
                // After OK, the feeder is polled up to 100 times with a 100 ms sleep, about 10
                // seconds. As soon as paper is detected it returns true and leaves the source open
                // for the caller.
                if (MessageBox.Show("Document Feeder is empty.  Scanning will start after paper is added.", "No Paper", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                    // Sentinel is set to 100 iterations, or 10 seconds
                    for (int i = 0; i < 100; i++) {
                        if (DTWAIN.DTWAIN_IsFeederLoaded(dsSelectedSource) == TRUE) {
                            return true;
                        }
                        // The UI thread is sleeping in this loop, so pending messages are
                        // processed on each pass to keep the window responsive.
                        Application.DoEvents(); // just in case it's stuck
                        System.Threading.Thread.Sleep(100);
                    }
                }
                // Reached on Cancel or after the 100 polls fail; the source is closed before
                // returning false.
                Logger.WriteLine("ERROR: Document feeder was empty and user did not add paper.", Logger.FACILITY_INFORMATIONAL);
                DTWAIN.DTWAIN_CloseSource(dsSelectedSource);
                return false;
            }

            // A true result leaves the source open; the caller closes it through EndScanning.
            Logger.WriteLine("[[ Scanning Start ]]", Logger.FACILITY_INFORMATIONAL);
            return true;
        }

        /// <summary>
        /// Initializes a scan process with settings given by user.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">EventHandler</param>
        private void scanAuto_Click(object sender, EventArgs e)
        {
            // The count before scanning lets the number of new pages be worked out from the tree
            // if DTWAIN cannot report it.
            int prevCount = this.DocumentTree.Nodes.Count;

            // With more than 100 pages loaded, answering Yes starts an upload instead of scanning,
            // and the scan is abandoned.
            if (checkLargeBatchSizeWarning()) return;

            // check select source state
            if (scanSettings.isSourceEmpty()) {
                // If selecting a new source fails (user hitting cancel), return early
                if (!SelectTwainSource()) return;

                // Update info label
                UpdateInfoLabel();
            }

            // Get source from DTWAIN
            dsSelectedSource = DTWAIN.DTWAIN_SelectSourceByName(scanSettings.SelectedSourceName);

            // A zero handle means DTWAIN could not match the stored name to a source.
            if (dsSelectedSource == IntPtr.Zero) {
                Logger.WriteLine("No scan source selected, scan cancelled", Logger.FACILITY_INFORMATIONAL);
                MessageBox.Show("No scan source selected", "Scan Cancelled");
                return;
            }

            // BeginScanning has already shown its own message on failure and closed the source if
            // it had opened it.
            if (!BeginScanning(dsSelectedSource, scanSettings.SelectedSourceName, scanSettings.UseDocumentFeeder)) {
                return;
            }

            // Device specific hacks - handled by objects
            scannerHacks.ScannerName = scanSettings.SelectedSourceName;
            // Which ScannerHacks flags apply depends on the ScannerName just set.
            if (!scannerHacks.HasOwnScanningProgressBar) {
                // Don't show the progress bar dialog for TWAIN's progress bar implementation.
                ProgressBarForm = new ProgressForm("Scanning Images", true);
                // This form is closed by ScannedImagesDoneLoading, which EndScanning triggers
                // through DoneLoadingImages.
                ProgressBarForm.TopLevel = true;
                ProgressBarForm.Show();
            }

            // Start measuring required time
            var start = DateTime.Now;

            // Thread pool for processing of scanned images
            workerImageProcessingBlock = new ActionBlock<ScanTreeNode>(
                (ScanTreeNode node) => processScannedImage(node),
                new ExecutionDataflowBlockOptions() { MaxDegreeOfParallelism = IMG_THREADS_PROCESSING }
            );

            // Creating acquisition TWAIN-Array for settings from the setting form
            IntPtr pArray = DTWAIN.DTWAIN_CreateAcquisitionArray();

            // Every early exit inside this try calls EndScanning, which destroys pArray, closes
            // the source and raises DoneLoadingImages so the UI is unlocked.
            try {
                // Merge variables, e.g. pageStructure, source and patchSettings etc.
                SettingsForm.SetScanningSettings(dsSelectedSource, scanSettings);

                // Set lock for user dialog settings
                StartLoadingImages?.Invoke(this, EventArgs.Empty);

                // Forcing show UI if device requires it
                int ShowUI = scanSettings.ScannerShowUI ? TRUE : (scannerHacks.MustShowUi ? TRUE : FALSE);

                // Force showing UI if the UI is not controllable, since this indicates that it's valid
                // if there is no UI to show.
                if (ShowUI == FALSE && DTWAIN.DTWAIN_IsUIControllable(dsSelectedSource) == FALSE) {
                    // Logged so the log shows why the scanner interface appeared although the
                    // settings did not ask for it.
                    Logger.WriteLine("Forcing showUI to 'TRUE' because UI is not controllable", Logger.FACILITY_INFORMATIONAL);
                    ShowUI = TRUE;
                }

                // ShowUI is logged as 1 or 0.
                Logger.WriteLine(String.Format("Showing UI? {0}", ShowUI), Logger.FACILITY_INFORMATIONAL);

                // Enable Notify Message to send Callbacks
                DTWAIN.DTWAIN_EnableMsgNotify(TRUE);

                // Setting the callback function
                TwainCallback = new DTWAIN.DTwainCallback64(TwainCallbackProc);
                // From here on TwainCallbackProc receives DTWAIN notifications, with 0 passed as
                // UserParam.
                DTWAIN.DTWAIN_SetCallback64(TwainCallback, 0);

                // Filled by DTWAIN_AcquireBufferedEx with the final acquisition status.
                int iAcquireStatus = 0;

                // Acquire Images
                if (DTWAIN.DTWAIN_AcquireBufferedEx(
                    dsSelectedSource, DTWAIN.DTWAIN_PT_DEFAULT, -1, ShowUI, TRUE, pArray, ref iAcquireStatus
                ) == FALSE) {
                    // A cancel status is only logged; any other status is also shown to the user.
                    Logger.WriteLine(String.Format("DTWAIN_AcquireBufferedEx() failed. status={0}", iAcquireStatus), Logger.FACILITY_INFORMATIONAL);
                    EndScanning(pArray, dsSelectedSource, DoneLoadingImages, this);
                    if (iAcquireStatus != DTWAIN.DTWAIN_TN_ACQUIRECANCELLED) {
                        MessageBox.Show(String.Format("Scanning failed with status code: {0}", iAcquireStatus), "Scan Error");
                    }
                    return;
                }

                Logger.WriteLine(String.Format("DTWAIN_AcquireBufferedEx() completed. status={0}", iAcquireStatus), Logger.FACILITY_INFORMATIONAL);

                // Check scanning result
                if (iAcquireStatus == DTWAIN.DTWAIN_TN_ACQUIREFAILED) {
                    // The failed status is logged without a message box.
                    Logger.WriteLine("TwainAPI.DTWAIN_TN_ACQUIREFAILED", Logger.FACILITY_INFORMATIONAL);
                    EndScanning(pArray, dsSelectedSource, DoneLoadingImages, this);
                    return;
                }
                if (iAcquireStatus == DTWAIN.DTWAIN_TN_ACQUIRECANCELLED) {
                    Logger.WriteLine("DTWAIN_TN_ACQUIRECANCELLED", Logger.FACILITY_INFORMATIONAL);
                    EndScanning(pArray, dsSelectedSource, DoneLoadingImages, this);
                    return;
                }
                // Zero images in the acquisition array means there is nothing to wait for or add.
                if (DTWAIN.DTWAIN_ArrayGetCount(pArray) == 0) {
                    Logger.WriteLine("No images acquired!", Logger.FACILITY_INFORMATIONAL);
                    EndScanning(pArray, dsSelectedSource, DoneLoadingImages, this);
                    MessageBox.Show("No Images Acquired", "TWAIN Error");
                    return;
                }
            } catch (Exception ex) {
                Logger.WriteLine("Error during scan: " + ex.Message, Logger.FACILITY_INFORMATIONAL);
                EndScanning(pArray, dsSelectedSource, DoneLoadingImages, this);
                MessageBox.Show(ex.Message, "Error during scan");
                return;
            }

            Logger.WriteLine("Waiting for scanning to complete", Logger.FACILITY_INFORMATIONAL);
            
            // Wait for background threads to complete
            try {
                // Blocks the UI thread until the callback has called Complete and every posted
                // node has been processed. A processing exception arrives as an
                // AggregateException; the scan is ended and the inner exception is thrown again.
                workerImageProcessingBlock.Completion.Wait();
            } catch ( AggregateException ex ) {
                Logger.WriteLine(ex.InnerException.Message + "\n" + ex.InnerException.StackTrace, Logger.FACILITY_HIGH_PRIORITY );
                EndScanning(pArray, dsSelectedSource, DoneLoadingImages, this);
                throw ex.InnerException;
            }

            // Get the current time and calculate elapsed time
            var timediff = new TimeSpan(DateTime.Now.Ticks - start.Ticks);

            // Time measured from before the acquisition starts until every page has been
            // processed.
            Logger.WriteLine("The scanning operation took " + timediff.ToString(), Logger.FACILITY_INFORMATIONAL);

            // Wait to make sure all pages are stored
            int nImages = DTWAIN.DTWAIN_GetNumAcquiredImages(pArray, 0); // number of images acquired/scanned
            // A negative value is a DTWAIN error code. Its text is shown and the count falls back
            // to the nodes added since the start, e.g. 5 before and 9 now gives 4.
            if (nImages < 0) {
                // error acquiring images
                StringBuilder sErrorStr = new StringBuilder(256);
                DTWAIN.DTWAIN_GetErrorString(nImages, sErrorStr, sErrorStr.Capacity);
                Logger.WriteLine(String.Format("DTWAIN_GetNumAcquiredImages Error {0}: {1}", nImages, sErrorStr.ToString()), Logger.FACILITY_INFORMATIONAL);
                MessageBox.Show(String.Format("DTWAIN_GetNumAcquiredImages Error {0}: {1}", nImages, sErrorStr.ToString()), "Error during scan");
                // The fallback is worked out from the tree, since the DTWAIN count cannot be used.
                nImages = DocumentTree.Nodes.Count - prevCount;
            }
            // Only positive counts reach addNewlyScannedDocuments, which indexes the tree with
            // this number.
            if (nImages > 0) addNewlyScannedDocuments(prevCount, nImages);

            // The normal end: notifications off, array destroyed, source closed and UI unlocked,
            // in that order.
            EndScanning(pArray, dsSelectedSource, DoneLoadingImages, this);
        }

        /// <summary>
        /// Release resources and call method to unlock UI.
        /// </summary>
        /// <param name="acquireArray">Scanned image data</param>
        /// <param name="source">Data source of scanned images</param>
        /// <param name="doneFunc">User specified method to call to unlock UI</param>
        /// <param name="form">Form that contains the methods</param>
        public static void EndScanning(IntPtr acquireArray, IntPtr source, EventHandler doneFunc, Form form)
        {
            // Notifications are turned off and the callback is removed first, so TwainCallbackProc
            // is not called while the array and the source are released.
            DTWAIN.DTWAIN_EnableMsgNotify(FALSE);
            DTWAIN.DTWAIN_SetCallback64(null, 0);
            // The acquisition array is destroyed with TRUE as its second argument.
            DTWAIN.DTWAIN_DestroyAcquisitionArray(acquireArray, TRUE);
            DTWAIN.DTWAIN_CloseSource(source);
            // The form is passed on as sender because ScannedImagesDoneLoading ignores any other
            // sender.
            doneFunc?.Invoke(form, EventArgs.Empty);
            Logger.WriteLine("[[ Scanning End ]]", Logger.FACILITY_INFORMATIONAL);
        }

        /// <summary>
        /// Interface between TWAIN code and local event handler.
        /// </summary>
        /// <param name="wParam">Messages like destroyCallback or notify about start/end of transfer</param>
        /// <param name="lParam">Development Notes state: "16 or 32 bit pointer to a DTWAIN-Message structure, used in consumer level TWAIN scanners."</param>
        /// <param name="UserParam">User defined Param but will still be 0 if not set</param>
        /// <returns>'1' to continue, '0' if the current page is discarded or could not be obtained</returns>
        private int TwainCallbackProc(int wParam, int lParam, long UserParam)
        {
            // The four frequent notifications return right away, before any logging, so the log is
            // not flooded during a transfer.
            if (wParam == TN_TRANSFERSTRIPREADY ||
                wParam == TN_TRANSFERSTRIPDONE  ||
                wParam == TN_TWAINTRIPLETBEGIN  ||
                wParam == TN_TWAINTRIPLETEND) {
                return TRUE; // frequent notifications, passed on without logging
            }

            // Every other notification is logged by name through getAPICallbackCodeFromParm.
            Logger.WriteLine("TwainCallbackProc wParam=" + getAPICallbackCodeFromParm(wParam), Logger.FACILITY_INFORMATIONAL);

            // Asked once per page. The DIB is converted into a managed Bitmap, optionally given a
            // new DPI, checked for blank content, and then handed to extractMultiPageImage, which
            // creates the tree node and posts it for processing.
            if (wParam == DTWAIN.DTWAIN_TN_QUERYPAGEDISCARD) { 
                // Reads the page currently held by the source stored in dsSelectedSource, which
                // scanAuto_Click set before acquisition.
                IntPtr pCurImage = DTWAIN.DTWAIN_GetCurrentAcquiredImage(dsSelectedSource);
                IntPtr hBitmap = DTWAIN.DTWAIN_ConvertDIBToBitmap(pCurImage, IntPtr.Zero);
                using (Bitmap finalImage = Image.FromHbitmap(hBitmap, IntPtr.Zero)) {
                    // FromHbitmap makes its own copy, so the handle is released at once.
                    DeleteObject(hBitmap);
                    // Logged once the managed copy exists and the native bitmap handle has been
                    // freed.
                    Logger.WriteLine("Obtained an image from DTWAIN.", Logger.FACILITY_INFORMATIONAL);
                    try {
                        // A non-empty Resolution string is parsed as a float and applied to both
                        // axes, e.g. "300" tags the page as 300 x 300 DPI. Only the resolution
                        // metadata changes, not the pixels.
                        if (scanSettings.Resolution != null && scanSettings.Resolution != "") {
                            Logger.WriteLine("Changing scanned image resolution to " + scanSettings.Resolution + ".", Logger.FACILITY_INFORMATIONAL);
                            finalImage.SetResolution(float.Parse(scanSettings.Resolution), float.Parse(scanSettings.Resolution));
                        }
                        // Logs the page size and horizontal DPI as the node will receive them.
                        Logger.WriteLine(String.Format("Image width={0}, height={1}, DPI={2}", finalImage.Width, finalImage.Height, finalImage.HorizontalResolution), Logger.FACILITY_INFORMATIONAL);

                        // With blank-page discarding on, a page that IsBlankPage judges blank at
                        // BlankPageThreshold returns FALSE before any node is created.
                        if (scanSettings.DiscardBlankPages) {
                            if (ImageProcessing.IsBlankPage(finalImage, scanSettings.BlankPageThreshold)) {
                                Logger.WriteLine("Discarding page - blank.", Logger.FACILITY_INFORMATIONAL);
                                return FALSE;
                            } else {
                                Logger.WriteLine("Keeping page - not blank.", Logger.FACILITY_INFORMATIONAL);
                            }
                        }

                        // A page count of 1 copies just this one frame. The copy made in
                        // extractMultiPageImage outlives the disposal of finalImage when the using
                        // block ends.
                        extractMultiPageImage(finalImage, 1);
                    } catch (Exception exc) {
                        // Any exception while handling the page is logged with its stack trace,
                        // and the page is reported back as not obtained.
                        Logger.WriteLine("Fatal error obtaining page from scanner.  " + exc.Message, Logger.FACILITY_INFORMATIONAL);
                        Logger.WriteLine(exc.StackTrace, Logger.FACILITY_INFORMATIONAL);
                        return FALSE;
                    }
                }
            } else if (wParam == DTWAIN.DTWAIN_TN_GENERALERROR) {
                // General errors are only logged, and the callback still returns TRUE.
                StringBuilder strAPIError = new StringBuilder(256);
                int iAPIError = DTWAIN.DTWAIN_GetLastError();
                DTWAIN.DTWAIN_GetErrorString(iAPIError, strAPIError, strAPIError.Capacity);
                Logger.WriteLine(String.Format("Error {0}: {1}", iAPIError, strAPIError.ToString()), Logger.FACILITY_INFORMATIONAL);
            } else if (wParam == DTWAIN.DTWAIN_TN_ACQUIREDONE || wParam == DTWAIN.DTWAIN_TN_ACQUIRECANCELLED) {
                // Complete the scanned images thread block while the scanning source is still online to allow the scanning system to do a proper cleanup
                workerImageProcessingBlock.Complete();
            }
            // All notifications not handled above return TRUE.
            return TRUE;
        }

        /// <summary>
        /// Used for debugging and implements getting the current status of the progress of the acquisition.
        /// </summary>
        /// <param name="wParam">Returns the name(string) of the current status state as a number(int)</param>
        /// <returns>string with an individual message</returns>
        public static string getAPICallbackCodeFromParm(int wParam)
        {
            // Known DTWAIN notification codes become their constant names for the log; any other
            // code is returned as its decimal number.
            switch (wParam)
            {
                case Dynarithmic.TwainAPI.DTWAIN_TN_ACQUIREDONE: return "DTWAIN_TN_ACQUIREDONE";
                case Dynarithmic.TwainAPI.DTWAIN_TN_ACQUIRECANCELLED: return "DTWAIN_TN_ACQUIRECANCELLED";
                case Dynarithmic.TwainAPI.DTWAIN_TN_ACQUIRESTARTED: return "DTWAIN_TN_ACQUIRESTARTED";
                case Dynarithmic.TwainAPI.DTWAIN_TN_PAGECONTINUE: return "DTWAIN_TN_PAGECONTINUE";
                case Dynarithmic.TwainAPI.DTWAIN_TN_TRANSFERREADY: return "DTWAIN_TN_TRANSFERREADY";
                case Dynarithmic.TwainAPI.DTWAIN_TN_TRANSFERDONE: return "DTWAIN_TN_TRANSFERDONE";
                case Dynarithmic.TwainAPI.DTWAIN_TN_UICLOSING: return "DTWAIN_TN_UICLOSING";
                case Dynarithmic.TwainAPI.DTWAIN_TN_UICLOSED: return "DTWAIN_TN_UICLOSED";
                case Dynarithmic.TwainAPI.DTWAIN_TN_UIOPENED: return "DTWAIN_TN_UIOPENED";
                case Dynarithmic.TwainAPI.DTWAIN_TN_PROCESSEDDIB: return "DTWAIN_TN_PROCESSEDDIB";
                case Dynarithmic.TwainAPI.DTWAIN_TN_GENERALERROR: return "DTWAIN_TN_GENERALERROR";
                case Dynarithmic.TwainAPI.DTWAIN_TN_QUERYPAGEDISCARD: return "DTWAIN_TN_QUERYPAGEDISCARD";
                case Dynarithmic.TwainAPI.DTWAIN_TN_PROCESSDIBACCEPTED: return "DTWAIN_TN_PROCESSDIBACCEPTED";
                case Dynarithmic.TwainAPI.DTWAIN_TN_SETCALLBACKINIT: return "DTWAIN_TN_SETCALLBACKINIT";
                case Dynarithmic.TwainAPI.DTWAIN_TN_SETCALLBACK64INIT: return "DTWAIN_TN_SETCALLBACK64INIT";
                case Dynarithmic.TwainAPI.DTWAIN_TN_PROCESSEDDIBFINAL: return "DTWAIN_TN_PROCESSEDDIBFINAL";
                case Dynarithmic.TwainAPI.DTWAIN_TN_BLANKPAGEDETECTED1: return "DTWAIN_TN_BLANKPAGEDETECTED1";
                case Dynarithmic.TwainAPI.DTWAIN_TN_BLANKPAGEDETECTED2: return "DTWAIN_TN_BLANKPAGEDETECTED2";
            }
            // Reached for every code not listed in the switch.
            return wParam.ToString();
        }
        private void importBatch_Click(object sender, EventArgs e)
        {
            // With more than 100 pages loaded, answering Yes uploads instead of importing.
            if (checkLargeBatchSizeWarning()) return;

            // Start folder is connection.sBatchImportDirectory when it has non-blank text,
            // otherwise the MyComputer special folder.
            if (openFileDialog == null) {
                openFileDialog = new OpenFileDialog();
                if (connection.sBatchImportDirectory.Trim().Length > 0) {
                    openFileDialog.InitialDirectory = connection.sBatchImportDirectory;
                } else {
                    openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
                }
                // Only .tif files are offered, and Multiselect lets one import take several files;
                // their paths go to the worker as FileNames.
                openFileDialog.Filter = "TIF files (*.tif)|*.tif";
                openFileDialog.FilterIndex = 1;
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Multiselect = true;
                openFileDialog.CheckFileExists = true;
                openFileDialog.ShowReadOnly = false;
                openFileDialog.AutoUpgradeEnabled = false;
                openFileDialog.ShowHelp = false;
                openFileDialog.CustomPlaces.Clear();
            }

            // The progress form and StartLoadingImages come before the worker starts, so the UI is
            // locked for the whole import.
            if (openFileDialog.ShowDialog() == DialogResult.OK) {
                ProgressBarForm = new ProgressForm("Importing Images", true);
                ProgressBarForm.TopLevel = true;
                ProgressBarForm.Show();

                StartLoadingImages?.Invoke(this, EventArgs.Empty);
                // FileImportBackgroundWorker_DoWork receives the file names as e.Argument.
                FileImportBackgroundWorker.RunWorkerAsync(openFileDialog.FileNames);
            }
        }

        private void FileImportBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. Every tree change it makes goes through
            // extractMultiPageImage or addNewlyScannedDocuments, which marshal to the UI thread.
            Cursor.Current = Cursors.WaitCursor;

            string[] fileList = (string[])e.Argument;
            int pages = 0;
            // Read before any node is added, marking where this import's nodes begin.
            int prevCount = this.DocumentTree.Nodes.Count;
            // Debugging message for scanning/import times
            Logger.WriteLine("[[ Import Start ]]", Logger.FACILITY_INFORMATIONAL);

            // Determine number of total pages of imported tif files
            foreach (string strTif in fileList) {
                using (Image importFile = Image.FromFile(@strTif)) {
                    pages += importFile.GetFrameCount(FrameDimension.Page);
                }
            }

            // Start measuring required time
            var start = DateTime.Now;

            // Thread pool for processing of scanned images
            workerImageProcessingBlock = new ActionBlock<ScanTreeNode>(
                (ScanTreeNode node) => processScannedImage(node),
                new ExecutionDataflowBlockOptions() { MaxDegreeOfParallelism = IMG_THREADS_PROCESSING }
            );

            // Sum of the frames of every imported file, e.g. files with 3 and 2 pages give 5,
            // which addNewlyScannedDocuments uses to find the first new node.
            int totalPages = 0;
            // Load images from file system in parallel to image processing
            foreach (string strTif in fileList) {
                // Recorded before reading, so this file is deleted after the batch uploads
                // successfully.
                ImportedFiles.Add(strTif);
                using (Image importFile = Image.FromFile(@strTif)) {
                    int numPages = importFile.GetFrameCount(FrameDimension.Page);
                    // Each frame is copied into its own node and posted while the file is still
                    // open; the using block closes the file after every copy exists.
                    extractMultiPageImage(importFile, numPages);
                    totalPages += numPages;
                    Logger.WriteLine(String.Format("Imported {0} with {1} pages", @strTif, numPages), Logger.FACILITY_INFORMATIONAL);
                }
            }

            // Complete is called only after every frame of every file is posted, so Completion
            // ends after the last page.
            workerImageProcessingBlock.Complete();

            Logger.WriteLine("Waiting for file import to complete", Logger.FACILITY_INFORMATIONAL);

            try {
                // A processing exception is thrown again with its inner exception;
                // RunWorkerCompleted still runs and raises DoneLoadingImages.
                workerImageProcessingBlock.Completion.Wait();
            } catch (AggregateException ex) {
                Logger.WriteLine(ex.InnerException.Message + "\n" + ex.InnerException.StackTrace, Logger.FACILITY_HIGH_PRIORITY);
                throw ex.InnerException;
            }

            // Get the current time and calculate elapsed time
            var timediff = new TimeSpan(DateTime.Now.Ticks - start.Ticks);
            Logger.WriteLine("The import operation took " + timediff.ToString(), Logger.FACILITY_INFORMATIONAL);


            // Uses the summed frame count to fix labels, select the first new page and refresh the
            // label.
            addNewlyScannedDocuments(prevCount, totalPages);
            Logger.WriteLine("[[ Import End ]]", Logger.FACILITY_INFORMATIONAL);

        }

        private void FileImportBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void FileImportBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread even when DoWork threw, so the progress form closes and the UI
            // unlocks in every case.
            DoneLoadingImages?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Processes the scanned image.. does some operation on the settings..
        /// and stores the image
        /// </summary>
        /// <param name="data"></param>
        private void processScannedImage(ScanTreeNode data)
        {
            // Runs on an ActionBlock thread, at most eight at once, each on its own node. Raw and
            // processed images are stored, the barcode is read, the label is updated on the UI
            // thread, and then the temporary bitmaps are disposed.
            Logger.WriteLine($"Processing and storing image at TreeNode index {data.Index}", Logger.FACILITY_INFORMATIONAL);
            // Each page gets a ScannedImage built from the current scanSettings.
            data.ScannedImage = new ScannedImage(scanSettings);
            data.ScannedImage.setUnprocessedImage(data.TemporaryImage);
            // The processed bitmap is made from TemporaryImage, which still holds the raw copy
            // from extractMultiPageImage.
            Bitmap final = data.ScannedImage.applyImageProcessing(data.TemporaryImage);
            data.ScannedImage.setImage(final);
            // The barcode is read first from the raw image with false as the last argument.
            data.ScannedImage.BarcodeText = BarcodeScanner.scan(scanSettings, data.TemporaryImage, false);
            // Only on a miss is the processed image scanned a second time, with true as the last
            // argument.
            if (data.ScannedImage.BarcodeText.Equals(TEXT_MISSING_BARCODE)) {
                // try again with processed image if deskew is on
                data.ScannedImage.BarcodeText = BarcodeScanner.scan(scanSettings, final, true);
            }
            // BeginInvoke rather than Invoke: during a scan the UI thread is blocked in
            // Completion.Wait, so a blocking Invoke from here could not return until that wait
            // ended.
            DocumentTree.BeginInvoke(new MethodInvoker(() => {
                data.Text = data.ScannedImage.BarcodeText;
            }));

            // Metadata is stored only after BarcodeText has its final value.
            data.ScannedImage.StoreMetaData();
            // Both bitmaps are disposed only after every use above.
            data.TemporaryImage.Dispose();
            final.Dispose();
        }
        /// <summary>
        /// Called with 1 from the TWAIN callback and with the frame count from the import. Each
        /// frame becomes a placeholder node on the UI thread and is then posted for processing.
        /// </summary>
        private void extractMultiPageImage(Image image, int pages)
        {
            for (int i = 0; i < pages; i++) {
                // Selects frame i so the Bitmap copy below takes that page.
                image.SelectActiveFrame(FrameDimension.Page, i);

                // Create temporary node to be processed
                ScanTreeNode tempNode = new ScanTreeNode();
                // The placeholder label stays until processScannedImage or
                // addNewlyScannedDocuments replaces it with the barcode.
                tempNode.Text = TEXT_IMPORTING_IMAGE;
                // The copy keeps the frame's pixels after the source image is disposed.
                tempNode.TemporaryImage = new Bitmap(image);
                // The DPI is copied over from the source so the node keeps the source image's
                // resolution.
                tempNode.TemporaryImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                // On the import worker Invoke is synchronous, so the node is in the tree before it
                // is posted.
                if (DocumentTree.InvokeRequired) {
                    DocumentTree.Invoke(new MethodInvoker(() => {
                        DocumentTree.Nodes.Add(tempNode);
                        DocumentTreeNodesChanged();
                    }));
                } else {
                    DocumentTree.Nodes.Add(tempNode);
                    // On the UI thread, inside the scan callback, pending messages are processed
                    // so the new node is drawn while acquisition goes on.
                    Application.DoEvents();
                    DocumentTreeNodesChanged();
                }

                // Posted after the node is in the tree, so processScannedImage can log its Index.
                workerImageProcessingBlock.Post(tempNode);
            }
        }
        private void addNewlyScannedDocuments(int prevCount, int pages)
        {
            // size counts every node after the additions, so the first new node sits at size -
            // pages, e.g. 4 old plus 3 new gives size 7 and selects Nodes[4].
            int size = DocumentTree.Nodes.Count;
            Logger.WriteLine(String.Format("Adding {0} new document(s) to scannedImages, new size={1}", pages, size), Logger.FACILITY_INFORMATIONAL);

            // While scanAuto_Click blocks the UI thread in Completion.Wait, the BeginInvoke label
            // updates from processScannedImage can only run later. Nodes still showing the
            // placeholder take their barcode from ScannedImage directly, which is set by then.
            // The TIF import runs this on its worker thread, so the nodes are fixed on the UI
            // thread.
            MethodInvoker fixNodeTexts = () => {
                // Any node still showing the placeholder takes its text from
                // ScannedImage.BarcodeText.
                for (int i = 0; i < DocumentTree.Nodes.Count; i++) {
                    if (DocumentTree.Nodes[i].Text.Equals(TEXT_IMPORTING_IMAGE)) {
                        // Replace "Importing image..." in case processing hasn't completed, yet
                        DocumentTree.Nodes[i].Text = ((ScanTreeNode)DocumentTree.Nodes[i]).ScannedImage.BarcodeText;
                        // Logged per node so the log shows which labels were replaced here rather
                        // than by processScannedImage.
                        Logger.WriteLine(String.Format("Fixed the barcode text for Node {0} in the DocumentTree!", i), Logger.FACILITY_INFORMATIONAL);
                    }
                }
            };
            // Runs through Invoke on the import worker, directly on the UI thread after a scan.
            if (DocumentTree.InvokeRequired) {
                DocumentTree.Invoke(fixNodeTexts);
            } else {
                fixNodeTexts();
            }
            // Reached after every placeholder label has been replaced.
            Logger.WriteLine("All document tree nodes have been processed by background threads", Logger.FACILITY_INFORMATIONAL);

            // Show last imported image in preview
            if (InfoLabel.InvokeRequired) {
                // Selecting the node triggers DocumentTree_AfterSelect, which loads that page into
                // the preview and enables the page buttons.
                DocumentTree.Invoke(new MethodInvoker(() => {
                    DocumentTree.SelectedNode = DocumentTree.Nodes[size - pages];
                }));
            } else {
                DocumentTree.SelectedNode = DocumentTree.Nodes[size - pages];
            }

            // The label, counts and node colours are refreshed on the UI thread.
            if (InfoLabel.InvokeRequired) {
                InfoLabel.Invoke(new MethodInvoker(() => {
                    UpdateInfoLabel();
                }));
            } else {
                UpdateInfoLabel();
            }
        }

        private void CheckMissingBarcodeSupport()
        {
            // Walks the nodes in order. A missing barcode is accepted only if it follows a valid
            // barcode whose first four characters are in saMissingBarcodeSupport, with nothing but
            // missing barcodes in between.
            iMissingBarcodeCount = 0;
            iErroneousMissingBarcodeCount = 0;

            // True after a supported valid barcode. Each later missing-barcode node keeps it true,
            // and any other node resets it.
            bool bFoundSupportedGap = false;
            // Example: labels ABCD1 (ABCD supported), Missing, Missing, XYZW9 (not supported),
            // Missing. The first two missing nodes stay black and the last turns red, giving 3
            // missing and 1 erroneous.
            for (int k = 0; k < DocumentTree.Nodes.Count; k++) {
                if (DocumentTree.Nodes[k].Text.Equals(TEXT_MISSING_BARCODE)) {
                    // Every missing barcode is counted, supported or not.
                    iMissingBarcodeCount++;

                    // check if previous node is also missing barcode OR previous node has supported barcode
                    if (!bFoundSupportedGap) {
                        // Not supported
                        iErroneousMissingBarcodeCount++;
                        // Unsupported missing barcodes are counted as erroneous and coloured red.
                        DocumentTree.Nodes[k].ForeColor = Color.Red;
                    } else {
                        // Supported!
                        DocumentTree.Nodes[k].ForeColor = Color.Black;
                    }
                } else {
                    // Reset before validation, so an invalid barcode also ends a supported run.
                    bFoundSupportedGap = false;

                    // Ignore specifications as company codes defined,.. just check for a valid Barcode
                    BarcodeScanner.BarcodeValid bcValid = BarcodeScanner.isValidBarcode(
                        DocumentTree.Nodes[k].Text, 
                        scanSettings.BarcodeAlphaNumericOnly, 
                        scanSettings.BarcodeCheckCompanyIdentifier, 
                        scanSettings.BarcodeMinLength
                    );
                    // Valid barcodes are drawn black, and their prefix decides whether missing
                    // barcodes after them are accepted.
                    if (bcValid.IsValid) {
                        DocumentTree.Nodes[k].ForeColor = Color.Black;

                        // Check for missing barcode supported settings
                        string sCompanyCode = DocumentTree.Nodes[k].Text.Substring(0, 4);
                        for (int i = 0; i < connection.saMissingBarcodeSupport.Length; i++) {
                            if (connection.saMissingBarcodeSupport[i] == sCompanyCode) {
                                bFoundSupportedGap = true;
                                break;
                            }
                        }
                    } else {
                        // Invalid barcodes are red and count as erroneous, which blocks the
                        // upload.
                        DocumentTree.Nodes[k].ForeColor = Color.Red;
                        iErroneousMissingBarcodeCount++;
                    }
                }
            }
        }

        private void UploadBatchButton_Click(object sender, EventArgs e)
        {
            // Called from the button with the default false, so the plain upload confirmation is
            // shown.
            UploadBatch();
        }

        /// <summary>
        /// Erroneous barcodes block the upload. Missing but supported barcodes need a Yes. A clean
        /// batch needs a Yes only when overrideConfirmationCheck is false, as set by
        /// checkLargeBatchSizeWarning.
        /// </summary>
        private void UploadBatch(bool overrideConfirmationCheck = false)
        {
            // Recounts from the current labels, so the checks below use the latest edits.
            CheckMissingBarcodeSupport();

            // True when the batch has any missing barcode or any erroneous one.
            if (iMissingBarcodeCount > 0 || iErroneousMissingBarcodeCount > 0) {
                // Zero erroneous means every missing barcode is supported, so the user may still
                // choose to send the batch.
                if (iErroneousMissingBarcodeCount == 0) {
                    // confirm missing barcode upload
                    if (MessageBox.Show(
                        "Found " + iMissingBarcodeCount.ToString() + " documents of " +
                        DocumentTree.Nodes.Count.ToString() + " with missing barcodes.\n" +
                        "Upload batch?", "Found " + iMissingBarcodeCount.ToString() + " images with missing barcodes",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation
                    ) == DialogResult.No) {
                        // Answering No leaves the batch untouched and nothing is sent.
                        return;
                    }
                } else {
                    MessageBox.Show(
                        "Found " + iErroneousMissingBarcodeCount.ToString() + " images with erroneous missing barcodes! " +
                        "Please correct the barcodes on the documents highlighted in red",
                        "Cannot upload images without missing barcode support!", MessageBoxButtons.OK, MessageBoxIcon.Hand
                        );
                    // With any erroneous barcode nothing is sent; the red nodes must be corrected
                    // first.
                    return;
                }
            } else if (!overrideConfirmationCheck) {
                // confirm upload
                if (MessageBox.Show(
                    "Are you sure you want to upload this scan batch?",
                    "Upload Scan Batch", MessageBoxButtons.YesNo) == DialogResult.No
                ) {
                    // No cancels before the UI is disabled, so the form is left as it was.
                    return;
                }
            }

            // The UI is disabled and the progress form is shown before the worker starts;
            // UploadBatchWorker_RunWorkerCompleted undoes both.
            DisableUI();
            ProgressBarForm = new ProgressForm("Uploading Scan Batch..", false);
            ProgressBarForm.TopLevel = true;
            ProgressBarForm.Show();

            // UploadBatchWorker_DoWork builds and sends the batch in the background.
            UploadBatchWorker.RunWorkerAsync();
        }

        private void UploadBatchWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Every node goes into one DocumentData, in tree order.
            EvnoTra.EvnoTraScanning.DocumentData d = new EvnoTra.EvnoTraScanning.DocumentData();
            // Counts repeats of one barcode in a row. Labels A, A, A, Missing, A give counters 0,
            // 1, 2, 0, 0, and the missing page is sent with an empty barcode.
            int iUploadCounter = 0;

            for (int i = 0; i < DocumentTree.Nodes.Count; i++) {
                // export the data
                string sBarcode = DocumentTree.Nodes[i].Text;
                // The export string starts equal to the label; only a missing barcode changes
                // either value.
                string sExportString = sBarcode;

                if (sBarcode.Equals(TEXT_MISSING_BARCODE)) {
                    // Set barcode to empty if there's no valid barcode string
                    sBarcode = sExportString = "";
                    // A missing barcode sends empty strings and restarts the counter.
                    iUploadCounter = 0;
                } else if ((i != 0) && (sBarcode.Equals(DocumentTree.Nodes[i - 1].Text))) {
                    // increase counter for same barcode
                    iUploadCounter++;
                } else {
                    // Reset counter
                    iUploadCounter = 0;
                }

                var scannedImage = ((ScanTreeNode)this.DocumentTree.Nodes[i]).ScannedImage;
                // The override flag is sent as the text of the bool, set true by
                // CorrectBarcodeButton_Click.
                var manualOverrideFlagStr = scannedImage.UserManualOverrideFlag.ToString();
                // The page image goes into the payload as a base64 string.
                var sTif64 = scannedImage.GetBase64EncodedImage();
                // Each call adds one page with its barcode, counter, export string, override flag
                // and image.
                d.AddDocument(sBarcode, iUploadCounter, sExportString, manualOverrideFlagStr, sTif64);
            }

            // Logged after every page has been added and before the send begins.
            Logger.WriteLine(String.Format("Beginning Upload of batch with {0} documents", DocumentTree.Nodes.Count), Logger.FACILITY_INFORMATIONAL);

            // upload
            e.Result = connection.SendDocumentData(
                d,
                new Action<int>(UploadBatchWorker.ReportProgress)
            );

            // e.Result is the send outcome, which RunWorkerCompleted reads too.
            if (!(Boolean)e.Result) {
                Logger.WriteLine("Failed to upload batch", Logger.FACILITY_INFORMATIONAL);
                MessageBox.Show("Failure uploading batch.  Check LiveConnect logs.", "Batch Upload Failed");
            } else {
                // Only a successful upload deletes the imported source files.
                Logger.WriteLine("Upload completed successfully.", Logger.FACILITY_INFORMATIONAL);
                // delete imported TIF files
                foreach (string filePath in ImportedFiles) {
                    // Each delete failure is logged and skipped, so one locked file does not stop
                    // the rest.
                    try {
                        if (System.IO.File.Exists(@filePath)) {
                            Logger.WriteLine("Deleting imported TIF file " + @filePath, Logger.FACILITY_INFORMATIONAL);
                            System.IO.File.Delete(@filePath);
                        }
                    } catch (System.Exception) {
                        // The rest of the list is still processed after this failure.
                        Logger.WriteLine("Delete file " + @filePath + " failed!", Logger.FACILITY_INFORMATIONAL);
                        // ignore
                    }
                }
            }
        }

        private void UploadBatchWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress comes from the ReportProgress delegate handed to SendDocumentData.
            ProgressBarForm.updateProgressBarValue(e.ProgressPercentage);
        }

        private void UploadBatchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closing and disposing the form and enabling the UI happen on success and failure
            // alike.
            ProgressBarForm.Close();
            ProgressBarForm.Dispose();
            EnableUI();

            // Success resets the batch. With SignOutAfterUpload set, Logout(false) keeps
            // connection.sUserId, so ShowLoginForm closes the app only if the login dialog leaves
            // the id empty.
            if ((bool)e.Result == true) {
                initSettings();

                if (scanSettings.SignOutAfterUpload) {
                    Logout(false);
                }
            } else {
                // On failure the batch stays loaded so it can be sent again.
                MessageBox.Show("There was a problem uploading the current batch.  Please check Attachment record maintenance in Fabrikam to see if your scans were uploaded.", "Upload Error", MessageBoxButtons.OK);
            }
        }

        private void DocumentTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The selected node's Index is written to the log.
            Logger.WriteLine("Selected document tree node " + e.Node.Index.ToString(), Logger.FACILITY_INFORMATIONAL);

            // Set back to normal windows behaviour and reset the last selected node's background
            e.Node.BackColor = SystemColors.Highlight;
            // The previously highlighted node is reset to the window colour, and the new one is
            // remembered for the next selection.
            if (_lastSelectedNode != null) {
                _lastSelectedNode.BackColor = SystemColors.Window;
            }
            _lastSelectedNode = e.Node;

            // only display the correct image preview
            ScanTreeNode scanNode = e.Node as ScanTreeNode;
            // Only ScanTreeNode selections load a preview and enable the page buttons.
            if (scanNode != null) {
                // reset zoom
                pictureBoxSelectZoom.ZoomedImagePart = null;

                // enable barcode correction
                CorrectBarcodeButton.Enabled = true;
                ClearBarcodeButton.Enabled = true;
                DeletePageButton.Enabled = true;
                PrintButton.Enabled = true;

                // update image preview
                ScanPreview.Image = ((ScanTreeNode)DocumentTree.SelectedNode).ScannedImage.getImage();
            }
        }

        private void previewImageSize_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Logger.WriteLine("Selected size mode " + e.ClickedItem.Text, Logger.FACILITY_INFORMATIONAL);
            // The clicked menu item is passed to ScanPreviewToolbarManager, which applies the size
            // mode.
            scanPreviewToolbarManager.SetSelectedSize(e.ClickedItem);
        }

        private void PreviewRotateButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            RotateFlipType flipType = RotateFlipType.RotateNoneFlipNone;
            Logger.WriteLine("Want to Rotate " + e.ClickedItem.Text, Logger.FACILITY_INFORMATIONAL);

            // Matched on the menu item text, so the designer texts Left, Right and 180 degrees
            // must stay as they are. Any other text leaves RotateNoneFlipNone.
            switch (e.ClickedItem.Text) {
                case "Left":
                    flipType = scanPreviewToolbarManager.SetSelectedRotateType("ROTATE_LEFT");
                    break;
                case "Right":
                    flipType = scanPreviewToolbarManager.SetSelectedRotateType("ROTATE_RIGHT");
                    break;
                case "180 degrees":
                    flipType = scanPreviewToolbarManager.SetSelectedRotateType("ROTATE_180");
                    break;
            }
            // The rotation chosen above is applied to the selected page's image data.
            FlipImageOnDisk(flipType);
        }

        private void FlipImageOnDisk(RotateFlipType flipType)
        {
            // Update the corresponding image data structures
            ScannedImage selectedScannedImage = ((ScanTreeNode)DocumentTree.SelectedNode).ScannedImage;
            // The unprocessed image is rotated and stored back, and applyImageProcessing is run on
            // it again, so the processed image follows the new orientation.
            Image imgUnprocessed = selectedScannedImage.getUnprocessedImage();

            imgUnprocessed.RotateFlip(flipType);
            selectedScannedImage.setUnprocessedImage(imgUnprocessed);

            // The processed image is rebuilt from the rotated original rather than rotated itself.
            Bitmap imgProcessed = selectedScannedImage.applyImageProcessing((Bitmap)imgUnprocessed);

            selectedScannedImage.setImage(imgProcessed);

            // Free memory
            imgProcessed.Dispose();
            imgUnprocessed.Dispose();
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // only accept input if image is showing
            if (!ScanPreviewToolStrip.Enabled || ScanPreview.Image == null) return;
            // Mono: the tree's label editor sends its keys to the form; no shortcut while a label is edited.
            if (DocumentTree.LabelEdit) return;

            // which returns an action name for the key state. Only ROTATE_LEFT and ROTATE_RIGHT
            // change anything.
            string action = keyboardShortcutManager.which(e);

            // The action name chosen for the key is written to the log.
            Logger.WriteLine("Trigger keyboard shortcut: " + action, Logger.FACILITY_INFORMATIONAL);

            switch (action) {
                case "ROTATE_LEFT":
                case "ROTATE_RIGHT":
                    // Same path as the Rotation menu: the manager gives the flip type and
                    // FlipImageOnDisk applies it.
                    RotateFlipType flipType = scanPreviewToolbarManager.SetSelectedRotateType(action);
                    FlipImageOnDisk(flipType);
                    break;
                case "NONE": // Does nothing
                    break;
            }
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // only accept input if image is showing
            if (!ScanPreviewToolStrip.Enabled || ScanPreview.Image == null) return;

            // Lets the manager clear the key state it tracked from KeyDown.
            keyboardShortcutManager.OnKeyUp();
        }

        private void ScanPreview_MouseUp(object sender, MouseEventArgs e)
        {
            // only accept input if image is showing
            if (!ScanPreviewToolStrip.Enabled || ScanPreview.Image == null) return;

            // The four mouse and paint handlers feed PictureBoxSelectZoom, which draws the
            // selection box and sets ZoomedImagePart.
            pictureBoxSelectZoom.OnMouseUp(sender, e);
        }

        private void ScanPreview_MouseMove(object sender, MouseEventArgs e)
        {
            // only accept input if image is showing
            if (!ScanPreviewToolStrip.Enabled || ScanPreview.Image == null) return;

            // Moves pass on to the zoom helper only while a page is shown.
            pictureBoxSelectZoom.OnMouseMove(sender, e);
        }

        private void ScanPreview_MouseDown(object sender, MouseEventArgs e)
        {
            // only accept input if image is showing
            if (!ScanPreviewToolStrip.Enabled || ScanPreview.Image == null) return;

            // Presses pass on to the zoom helper under the same check.
            pictureBoxSelectZoom.OnMouseDown(sender, e);
        }

        private void ScanPreview_Paint(object sender, PaintEventArgs e)
        {
            // only accept input if image is showing
            if (!ScanPreviewToolStrip.Enabled || ScanPreview.Image == null) return;

            // When the preview is disabled or empty, the selection overlay is not drawn.
            pictureBoxSelectZoom.OnPaint(sender, e);
        }

        private void ScanPreview_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // only accept input if image is showing
            if (!ScanPreviewToolStrip.Enabled || ScanPreview.Image == null) return;

            // Double-clicking the preview resets the zoom, like the Reset Zoom button.
            ResetZoom();
        }

        private void ResetZoomButton_Click(object sender, EventArgs e)
        {
            // only accept input if image is showing
            if (!ScanPreviewToolStrip.Enabled || ScanPreview.Image == null) return;

            // The same check as the preview handlers keeps the button from acting without a page.
            ResetZoom();
        }

        private void ResetZoom()
        {
            // Reloads the selected page's full image into the preview, replacing any zoomed part,
            // and disables Reset Zoom.
            ScanPreview.Image = ((ScanTreeNode)DocumentTree.SelectedNode).ScannedImage.getImage();
            ResetZoomButton.Enabled = false;
        }

        private void DocumentTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Label editing is handled by TreeViewBarcodeEntry.
            treeViewBarcodeEntry.NodeMouseDoubleClick(sender, e);
        }

        private void DocumentTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The label is refreshed after an edit, so counts and node colours follow the new
            // barcode.
            treeViewBarcodeEntry.AfterLabelEdit(sender, e);
            UpdateInfoLabel();
        }

        private void DocumentTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged node is the drag payload, which DocumentTree_DragDrop reads back as a
            // ScanTreeNode.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void DocumentTree_DragDrop(object sender, DragEventArgs e)
        {
            // check if dropped where?
            Point pt = DocumentTree.PointToClient(new Point(e.X, e.Y));
            // The drop target is the node under the cursor, found from screen coordinates
            // converted to the tree's client coordinates.
            TreeNode n = DocumentTree.GetNodeAt(pt);
            ScanTreeNode d = (ScanTreeNode)e.Data.GetData(typeof(ScanTreeNode));
            LabelDragLine.Visible = false;

            // dragged drop on to self?
            if (n == null || n == d) return;

            // The logged destination index is read before the dragged node is removed.
            Logger.WriteLine($"DocumentTree drag and drop of barcode {d} at position {d.Index} to destination position {n.Index + 1}", Logger.FACILITY_INFORMATIONAL);

            // n.Index is read after the removal, so the node always lands right after the target.
            // Example: dragging index 1 onto index 3 in 0-4 gives the order 0, 2, 3, 1, 4.
            d.Remove();
            // DocumentTreeNodesChanged and UpdateInfoLabel follow because the barcode run rules
            // depend on node order.
            DocumentTree.Nodes.Insert(n.Index + 1, d);
            DocumentTreeNodesChanged();
            UpdateInfoLabel();

        }

        private void DocumentTree_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts whatever effect the drag source allows, which is Move from ItemDrag.
            e.Effect = e.AllowedEffect;
        }

        private void DocumentTree_DragOver(object sender, DragEventArgs e)
        {
            // The hovered node is looked up the same way as in DocumentTree_DragDrop.
            Point pt = DocumentTree.PointToClient(new Point(e.X, e.Y));
            TreeNode n = DocumentTree.GetNodeAt(pt);
            // Away from any node, the insertion line is hidden.
            if (n == null) {
                LabelDragLine.Visible = false;
                return;
            }
            // The line sits 10 pixels in from the node's left edge at its bottom edge, marking the
            // insert-after spot that DragDrop uses.
            LabelDragLine.Location = new Point(n.Bounds.X + 10, n.Bounds.Y + n.Bounds.Height);
            LabelDragLine.Visible = true;
            // The hovered node is selected, so the preview follows the cursor during the drag.
            DocumentTree.SelectedNode = DocumentTree.GetNodeAt(pt);
        }

        private void ChangeLiveConnectURLButton_Click(object sender, EventArgs e)
        {
            // The URL form receives the connection by ref.
            var f = new EditLiveConnectURLForm(ref this.connection);
            f.TopLevel = true;
            // With pages loaded, the form shows its help message before opening, because a changed
            // URL discards the batch.
            if (DocumentTree.Nodes.Count > 0) {
                f.ShowHelpMessage();
            }
            f.ShowDialog();

            // A changed URL means a new connection object, settings fetched from it, company
            // identifiers copied to BarcodeSettingsForm and BarcodeScanner, a batch reset and a
            // forced login.
            if ( f.ConnectionChanged ) {
                string appVersion = this.GetType().Assembly.GetName().Version.ToString();
                this.connection = new EvnoTra.EvnoTraScanning(
                    Properties.Settings.Default.LiveconnectURL, appVersion, ( sMessage ) => Logger.WriteLine( sMessage, Logger.FACILITY_INFORMATIONAL ));
                connection.GetSettings();
                BarcodeSettingsForm.saCompanyIdentifiers = connection.saCompanyIdentifiers;
                BarcodeScanner.saCompanyIdentifiers = connection.saCompanyIdentifiers;
                initSettings();
                Logout(true);
            }      
        }

        private bool hasUnsavedScansPrompt()
        {
            // Returns true only when pages are loaded and the user answers No; callers then stop.
            // An empty tree returns false without a prompt.
            if (DocumentTree.Nodes.Count > 0) {
                DialogResult result = MessageBox.Show("Your current scan batch has not been uploaded.  Discard scanned batch?", "Logout confirmation", MessageBoxButtons.YesNo);

                if (result == DialogResult.No) {
                    return true;
                }
            }
            // False tells callers they may discard the batch.
            return false;
        }

        private void LogoutButton_Click(object sender, EventArgs e)
        {
            // Logging out discards the batch, so the user is asked first.
            if (hasUnsavedScansPrompt()) return;
            
            // discard unuploaded scanned images
            initSettings();
            // Logout(true) clears the user id, so the app closes unless the next login succeeds.
            Logout(true);

        }

        private void Logout(bool resetUser)
        {
            // With resetUser false the previous sUserId survives the login dialog, so
            // ShowLoginForm closes the application only if that dialog clears it.
            if (resetUser) connection.sUserId = "";
            // The operator caption is emptied until the next login sets it.
            ribbonPanelLogout.Text = "";
            ShowLoginForm();
        }

        private void DeletePageButton_Click(object sender, EventArgs e)
        {
            // Does nothing when no node is selected.
            if (DocumentTree.SelectedNode != null) {
                DialogResult result = MessageBox.Show("Are you sure you want to delete the selected page?", "Delete page confirmation", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes) {
                    // The preview is emptied before the page data is released, so it does not keep
                    // showing the page being deleted.
                    ScanPreview.Image = null;
                    ((ScanTreeNode)DocumentTree.SelectedNode).ScannedImage.Clear();
                    DocumentTree.SelectedNode.Remove();
                    // Button states and barcode run colours are recomputed for the remaining
                    // pages.
                    DocumentTreeNodesChanged();
                    UpdateInfoLabel();
                }
            }
        }

        private void DocumentTree_Enter(object sender, EventArgs e)
        {
            // The page buttons come on again on focus only if a node is still selected.
            if (DocumentTree.SelectedNode != null) {
                CorrectBarcodeButton.Enabled = true;
                ClearBarcodeButton.Enabled = true;
                DeletePageButton.Enabled = true;
            }
        }

        private void DocumentTree_Leave(object sender, EventArgs e)
        {
            // The page buttons are switched off whenever the tree loses focus.
            CorrectBarcodeButton.Enabled = false;
            ClearBarcodeButton.Enabled = false;
            DeletePageButton.Enabled = false;
        }

        private void CorrectBarcodeButton_Click(object sender, EventArgs e)
        {
            // Correction needs a region first: dragging a box on the preview through
            // PictureBoxSelectZoom sets ZoomedImagePart.
            if (pictureBoxSelectZoom.ZoomedImagePart == null) {
                MessageBox.Show(
                    "Please right click and draw a box around the human readable barcode text under the barcode on " +
                    "the preview image before using this feature.",
                    "Attention",
                    MessageBoxButtons.OK
                );
            } else {

                // The main UI is locked while the entry dialog is open, but with the normal cursor
                // instead of the wait cursor set by DisableUI.
                DisableUI();
                Cursor.Current = Cursors.Default;

                // The dialog receives the zoom helper by ref and the current label as the starting
                // text.
                BarcodeEntryForm f = new BarcodeEntryForm(scanSettings, pfc, ref pictureBoxSelectZoom, DocumentTree.SelectedNode.Text);

                f.TopLevel = true;
                f.ShowDialog();
                // A null or unchanged entry leaves the node alone. A new value replaces the label,
                // sets UserManualOverrideFlag, which the upload sends, and resets the zoom.
                if (f.EnteredBarcodeText != null && !f.EnteredBarcodeText.Equals(DocumentTree.SelectedNode.Text))
                {
                    DocumentTree.SelectedNode.Text = f.EnteredBarcodeText;
                    ((ScanTreeNode)DocumentTree.SelectedNode).ScannedImage.UserManualOverrideFlag = true;
                    ResetZoom();
                }

                // Unlocks the UI and re-checks barcode runs after any change.
                EnableUI();
                UpdateInfoLabel();
            }
        }

        private void DeleteBatchButton_Click(object sender, EventArgs e)
        {
            // After Yes, the batch is cleared on DeleteBatchWorker through initSettings, which
            // runs the tree and preview changes on the UI thread.
            DialogResult result = MessageBox.Show("Are you sure you want to delete the current batch?", "Delete batch confirmation", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes) {
                DisableUI();
                ProgressBarForm = new ProgressForm("Deleting Batch", true);
                ProgressBarForm.TopLevel = true;
                ProgressBarForm.Show();

                // DeleteBatchWorker_RunWorkerCompleted closes the progress form and re-enables the
                // UI.
                DeleteBatchWorker.RunWorkerAsync();
            }


        }

        private void ScanSettingsButton_Click(object sender, EventArgs e)
        {
            // The toolbar button opens the scan settings dialog through OpenScanSettings.
            OpenScanSettings();
        }

        private void OpenScanSettings()
        {
            Image selectedImage = null;
            // With pages loaded, the selected page's unprocessed image goes to the settings form,
            // and it is disposed after the dialog closes.
            if (DocumentTree.GetNodeCount(false) > 0) {
                selectedImage = ((ScanTreeNode)DocumentTree.SelectedNode).ScannedImage.getUnprocessedImage();
            }

            // The form receives scanSettings by ref and the private fonts.
            SettingsForm f = new SettingsForm(ref scanSettings, pfc, selectedImage);

            f.TopLevel = true;
            f.ShowDialog();
            f.Dispose(); // free the resources (e.g. live settings preview)

            // cleanup memory
            if (selectedImage != null) selectedImage.Dispose();

            // Settings may change barcode rules, so the label and node colours are recomputed.
            UpdateInfoLabel();
        }

        private void ProfileSelector_DropDownItemClicked(object sender, RibbonItemEventArgs e)
        {
            Logger.WriteLine("Switching to profile '" + e.Item.Text + "'", Logger.FACILITY_INFORMATIONAL);
            // The item text is the profile name set by ReloadProfileSelector.
            scanSettings.ChangeProfile(e.Item.Text);
        }

        private void BarcodeSettingsButton_Click(object sender, EventArgs e)
        {

            // The form edits scanSettings by ref.
            BarcodeSettingsForm f = new BarcodeSettingsForm(ref scanSettings);

            f.TopLevel = true;
            f.ShowDialog();
            // With pages loaded, new barcode rules recolour the nodes and recount errors through
            // CheckMissingBarcodeSupport.
            UpdateInfoLabel();
        }

        private void AboutButton_Click(object sender, EventArgs e)
        {

            // The same dialog instance is shown each time. After it closes, its unlock state
            // enables or disables the three settings buttons, which start disabled.
            AboutDialog.TopLevel = true;
            AboutDialog.ShowDialog();
            // The same unlock state drives ScanSettingsButton, BarcodeSettingsButton and
            // ChangeLiveConnectURLButton.
            ScanSettingsButton.Enabled = AboutDialog.getSettingsUnlocked();
            BarcodeSettingsButton.Enabled = AboutDialog.getSettingsUnlocked();
            ChangeLiveConnectURLButton.Enabled = AboutDialog.getSettingsUnlocked();

        }

        private void AssistanceButton_Click(object sender, EventArgs e)
        {

            // Opens the assistance web page with the system's default handler.
            System.Diagnostics.Process.Start("https://support.example/client/remote/");

        }

        private void ManageProfileButton_Click(object sender, EventArgs e)
        {
            // Profiles are logged before and after the dialog, so the log shows what changed.
            Logger.WriteLine("Opening Manage Profile Form", Logger.FACILITY_INFORMATIONAL);
            Logger.WriteLine("Current profiles:", Logger.FACILITY_INFORMATIONAL);
            foreach (string sProfile in scanSettings.GetAllProfiles()) Logger.WriteLine("  - " + sProfile, Logger.FACILITY_INFORMATIONAL);
            ProfileManagerForm f = new ProfileManagerForm(scanSettings);
            f.TopLevel = true;
            f.ShowDialog();
            // Rebuilds the drop-down so any profiles added or removed appear there.
            ReloadProfileSelector();
            Logger.WriteLine("New profiles:", Logger.FACILITY_INFORMATIONAL);
            foreach (string sProfile in scanSettings.GetAllProfiles()) Logger.WriteLine("  - " + sProfile, Logger.FACILITY_INFORMATIONAL);
        }

        private void LogFileButton_Click(object sender, EventArgs e)
        {
            // Opens TorlaTro.log from the log folder in an external text editor process.
            System.Diagnostics.Process.Start("notepad.exe", Logger.getLogPath() + @"\TorlaTro.log");
        }

        private void ClearBarcodeButton_Click(object sender, EventArgs e)
        {
            // Does nothing when no node is selected.
            if (DocumentTree.SelectedNode != null) {
                DialogResult result = MessageBox.Show("Are you sure you want to clear the barcode information for the selected document?", "Clear barcode confirmation", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes) {
                    // Only the label changes. The upload reads node text, so this page is sent as
                    // a missing barcode; ScannedImage.BarcodeText and the override flag are not
                    // touched here.
                    DocumentTree.SelectedNode.Text = TEXT_MISSING_BARCODE;
                    UpdateInfoLabel();
                }
            }
        }

        private void DeleteBatchWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; initSettings marshals the tree and preview clearing
            // itself.
            initSettings();
        }

        private void DeleteBatchWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Passes the reported percentage to the progress form.
            ProgressBarForm.updateProgressBarValue(e.ProgressPercentage);
        }

        private void DeleteBatchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after initSettings finishes, closing the progress form and
            // unlocking the UI.
            ProgressBarForm.Close();
            ProgressBarForm.Dispose();
            EnableUI();
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            // print preview
            printDialog = new PrintDialog();

            // A new PrintDocument and dialog are made per click, with selection and page ranges
            // off, so one page is printed: the selected one.
            printDoc = new PrintDocument();
            printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);
            printDoc.DocumentName = "Print Document";

            // The dialog is bound to the new document, so its printer choice applies to it.
            printDialog.Document = printDoc;
            printDialog.AllowSelection = false;
            printDialog.AllowSomePages = false;

            // Printing starts only when the dialog returns OK.
            if (printDialog.ShowDialog() == DialogResult.OK) printDoc.Print();
        }

        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The page is scaled to fit PageBounds with its aspect ratio kept. Example: 2480x3508
            // pixels on 850x1100 is narrower than the page, so width becomes 777 and height stays
            // 1100, drawn from the top-left.
            Rectangle m = e.PageBounds;
            Image img = ((ScanTreeNode)DocumentTree.SelectedNode).ScannedImage.getImage();
            // A wider image than the page keeps the full page width and shrinks the height;
            // otherwise it keeps the full page height.
            if ((double)img.Width / img.Height > (double)m.Width / m.Height)
            {
                m.Height = (int)((double)img.Height / img.Width * m.Width);
            }
            else
            {
                m.Width = (int)((double)img.Width / img.Height * m.Height);
            }
            // The image is drawn into the adjusted rectangle at the page origin.
            e.Graphics.DrawImage(img, m);
            img.Dispose();
        }

        private bool checkLargeBatchSizeWarning()
        {
            // Warns when more than 100 pages are loaded, e.g. at 101. Yes uploads with the plain
            // confirmation skipped, since the barcode checks still run, and returns true so the
            // caller stops. No returns false.
            if (DocumentTree.Nodes.Count > BATCH_SIZE_WARNING)
            {
                DialogResult dialogResult = MessageBox.Show("Batch size greater than 100 images. Would you like to save your work?", "Large batch size warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if(dialogResult == DialogResult.Yes)
                {
                    UploadBatch(true);
                    // True tells scanAuto_Click and importBatch_Click to stop.
                    return true;
                }
            }
            // False lets the scan or import go ahead.
            return false;
        }
    }

}
