using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.AppsCommon.Settings;
using static MELMELIA.Controls.OptionsDialog;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// An options page that edits one font (family, size, bold): it shows a sample, lets the user
    /// choose another font or go back to the default, and hands the edited settings over when the
    /// options are committed.
    /// </summary>
    public abstract class EditFontOptions : OptionsPage
    {
        private readonly FontSettings m_settings;
        private readonly Label m_sample = new Label { Dock = DockStyle.Top, Height = 60, BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter, Text = "AaBbYyZz 0123456789" };

        protected EditFontOptions(FontSettings settings)
        {
            m_settings = (settings ?? new FontSettings()).Clone();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            var choose = new Button { Text = "&Font...", AutoSize = true };
            var reset = new Button { Text = "&Reset", AutoSize = true };
            choose.Click += Choose_Click;
            reset.Click += (s, e) =>
            {
                m_settings.ResetSettings();
                ShowSample();
            };
            buttons.Controls.Add(choose);
            buttons.Controls.Add(reset);

            Controls.Add(buttons);
            Controls.Add(m_sample);
            ShowSample();
        }

        /// <summary>Takes the edited font settings.</summary>
        protected abstract void CommitFontSettings(FontSettings newSettings);

        public override void CommitSettings()
        {
            CommitFontSettings(m_settings.Clone());
        }

        private void Choose_Click(object sender, EventArgs e)
        {
            using (var dialog = new FontDialog { Font = m_settings.Font, ShowEffects = false })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_settings.Font = dialog.Font;
                    ShowSample();
                }
            }
        }

        private void ShowSample()
        {
            Font old = m_sample.Font;
            m_sample.Font = m_settings.Font;
            m_sample.Text = $"{m_settings.FontFamily}, {m_settings.FontSize}pt{(m_settings.IsBold ? ", bold" : "")}";
            if (old != Font)
                old.Dispose();
        }
    }
}
