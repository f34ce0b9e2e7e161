namespace TorlaTro
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MainRibbon = new System.Windows.Forms.Ribbon();
            this.ribbonTabScan = new System.Windows.Forms.RibbonTab();
            this.ribbonPanelProfile = new System.Windows.Forms.RibbonPanel();
            this.ProfileSelector = new System.Windows.Forms.RibbonComboBox();
            this.ribbonPanelImport = new System.Windows.Forms.RibbonPanel();
            this.ScanButton = new System.Windows.Forms.RibbonButton();
            this.ImportButton = new System.Windows.Forms.RibbonButton();
            this.ribbonPanelUpload = new System.Windows.Forms.RibbonPanel();
            this.UploadBatchButton = new System.Windows.Forms.RibbonButton();
            this.ribbonPanelBarcodes = new System.Windows.Forms.RibbonPanel();
            this.CorrectBarcodeButton = new System.Windows.Forms.RibbonButton();
            this.ClearBarcodeButton = new System.Windows.Forms.RibbonButton();
            this.ribbonPanelBatch = new System.Windows.Forms.RibbonPanel();
            this.DeletePageButton = new System.Windows.Forms.RibbonButton();
            this.DeleteBatchButton = new System.Windows.Forms.RibbonButton();
            this.ribbonPanelLogout = new System.Windows.Forms.RibbonPanel();
            this.LogoutButton = new System.Windows.Forms.RibbonButton();
            this.ribbonTabSettings = new System.Windows.Forms.RibbonTab();
            this.ribbonPanelScanningSettings = new System.Windows.Forms.RibbonPanel();
            this.SelectScannerButton = new System.Windows.Forms.RibbonButton();
            this.ScanSettingsButton = new System.Windows.Forms.RibbonButton();
            this.BarcodeSettingsButton = new System.Windows.Forms.RibbonButton();
            this.ribbonPanelProfileSettings = new System.Windows.Forms.RibbonPanel();
            this.ManageProfileButton = new System.Windows.Forms.RibbonButton();
            this.ribbonPanelAppSettings = new System.Windows.Forms.RibbonPanel();
            this.ChangeLiveConnectURLButton = new System.Windows.Forms.RibbonButton();
            this.Help = new System.Windows.Forms.RibbonTab();
            this.AssistancePanel = new System.Windows.Forms.RibbonPanel();
            this.AssistanceButton = new System.Windows.Forms.RibbonButton();
            this.ribbonPanelLogFile = new System.Windows.Forms.RibbonPanel();
            this.LogFileButton = new System.Windows.Forms.RibbonButton();
            this.AboutPanel = new System.Windows.Forms.RibbonPanel();
            this.AboutButton = new System.Windows.Forms.RibbonButton();
            this.MainContent = new System.Windows.Forms.SplitContainer();
            this.DocumentContent = new System.Windows.Forms.SplitContainer();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.DocumentTree = new System.Windows.Forms.TreeView();
            this.LabelDragLine = new System.Windows.Forms.Label();
            this.ScanPreviewToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.PicturePanel = new System.Windows.Forms.Panel();
            this.ScanPreview = new System.Windows.Forms.PictureBox();
            this.ScanPreviewToolStrip = new System.Windows.Forms.ToolStrip();
            this.PreviewSizeButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.ZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NormalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ResetZoomButton = new System.Windows.Forms.ToolStripButton();
            this.PreviewRotateButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.degreesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadBatchWorker = new System.ComponentModel.BackgroundWorker();
            this.FileImportBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.ribbonButton1 = new System.Windows.Forms.RibbonButton();
            this.ribbonButton2 = new System.Windows.Forms.RibbonButton();
            this.PrintButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteBatchWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.MainContent)).BeginInit();
            this.MainContent.Panel1.SuspendLayout();
            this.MainContent.Panel2.SuspendLayout();
            this.MainContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DocumentContent)).BeginInit();
            this.DocumentContent.Panel1.SuspendLayout();
            this.DocumentContent.SuspendLayout();
            this.DocumentTree.SuspendLayout();
            this.ScanPreviewToolStripContainer.ContentPanel.SuspendLayout();
            this.ScanPreviewToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.ScanPreviewToolStripContainer.SuspendLayout();
            this.PicturePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScanPreview)).BeginInit();
            this.ScanPreviewToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainRibbon
            // 
            this.MainRibbon.CaptionBarVisible = false;
            this.MainRibbon.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainRibbon.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.MainRibbon.Location = new System.Drawing.Point(0, 0);
            this.MainRibbon.Minimized = false;
            this.MainRibbon.Name = "MainRibbon";
            // 
            // 
            // 
            this.MainRibbon.OrbDropDown.BorderRoundness = 8;
            this.MainRibbon.OrbDropDown.Location = new System.Drawing.Point(0, 0);
            this.MainRibbon.OrbDropDown.Name = "";
            this.MainRibbon.OrbDropDown.Size = new System.Drawing.Size(527, 72);
            this.MainRibbon.OrbDropDown.TabIndex = 0;
            this.MainRibbon.OrbStyle = System.Windows.Forms.RibbonOrbStyle.Office_2013;
            this.MainRibbon.OrbText = "FILE";
            this.MainRibbon.OrbVisible = false;
            this.MainRibbon.RibbonTabFont = new System.Drawing.Font("Trebuchet MS", 9F);
            this.MainRibbon.Size = new System.Drawing.Size(955, 126);
            this.MainRibbon.TabIndex = 0;
            this.MainRibbon.Tabs.Add(this.ribbonTabScan);
            this.MainRibbon.Tabs.Add(this.ribbonTabSettings);
            this.MainRibbon.Tabs.Add(this.Help);
            this.MainRibbon.TabSpacing = 4;
            this.MainRibbon.Text = "ribbon1";
            // 
            // ribbonTabScan
            // 
            this.ribbonTabScan.Name = "ribbonTabScan";
            this.ribbonTabScan.Panels.Add(this.ribbonPanelProfile);
            this.ribbonTabScan.Panels.Add(this.ribbonPanelImport);
            this.ribbonTabScan.Panels.Add(this.ribbonPanelUpload);
            this.ribbonTabScan.Panels.Add(this.ribbonPanelBarcodes);
            this.ribbonTabScan.Panels.Add(this.ribbonPanelBatch);
            this.ribbonTabScan.Panels.Add(this.ribbonPanelLogout);
            this.ribbonTabScan.Text = "Scan Batch";
            // 
            // ribbonPanelProfile
            // 
            this.ribbonPanelProfile.ButtonMoreEnabled = false;
            this.ribbonPanelProfile.ButtonMoreVisible = false;
            this.ribbonPanelProfile.Items.Add(this.ProfileSelector);
            this.ribbonPanelProfile.Name = "ribbonPanelProfile";
            this.ribbonPanelProfile.Text = "Profile Selection";
            // 
            // ProfileSelector
            // 
            this.ProfileSelector.AllowTextEdit = false;
            this.ProfileSelector.Name = "ProfileSelector";
            this.ProfileSelector.SelectedIndex = -1;
            this.ProfileSelector.TextBoxText = "";
            this.ProfileSelector.DropDownItemClicked += new System.Windows.Forms.RibbonComboBox.RibbonItemEventHandler(this.ProfileSelector_DropDownItemClicked);
            // 
            // ribbonPanelImport
            // 
            this.ribbonPanelImport.ButtonMoreEnabled = false;
            this.ribbonPanelImport.ButtonMoreVisible = false;
            this.ribbonPanelImport.Items.Add(this.ScanButton);
            this.ribbonPanelImport.Items.Add(this.ImportButton);
            this.ribbonPanelImport.Name = "ribbonPanelImport";
            this.ribbonPanelImport.Text = "Import Documents";
            // 
            // ScanButton
            // 
            this.ScanButton.Image = global::TorlaTro.Properties.Resources.ScanButton_Image;
            this.ScanButton.LargeImage = global::TorlaTro.Properties.Resources.ScanButton_Image;
            this.ScanButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.ScanButton.Name = "ScanButton";
            this.ScanButton.SmallImage = global::TorlaTro.Properties.Resources.ScanButton_Image;
            this.ScanButton.Text = "Scan";
            this.ScanButton.TextAlignment = System.Windows.Forms.RibbonItem.RibbonItemTextAlignment.Center;
            this.ScanButton.Click += new System.EventHandler(this.scanAuto_Click);
            // 
            // ImportButton
            // 
            this.ImportButton.Image = global::TorlaTro.Properties.Resources.ImportButton_Image;
            this.ImportButton.LargeImage = global::TorlaTro.Properties.Resources.ImportButton_Image;
            this.ImportButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.SmallImage = global::TorlaTro.Properties.Resources.ImportButton_Image;
            this.ImportButton.Text = "File Import";
            this.ImportButton.Click += new System.EventHandler(this.importBatch_Click);
            // 
            // ribbonPanelUpload
            // 
            this.ribbonPanelUpload.ButtonMoreEnabled = false;
            this.ribbonPanelUpload.ButtonMoreVisible = false;
            this.ribbonPanelUpload.Items.Add(this.UploadBatchButton);
            this.ribbonPanelUpload.Name = "ribbonPanelUpload";
            this.ribbonPanelUpload.Text = "Store Documents";
            // 
            // UploadBatchButton
            // 
            this.UploadBatchButton.Enabled = false;
            this.UploadBatchButton.Image = ((System.Drawing.Image)(resources.GetObject("UploadBatchButton.Image")));
            this.UploadBatchButton.LargeImage = ((System.Drawing.Image)(resources.GetObject("UploadBatchButton.LargeImage")));
            this.UploadBatchButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.UploadBatchButton.Name = "UploadBatchButton";
            this.UploadBatchButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("UploadBatchButton.SmallImage")));
            this.UploadBatchButton.Text = "Upload Batch";
            this.UploadBatchButton.Click += new System.EventHandler(this.UploadBatchButton_Click);
            // 
            // ribbonPanelBarcodes
            // 
            this.ribbonPanelBarcodes.ButtonMoreEnabled = false;
            this.ribbonPanelBarcodes.ButtonMoreVisible = false;
            this.ribbonPanelBarcodes.Items.Add(this.CorrectBarcodeButton);
            this.ribbonPanelBarcodes.Items.Add(this.ClearBarcodeButton);
            this.ribbonPanelBarcodes.Name = "ribbonPanelBarcodes";
            this.ribbonPanelBarcodes.Text = "Edit Barcodes";
            // 
            // CorrectBarcodeButton
            // 
            this.CorrectBarcodeButton.Enabled = false;
            this.CorrectBarcodeButton.Image = global::TorlaTro.Properties.Resources.CorrectBarcodeButton_Image;
            this.CorrectBarcodeButton.LargeImage = global::TorlaTro.Properties.Resources.CorrectBarcodeButton_Image;
            this.CorrectBarcodeButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.CorrectBarcodeButton.Name = "CorrectBarcodeButton";
            this.CorrectBarcodeButton.SmallImage = global::TorlaTro.Properties.Resources.CorrectBarcodeButton_Image;
            this.CorrectBarcodeButton.Text = "Correct";
            this.CorrectBarcodeButton.TextAlignment = System.Windows.Forms.RibbonItem.RibbonItemTextAlignment.Center;
            this.CorrectBarcodeButton.Click += new System.EventHandler(this.CorrectBarcodeButton_Click);
            // 
            // ClearBarcodeButton
            // 
            this.ClearBarcodeButton.Enabled = false;
            this.ClearBarcodeButton.Image = ((System.Drawing.Image)(resources.GetObject("ClearBarcodeButton.Image")));
            this.ClearBarcodeButton.LargeImage = ((System.Drawing.Image)(resources.GetObject("ClearBarcodeButton.LargeImage")));
            this.ClearBarcodeButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.ClearBarcodeButton.Name = "ClearBarcodeButton";
            this.ClearBarcodeButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("ClearBarcodeButton.SmallImage")));
            this.ClearBarcodeButton.Text = "Clear";
            this.ClearBarcodeButton.TextAlignment = System.Windows.Forms.RibbonItem.RibbonItemTextAlignment.Center;
            this.ClearBarcodeButton.Click += new System.EventHandler(this.ClearBarcodeButton_Click);
            // 
            // ribbonPanelBatch
            // 
            this.ribbonPanelBatch.ButtonMoreEnabled = false;
            this.ribbonPanelBatch.ButtonMoreVisible = false;
            this.ribbonPanelBatch.Items.Add(this.DeletePageButton);
            this.ribbonPanelBatch.Items.Add(this.DeleteBatchButton);
            this.ribbonPanelBatch.Name = "ribbonPanelBatch";
            this.ribbonPanelBatch.Text = "Batch Maintenance";
            // 
            // DeletePageButton
            // 
            this.DeletePageButton.Enabled = false;
            this.DeletePageButton.Image = ((System.Drawing.Image)(resources.GetObject("DeletePageButton.Image")));
            this.DeletePageButton.LargeImage = ((System.Drawing.Image)(resources.GetObject("DeletePageButton.LargeImage")));
            this.DeletePageButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.DeletePageButton.Name = "DeletePageButton";
            this.DeletePageButton.SmallImage = ((System.Drawing.Image)(resources.GetObject("DeletePageButton.SmallImage")));
            this.DeletePageButton.Text = "Delete Page";
            this.DeletePageButton.Click += new System.EventHandler(this.DeletePageButton_Click);
            // 
            // DeleteBatchButton
            // 
            this.DeleteBatchButton.Enabled = false;
            this.DeleteBatchButton.Image = global::TorlaTro.Properties.Resources.deleteBatch_icon;
            this.DeleteBatchButton.LargeImage = global::TorlaTro.Properties.Resources.deleteBatch_icon;
            this.DeleteBatchButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.DeleteBatchButton.Name = "DeleteBatchButton";
            this.DeleteBatchButton.SmallImage = global::TorlaTro.Properties.Resources.deleteBatch_icon;
            this.DeleteBatchButton.Text = "Delete Batch";
            this.DeleteBatchButton.Click += new System.EventHandler(this.DeleteBatchButton_Click);
            // 
            // ribbonPanelLogout
            // 
            this.ribbonPanelLogout.ButtonMoreEnabled = false;
            this.ribbonPanelLogout.ButtonMoreVisible = false;
            this.ribbonPanelLogout.Items.Add(this.LogoutButton);
            this.ribbonPanelLogout.Name = "ribbonPanelLogout";
            this.ribbonPanelLogout.Text = "";
            // 
            // LogoutButton
            // 
            this.LogoutButton.Image = global::TorlaTro.Properties.Resources.LogoutButton_Image;
            this.LogoutButton.LargeImage = global::TorlaTro.Properties.Resources.LogoutButton_Image;
            this.LogoutButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.LogoutButton.Name = "LogoutButton";
            this.LogoutButton.SmallImage = global::TorlaTro.Properties.Resources.LogoutButton_Image;
            this.LogoutButton.Text = "Log out";
            this.LogoutButton.Click += new System.EventHandler(this.LogoutButton_Click);
            // 
            // ribbonTabSettings
            // 
            this.ribbonTabSettings.Name = "ribbonTabSettings";
            this.ribbonTabSettings.Panels.Add(this.ribbonPanelScanningSettings);
            this.ribbonTabSettings.Panels.Add(this.ribbonPanelProfileSettings);
            this.ribbonTabSettings.Panels.Add(this.ribbonPanelAppSettings);
            this.ribbonTabSettings.Text = "Settings";
            // 
            // ribbonPanelScanningSettings
            // 
            this.ribbonPanelScanningSettings.ButtonMoreEnabled = false;
            this.ribbonPanelScanningSettings.ButtonMoreVisible = false;
            this.ribbonPanelScanningSettings.Items.Add(this.SelectScannerButton);
            this.ribbonPanelScanningSettings.Items.Add(this.ScanSettingsButton);
            this.ribbonPanelScanningSettings.Items.Add(this.BarcodeSettingsButton);
            this.ribbonPanelScanningSettings.Name = "ribbonPanelScanningSettings";
            this.ribbonPanelScanningSettings.Text = "Scanning Settings";
            // 
            // SelectScannerButton
            // 
            this.SelectScannerButton.Image = global::TorlaTro.Properties.Resources.SelectScannerButton_Image;
            this.SelectScannerButton.LargeImage = global::TorlaTro.Properties.Resources.SelectScannerButton_Image;
            this.SelectScannerButton.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.SelectScannerButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.SelectScannerButton.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.SelectScannerButton.Name = "SelectScannerButton";
            this.SelectScannerButton.SmallImage = global::TorlaTro.Properties.Resources.SelectScannerButton_Image;
            this.SelectScannerButton.Text = "Select Source";
            this.SelectScannerButton.TextAlignment = System.Windows.Forms.RibbonItem.RibbonItemTextAlignment.Center;
            this.SelectScannerButton.Click += new System.EventHandler(this.selectSource_Click);
            // 
            // ScanSettingsButton
            // 
            this.ScanSettingsButton.Enabled = false;
            this.ScanSettingsButton.Image = global::TorlaTro.Properties.Resources.gear_icon;
            this.ScanSettingsButton.LargeImage = global::TorlaTro.Properties.Resources.gear_icon;
            this.ScanSettingsButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.ScanSettingsButton.Name = "ScanSettingsButton";
            this.ScanSettingsButton.SmallImage = global::TorlaTro.Properties.Resources.gear_icon;
            this.ScanSettingsButton.Text = "Scan Settings";
            this.ScanSettingsButton.Click += new System.EventHandler(this.ScanSettingsButton_Click);
            // 
            // BarcodeSettingsButton
            // 
            this.BarcodeSettingsButton.Enabled = false;
            this.BarcodeSettingsButton.Image = global::TorlaTro.Properties.Resources.BarcodeSettingsButton_Image;
            this.BarcodeSettingsButton.LargeImage = global::TorlaTro.Properties.Resources.BarcodeSettingsButton_Image;
            this.BarcodeSettingsButton.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.BarcodeSettingsButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.BarcodeSettingsButton.Name = "BarcodeSettingsButton";
            this.BarcodeSettingsButton.SmallImage = global::TorlaTro.Properties.Resources.BarcodeSettingsButton_Image;
            this.BarcodeSettingsButton.Text = "Barcode Settings";
            this.BarcodeSettingsButton.Click += new System.EventHandler(this.BarcodeSettingsButton_Click);
            // 
            // ribbonPanelProfileSettings
            // 
            this.ribbonPanelProfileSettings.ButtonMoreEnabled = false;
            this.ribbonPanelProfileSettings.ButtonMoreVisible = false;
            this.ribbonPanelProfileSettings.Items.Add(this.ManageProfileButton);
            this.ribbonPanelProfileSettings.Name = "ribbonPanelProfileSettings";
            this.ribbonPanelProfileSettings.Text = "Profile Settings";
            // 
            // ManageProfileButton
            // 
            this.ManageProfileButton.Image = global::TorlaTro.Properties.Resources.ManageProfileButton_Image;
            this.ManageProfileButton.LargeImage = global::TorlaTro.Properties.Resources.ManageProfileButton_Image;
            this.ManageProfileButton.MinimumSize = new System.Drawing.Size(60, 0);
            this.ManageProfileButton.Name = "ManageProfileButton";
            this.ManageProfileButton.SmallImage = global::TorlaTro.Properties.Resources.ManageProfileButton_Image;
            this.ManageProfileButton.Text = "Manage Profiles";
            this.ManageProfileButton.Click += new System.EventHandler(this.ManageProfileButton_Click);
            // 
            // ribbonPanelAppSettings
            // 
            this.ribbonPanelAppSettings.ButtonMoreEnabled = false;
            this.ribbonPanelAppSettings.ButtonMoreVisible = false;
            this.ribbonPanelAppSettings.Items.Add(this.ChangeLiveConnectURLButton);
            this.ribbonPanelAppSettings.Name = "ribbonPanelAppSettings";
            this.ribbonPanelAppSettings.Text = "App Settings";
            // 
            // ChangeLiveConnectURLButton
            // 
            this.ChangeLiveConnectURLButton.Enabled = false;
            this.ChangeLiveConnectURLButton.Image = global::TorlaTro.Properties.Resources.web_icon;
            this.ChangeLiveConnectURLButton.LargeImage = global::TorlaTro.Properties.Resources.web_icon;
            this.ChangeLiveConnectURLButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.ChangeLiveConnectURLButton.Name = "ChangeLiveConnectURLButton";
            this.ChangeLiveConnectURLButton.SmallImage = global::TorlaTro.Properties.Resources.web_icon;
            this.ChangeLiveConnectURLButton.Text = "Change URL";
            this.ChangeLiveConnectURLButton.TextAlignment = System.Windows.Forms.RibbonItem.RibbonItemTextAlignment.Center;
            this.ChangeLiveConnectURLButton.Click += new System.EventHandler(this.ChangeLiveConnectURLButton_Click);
            // 
            // Help
            // 
            this.Help.Name = "Help";
            this.Help.Panels.Add(this.AssistancePanel);
            this.Help.Panels.Add(this.ribbonPanelLogFile);
            this.Help.Panels.Add(this.AboutPanel);
            this.Help.Text = "Help";
            // 
            // AssistancePanel
            // 
            this.AssistancePanel.ButtonMoreEnabled = false;
            this.AssistancePanel.ButtonMoreVisible = false;
            this.AssistancePanel.Items.Add(this.AssistanceButton);
            this.AssistancePanel.Name = "AssistancePanel";
            this.AssistancePanel.Text = "Assistance";
            // 
            // AssistanceButton
            // 
            this.AssistanceButton.Image = global::TorlaTro.Properties.Resources.AssistanceButton_Image;
            this.AssistanceButton.LargeImage = global::TorlaTro.Properties.Resources.AssistanceButton_Image;
            this.AssistanceButton.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.AssistanceButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.AssistanceButton.Name = "AssistanceButton";
            this.AssistanceButton.SmallImage = global::TorlaTro.Properties.Resources.AssistanceButton_Image;
            this.AssistanceButton.Click += new System.EventHandler(this.AssistanceButton_Click);
            // 
            // ribbonPanelLogFile
            // 
            this.ribbonPanelLogFile.ButtonMoreEnabled = false;
            this.ribbonPanelLogFile.ButtonMoreVisible = false;
            this.ribbonPanelLogFile.Items.Add(this.LogFileButton);
            this.ribbonPanelLogFile.Name = "ribbonPanelLogFile";
            this.ribbonPanelLogFile.Text = "Log File";
            // 
            // LogFileButton
            // 
            this.LogFileButton.Image = global::TorlaTro.Properties.Resources.LogFileButton_Image;
            this.LogFileButton.LargeImage = global::TorlaTro.Properties.Resources.LogFileButton_Image;
            this.LogFileButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.LogFileButton.Name = "LogFileButton";
            this.LogFileButton.SmallImage = global::TorlaTro.Properties.Resources.LogFileButton_Image;
            this.LogFileButton.Click += new System.EventHandler(this.LogFileButton_Click);
            // 
            // AboutPanel
            // 
            this.AboutPanel.ButtonMoreEnabled = false;
            this.AboutPanel.ButtonMoreVisible = false;
            this.AboutPanel.Items.Add(this.AboutButton);
            this.AboutPanel.Name = "AboutPanel";
            this.AboutPanel.Text = "About";
            // 
            // AboutButton
            // 
            this.AboutButton.Image = global::TorlaTro.Properties.Resources.AboutButton_Image;
            this.AboutButton.LargeImage = global::TorlaTro.Properties.Resources.AboutButton_Image;
            this.AboutButton.MaxSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.AboutButton.MinimumSize = new System.Drawing.Size(64, 64);
            this.AboutButton.MinSizeMode = System.Windows.Forms.RibbonElementSizeMode.Large;
            this.AboutButton.Name = "AboutButton";
            this.AboutButton.SmallImage = global::TorlaTro.Properties.Resources.AboutButton_Image;
            this.AboutButton.Click += new System.EventHandler(this.AboutButton_Click);
            // 
            // MainContent
            // 
            this.MainContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainContent.BackColor = System.Drawing.SystemColors.Control;
            this.MainContent.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainContent.IsSplitterFixed = true;
            this.MainContent.Location = new System.Drawing.Point(0, 126);
            this.MainContent.Name = "MainContent";
            // 
            // MainContent.Panel1
            // 
            this.MainContent.Panel1.Controls.Add(this.DocumentContent);
            // 
            // MainContent.Panel2
            // 
            this.MainContent.Panel2.Controls.Add(this.ScanPreviewToolStripContainer);
            this.MainContent.Size = new System.Drawing.Size(955, 573);
            this.MainContent.SplitterDistance = 260;
            this.MainContent.TabIndex = 1;
            // 
            // DocumentContent
            // 
            this.DocumentContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocumentContent.IsSplitterFixed = true;
            this.DocumentContent.Location = new System.Drawing.Point(0, 0);
            this.DocumentContent.Name = "DocumentContent";
            this.DocumentContent.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // DocumentContent.Panel1
            // 
            this.DocumentContent.Panel1.Controls.Add(this.InfoLabel);
            this.DocumentContent.Panel1.Controls.Add(this.DocumentTree);
            this.DocumentContent.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            // 
            // DocumentContent.Panel2
            // 
            this.DocumentContent.Panel2.BackColor = System.Drawing.Color.White;
            this.DocumentContent.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DocumentContent.Panel2Collapsed = true;
            this.DocumentContent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DocumentContent.Size = new System.Drawing.Size(260, 573);
            this.DocumentContent.SplitterDistance = 298;
            this.DocumentContent.SplitterWidth = 1;
            this.DocumentContent.TabIndex = 1;
            // 
            // InfoLabel
            // 
            this.InfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.InfoLabel.BackColor = System.Drawing.Color.White;
            this.InfoLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.InfoLabel.Location = new System.Drawing.Point(-1, 550);
            this.InfoLabel.MinimumSize = new System.Drawing.Size(261, 2);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Padding = new System.Windows.Forms.Padding(8, 4, 0, 0);
            this.InfoLabel.Size = new System.Drawing.Size(261, 25);
            this.InfoLabel.TabIndex = 0;
            this.InfoLabel.Text = "Scan Source: ";
            // 
            // DocumentTree
            // 
            this.DocumentTree.AllowDrop = true;
            this.DocumentTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.DocumentTree.Controls.Add(this.LabelDragLine);
            this.DocumentTree.Location = new System.Drawing.Point(-1, 0);
            this.DocumentTree.MinimumSize = new System.Drawing.Size(261, 4);
            this.DocumentTree.Name = "DocumentTree";
            this.DocumentTree.Size = new System.Drawing.Size(261, 551);
            this.DocumentTree.TabIndex = 0;
            this.DocumentTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.DocumentTree_AfterLabelEdit);
            this.DocumentTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.DocumentTree_ItemDrag);
            this.DocumentTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DocumentTree_AfterSelect);
            this.DocumentTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.DocumentTree_NodeMouseDoubleClick);
            this.DocumentTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.DocumentTree_DragDrop);
            this.DocumentTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.DocumentTree_DragEnter);
            this.DocumentTree.DragOver += new System.Windows.Forms.DragEventHandler(this.DocumentTree_DragOver);
            this.DocumentTree.Enter += new System.EventHandler(this.DocumentTree_Enter);
            this.DocumentTree.Leave += new System.EventHandler(this.DocumentTree_Leave);
            // 
            // LabelDragLine
            // 
            this.LabelDragLine.AutoSize = true;
            this.LabelDragLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LabelDragLine.CausesValidation = false;
            this.LabelDragLine.Location = new System.Drawing.Point(10, 1);
            this.LabelDragLine.Margin = new System.Windows.Forms.Padding(0);
            this.LabelDragLine.MaximumSize = new System.Drawing.Size(170, 2);
            this.LabelDragLine.MinimumSize = new System.Drawing.Size(170, 2);
            this.LabelDragLine.Name = "LabelDragLine";
            this.LabelDragLine.Size = new System.Drawing.Size(170, 2);
            this.LabelDragLine.TabIndex = 1;
            this.LabelDragLine.UseMnemonic = false;
            this.LabelDragLine.Visible = false;
            // 
            // ScanPreviewToolStripContainer
            // 
            this.ScanPreviewToolStripContainer.BottomToolStripPanelVisible = false;
            // 
            // ScanPreviewToolStripContainer.ContentPanel
            // 
            this.ScanPreviewToolStripContainer.ContentPanel.Controls.Add(this.PicturePanel);
            this.ScanPreviewToolStripContainer.ContentPanel.Size = new System.Drawing.Size(691, 548);
            this.ScanPreviewToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScanPreviewToolStripContainer.LeftToolStripPanelVisible = false;
            this.ScanPreviewToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.ScanPreviewToolStripContainer.Margin = new System.Windows.Forms.Padding(0);
            this.ScanPreviewToolStripContainer.Name = "ScanPreviewToolStripContainer";
            this.ScanPreviewToolStripContainer.RightToolStripPanelVisible = false;
            this.ScanPreviewToolStripContainer.Size = new System.Drawing.Size(691, 573);
            this.ScanPreviewToolStripContainer.TabIndex = 1;
            // 
            // ScanPreviewToolStripContainer.TopToolStripPanel
            // 
            this.ScanPreviewToolStripContainer.TopToolStripPanel.Controls.Add(this.ScanPreviewToolStrip);
            this.ScanPreviewToolStripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // PicturePanel
            // 
            this.PicturePanel.AutoScroll = true;
            this.PicturePanel.AutoSize = true;
            this.PicturePanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.PicturePanel.Controls.Add(this.ScanPreview);
            this.PicturePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PicturePanel.Location = new System.Drawing.Point(0, 0);
            this.PicturePanel.Name = "PicturePanel";
            this.PicturePanel.Size = new System.Drawing.Size(691, 548);
            this.PicturePanel.TabIndex = 0;
            // 
            // ScanPreview
            // 
            this.ScanPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScanPreview.Location = new System.Drawing.Point(0, 0);
            this.ScanPreview.Name = "ScanPreview";
            this.ScanPreview.Size = new System.Drawing.Size(691, 548);
            this.ScanPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ScanPreview.TabIndex = 0;
            this.ScanPreview.TabStop = false;
            this.ScanPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.ScanPreview_Paint);
            this.ScanPreview.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ScanPreview_MouseDoubleClick);
            this.ScanPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScanPreview_MouseDown);
            this.ScanPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScanPreview_MouseMove);
            this.ScanPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ScanPreview_MouseUp);
            // 
            // ScanPreviewToolStrip
            // 
            this.ScanPreviewToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.ScanPreviewToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ScanPreviewToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewSizeButton,
            this.ResetZoomButton,
            this.PreviewRotateButton,
            this.PrintButton});
            this.ScanPreviewToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.ScanPreviewToolStrip.Location = new System.Drawing.Point(3, 0);
            this.ScanPreviewToolStrip.Name = "ScanPreviewToolStrip";
            this.ScanPreviewToolStrip.Size = new System.Drawing.Size(239, 25);
            this.ScanPreviewToolStrip.TabIndex = 0;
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
            this.PreviewSizeButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.previewImageSize_DropDownItemClicked);
            // 
            // ZoomToolStripMenuItem
            // 
            this.ZoomToolStripMenuItem.Name = "ZoomToolStripMenuItem";
            this.ZoomToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.ZoomToolStripMenuItem.Text = "Fit Page";
            // 
            // NormalToolStripMenuItem
            // 
            this.NormalToolStripMenuItem.Name = "NormalToolStripMenuItem";
            this.NormalToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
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
            this.leftToolStripMenuItem,
            this.rightToolStripMenuItem,
            this.degreesToolStripMenuItem});
            this.PreviewRotateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PreviewRotateButton.Name = "PreviewRotateButton";
            this.PreviewRotateButton.Size = new System.Drawing.Size(65, 22);
            this.PreviewRotateButton.Text = "Rotation";
            this.PreviewRotateButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.PreviewRotateButton_DropDownItemClicked);
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            this.leftToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.leftToolStripMenuItem.Text = "Left";
            // 
            // rightToolStripMenuItem
            // 
            this.rightToolStripMenuItem.Name = "rightToolStripMenuItem";
            this.rightToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.rightToolStripMenuItem.Text = "Right";
            // 
            // degreesToolStripMenuItem
            // 
            this.degreesToolStripMenuItem.Name = "degreesToolStripMenuItem";
            this.degreesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.degreesToolStripMenuItem.Text = "180 degrees";
            // 
            // UploadBatchWorker
            // 
            this.UploadBatchWorker.WorkerReportsProgress = true;
            this.UploadBatchWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.UploadBatchWorker_DoWork);
            this.UploadBatchWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.UploadBatchWorker_ProgressChanged);
            this.UploadBatchWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.UploadBatchWorker_RunWorkerCompleted);
            // 
            // FileImportBackgroundWorker
            // 
            this.FileImportBackgroundWorker.WorkerReportsProgress = true;
            this.FileImportBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FileImportBackgroundWorker_DoWork);
            this.FileImportBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.FileImportBackgroundWorker_ProgressChanged);
            this.FileImportBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.FileImportBackgroundWorker_RunWorkerCompleted);
            // 
            // ribbonButton1
            // 
            this.ribbonButton1.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.Image")));
            this.ribbonButton1.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.LargeImage")));
            this.ribbonButton1.MinimumSize = new System.Drawing.Size(64, 64);
            this.ribbonButton1.Name = "ribbonButton1";
            this.ribbonButton1.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.SmallImage")));
            this.ribbonButton1.Text = "SCAN";
            this.ribbonButton1.TextAlignment = System.Windows.Forms.RibbonItem.RibbonItemTextAlignment.Center;
            // 
            // ribbonButton2
            // 
            this.ribbonButton2.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.Image")));
            this.ribbonButton2.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.LargeImage")));
            this.ribbonButton2.MinimumSize = new System.Drawing.Size(64, 64);
            this.ribbonButton2.Name = "ribbonButton2";
            this.ribbonButton2.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.SmallImage")));
            this.ribbonButton2.Text = "SCAN";
            this.ribbonButton2.TextAlignment = System.Windows.Forms.RibbonItem.RibbonItemTextAlignment.Center;
            // 
            // PrintButton
            // 
            this.PrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.PrintButton.Enabled = false;
            this.PrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new System.Drawing.Size(36, 22);
            this.PrintButton.Text = "Print";
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // DeleteBatchWorker
            // 
            this.DeleteBatchWorker.WorkerReportsProgress = true;
            this.DeleteBatchWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DeleteBatchWorker_DoWork);
            this.DeleteBatchWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.DeleteBatchWorker_ProgressChanged);
            this.DeleteBatchWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.DeleteBatchWorker_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(955, 699);
            this.Controls.Add(this.MainContent);
            this.Controls.Add(this.MainRibbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Text = "Fabrikam Scanning";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClosingFormHandler);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.MainContent.Panel1.ResumeLayout(false);
            this.MainContent.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainContent)).EndInit();
            this.MainContent.ResumeLayout(false);
            this.DocumentContent.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DocumentContent)).EndInit();
            this.DocumentContent.ResumeLayout(false);
            this.DocumentTree.ResumeLayout(false);
            this.DocumentTree.PerformLayout();
            this.ScanPreviewToolStripContainer.ContentPanel.ResumeLayout(false);
            this.ScanPreviewToolStripContainer.ContentPanel.PerformLayout();
            this.ScanPreviewToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.ScanPreviewToolStripContainer.TopToolStripPanel.PerformLayout();
            this.ScanPreviewToolStripContainer.ResumeLayout(false);
            this.ScanPreviewToolStripContainer.PerformLayout();
            this.PicturePanel.ResumeLayout(false);
            this.PicturePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScanPreview)).EndInit();
            this.ScanPreviewToolStrip.ResumeLayout(false);
            this.ScanPreviewToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Ribbon MainRibbon;
        private System.Windows.Forms.RibbonTab ribbonTabScan;
        private System.Windows.Forms.RibbonPanel ribbonPanelImport;
        private System.Windows.Forms.RibbonButton ScanButton;
        private System.Windows.Forms.RibbonButton ImportButton;
        private System.Windows.Forms.RibbonPanel ribbonPanelBarcodes;
        private System.Windows.Forms.RibbonButton CorrectBarcodeButton;
        private System.Windows.Forms.RibbonPanel ribbonPanelBatch;
        private System.Windows.Forms.RibbonTab ribbonTabSettings;
        private System.Windows.Forms.RibbonPanel ribbonPanelScanningSettings;
        private System.Windows.Forms.RibbonButton SelectScannerButton;
        private System.Windows.Forms.SplitContainer MainContent;
        private System.Windows.Forms.TreeView DocumentTree;
        private System.Windows.Forms.PictureBox ScanPreview;
        private System.Windows.Forms.Panel PicturePanel;
        private System.Windows.Forms.ToolStripContainer ScanPreviewToolStripContainer;
        private System.Windows.Forms.ToolStrip ScanPreviewToolStrip;
        private System.Windows.Forms.ToolStripDropDownButton PreviewSizeButton;
        private System.Windows.Forms.ToolStripMenuItem NormalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ZoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton PreviewRotateButton;
        private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem degreesToolStripMenuItem;
        private System.Windows.Forms.RibbonPanel ribbonPanelAppSettings;
        private System.Windows.Forms.RibbonButton ChangeLiveConnectURLButton;
        private System.Windows.Forms.RibbonButton ribbonButton1;
        private System.Windows.Forms.RibbonButton ribbonButton2;
        private System.Windows.Forms.RibbonButton ScanSettingsButton;
        private System.Windows.Forms.RibbonPanel ribbonPanelLogout;
        private System.Windows.Forms.RibbonButton LogoutButton;
        private System.ComponentModel.BackgroundWorker UploadBatchWorker;
        private System.ComponentModel.BackgroundWorker FileImportBackgroundWorker;
        private System.Windows.Forms.RibbonButton DeleteBatchButton;
        private System.Windows.Forms.ToolStripButton ResetZoomButton;
        private System.Windows.Forms.RibbonTab Help;
        private System.Windows.Forms.RibbonPanel AboutPanel;
        private System.Windows.Forms.RibbonButton AboutButton;
        private System.Windows.Forms.RibbonComboBox ProfileSelector;
        private System.Windows.Forms.RibbonButton BarcodeSettingsButton;
        private System.Windows.Forms.RibbonPanel ribbonPanelProfile;
        private System.Windows.Forms.SplitContainer DocumentContent;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.RibbonPanel AssistancePanel;
        private System.Windows.Forms.RibbonButton AssistanceButton;
        private System.Windows.Forms.RibbonPanel ribbonPanelLogFile;
        private System.Windows.Forms.RibbonButton LogFileButton;
        private System.Windows.Forms.RibbonPanel ribbonPanelProfileSettings;
        private System.Windows.Forms.RibbonButton ManageProfileButton;
        private System.Windows.Forms.RibbonButton UploadBatchButton;
        private System.Windows.Forms.RibbonButton DeletePageButton;
        private System.Windows.Forms.RibbonPanel ribbonPanelUpload;
        private System.Windows.Forms.RibbonButton ClearBarcodeButton;
        private System.Windows.Forms.Label LabelDragLine;
        private System.Windows.Forms.ToolStripButton PrintButton;
        private System.ComponentModel.BackgroundWorker DeleteBatchWorker;
    }
}
