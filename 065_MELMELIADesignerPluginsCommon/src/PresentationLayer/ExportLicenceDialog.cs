namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System.Diagnostics;
    using System.Windows.Forms;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer;

    /// <summary>
    /// Shown when no licence for exporting could be checked out: Retry checks again, Cancel stops
    /// the export. Links lead to support and to an evaluation.
    /// </summary>
    public class ExportLicenceDialog : Form
    {
        public ExportLicenceDialog(IExportLicenceOptions options)
        {
            Text = "Licence Required";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 150);
            var message = new Label { Left = 12, Top = 12, Width = 336, Height = 48, Text = "Exporting a project needs a developer licence. Connect a licensed controller and press Retry." };
            var support = new LinkLabel { Left = 12, Top = 66, AutoSize = true, Text = "Contact support" };
            var evaluation = new LinkLabel { Left = 12, Top = 88, AutoSize = true, Text = "Request an evaluation" };
            support.LinkClicked += (s, e) => Process.Start(options.SupportLink);
            evaluation.LinkClicked += (s, e) => Process.Start(options.EvaluationLink);
            var retry = new Button { Left = 192, Top = 116, Width = 75, Text = "Retry", DialogResult = DialogResult.Retry };
            var cancel = new Button { Left = 273, Top = 116, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { message, support, evaluation, retry, cancel });
            AcceptButton = retry;
            CancelButton = cancel;
        }
    }
}
