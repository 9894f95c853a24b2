namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using MELMELIA.Common;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer;

    /// <summary>
    /// Asks for the user's details before an action that needs the plug-in registered, and submits them:
    /// OK closes the dialog only once the registration was accepted; a refusal is shown and the dialog
    /// stays open.
    /// </summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    public class RegistrationDialog : Form, IRegistrationDialog
    {
        private readonly Label m_labelAction = new Label { Left = 12, Top = 12, Width = 336, Height = 32 };
        private readonly TextBox m_title = new TextBox();
        private readonly TextBox m_givenName = new TextBox();
        private readonly TextBox m_familyName = new TextBox();
        private readonly TextBox m_job = new TextBox();
        private readonly TextBox m_companyEmail = new TextBox();
        private readonly TextBox m_companyWebsite = new TextBox();
        private readonly TextBox m_telephone = new TextBox();
        private readonly TextBox m_country = new TextBox();
        private readonly CheckBox m_privacyPolicy = new CheckBox { Left = 12, Width = 336, Text = "I agree to the privacy policy" };
        private readonly Label m_labelStatus = new Label { Left = 12, Width = 336, Height = 32 };
        private IRegistration m_registration;

        public RegistrationDialog()
        {
            Text = "Register";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            Controls.Add(m_labelAction);

            int top = 50;
            foreach (var (caption, box) in new[] { ("Title", m_title), ("Given name", m_givenName), ("Family name", m_familyName),
                ("Job title", m_job), ("Company email", m_companyEmail), ("Company website", m_companyWebsite),
                ("Telephone", m_telephone), ("Country", m_country) })
            {
                Controls.Add(new Label { Left = 12, Top = top + 3, Width = 110, Text = caption });
                box.SetBounds(128, top, 220, 20);
                Controls.Add(box);
                top += 26;
            }

            m_privacyPolicy.Top = top;
            m_labelStatus.Top = top + 26;
            var ok = new Button { Left = 192, Top = top + 62, Width = 75, Text = "OK" };
            var cancel = new Button { Left = 273, Top = top + 62, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Submit();
            Controls.AddRange(new Control[] { m_privacyPolicy, m_labelStatus, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(360, top + 96);
        }

        public void Populate(IRegistration registration, string action)
        {
            m_registration = registration;
            m_labelAction.Text = $"Please register to {action} with the DFT Assistant for {registration.CompanyName}.";
        }

        private void Submit()
        {
            if (new[] { m_givenName, m_familyName, m_companyEmail }.Any(box => box.Text.Trim().Length == 0) || !m_privacyPolicy.Checked)
            {
                m_labelStatus.Text = "Please give your name and company email, and agree to the privacy policy.";
                return;
            }

            var details = new RegistrationDetails(m_title.Text, m_givenName.Text, m_familyName.Text, m_job.Text, m_companyEmail.Text,
                m_companyWebsite.Text, m_telephone.Text, m_country.Text, m_privacyPolicy.Checked);
            m_registration.SubmitDetails(new SynchronousProgress<Progress>(p => m_labelStatus.Text = p.Description), details, out bool success, out string errorMessage);

            if (success)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                m_labelStatus.Text = errorMessage;
            }
        }
    }
}
