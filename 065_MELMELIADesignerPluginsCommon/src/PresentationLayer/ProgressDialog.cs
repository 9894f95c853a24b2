namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System;
    using System.Windows.Forms;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer;

    /// <summary>
    /// Shows the progress reported by a background task and closes itself when the task reports
    /// completion; Success holds the task's final result.
    /// </summary>
    public class ProgressDialog : Form
    {
        private readonly Label m_labelDescription = new Label { Left = 12, Top = 12, Width = 300, Height = 20 };
        private readonly ProgressBar m_progressBar = new ProgressBar { Left = 12, Top = 38, Width = 300, Height = 20, Style = ProgressBarStyle.Marquee };

        public bool Success { get; private set; }

        public ProgressDialog()
        {
            Text = "Please Wait";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ClientSize = new System.Drawing.Size(324, 70);
            Controls.AddRange(new Control[] { m_labelDescription, m_progressBar });
        }

        public void UpdateProgress(Progress progress)
        {
            m_labelDescription.Text = progress.Description;

            if (progress.IsComplete)
            {
                Success = progress.Success;
                // A report that arrives before the dialog is shown closes it as soon as it opens.
                if (Visible)
                {
                    Close();
                }
                else
                {
                    Shown += (s, e) => Close();
                }

                return;
            }

            if (progress.PercentComplete >= 0)
            {
                m_progressBar.Style = ProgressBarStyle.Continuous;
                m_progressBar.Value = (int)Math.Min(100, progress.PercentComplete * 100);
            }
        }
    }
}
