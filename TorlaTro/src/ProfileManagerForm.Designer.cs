using System.Windows.Forms;
namespace TorlaTro
{
    partial class ProfileManagerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ListBox ProfileListBox;
        private SplitContainer ContentWrapper;
        private FlowLayoutPanel EditButtonLayout;
        private Button AddButton;
        private Button MoveUpButton;
        private Button MoveDownButton;
        private Button DeleteButton;
        private TableLayoutPanel FormWrapper;
        private TableLayoutPanel ButtonWrapper;
        private Button CloseButton;
        private Button OKButton;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileManagerForm));
            ProfileListBox = new ListBox();
            ContentWrapper = new SplitContainer();
            EditButtonLayout = new FlowLayoutPanel();
            AddButton = new Button();
            MoveUpButton = new Button();
            MoveDownButton = new Button();
            DeleteButton = new Button();
            FormWrapper = new TableLayoutPanel();
            ButtonWrapper = new TableLayoutPanel();
            CloseButton = new Button();
            OKButton = new Button();
            ((System.ComponentModel.ISupportInitialize)ContentWrapper).BeginInit();
            ContentWrapper.Panel1.SuspendLayout();
            ContentWrapper.Panel2.SuspendLayout();
            ContentWrapper.SuspendLayout();
            EditButtonLayout.SuspendLayout();
            FormWrapper.SuspendLayout();
            ButtonWrapper.SuspendLayout();
            SuspendLayout();
            // 
            // ProfileListBox
            // 
            ProfileListBox.Dock = DockStyle.Fill;
            ProfileListBox.FormattingEnabled = true;
            ProfileListBox.Location = new System.Drawing.Point(0, 0);
            ProfileListBox.Name = "ProfileListBox";
            ProfileListBox.Size = new System.Drawing.Size(143, 163);
            ProfileListBox.TabIndex = 1;
            ProfileListBox.SelectedIndexChanged += new System.EventHandler(ProfileListBox_SelectedIndexChanged);
            // 
            // ContentWrapper
            // 
            ContentWrapper.Dock = DockStyle.Fill;
            ContentWrapper.Location = new System.Drawing.Point(3, 3);
            ContentWrapper.Name = "ContentWrapper";
            // 
            // ContentWrapper.Panel1
            // 
            ContentWrapper.Panel1.Controls.Add(ProfileListBox);
            // 
            // ContentWrapper.Panel2
            // 
            ContentWrapper.Panel2.Controls.Add(EditButtonLayout);
            ContentWrapper.Panel2MinSize = 81;
            ContentWrapper.Size = new System.Drawing.Size(228, 163);
            ContentWrapper.SplitterDistance = 143;
            ContentWrapper.TabIndex = 2;
            // 
            // EditButtonLayout
            // 
            EditButtonLayout.Controls.Add(AddButton);
            EditButtonLayout.Controls.Add(MoveUpButton);
            EditButtonLayout.Controls.Add(MoveDownButton);
            EditButtonLayout.Controls.Add(DeleteButton);
            EditButtonLayout.Dock = DockStyle.Fill;
            EditButtonLayout.FlowDirection = FlowDirection.TopDown;
            EditButtonLayout.Location = new System.Drawing.Point(0, 0);
            EditButtonLayout.Name = "EditButtonLayout";
            EditButtonLayout.Size = new System.Drawing.Size(81, 163);
            EditButtonLayout.TabIndex = 0;
            // 
            // AddButton
            // 
            AddButton.Location = new System.Drawing.Point(3, 3);
            AddButton.Name = "AddButton";
            AddButton.Size = new System.Drawing.Size(75, 23);
            AddButton.TabIndex = 0;
            AddButton.Text = "Add..";
            AddButton.UseVisualStyleBackColor = true;
            AddButton.Click += new System.EventHandler(AddButton_Click);
            // 
            // MoveUpButton
            // 
            MoveUpButton.Location = new System.Drawing.Point(3, 32);
            MoveUpButton.Name = "MoveUpButton";
            MoveUpButton.Size = new System.Drawing.Size(75, 23);
            MoveUpButton.TabIndex = 1;
            MoveUpButton.Text = "Move up";
            MoveUpButton.UseVisualStyleBackColor = true;
            MoveUpButton.Click += new System.EventHandler(MoveUpButton_Click);
            // 
            // MoveDownButton
            // 
            MoveDownButton.Location = new System.Drawing.Point(3, 61);
            MoveDownButton.Name = "MoveDownButton";
            MoveDownButton.Size = new System.Drawing.Size(75, 23);
            MoveDownButton.TabIndex = 2;
            MoveDownButton.Text = "Move down";
            MoveDownButton.UseVisualStyleBackColor = true;
            MoveDownButton.Click += new System.EventHandler(MoveDownButton_Click);
            // 
            // DeleteButton
            // 
            DeleteButton.Location = new System.Drawing.Point(3, 90);
            DeleteButton.Name = "DeleteButton";
            DeleteButton.Size = new System.Drawing.Size(75, 23);
            DeleteButton.TabIndex = 3;
            DeleteButton.Text = "Delete...";
            DeleteButton.UseVisualStyleBackColor = true;
            DeleteButton.Click += new System.EventHandler(DeleteButton_Click);
            // 
            // FormWrapper
            // 
            FormWrapper.ColumnCount = 1;
            FormWrapper.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            FormWrapper.Controls.Add(ContentWrapper, 0, 0);
            FormWrapper.Controls.Add(ButtonWrapper, 0, 1);
            FormWrapper.Dock = DockStyle.Fill;
            FormWrapper.Location = new System.Drawing.Point(0, 0);
            FormWrapper.Name = "FormWrapper";
            FormWrapper.RowCount = 2;
            FormWrapper.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            FormWrapper.RowStyles.Add(new RowStyle(SizeType.Absolute, 42F));
            FormWrapper.Size = new System.Drawing.Size(234, 211);
            FormWrapper.TabIndex = 2;
            // 
            // ButtonWrapper
            // 
            ButtonWrapper.ColumnCount = 2;
            ButtonWrapper.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            ButtonWrapper.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            ButtonWrapper.Controls.Add(CloseButton, 0, 0);
            ButtonWrapper.Controls.Add(OKButton, 1, 0);
            ButtonWrapper.Dock = DockStyle.Fill;
            ButtonWrapper.Location = new System.Drawing.Point(3, 172);
            ButtonWrapper.Name = "ButtonWrapper";
            ButtonWrapper.RowCount = 1;
            ButtonWrapper.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            ButtonWrapper.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            ButtonWrapper.Size = new System.Drawing.Size(228, 36);
            ButtonWrapper.TabIndex = 3;
            // 
            // CloseButton
            // 
            CloseButton.Dock = DockStyle.Fill;
            CloseButton.FlatStyle = FlatStyle.Popup;
            CloseButton.Location = new System.Drawing.Point(3, 3);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new System.Drawing.Size(108, 30);
            CloseButton.TabIndex = 0;
            CloseButton.Text = "Cancel";
            CloseButton.UseVisualStyleBackColor = true;
            CloseButton.Click += new System.EventHandler(CancelButton_Click);
            // 
            // OKButton
            // 
            OKButton.BackColor = System.Drawing.SystemColors.Highlight;
            OKButton.Dock = DockStyle.Fill;
            OKButton.FlatStyle = FlatStyle.Popup;
            OKButton.ForeColor = System.Drawing.SystemColors.HighlightText;
            OKButton.Location = new System.Drawing.Point(117, 3);
            OKButton.Name = "OKButton";
            OKButton.Size = new System.Drawing.Size(108, 30);
            OKButton.TabIndex = 1;
            OKButton.Text = "Save";
            OKButton.UseVisualStyleBackColor = false;
            OKButton.Click += new System.EventHandler(SaveButton_Click);
            // 
            // ProfileManagerForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(234, 211);
            ControlBox = false;
            Controls.Add(FormWrapper);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "ProfileManagerForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Profiles";
            ContentWrapper.Panel1.ResumeLayout(false);
            ContentWrapper.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ContentWrapper).EndInit();
            ContentWrapper.ResumeLayout(false);
            EditButtonLayout.ResumeLayout(false);
            FormWrapper.ResumeLayout(false);
            ButtonWrapper.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
