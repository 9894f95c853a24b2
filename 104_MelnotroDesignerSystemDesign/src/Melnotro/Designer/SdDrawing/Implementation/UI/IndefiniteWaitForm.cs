// The wait dialog the System Design editor shows while a long job (PDF export) runs.
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Melnotro.Designer.SystemDesign.Implementation.UI;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SdDrawing.Implementation.UI
{
    /// <summary>Shows a message with a running progress bar while the job runs on a worker thread; closes when it ends.</summary>
    public class IndefiniteWaitForm : BaseForm
    {
        private readonly Action job;
        private Exception error;

        public IndefiniteWaitForm(string message, Action job, IComponentCompositionService compositionService)
        {
            this.job = job;
            Text = message;
            StartPosition = FormStartPosition.CenterParent;
            Width = 320;
            Height = 80;
            Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee });
            Controls.Add(new Label { Dock = DockStyle.Top, Text = message });
            Shown += OnShown;
            ApplyStyle();
        }

        /// <summary>Runs the job while the dialog is shown; an error of the job is thrown here.</summary>
        public new DialogResult ShowDialog()
        {
            var result = base.ShowDialog();
            if (error != null)
                throw error;
            return result;
        }

        private async void OnShown(object sender, EventArgs e)
        {
            try
            {
                await Task.Run(job);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            Close();
        }
    }
}
