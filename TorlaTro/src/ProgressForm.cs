/*
 * Shows a progress window with a caption over a bar. Callers set the bar within its default 0 to
 * 100 range or reset it for a new step, and marquee mode animates the bar instead.
 */
using System.Windows.Forms;

namespace TorlaTro
{
    public partial class ProgressForm : Form
    {
        public ProgressForm(string label, bool bMarquee = false)
        {
            InitializeComponent();
            progessBarLabel.Text = label;
            if (bMarquee)
            {
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.MarqueeAnimationSpeed = 30;
            }
        }

        public void updateProgressBarValue(int completionPercentage)
        {
            progressBar.Value = completionPercentage;
        }

        public void startNewProcess(string newLabel)
        {
            progessBarLabel.Text = newLabel;
            progressBar.Value = 0;
        }
    }
}
