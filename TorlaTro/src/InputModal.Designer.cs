namespace TorlaTro
{
    partial class InputModal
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputModal));
            this.Question = new System.Windows.Forms.Label();
            this.Input = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.FormWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.MainWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.FormWrapper.SuspendLayout();
            this.MainWrapper.SuspendLayout();
            this.ButtonWrapper.SuspendLayout();
            this.SuspendLayout();
            // 
            // Question
            // 
            this.Question.AutoSize = true;
            this.Question.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Question.Location = new System.Drawing.Point(3, 0);
            this.Question.Name = "Question";
            this.Question.Size = new System.Drawing.Size(266, 18);
            this.Question.TabIndex = 0;
            this.Question.Text = "<Question>";
            this.Question.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Input
            // 
            this.Input.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Input.Location = new System.Drawing.Point(3, 21);
            this.Input.Name = "Input";
            this.Input.Size = new System.Drawing.Size(266, 20);
            this.Input.TabIndex = 1;
            this.Input.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Input_KeyDown);
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.SystemColors.Highlight;
            this.OKButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OKButton.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.OKButton.Location = new System.Drawing.Point(139, 3);
            this.OKButton.MaximumSize = new System.Drawing.Size(0, 30);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(130, 24);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.SystemColors.Control;
            this.CloseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CloseButton.Location = new System.Drawing.Point(3, 3);
            this.CloseButton.MaximumSize = new System.Drawing.Size(0, 30);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(130, 24);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "Cancel";
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // FormWrapper
            // 
            this.FormWrapper.ColumnCount = 1;
            this.FormWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FormWrapper.Controls.Add(this.MainWrapper, 0, 0);
            this.FormWrapper.Controls.Add(this.ButtonWrapper, 0, 1);
            this.FormWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormWrapper.Location = new System.Drawing.Point(0, 0);
            this.FormWrapper.Name = "FormWrapper";
            this.FormWrapper.RowCount = 2;
            this.FormWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FormWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.FormWrapper.Size = new System.Drawing.Size(278, 78);
            this.FormWrapper.TabIndex = 6;
            // 
            // MainWrapper
            // 
            this.MainWrapper.ColumnCount = 1;
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.MainWrapper.Controls.Add(this.Question, 0, 0);
            this.MainWrapper.Controls.Add(this.Input, 0, 1);
            this.MainWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainWrapper.Location = new System.Drawing.Point(3, 3);
            this.MainWrapper.Name = "MainWrapper";
            this.MainWrapper.RowCount = 2;
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.MainWrapper.Size = new System.Drawing.Size(272, 36);
            this.MainWrapper.TabIndex = 2;
            // 
            // ButtonWrapper
            // 
            this.ButtonWrapper.ColumnCount = 2;
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.Controls.Add(this.OKButton, 0, 0);
            this.ButtonWrapper.Controls.Add(this.CloseButton, 0, 0);
            this.ButtonWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonWrapper.Location = new System.Drawing.Point(3, 45);
            this.ButtonWrapper.Name = "ButtonWrapper";
            this.ButtonWrapper.RowCount = 1;
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ButtonWrapper.Size = new System.Drawing.Size(272, 30);
            this.ButtonWrapper.TabIndex = 3;
            // 
            // InputModal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(278, 78);
            this.ControlBox = false;
            this.Controls.Add(this.FormWrapper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InputModal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Northbay Scanning";
            this.FormWrapper.ResumeLayout(false);
            this.MainWrapper.ResumeLayout(false);
            this.MainWrapper.PerformLayout();
            this.ButtonWrapper.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label Question;
        private System.Windows.Forms.TextBox Input;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.TableLayoutPanel FormWrapper;
        private System.Windows.Forms.TableLayoutPanel MainWrapper;
        private System.Windows.Forms.TableLayoutPanel ButtonWrapper;
    }
}
