namespace TorlaTro
{
    partial class ProgressForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label progessBarLabel;
        private System.Windows.Forms.TableLayoutPanel FormWrapper;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progessBarLabel = new System.Windows.Forms.Label();
            this.FormWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.FormWrapper.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.SystemColors.Control;
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.Location = new System.Drawing.Point(3, 52);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(492, 43);
            this.progressBar.TabIndex = 0;
            // 
            // progessBarLabel
            // 
            this.progessBarLabel.AutoSize = true;
            this.progessBarLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progessBarLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.progessBarLabel.Location = new System.Drawing.Point(3, 0);
            this.progessBarLabel.Name = "progessBarLabel";
            this.progessBarLabel.Size = new System.Drawing.Size(492, 49);
            this.progessBarLabel.TabIndex = 1;
            this.progessBarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormWrapper
            // 
            this.FormWrapper.ColumnCount = 1;
            this.FormWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.FormWrapper.Controls.Add(this.progessBarLabel, 0, 0);
            this.FormWrapper.Controls.Add(this.progressBar, 0, 1);
            this.FormWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormWrapper.Location = new System.Drawing.Point(0, 0);
            this.FormWrapper.Name = "FormWrapper";
            this.FormWrapper.RowCount = 2;
            this.FormWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.FormWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.FormWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.FormWrapper.Size = new System.Drawing.Size(498, 98);
            this.FormWrapper.TabIndex = 2;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 98);
            this.ControlBox = false;
            this.Controls.Add(this.FormWrapper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "ProgressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EvteTo Scanning";
            this.FormWrapper.ResumeLayout(false);
            this.FormWrapper.PerformLayout();
            this.ResumeLayout(false);

        }

    #endregion

    }
}
