namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

    /// <summary>
    /// Legend of the net colours shown for JTAG access. A ticked access kind is drawn bold; the
    /// choice is kept in the project's JtagAccessSettings.
    /// </summary>
    public class JtagAccessLegend : Form
    {
        private readonly INetColouringController m_netColouring;
        private readonly IProjectController m_projectController;
        private readonly JtagAccessSettings m_settings;
        private readonly IDesignerSettings m_designerSettings;
        private int m_top = 10;

        /// <summary>
        /// True when colouring failed; the panel then closes the project.
        /// </summary>
        public bool HasError { get; private set; }

        public JtagAccessLegend(INetAccessColours colours, INetColouringController netColouring, IProjectController projectController, JtagAccessSettings settings, IDesignerSettings designerSettings)
        {
            m_netColouring = netColouring;
            m_projectController = projectController;
            m_settings = settings;
            m_designerSettings = designerSettings;
            Text = "JTAG Access";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(200, 180);

            AddRow("Read/Write", colours.ReadWrite, settings.ReadWriteChecked, (c, p) => { m_settings.ReadWriteChecked = c; m_netColouring.ShowReadWriteAccess(p, c, true); });
            AddRow("Read only", colours.ReadOnly, settings.ReadChecked, (c, p) => { m_settings.ReadChecked = c; m_netColouring.ShowReadAccess(p, c, true); });
            AddRow("Write only", colours.WriteOnly, settings.WriteChecked, (c, p) => { m_settings.WriteChecked = c; m_netColouring.ShowWriteAccess(p, c, true); });
            AddRow("TAP", colours.Tap, settings.TapChecked, (c, p) => { m_settings.TapChecked = c; m_netColouring.ShowTapAccess(p, c, true); });
            AddRow("Power/Ground", colours.PowerGround, settings.PowerChecked, (c, p) => { m_settings.PowerChecked = c; m_netColouring.ShowPowerAccess(p, c, true); });
            AddRow("No access", colours.NoAccess, settings.NoAccessChecked, (c, p) => { m_settings.NoAccessChecked = c; m_netColouring.ShowNoAccess(p, c, true); });
        }

        /// <summary>
        /// A plain legend of the access colours, for hosts whose net colouring shows every kind of
        /// access at once (the Melnotro extension).
        /// </summary>
        public JtagAccessLegend(INetAccessColours colours)
        {
            Text = "JTAG Access";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ClientSize = new Size(200, 180);

            AddLegendRow("Read/Write", colours.ReadWrite);
            AddLegendRow("Read only", colours.ReadOnly);
            AddLegendRow("Write only", colours.WriteOnly);
            AddLegendRow("TAP", colours.Tap);
            AddLegendRow("Power/Ground", colours.PowerGround);
            AddLegendRow("No access", colours.NoAccess);
        }

        private void AddLegendRow(string name, Color colour)
        {
            Controls.Add(new Panel { Left = 12, Top = m_top + 2, Width = 16, Height = 16, BackColor = colour, BorderStyle = BorderStyle.FixedSingle });
            Controls.Add(new Label { Left = 34, Top = m_top + 2, AutoSize = true, Text = name });
            m_top += 28;
        }

        private void AddRow(string name, Color colour, bool isChecked, Action<bool, IProgress<Progress>> apply)
        {
            Controls.Add(new Panel { Left = 12, Top = m_top + 2, Width = 16, Height = 16, BackColor = colour, BorderStyle = BorderStyle.FixedSingle });
            var check = new CheckBox { Left = 34, Top = m_top, AutoSize = true, Text = name, Checked = isChecked };
            check.CheckedChanged += (s, e) => Recolour(check.Checked, apply);
            Controls.Add(check);
            m_top += 28;
        }

        /// <summary>
        /// Colouring changes the design, so the project must still be ready; any failure marks the
        /// legend as failed and closes it.
        /// </summary>
        private void Recolour(bool isChecked, Action<bool, IProgress<Progress>> apply)
        {
            try
            {
                m_projectController.CheckProjectReadyToEdit();
                m_netColouring.PreSettingColours();
                if (m_designerSettings.ShowProgressBarForColouringNets)
                {
                    using (var progressDialog = new ProgressDialog())
                    {
                        IProgress<Progress> progress = new Progress<Progress>(progressDialog.UpdateProgress);
                        var task = System.Threading.Tasks.Task.Run(() =>
                        {
                            try
                            {
                                apply(isChecked, progress);
                                progress.Report(new Progress("Colouring nets", complete: true, success: true));
                            }
                            catch
                            {
                                progress.Report(new Progress("Colouring nets failed", complete: true));
                                throw;
                            }
                        });
                        progressDialog.ShowDialog(this);
                        task.Wait();
                    }
                }
                else
                {
                    apply(isChecked, null);
                }
                m_netColouring.PostSettingColours();
            }
            catch (Exception ex)
            {
                HasError = true;
                MessageBox.Show(this, (ex is AggregateException ae ? ae.InnerException : ex).Message, "JTAG Access Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }
    }
}
