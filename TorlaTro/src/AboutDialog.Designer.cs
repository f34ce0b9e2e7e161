namespace TorlaTro
{
    partial class AboutDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.GalviLioLogo = new System.Windows.Forms.PictureBox();
            this.AppTitle = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.SysInfoButton = new System.Windows.Forms.Button();
            this.LockButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.WebsiteLink = new System.Windows.Forms.LinkLabel();
            this.FormWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.MainWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.AboutTestWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonWrapper = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.GalviLioLogo)).BeginInit();
            this.FormWrapper.SuspendLayout();
            this.MainWrapper.SuspendLayout();
            this.AboutTestWrapper.SuspendLayout();
            this.ButtonWrapper.SuspendLayout();
            this.SuspendLayout();
            // 
            // GalviLioLogo
            // 
            this.GalviLioLogo.BackgroundImage = TorlaTro.Properties.Resources.GalviLioLogo;
            this.GalviLioLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.GalviLioLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GalviLioLogo.ErrorImage = null;
            this.GalviLioLogo.InitialImage = TorlaTro.Properties.Resources.GalviLioLogo;
            this.GalviLioLogo.Location = new System.Drawing.Point(3, 3);
            this.GalviLioLogo.Name = "GalviLioLogo";
            this.GalviLioLogo.Size = new System.Drawing.Size(135, 129);
            this.GalviLioLogo.TabIndex = 0;
            this.GalviLioLogo.TabStop = false;
            // 
            // AppTitle
            // 
            this.AppTitle.AutoSize = true;
            this.AppTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AppTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AppTitle.Location = new System.Drawing.Point(3, 0);
            this.AppTitle.Name = "AppTitle";
            this.AppTitle.Size = new System.Drawing.Size(266, 30);
            this.AppTitle.TabIndex = 2;
            this.AppTitle.Text = "Contoso Scanning Application";
            this.AppTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.Location = new System.Drawing.Point(3, 30);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(266, 30);
            this.VersionLabel.TabIndex = 3;
            this.VersionLabel.Text = "Version 0.0.0.0";
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SysInfoButton
            // 
            this.SysInfoButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SysInfoButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SysInfoButton.Location = new System.Drawing.Point(3, 3);
            this.SysInfoButton.Name = "SysInfoButton";
            this.SysInfoButton.Size = new System.Drawing.Size(72, 30);
            this.SysInfoButton.TabIndex = 4;
            this.SysInfoButton.Text = "System Info";
            this.SysInfoButton.UseVisualStyleBackColor = true;
            this.SysInfoButton.Click += new System.EventHandler(this.SysInfoButton_Click);
            // 
            // LockButton
            // 
            this.LockButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LockButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.LockButton.Image = TorlaTro.Properties.Resources.UnlockButton_Image;
            this.LockButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.LockButton.Location = new System.Drawing.Point(81, 3);
            this.LockButton.Name = "LockButton";
            this.LockButton.Size = new System.Drawing.Size(30, 30);
            this.LockButton.TabIndex = 5;
            this.LockButton.UseVisualStyleBackColor = true;
            this.LockButton.Click += new System.EventHandler(this.LockButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.SystemColors.Highlight;
            this.ButtonWrapper.SetColumnSpan(this.OKButton, 2);
            this.OKButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OKButton.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.OKButton.Location = new System.Drawing.Point(117, 3);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(152, 30);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // WebsiteLink
            // 
            this.WebsiteLink.AutoSize = true;
            this.WebsiteLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WebsiteLink.Location = new System.Drawing.Point(3, 60);
            this.WebsiteLink.Name = "WebsiteLink";
            this.WebsiteLink.Size = new System.Drawing.Size(266, 21);
            this.WebsiteLink.TabIndex = 8;
            this.WebsiteLink.TabStop = true;
            this.WebsiteLink.Text = "www.contoso.example";
            this.WebsiteLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.WebsiteLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebsiteLink_LinkClicked);
            // 
            // FormWrapper
            // 
            this.FormWrapper.ColumnCount = 2;
            this.FormWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.FormWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this.FormWrapper.Controls.Add(this.GalviLioLogo, 0, 0);
            this.FormWrapper.Controls.Add(this.MainWrapper, 1, 0);
            this.FormWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormWrapper.Location = new System.Drawing.Point(0, 0);
            this.FormWrapper.Name = "FormWrapper";
            this.FormWrapper.RowCount = 1;
            this.FormWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FormWrapper.Size = new System.Drawing.Size(425, 135);
            this.FormWrapper.TabIndex = 9;
            // 
            // MainWrapper
            // 
            this.MainWrapper.ColumnCount = 1;
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainWrapper.Controls.Add(this.AboutTestWrapper, 0, 0);
            this.MainWrapper.Controls.Add(this.ButtonWrapper, 0, 1);
            this.MainWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainWrapper.Location = new System.Drawing.Point(144, 3);
            this.MainWrapper.Name = "MainWrapper";
            this.MainWrapper.RowCount = 2;
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.MainWrapper.Size = new System.Drawing.Size(278, 129);
            this.MainWrapper.TabIndex = 0;
            // 
            // AboutTestWrapper
            // 
            this.AboutTestWrapper.ColumnCount = 1;
            this.AboutTestWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.AboutTestWrapper.Controls.Add(this.AppTitle, 0, 0);
            this.AboutTestWrapper.Controls.Add(this.VersionLabel, 0, 1);
            this.AboutTestWrapper.Controls.Add(this.WebsiteLink, 0, 2);
            this.AboutTestWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AboutTestWrapper.Location = new System.Drawing.Point(3, 3);
            this.AboutTestWrapper.Name = "AboutTestWrapper";
            this.AboutTestWrapper.RowCount = 3;
            this.AboutTestWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.AboutTestWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.AboutTestWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.AboutTestWrapper.Size = new System.Drawing.Size(272, 81);
            this.AboutTestWrapper.TabIndex = 0;
            // 
            // ButtonWrapper
            // 
            this.ButtonWrapper.ColumnCount = 4;
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.ButtonWrapper.Controls.Add(this.SysInfoButton, 0, 0);
            this.ButtonWrapper.Controls.Add(this.LockButton, 1, 0);
            this.ButtonWrapper.Controls.Add(this.OKButton, 2, 0);
            this.ButtonWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonWrapper.Location = new System.Drawing.Point(3, 90);
            this.ButtonWrapper.Name = "ButtonWrapper";
            this.ButtonWrapper.RowCount = 1;
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ButtonWrapper.Size = new System.Drawing.Size(272, 36);
            this.ButtonWrapper.TabIndex = 1;
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 135);
            this.ControlBox = false;
            this.Controls.Add(this.FormWrapper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "AboutDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Contoso Scanning";
            ((System.ComponentModel.ISupportInitialize)(this.GalviLioLogo)).EndInit();
            this.FormWrapper.ResumeLayout(false);
            this.MainWrapper.ResumeLayout(false);
            this.AboutTestWrapper.ResumeLayout(false);
            this.AboutTestWrapper.PerformLayout();
            this.ButtonWrapper.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox GalviLioLogo;
        private System.Windows.Forms.Label AppTitle;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Button SysInfoButton;
        private System.Windows.Forms.Button LockButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.LinkLabel WebsiteLink;
        private System.Windows.Forms.TableLayoutPanel FormWrapper;
        private System.Windows.Forms.TableLayoutPanel MainWrapper;
        private System.Windows.Forms.TableLayoutPanel AboutTestWrapper;
        private System.Windows.Forms.TableLayoutPanel ButtonWrapper;
    }
}
