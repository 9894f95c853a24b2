using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.CrashReporter.Model;
using MELMELIA.CrashReporter.Presenter;

namespace MELMELIA.CrashReporter.View
{
    /// <summary>
    /// The report dialog: the message, a box for the user's description, name and e-mail, a link to the file
    /// list, and Send / Save / Cancel.
    /// </summary>
    class MainView : Form
    {
        private readonly MainPresenter m_presenter;
        private readonly Func<DetailsView> m_detailsViewFactory;
        private readonly List<FileItem> m_files;
        private readonly TextBox m_details;
        private readonly TextBox m_name;
        private readonly TextBox m_email;
        private readonly LinkLabelEx m_filesLink;
        private readonly CheckBox m_restart;

        public MainView(MainPresenter presenter, Func<DetailsView> detailsViewFactory, UiParams parameters, IEnumerable<FileItem> files)
        {
            m_presenter = presenter;
            m_detailsViewFactory = detailsViewFactory;
            m_files = files.ToList();

            Text = (parameters.AppName ?? "Application") + " Error Report";
            ClientSize = new Size(520, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            var message = new Label { Text = parameters.Message ?? "The application has encountered a problem.", AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            var subHeading = new Label { Text = parameters.SubHeading ?? "Please describe what you were doing when the problem occurred.", AutoSize = true };
            m_details = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = parameters.Details ?? string.Empty };
            m_name = new TextBox { Dock = DockStyle.Fill, Text = presenter.UserName };
            m_email = new TextBox { Dock = DockStyle.Fill, Text = presenter.UserEmail };
            m_filesLink = new LinkLabelEx { AutoSize = true, Text = FilesText() };
            m_filesLink.LinkClicked += (_, e) => ShowDetails();
            m_restart = new CheckBox { Text = "Restart " + parameters.AppName, AutoSize = true, Visible = parameters.EnableAppRestart };

            layout.Controls.Add(message, 0, 0);
            layout.SetColumnSpan(message, 2);
            layout.Controls.Add(subHeading, 0, 1);
            layout.SetColumnSpan(subHeading, 2);
            layout.Controls.Add(m_details, 0, 2);
            layout.SetColumnSpan(m_details, 2);
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = "Name:", AutoSize = true }, 0, 3);
            layout.Controls.Add(m_name, 1, 3);
            layout.Controls.Add(new Label { Text = "E-mail:", AutoSize = true }, 0, 4);
            layout.Controls.Add(m_email, 1, 4);
            layout.Controls.Add(m_filesLink, 0, 5);
            layout.SetColumnSpan(m_filesLink, 2);
            layout.Controls.Add(m_restart, 0, 6);
            layout.SetColumnSpan(m_restart, 2);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var save = new Button { Text = "Save..." };
            var send = new Button { Text = "Send", Enabled = presenter.CanSend };
            send.Click += (_, e) => OnSend();
            save.Click += (_, e) => OnSave();
            buttons.Controls.AddRange(new Control[] { cancel, save, send });

            Controls.Add(layout);
            Controls.Add(buttons);
            CancelButton = cancel;
            FormClosed += (_, e) =>
            {
                if (m_restart.Checked)
                {
                    m_presenter.RestartApplication();
                }
            };
        }

        private string FilesText()
        {
            List<FileItem> included = m_files.Where(f => f.Included).ToList();
            return $"{included.Count} file(s) will be included in the report ({included.Sum(f => f.Length).FormatSize()}). Click to view.";
        }

        private void ShowDetails()
        {
            using (DetailsView details = m_detailsViewFactory())
            {
                details.ShowDialog(this);
            }
            m_filesLink.Text = FilesText();
        }

        private void OnSend()
        {
            try
            {
                SendMethod method = m_presenter.Send(m_details.Text, m_name.Text, m_email.Text);
                if (method == SendMethod.Email)
                {
                    MessageBox.Show(this, "The report has been placed in a new e-mail. Please send it from your e-mail program.", Text);
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, "The report could not be sent: " + e.Message + "\nYou can save it and send it later.", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void OnSave()
        {
            using (var dialog = new FolderBrowserDialog { Description = "Save the error report to" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                string saved = m_presenter.Save(m_details.Text, m_name.Text, m_email.Text, dialog.SelectedPath);
                MessageBox.Show(this, "The report was saved as " + saved + ".", Text);
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
