/*
 * A settings dialog for barcode scanning that edits a ScanSettings instance. The constructor loads
 * its values into check boxes, a numeric box and three radio buttons. OK writes them back, turns
 * the radio choice into a ZXing BarcodeFormat array, and calls SaveSettings before closing. Cancel
 * only closes. The static saCompanyIdentifiers array must be set by callers before construction,
 * and it decides whether the company-identifier option can be turned on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZXing;

namespace TorlaTro
{
    /// <summary>
    /// Form where the barcode software settings are stored.
    /// The user can select the barcode types and detection options, and the settings are saved.
    /// </summary>
    public class BarcodeSettingsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The settings the dialog reads in the constructor and writes in btn_ok_Click; the form
        /// does not create them itself.
        /// </summary>
        private ScanSettings scanSettings;
        /// <summary>
        /// Shared by every instance of the form; only its Length is read here, to decide whether
        /// the company-identifier check box can be enabled.
        /// </summary>
        public static string[] saCompanyIdentifiers;
        private GroupBox groupBox3;
        private CheckBox CheckboxUseLastEnteredText;
        private GroupBox groupBox2;
        private CheckBox CheckboxAlphaNumericOnly;
        private RadioButton RadioButtonSymbolBoth;
        private RadioButton RadioButtonSymbolCode128;
        private RadioButton RadioButtonSymbolQR;
        private Label BarcodeMinLenLabel;
        private NumericUpDown BarcodeMinLen;
        private Label label2;
        private Button btn_cancel;
        private Button btn_ok;
        private CheckBox CheckBoxCheckCompanyIdentifier;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Copies the current settings into the controls; edits go back into the same ScanSettings
        /// object only when OK is pressed, and Cancel leaves it untouched.
        /// </summary>
        public BarcodeSettingsForm(ref ScanSettings refScanningSettings)
        {
            // Must run first, because it creates the controls the following lines write to; it
            // also checks the QR radio button by default, which the code below then overrides.
            InitializeComponent();
            // Keeps the caller's reference so that btn_ok_Click writes to the same settings and
            // calls SaveSettings on them.
            scanSettings = refScanningSettings;

            CheckboxAlphaNumericOnly.Checked = scanSettings.BarcodeAlphaNumericOnly;
            // saCompanyIdentifiers must be assigned before the form is built; with no identifiers
            // the option is forced off and greyed out, so OK then saves it as false.
            if (saCompanyIdentifiers.Length < 1)
            {
                CheckBoxCheckCompanyIdentifier.Enabled = false;
                CheckBoxCheckCompanyIdentifier.Checked = false;
            } 
            else
            {
                CheckBoxCheckCompanyIdentifier.Enabled = true;
                CheckBoxCheckCompanyIdentifier.Checked = scanSettings.BarcodeCheckCompanyIdentifier;
                
            }
            CheckboxUseLastEnteredText.Checked = scanSettings.BarcodeEntryReuseLastEntered;
            // NumericUpDown throws if the stored length lies outside its Minimum..Maximum, which
            // the designer leaves at the defaults of 0..100.
            BarcodeMinLen.Value = scanSettings.BarcodeMinLength;
            // Exactly one stored format selects QR or Code 128; any other count, including an
            // empty list, shows "Both".
            if (scanSettings.BarcodeSymbolList.Length == 1) {
                // Any single stored format other than QR_CODE selects the Code 128 button, so
                // pressing OK afterwards saves it as CODE_128.
                if (scanSettings.BarcodeSymbolList[0] == BarcodeFormat.QR_CODE)
                    RadioButtonSymbolQR.Checked = true;
                else
                    RadioButtonSymbolCode128.Checked = true;
            }
            else {
                RadioButtonSymbolBoth.Checked = true;
            }
        }

       

        /// <summary>
        /// Closes without touching scanSettings, so any changes made in the controls are discarded.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();

        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            scanSettings.BarcodeAlphaNumericOnly = CheckboxAlphaNumericOnly.Checked;
            // When there are no identifiers, the constructor has disabled and unchecked this box,
            // so false is saved whatever value was stored before.
            scanSettings.BarcodeCheckCompanyIdentifier = CheckBoxCheckCompanyIdentifier.Checked;
            scanSettings.BarcodeEntryReuseLastEntered = CheckboxUseLastEnteredText.Checked;
            // NumericUpDown.Value is a decimal; it is cast back to int, and it lies within the
            // control's 0..100 range.
            scanSettings.BarcodeMinLength = (int)BarcodeMinLen.Value;
            // The three radio buttons share one group, so exactly one branch runs and the list is
            // always replaced with one or two formats.
            if (RadioButtonSymbolQR.Checked) {
                scanSettings.BarcodeSymbolList = new BarcodeFormat[] { BarcodeFormat.QR_CODE };
            }
            else if (RadioButtonSymbolCode128.Checked) {
                scanSettings.BarcodeSymbolList = new BarcodeFormat[] { BarcodeFormat.CODE_128 };
            }
            else if (RadioButtonSymbolBoth.Checked) {
                scanSettings.BarcodeSymbolList = new BarcodeFormat[] { BarcodeFormat.QR_CODE, BarcodeFormat.CODE_128 };

            }
            // Settings are persisted before closing, so a failure in SaveSettings leaves the
            // dialog open.
            scanSettings.SaveSettings();
            this.Close();
        }

        /// <summary>
        /// Owner-draw handler that paints one combo box item; the combo box is taken from sender,
        /// not from a field.
        /// </summary>
        private void ComboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Brushes.Black is a shared system brush, so unlike the background brush it is not
            // disposed.
            Brush textBrush = Brushes.Black;

            // By using Sender, one method could handle multiple ComboBoxes
            ComboBox CurrentComboBox = (System.Windows.Forms.ComboBox)sender;

            // Index is -1 when the combo box paints its edit area with no selection; item 0 is
            // drawn in that case.
            int itemIndex = e.Index >= 0 ? e.Index : 0;
            // The background is always filled, even when there is no item to draw, so stale text
            // is cleared.
            using (Brush background = new System.Drawing.SolidBrush(CurrentComboBox.BackColor))
                e.Graphics.FillRectangle(background, e.Bounds);

            // Drawing one of the items?
            if (itemIndex < CurrentComboBox.Items.Count)
            {
                // Drawn with the event's font inside the item bounds; no selection highlight is
                // painted, because the background is always the combo box's BackColor.
                e.Graphics.DrawString(CurrentComboBox.Items[itemIndex].ToString(), e.Font, textBrush, e.Bounds, StringFormat.GenericDefault);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only when called with disposing true; a
            // null container is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called in every case so that the Form base class can release its own handle and
            // child controls.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodeSettingsForm));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.CheckboxUseLastEnteredText = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CheckboxAlphaNumericOnly = new System.Windows.Forms.CheckBox();
            this.RadioButtonSymbolBoth = new System.Windows.Forms.RadioButton();
            this.RadioButtonSymbolCode128 = new System.Windows.Forms.RadioButton();
            this.RadioButtonSymbolQR = new System.Windows.Forms.RadioButton();
            this.BarcodeMinLenLabel = new System.Windows.Forms.Label();
            this.BarcodeMinLen = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.CheckBoxCheckCompanyIdentifier = new System.Windows.Forms.CheckBox();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BarcodeMinLen)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.CheckboxUseLastEnteredText);
            this.groupBox3.Location = new System.Drawing.Point(12, 211);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(295, 50);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Barcode Entry";
            // 
            // CheckboxUseLastEnteredText
            // 
            this.CheckboxUseLastEnteredText.AutoSize = true;
            this.CheckboxUseLastEnteredText.Location = new System.Drawing.Point(9, 20);
            this.CheckboxUseLastEnteredText.Name = "CheckboxUseLastEnteredText";
            this.CheckboxUseLastEnteredText.Size = new System.Drawing.Size(132, 17);
            this.CheckboxUseLastEnteredText.TabIndex = 0;
            this.CheckboxUseLastEnteredText.Text = "Use Last Entered Text";
            this.CheckboxUseLastEnteredText.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CheckBoxCheckCompanyIdentifier);
            this.groupBox2.Controls.Add(this.CheckboxAlphaNumericOnly);
            this.groupBox2.Controls.Add(this.RadioButtonSymbolBoth);
            this.groupBox2.Controls.Add(this.RadioButtonSymbolCode128);
            this.groupBox2.Controls.Add(this.RadioButtonSymbolQR);
            this.groupBox2.Controls.Add(this.BarcodeMinLenLabel);
            this.groupBox2.Controls.Add(this.BarcodeMinLen);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(295, 193);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Barcode Detection";
            // 
            // CheckboxAlphaNumericOnly
            // 
            this.CheckboxAlphaNumericOnly.AutoSize = true;
            this.CheckboxAlphaNumericOnly.Location = new System.Drawing.Point(9, 121);
            this.CheckboxAlphaNumericOnly.Name = "CheckboxAlphaNumericOnly";
            this.CheckboxAlphaNumericOnly.Size = new System.Drawing.Size(114, 17);
            this.CheckboxAlphaNumericOnly.TabIndex = 7;
            this.CheckboxAlphaNumericOnly.Text = "Alphanumeric Only";
            this.CheckboxAlphaNumericOnly.UseVisualStyleBackColor = true;
            // 
            // RadioButtonSymbolBoth
            // 
            this.RadioButtonSymbolBoth.AutoSize = true;
            this.RadioButtonSymbolBoth.Location = new System.Drawing.Point(198, 39);
            this.RadioButtonSymbolBoth.Name = "RadioButtonSymbolBoth";
            this.RadioButtonSymbolBoth.Size = new System.Drawing.Size(47, 17);
            this.RadioButtonSymbolBoth.TabIndex = 6;
            this.RadioButtonSymbolBoth.Text = "Both";
            this.RadioButtonSymbolBoth.UseVisualStyleBackColor = true;
            // 
            // RadioButtonSymbolCode128
            // 
            this.RadioButtonSymbolCode128.AutoSize = true;
            this.RadioButtonSymbolCode128.Location = new System.Drawing.Point(98, 39);
            this.RadioButtonSymbolCode128.Name = "RadioButtonSymbolCode128";
            this.RadioButtonSymbolCode128.Size = new System.Drawing.Size(71, 17);
            this.RadioButtonSymbolCode128.TabIndex = 5;
            this.RadioButtonSymbolCode128.Text = "Code 128";
            this.RadioButtonSymbolCode128.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.RadioButtonSymbolCode128.UseVisualStyleBackColor = true;
            // 
            // RadioButtonSymbolQR
            // 
            this.RadioButtonSymbolQR.AutoSize = true;
            this.RadioButtonSymbolQR.Checked = true;
            this.RadioButtonSymbolQR.Location = new System.Drawing.Point(9, 39);
            this.RadioButtonSymbolQR.Name = "RadioButtonSymbolQR";
            this.RadioButtonSymbolQR.Size = new System.Drawing.Size(69, 17);
            this.RadioButtonSymbolQR.TabIndex = 4;
            this.RadioButtonSymbolQR.TabStop = true;
            this.RadioButtonSymbolQR.Text = "QR Code";
            this.RadioButtonSymbolQR.UseVisualStyleBackColor = true;
            // 
            // BarcodeMinLenLabel
            // 
            this.BarcodeMinLenLabel.AutoSize = true;
            this.BarcodeMinLenLabel.Location = new System.Drawing.Point(6, 68);
            this.BarcodeMinLenLabel.Name = "BarcodeMinLenLabel";
            this.BarcodeMinLenLabel.Size = new System.Drawing.Size(154, 13);
            this.BarcodeMinLenLabel.TabIndex = 3;
            this.BarcodeMinLenLabel.Text = "Minimum Number of Characters";
            this.BarcodeMinLenLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BarcodeMinLen
            // 
            this.BarcodeMinLen.Location = new System.Drawing.Point(9, 86);
            this.BarcodeMinLen.Name = "BarcodeMinLen";
            this.BarcodeMinLen.Size = new System.Drawing.Size(43, 20);
            this.BarcodeMinLen.TabIndex = 2;
            this.BarcodeMinLen.Value = new decimal(new int[] {
            19,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Barcode Types";
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(208, 271);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(92, 30);
            this.btn_cancel.TabIndex = 12;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(110, 271);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(92, 30);
            this.btn_ok.TabIndex = 11;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // CheckBoxCheckCompanyIdentifier
            // 
            this.CheckBoxCheckCompanyIdentifier.AutoSize = true;
            this.CheckBoxCheckCompanyIdentifier.Location = new System.Drawing.Point(9, 144);
            this.CheckBoxCheckCompanyIdentifier.Name = "CheckBoxCheckCompanyIdentifier";
            this.CheckBoxCheckCompanyIdentifier.Size = new System.Drawing.Size(263, 17);
            this.CheckBoxCheckCompanyIdentifier.TabIndex = 8;
            this.CheckBoxCheckCompanyIdentifier.Text = "Ignore Barcodes From Other Fabrikam Systems";
            this.CheckBoxCheckCompanyIdentifier.UseVisualStyleBackColor = true;
            // 
            // BarcodeSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 313);
            this.ControlBox = false;
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BarcodeSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BarcodeMinLen)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
