using System.Drawing;
using System.Windows.Forms;

namespace belriVik
{
    /// <summary>
    /// Shown while a company is removed from the cloud drive: the company's data path and the step
    /// being carried out.
    /// </summary>
    public class ClearDownDriveProgressBar : Form
    {
        private Label lblDataPath;
        private Label lblDescription;
        private ProgressBar progress;

        public ClearDownDriveProgressBar()
        {
            lblDataPath = new Label { Location = new Point(12, 12), Size = new Size(460, 20), Name = "lblDataPath" };
            lblDescription = new Label { Location = new Point(12, 40), Size = new Size(460, 20), Name = "lblDescription" };
            // Marquee style animates without a value, so callers report no percentage; progress is
            // shown only through the description label.
            progress = new ProgressBar { Location = new Point(12, 70), Size = new Size(460, 20), Style = ProgressBarStyle.Marquee };
            Controls.AddRange(new Control[] { lblDataPath, lblDescription, progress });
            ClientSize = new Size(484, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no control box the dialog has no close button, so the user cannot dismiss it
            // mid-step; only code closes it.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Clearing Down Sage Drive";
        }

        public void SetDataPathLabel(string dataPath)
        {
            lblDataPath.Text = dataPath;
        }

        public void UpdateDescription(string description)
        {
            lblDescription.Text = description;
        }
    }
}
