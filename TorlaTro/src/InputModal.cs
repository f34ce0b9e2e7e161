using System;
using System.Windows.Forms;

namespace TorlaTro
{
    /// <summary>
    /// Carries the typed text, or null when the dialog was cancelled.
    /// </summary>
    public class ModalEventArgs : EventArgs
    {
        public string TextField { get; set; }

        public ModalEventArgs(string sTextField)
        {
            TextField = sTextField;
        }
    }
    public partial class InputModal : Form
    {
        DialogUtils dUtils;

        public event EventHandler UserResponded;

        public InputModal()
        {
            InitializeComponent();
            // Mono scales this dialog by font (base 6x13) before it counts its caption, so the client
            // area comes out a caption short: the designer's client size is set again, scaled.
            ClientSize = DialogUtils.ScaledByFont(this, 278, 78);
            dUtils = new DialogUtils(this, null);
        }

        public void SetQuestion(string sQuestion)
        {
            Question.Text = sQuestion;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            dUtils.StartLoading();
            // Handlers run before the form closes, so they can still read the dialog state.
            UserResponded?.Invoke(this, new ModalEventArgs(Input.Text));
            dUtils.WasSuccess();
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Null tells handlers the user cancelled, unlike an empty string from an OK with
            // nothing typed.
            UserResponded?.Invoke(this, new ModalEventArgs(null));
            Close();
        }

        private void Input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter behaves the same as clicking OK.
                OKButton_Click(null, EventArgs.Empty);
            }
        }
    }
}
