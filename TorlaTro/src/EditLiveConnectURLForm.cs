using System;
using System.Windows.Forms;

namespace TorlaTro
{
    public partial class EditLiveConnectURLForm : Form
    {
        /// <summary>
        /// authenticate changes this object's URL in place and restores the old URL when the ping
        /// fails.
        /// </summary>
        private readonly EvnoTra.EvnoTraScanning connection;
        public bool ConnectionChanged { get; private set; }
        private DialogUtils dUtils;

        public EditLiveConnectURLForm(ref EvnoTra.EvnoTraScanning connection)
        {
            InitializeComponent();
            this.connection = connection;
            this.dUtils = new DialogUtils(this, this.ErrorMessage);
            this.dUtils.SetErrorMessage("Error: Invalid URL. Try again.");
            this.dUtils.SetManyTriesErrorMessage(3, "Error: Invalid URL. Having issues? Contact EvteTo Support.");
            ConnectionChanged = false;
        }

        public void ShowHelpMessage()
        {
            this.HelpMessage.Visible = true;
        }

        private void EditLiveconnectURLForm_Load(object sender, EventArgs e)
        {
            this.LiveconnectURLInput.Text = Properties.Settings.Default.LiveconnectURL;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            this.authenticate(this.LiveconnectURLInput.Text);
        }

        /// <summary>
        /// Blank or whitespace-only input is rejected before the connection is touched.
        /// </summary>
        private void authenticate(string sLiveConnectURL)
        {
            this.dUtils.StartLoading();

            // validate
            if (sLiveConnectURL == null || sLiveConnectURL.Trim().Length == 0)
            {
                this.dUtils.WasError();
            }
            else
            {
                // store original url in case we need to rollback
                string sOriginalLiveconnectUrl = this.connection.sLiveconnectURL;

                // try to connect using this new URL
                this.connection.sLiveconnectURL = "https://" + sLiveConnectURL;

                if (!this.connection.TestPing())
                {
                    // Restoring the old value leaves the connection on the URL it had before this
                    // attempt.
                    this.connection.sLiveconnectURL = sOriginalLiveconnectUrl;
                    this.dUtils.WasError();
                }
                else
                {
                    this.dUtils.WasSuccess();

                    // Update local settings
                    Properties.Settings.Default.LiveconnectURL = this.LiveconnectURLInput.Text;
                    Logger.WriteLine("Updating liveconnect service url to: " + Properties.Settings.Default.LiveconnectURL, Logger.INFO);
                    Properties.Settings.Default.Save();

                    this.ConnectionChanged = true;

                    this.Close();
                }
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LiveconnectURLInput_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter submits the same way as OK.
            if (e.KeyCode == Keys.Return)
                this.authenticate(this.LiveconnectURLInput.Text);
        }
    }
}
