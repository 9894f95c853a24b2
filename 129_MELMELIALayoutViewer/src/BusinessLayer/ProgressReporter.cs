/*
 * Shows progress reports on a layout form's status strip, updating the label text and showing the
 * progress bar only for progress strictly between 0 and 100 percent. Calls from other threads are
 * queued onto the form's UI thread, and nothing happens while the form is null or has no handle.
 */
using Autofac;
using Autofac.Core;
using System.Windows.Forms;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [LifetimeAttribute(Lifetime.ViewerInstance, LifetimeScope.ReportingProgress)]
    internal class ProgressReporter : IProgressReporter
    {
        private readonly LayoutForm m_layoutForm;

        public ProgressReporter(LayoutForm layoutForm)
        {
            m_layoutForm = layoutForm;
        }

        public void UpdateProgressMessage(string message)
        {
            UpdateProgress(new ProgressReport(message));
        }

        public void UpdateProgress(ProgressReport report)
        {
            if (m_layoutForm == null || m_layoutForm.IsHandleCreated == false)
                return;

            if (m_layoutForm.InvokeRequired)
            {
                // BeginInvoke queues the same report on the UI thread without making the calling
                // thread wait.
                m_layoutForm.BeginInvoke(new System.Action(() => UpdateProgress(report)));
                return;
            }

            // Example: a message-only report (0%) or a 100% report hides the bar; a 42% report
            // shows it at 42.
            if (report.PercentComplete > 0 && !report.Done)
            {
                m_layoutForm.ToolStripProgressBar.Visible = true;
                m_layoutForm.ToolStripProgressBar.Value = report.PercentComplete;
            }
            else
            {
                m_layoutForm.ToolStripProgressBar.Visible = false;
            }

            m_layoutForm.ToolStripStatusLabel.Text = report.Message;
        }
    }
}
