/*
 * Shows an about box with the assembly version and a lock flag that other code can read or set,
 * and keeps the lock button's image in step with that flag. Its buttons start the system
 * information tool, toggle the flag, and close the dialog, and its link opens the website. The
 * constructor runs the designer setup first, then forces the flag to locked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace TorlaTro
{
    public partial class AboutDialog : Form
    {
        public AboutDialog()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because it replaces the unlock image the
            // designer assigns, so every new dialog opens locked.
            this.setSettingsUnlocked(false);
            // The version comes from this assembly's metadata; if it is null, the ?. yields null
            // and the label reads just "Version ".
            VersionLabel.Text = "Version " + typeof(AboutDialog).Assembly.GetName().Version?.ToString();
        }

        /// <summary>
        /// Change this only through setSettingsUnlocked, so the button image never disagrees with
        /// it.
        /// </summary>
        bool unlocked = false;

        public bool getSettingsUnlocked()
        {
            return unlocked;
        }

        public void setSettingsUnlocked(bool value)
        {
            unlocked = value;
            if (unlocked)
            {
                LockButton.Image = TorlaTro.Properties.Resources.UnlockButton_Image;
            }
            else
            {
                LockButton.Image = TorlaTro.Properties.Resources.LockButton_Image;
            }
        }

        private void SysInfoButton_Click(object sender, EventArgs e)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.CreateNoWindow = false;
            psi.UseShellExecute = false;
            psi.FileName = "MSINFO32.EXE";
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.Arguments = "";
            try
            {
                // A failure to start, such as the executable not being found, is swallowed, so the
                // click then does nothing.
                Process.Start(psi);
            }
            catch (Exception)
            {
            }
        }

        private void LockButton_Click(object sender, EventArgs e)
        {
            setSettingsUnlocked(!unlocked);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void WebsiteLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.contoso.example");
        }
    }
}
