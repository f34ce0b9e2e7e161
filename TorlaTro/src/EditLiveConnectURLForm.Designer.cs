namespace TorlaTro
{
    partial class EditLiveConnectURLForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditLiveConnectURLForm));
            this.FormTitle = new System.Windows.Forms.Label();
            this.LiveconnectURLInput = new System.Windows.Forms.TextBox();
            this.OkButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.HTTPSPrefix = new System.Windows.Forms.Label();
            this.ErrorMessage = new System.Windows.Forms.Label();
            this.FormWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.MainWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.HelpMessage = new System.Windows.Forms.Label();
            this.FormWrapper.SuspendLayout();
            this.MainWrapper.SuspendLayout();
            this.ButtonWrapper.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormTitle
            // 
            this.FormTitle.AutoSize = true;
            this.MainWrapper.SetColumnSpan(this.FormTitle, 2);
            this.FormTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.FormTitle.Location = new System.Drawing.Point(3, 0);
            this.FormTitle.Name = "FormTitle";
            this.FormTitle.Size = new System.Drawing.Size(286, 42);
            this.FormTitle.TabIndex = 1;
            this.FormTitle.Text = "Enter LiveConnect Service URL:";
            this.FormTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LiveconnectURLInput
            // 
            this.LiveconnectURLInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LiveconnectURLInput.Location = new System.Drawing.Point(61, 105);
            this.LiveconnectURLInput.Name = "LiveconnectURLInput";
            this.LiveconnectURLInput.Size = new System.Drawing.Size(228, 20);
            this.LiveconnectURLInput.TabIndex = 4;
            this.LiveconnectURLInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LiveconnectURLInput_KeyDown);
            // 
            // OkButton
            // 
            this.OkButton.BackColor = System.Drawing.SystemColors.Highlight;
            this.OkButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.OkButton.Location = new System.Drawing.Point(149, 3);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(140, 24);
            this.OkButton.TabIndex = 5;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CloseButton.Location = new System.Drawing.Point(3, 3);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(140, 24);
            this.CloseButton.TabIndex = 6;
            this.CloseButton.Text = "Cancel";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // HTTPSPrefix
            // 
            this.HTTPSPrefix.AutoSize = true;
            this.HTTPSPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HTTPSPrefix.Location = new System.Drawing.Point(3, 102);
            this.HTTPSPrefix.Name = "HTTPSPrefix";
            this.HTTPSPrefix.Size = new System.Drawing.Size(52, 30);
            this.HTTPSPrefix.TabIndex = 8;
            this.HTTPSPrefix.Text = "https://";
            this.HTTPSPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ErrorMessage
            // 
            this.ErrorMessage.AutoSize = true;
            this.MainWrapper.SetColumnSpan(this.ErrorMessage, 2);
            this.ErrorMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.ErrorMessage.Location = new System.Drawing.Point(3, 72);
            this.ErrorMessage.Name = "ErrorMessage";
            this.ErrorMessage.Size = new System.Drawing.Size(286, 30);
            this.ErrorMessage.TabIndex = 9;
            this.ErrorMessage.Text = "<Generated>";
            this.ErrorMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ErrorMessage.Visible = false;
            // 
            // FormWrapper
            // 
            this.FormWrapper.ColumnCount = 1;
            this.FormWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FormWrapper.Controls.Add(this.MainWrapper, 0, 0);
            this.FormWrapper.Controls.Add(this.ButtonWrapper, 0, 1);
            this.FormWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormWrapper.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.FormWrapper.Location = new System.Drawing.Point(0, 0);
            this.FormWrapper.Name = "FormWrapper";
            this.FormWrapper.RowCount = 2;
            this.FormWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FormWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.FormWrapper.Size = new System.Drawing.Size(298, 174);
            this.FormWrapper.TabIndex = 10;
            // 
            // MainWrapper
            // 
            this.MainWrapper.ColumnCount = 2;
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.MainWrapper.Controls.Add(this.FormTitle, 0, 0);
            this.MainWrapper.Controls.Add(this.HelpMessage, 0, 1);
            this.MainWrapper.Controls.Add(this.ErrorMessage, 0, 2);
            this.MainWrapper.Controls.Add(this.HTTPSPrefix, 0, 3);
            this.MainWrapper.Controls.Add(this.LiveconnectURLInput, 1, 3);
            this.MainWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainWrapper.Location = new System.Drawing.Point(3, 3);
            this.MainWrapper.Name = "MainWrapper";
            this.MainWrapper.RowCount = 4;
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.MainWrapper.Size = new System.Drawing.Size(292, 132);
            this.MainWrapper.TabIndex = 0;
            // 
            // ButtonWrapper
            // 
            this.ButtonWrapper.ColumnCount = 2;
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.Controls.Add(this.CloseButton, 0, 0);
            this.ButtonWrapper.Controls.Add(this.OkButton, 1, 0);
            this.ButtonWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonWrapper.Location = new System.Drawing.Point(3, 141);
            this.ButtonWrapper.Name = "ButtonWrapper";
            this.ButtonWrapper.RowCount = 1;
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.Size = new System.Drawing.Size(292, 30);
            this.ButtonWrapper.TabIndex = 10;
            // 
            // HelpMessage
            // 
            this.HelpMessage.AutoSize = true;
            this.MainWrapper.SetColumnSpan(this.HelpMessage, 2);
            this.HelpMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HelpMessage.Location = new System.Drawing.Point(3, 42);
            this.HelpMessage.Name = "HelpMessage";
            this.HelpMessage.Size = new System.Drawing.Size(286, 30);
            this.HelpMessage.TabIndex = 10;
            this.HelpMessage.Text = "Changing the URL will abandon your batch";
            this.HelpMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.HelpMessage.Visible = false;
            // 
            // EditLiveConnectURLForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 174);
            this.ControlBox = false;
            this.Controls.Add(this.FormWrapper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditLiveConnectURLForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EvteTo Scanning";
            this.Load += new System.EventHandler(this.EditLiveconnectURLForm_Load);
            this.FormWrapper.ResumeLayout(false);
            this.MainWrapper.ResumeLayout(false);
            this.MainWrapper.PerformLayout();
            this.ButtonWrapper.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label FormTitle;
        private System.Windows.Forms.TextBox LiveconnectURLInput;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Label HTTPSPrefix;
        private System.Windows.Forms.Label ErrorMessage;
        private System.Windows.Forms.TableLayoutPanel FormWrapper;
        private System.Windows.Forms.TableLayoutPanel MainWrapper;
        private System.Windows.Forms.TableLayoutPanel ButtonWrapper;
        private System.Windows.Forms.Label HelpMessage;
    }
}
