/*
 * Tracks failed attempts in a dialog, shows an error message in an optional control, and disables
 * the form while an operation runs. Callers invoke StartLoading before the work, then WasError or
 * WasSuccess once it finishes, and both of these re-enable the form. After more consecutive
 * failures than a set threshold, a second message replaces the first. A static helper also scales
 * designer sizes by the current font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TorlaTro
{
    class DialogUtils
    {
        public int ErrorCount;
        int ErrorThreshold;
        string ErrorMessage;
        string ManyTriesErrorMessage;

        Control ErrorMessageCtl;
        Form Dialog;

        public DialogUtils(Form dialog, Control errorMessageOutput = null)
        {
            Dialog = dialog;
            ErrorMessageCtl = errorMessageOutput;
            // With a threshold of zero, a many-tries message, once set, would appear from the
            // first failure on.
            ErrorThreshold = 0;
        }
        /// <summary>
        /// A size given in the designer's base font (6x13), scaled as the form's controls are by
        /// AutoScaleMode.Font; the same size on Windows at that font, larger with Mono's font.
        /// </summary>
        public static Size ScaledByFont(ContainerControl form, int width, int height)
        {
            SizeF font = form.CurrentAutoScaleDimensions;
            // For example, a font measuring 7x15 turns 300x100 into 300*7/6 = 350 and 100*15/13 ≈
            // 115.4, which rounds to 350x115.
            return Size.Round(new SizeF(width * font.Width / 6F, height * font.Height / 13F));
        }

        public void SetErrorMessage(string sMessage)
        {
            ErrorMessage = sMessage;
        }
        public void SetManyTriesErrorMessage(int howMany, string sMessage)
        {
            // For example, with howMany = 2, failures one and two show ErrorMessage and the third
            // shows this message; a negative howMany keeps it from ever showing.
            ErrorThreshold = howMany;
            ManyTriesErrorMessage = sMessage;
        }

        public void WasError()
        {
            // With no output control or no message, the failure is not counted and only the form
            // is re-enabled.
            if ((ErrorMessageCtl == null) || ((ErrorMessage == null) && (ManyTriesErrorMessage == null)))
            {
                loadingDone();  // Nothing was specified
            }
            else
            {
                ErrorCount++;
                if (ManyTriesErrorMessage != null && 0 <= ErrorThreshold && ErrorThreshold < ErrorCount)
                    ErrorMessageCtl.Text = ManyTriesErrorMessage;
                else if (ErrorMessage != null)
                    ErrorMessageCtl.Text = ErrorMessage;
                if (ErrorMessageCtl != null) ErrorMessageCtl.Visible = true;
                loadingDone();
            }
        }
        public void WasSuccess()
        {
            // Resetting here makes the threshold count only consecutive failures.
            ErrorCount = 0;
            if (ErrorMessageCtl != null) ErrorMessageCtl.Visible = false;
            loadingDone();
        }

        public void StartLoading()
        {
            // Hides any message left from an earlier failure.
            if (ErrorMessageCtl != null) ErrorMessageCtl.Visible = false;
            Dialog.Enabled = false;
        }
        private void loadingDone()
        {
            Dialog.Enabled = true;
        }
    }
}
