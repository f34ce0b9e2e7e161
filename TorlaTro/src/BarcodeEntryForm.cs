/*
 * A modal dialog that shows the zoomed image part from the caller's PictureBoxSelectZoom above a
 * text box that starts with the current barcode text. OK runs the text through
 * TreeViewBarcodeEntry.FilterBarcode. If anything remains, it is logged, stored in
 * EnteredBarcodeText, and the dialog closes with DialogResult.OK. An empty result is reported as
 * an error through DialogUtils, which is bound to the hidden red label. Cancel sets
 * EnteredBarcodeText to null and closes with DialogResult.Cancel.
 */
using System;
using System.Drawing.Text;
using System.Windows.Forms;

namespace TorlaTro
{
    /// <summary>
    /// Lets the user type a page's barcode while looking at the zoomed part of the page they
    /// selected. EnteredBarcodeText is null when the dialog was cancelled.
    /// </summary>
    public class BarcodeEntryForm : Form
    {
        public string EnteredBarcodeText { get; private set; }

        private ScanSettings scanSettings;
        private DialogUtils dUtils;
        private PictureBox ZoomedBarcode;
        private TextBox BarcodeInput;
        private Label BarcodeErrorMessage;
        private Button OKButton;
        private Button CancelEntryButton;
        private TableLayoutPanel MainWrapper;

        public BarcodeEntryForm(ScanSettings settings, PrivateFontCollection pfc, ref PictureBoxSelectZoom pictureBoxSelectZoom, string currentText)
        {
            InitializeComponent();
            scanSettings = settings;
            ZoomedBarcode.Image = pictureBoxSelectZoom.ZoomedImagePart;
            BarcodeInput.Font = FontLoader.UseFontFromCollection(pfc, "Bitstream Vera Sans Mono", 14);
            BarcodeInput.Text = currentText;
            dUtils = new DialogUtils(this, BarcodeErrorMessage);
            // The message is set once here, so OKButton_Click only needs to call WasError when the
            // filtered text is empty.
            dUtils.SetErrorMessage("The barcode text cannot be blank");
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            dUtils.StartLoading();
            // The same rules as an edit in the document tree.
            string barcode = TreeViewBarcodeEntry.FilterBarcode(BarcodeInput.Text, scanSettings);
            // A text that filters down to nothing returns before any result is set, so the dialog
            // stays open and EnteredBarcodeText keeps its old value for another try.
            if (barcode.Length == 0)
            {
                dUtils.WasError();
                return;
            }

            Logger.WriteLine("Barcode entered: " + barcode, Logger.FACILITY_USER);
            EnteredBarcodeText = barcode;
            dUtils.WasSuccess();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelEntryButton_Click(object sender, EventArgs e)
        {
            EnteredBarcodeText = null;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.MainWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.ZoomedBarcode = new System.Windows.Forms.PictureBox();
            this.BarcodeInput = new System.Windows.Forms.TextBox();
            this.BarcodeErrorMessage = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelEntryButton = new System.Windows.Forms.Button();
            this.MainWrapper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomedBarcode)).BeginInit();
            this.SuspendLayout();
            // 
            // MainWrapper
            // 
            this.MainWrapper.ColumnCount = 2;
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.MainWrapper.Controls.Add(this.ZoomedBarcode, 0, 0);
            this.MainWrapper.Controls.Add(this.BarcodeInput, 0, 1);
            this.MainWrapper.Controls.Add(this.BarcodeErrorMessage, 0, 2);
            this.MainWrapper.Controls.Add(this.OKButton, 0, 3);
            this.MainWrapper.Controls.Add(this.CancelEntryButton, 1, 3);
            this.MainWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainWrapper.Name = "MainWrapper";
            this.MainWrapper.RowCount = 4;
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.MainWrapper.TabIndex = 0;
            // 
            // ZoomedBarcode
            // 
            this.MainWrapper.SetColumnSpan(this.ZoomedBarcode, 2);
            this.ZoomedBarcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ZoomedBarcode.Name = "ZoomedBarcode";
            this.ZoomedBarcode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ZoomedBarcode.TabStop = false;
            // 
            // BarcodeInput
            // 
            this.MainWrapper.SetColumnSpan(this.BarcodeInput, 2);
            this.BarcodeInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BarcodeInput.Name = "BarcodeInput";
            this.BarcodeInput.TabIndex = 1;
            // 
            // BarcodeErrorMessage
            // 
            this.BarcodeErrorMessage.AutoSize = true;
            this.MainWrapper.SetColumnSpan(this.BarcodeErrorMessage, 2);
            this.BarcodeErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.BarcodeErrorMessage.Name = "BarcodeErrorMessage";
            this.BarcodeErrorMessage.Visible = false;
            // 
            // OKButton
            // 
            this.OKButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OKButton.Name = "OKButton";
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelEntryButton
            // 
            this.CancelEntryButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CancelEntryButton.Name = "CancelEntryButton";
            this.CancelEntryButton.TabIndex = 3;
            this.CancelEntryButton.Text = "Cancel";
            this.CancelEntryButton.Click += new System.EventHandler(this.CancelEntryButton_Click);
            // 
            // BarcodeEntryForm
            // 
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelEntryButton;
            this.ClientSize = new System.Drawing.Size(480, 260);
            this.Controls.Add(this.MainWrapper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BarcodeEntryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Correct Barcode";
            this.MainWrapper.ResumeLayout(false);
            this.MainWrapper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomedBarcode)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
