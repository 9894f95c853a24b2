namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using MELMELIA.Controls.ChainDiagram;
    using MELMELIA.Errors;

    /// <summary>
    /// Shows the errors and warnings of a chain check, with the option of adding them to the
    /// designer's messages panel.
    /// </summary>
    public class ChainCheckResultsDialog : Form
    {
        private readonly TextBox m_textResults = new TextBox { Left = 12, Top = 12, Width = 460, Height = 300, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
        private readonly CheckBox m_checkAddMessages = new CheckBox { Left = 12, Top = 322, AutoSize = true, Text = "Add errors and warnings to the messages panel" };
        private readonly Button m_buttonOk = new Button { Left = 397, Top = 318, Width = 75, Text = "OK", DialogResult = DialogResult.OK };

        private bool m_showAddToMessages;

        /// <summary>
        /// Read after the dialog has closed, when its controls no longer report themselves visible,
        /// so whether the option was offered is kept from Populate.
        /// </summary>
        public bool AddMessagesChecked => m_showAddToMessages && m_checkAddMessages.Checked;

        public ChainCheckResultsDialog()
        {
            Text = "Chain Check Results";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(484, 352);
            Controls.AddRange(new Control[] { m_textResults, m_checkAddMessages, m_buttonOk });
            AcceptButton = CancelButton = m_buttonOk;
        }

        public void Populate(ChainReport report, bool showAddToMessages)
        {
            var lines = new List<string>();
            AddSection(lines, "Chain check", report.ChainCheckErrors, report.ChainCheckWarnings);
            AddSection(lines, "Termination check", report.TerminationErrors, report.TerminationWarnings);
            AddSection(lines, "Compliance check", report.ComplianceErrors, report.ComplianceWarnings);
            m_textResults.Lines = lines.ToArray();
            m_checkAddMessages.Visible = m_showAddToMessages = showAddToMessages;
        }

        private static void AddSection(List<string> lines, string title, List<Error> errors, IReadOnlyCollection<ErrorBase> warnings)
        {
            lines.Add(string.Format("{0}: {1} error(s), {2} warning(s)", title, errors.Count, warnings.Count));
            errors.ForEach(e => lines.Add("  Error: " + e));
            foreach (var w in warnings)
                lines.Add("  Warning: " + w);
            lines.Add(string.Empty);
        }
    }
}
