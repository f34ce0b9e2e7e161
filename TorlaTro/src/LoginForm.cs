/*
 * Runs a sign-in dialog that sends an upper-cased user ID to the shared connection. On success it
 * loads settings and hands the company identifiers to the barcode classes before closing. OK and
 * Return in the input box both go through UserAuthenticate, and the globe button opens a URL
 * editor on the same connection. DialogUtils drives the loading state and the red error label,
 * switching to a longer message after repeated failures.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Toolkit.Uwp.Notifications;

namespace TorlaTro
{
    /// <summary>
    /// Modal sign-in dialog. It closes itself only after a successful authentication or on Exit,
    /// and Exit clears the shared user ID so the caller can tell the two apart.
    /// </summary>
    public class LoginForm : Form
    {
        /// <summary>
        /// Holds the caller's connection object; every handler reads or writes the user ID and
        /// settings through it.
        /// </summary>
        private EvnoTra.EvnoTraScanning connection;
        /// <summary>
        /// Bound to this form and its error label in the constructor, so it exists before any
        /// handler can run.
        /// </summary>
        DialogUtils dUtils;

        private System.Windows.Forms.Label SignInLabel;
        private System.Windows.Forms.TextBox UserIdInput;
        private System.Windows.Forms.Label UserIdLabel;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Label LoginErrorMessage;
        private System.Windows.Forms.Button ChangeLiveConnectURLButton;
        private System.Windows.Forms.TableLayoutPanel FormWrapper;
        private System.Windows.Forms.TableLayoutPanel MainWrapper;
        private System.Windows.Forms.TableLayoutPanel ButtonWrapper;
        private System.Windows.Forms.ToolTip toolTipURL;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The connection object is shared with the caller, so a user ID or settings loaded here
        /// stay visible after the form closes.
        /// </summary>
        public LoginForm(ref EvnoTra.EvnoTraScanning connection)
        {
            InitializeComponent();
            this.connection = connection;
            // Created after InitializeComponent, because LoginErrorMessage is still null before
            // the designer code builds the controls.
            dUtils = new DialogUtils(this, LoginErrorMessage);
            dUtils.SetErrorMessage("Error: User ID not correct. Check the User ID and try again.");
            // After three failed tries the longer message pointing at the globe icon is shown
            // instead of the plain one.
            dUtils.SetManyTriesErrorMessage(3, "Error: User ID not correct. Having issues? Confirm connection status by clicking on the globe icon.");
        }

        private void UserAuthenticate()
        {
            dUtils.StartLoading();
            // The input box already forces upper case, but text set in code is upper-cased again
            // here so the ID sent is always upper case.
            bool bUserAuthenticate = connection.UserAuthenticate(UserIdInput.Text.ToUpper());
            // On failure the form stays open and the error is shown through dUtils, so the user
            // can edit the ID and try again.
            if(!bUserAuthenticate)
            {
                dUtils.WasError();
                return;
            }
            // Settings are fetched only after a successful sign-in, and the company identifiers
            // are copied into both static holders before closing so barcode checks see the same
            // list.
            connection.GetSettings();
            BarcodeScanner.saCompanyIdentifiers = connection.saCompanyIdentifiers;
            BarcodeSettingsForm.saCompanyIdentifiers = BarcodeScanner.saCompanyIdentifiers;
            dUtils.WasSuccess();
            // Close comes last, so the shared connection already holds the settings when the
            // caller resumes.
            Close();
        }
        private void OkButton_Click(object sender, EventArgs e)
        {
            UserAuthenticate();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // An empty user ID marks the dialog as cancelled rather than signed in.
            connection.sUserId = "";
            Close();
        }

        private void ChangeLcUrl_Click(object sender, EventArgs e)
        {
            // The loading state is ended with success whatever the URL dialog did, since the
            // dialog reports no outcome here.
            dUtils.StartLoading();
            // Passing the connection by ref lets the URL editor change the same connection that
            // this form authenticates with.
            EditLiveConnectURLForm editForm = new EditLiveConnectURLForm(ref connection);
            editForm.TopLevel = true;
            editForm.ShowDialog();
            // Disposed as soon as ShowDialog returns, because a form shown modally is only hidden,
            // not disposed, when it closes.
            editForm.Dispose();
            dUtils.WasSuccess();
        }

        private void UserIdInput_KeyDown(object sender, KeyEventArgs e)
        {
            // Return takes the same path as the OK button; any other key goes on to the text box
            // unchanged.
            if (e.KeyCode == Keys.Return)
                UserAuthenticate();
        }

        private void LoginForm_Shown(object sender, EventArgs e)
        {
            // Refills the box with the current ID on every showing, so a reopened dialog shows the
            // last signed-in user.
            UserIdInput.Text = connection.sUserId; //load current user id each time the form loads
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it here frees the tooltip along with the
            // form.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.SignInLabel = new System.Windows.Forms.Label();
            this.UserIdInput = new System.Windows.Forms.TextBox();
            this.UserIdLabel = new System.Windows.Forms.Label();
            this.OkButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.LoginErrorMessage = new System.Windows.Forms.Label();
            this.ChangeLiveConnectURLButton = new System.Windows.Forms.Button();
            this.FormWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.MainWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.ButtonWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.toolTipURL = new System.Windows.Forms.ToolTip(this.components);
            this.FormWrapper.SuspendLayout();
            this.MainWrapper.SuspendLayout();
            this.ButtonWrapper.SuspendLayout();
            this.SuspendLayout();
            // 
            // SignInLabel
            // 
            this.SignInLabel.AutoSize = true;
            this.MainWrapper.SetColumnSpan(this.SignInLabel, 3);
            this.SignInLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SignInLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.SignInLabel.Location = new System.Drawing.Point(32, 0);
            this.SignInLabel.Name = "SignInLabel";
            this.SignInLabel.Size = new System.Drawing.Size(227, 46);
            this.SignInLabel.TabIndex = 0;
            this.SignInLabel.Text = "Sign In";
            this.SignInLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UserIdInput
            // 
            this.UserIdInput.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.MainWrapper.SetColumnSpan(this.UserIdInput, 3);
            this.UserIdInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserIdInput.Location = new System.Drawing.Point(61, 79);
            this.UserIdInput.Name = "UserIdInput";
            this.UserIdInput.Size = new System.Drawing.Size(228, 20);
            this.UserIdInput.TabIndex = 1;
            this.UserIdInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserIdInput_KeyDown);
            // 
            // UserIdLabel
            // 
            this.MainWrapper.SetColumnSpan(this.UserIdLabel, 2);
            this.UserIdLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UserIdLabel.Location = new System.Drawing.Point(3, 76);
            this.UserIdLabel.Name = "UserIdLabel";
            this.UserIdLabel.Size = new System.Drawing.Size(52, 30);
            this.UserIdLabel.TabIndex = 2;
            this.UserIdLabel.Text = "User ID:";
            this.UserIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.OkButton.TabIndex = 3;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = false;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExitButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ExitButton.Location = new System.Drawing.Point(3, 3);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(140, 24);
            this.ExitButton.TabIndex = 4;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // LoginErrorMessage
            // 
            this.LoginErrorMessage.AutoSize = true;
            this.MainWrapper.SetColumnSpan(this.LoginErrorMessage, 5);
            this.LoginErrorMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoginErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.LoginErrorMessage.Location = new System.Drawing.Point(3, 46);
            this.LoginErrorMessage.Name = "LoginErrorMessage";
            this.LoginErrorMessage.Size = new System.Drawing.Size(286, 30);
            this.LoginErrorMessage.TabIndex = 5;
            this.LoginErrorMessage.Text = "<Generated>";
            this.LoginErrorMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LoginErrorMessage.Visible = false;
            // 
            // ChangeLiveConnectURLButton
            // 
            this.ChangeLiveConnectURLButton.BackColor = System.Drawing.Color.Transparent;
            this.ChangeLiveConnectURLButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ChangeLiveConnectURLButton.BackgroundImage")));
            this.ChangeLiveConnectURLButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ChangeLiveConnectURLButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChangeLiveConnectURLButton.FlatAppearance.BorderSize = 0;
            this.ChangeLiveConnectURLButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ChangeLiveConnectURLButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ChangeLiveConnectURLButton.Location = new System.Drawing.Point(265, 3);
            this.ChangeLiveConnectURLButton.Name = "ChangeLiveConnectURLButton";
            this.ChangeLiveConnectURLButton.Size = new System.Drawing.Size(24, 40);
            this.ChangeLiveConnectURLButton.TabIndex = 8;
            this.toolTipURL.SetToolTip(this.ChangeLiveConnectURLButton, "Change LiveConnect URL");
            this.ChangeLiveConnectURLButton.UseVisualStyleBackColor = false;
            this.ChangeLiveConnectURLButton.Click += new System.EventHandler(this.ChangeLcUrl_Click);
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
            this.FormWrapper.Size = new System.Drawing.Size(298, 148);
            this.FormWrapper.TabIndex = 9;
            // 
            // MainWrapper
            // 
            this.MainWrapper.ColumnCount = 5;
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.MainWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.MainWrapper.Controls.Add(this.SignInLabel, 1, 0);
            this.MainWrapper.Controls.Add(this.ChangeLiveConnectURLButton, 4, 0);
            this.MainWrapper.Controls.Add(this.LoginErrorMessage, 0, 1);
            this.MainWrapper.Controls.Add(this.UserIdLabel, 0, 2);
            this.MainWrapper.Controls.Add(this.UserIdInput, 2, 2);
            this.MainWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainWrapper.Location = new System.Drawing.Point(3, 3);
            this.MainWrapper.Name = "MainWrapper";
            this.MainWrapper.RowCount = 3;
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.MainWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.MainWrapper.Size = new System.Drawing.Size(292, 106);
            this.MainWrapper.TabIndex = 0;
            // 
            // ButtonWrapper
            // 
            this.ButtonWrapper.ColumnCount = 2;
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.Controls.Add(this.ExitButton, 0, 0);
            this.ButtonWrapper.Controls.Add(this.OkButton, 1, 0);
            this.ButtonWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonWrapper.Location = new System.Drawing.Point(3, 115);
            this.ButtonWrapper.Name = "ButtonWrapper";
            this.ButtonWrapper.RowCount = 1;
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.ButtonWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ButtonWrapper.Size = new System.Drawing.Size(292, 30);
            this.ButtonWrapper.TabIndex = 1;
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 148);
            this.ControlBox = false;
            this.Controls.Add(this.FormWrapper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EvteTo Scanning";
            this.Shown += new System.EventHandler(this.LoginForm_Shown);
            this.FormWrapper.ResumeLayout(false);
            this.MainWrapper.ResumeLayout(false);
            this.MainWrapper.PerformLayout();
            this.ButtonWrapper.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
