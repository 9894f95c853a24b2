using System;
using System.Drawing;
using System.Linq;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.Controllers
{
    /// <summary>
    /// Shows JTAG access in Capture by net colour: the nets of each kind of access take its colour (bold where asked),
    /// set through the Tcl side on every net object a net was read from; hiding brings Capture's own colours back.
    /// Capture keeps colours in the design, so a change that is kept is saved through the importer, which then expects
    /// the design's new time.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.NcBoardLifetime)]
    class OrcadCaptureNetColouringController : INetColouringController
    {
        private readonly NetJtagAccessData m_netData;
        private readonly OrcadCaptureImporter m_importer;
        private readonly INetAccessColours m_colours;
        private readonly JtagAccessSettings m_jtagAccessSettings;

        public OrcadCaptureNetColouringController(NetJtagAccessData netData, OrcadCaptureImporter importer, INetAccessColours colours,
                                                  JtagAccessSettings jtagAccessSettings)
        {
            m_netData = netData;
            m_importer = importer;
            m_colours = colours;
            m_jtagAccessSettings = jtagAccessSettings;
        }

        public void ShowInitialJtagAccess()
        {
            // Capture keeps the nets' own colours and widths, which the reset brings back.
            OrcadCaptureMain.SetDefaultWiresAndNets();

            ShowAccess(m_colours.ReadWrite, "read-write", null, m_jtagAccessSettings.ReadWriteChecked, false);
            ShowAccess(m_colours.ReadOnly, "read-only", null, m_jtagAccessSettings.ReadChecked, false);
            ShowAccess(m_colours.WriteOnly, "write-only", null, m_jtagAccessSettings.WriteChecked, false);
            ShowAccess(m_colours.Tap, "TAP", null, m_jtagAccessSettings.TapChecked, false);
            ShowAccess(m_colours.PowerGround, "power/ground", null, m_jtagAccessSettings.PowerChecked, false);
            ShowAccess(m_colours.NoAccess, "no-access", null, m_jtagAccessSettings.NoAccessChecked, false);

            PostSettingColours();
            m_importer.SaveProject();
        }

        public void HideJtagAccess(bool save = true)
        {
            // "1" when a colour was put back.
            if (OrcadCaptureMain.ResetWiresAndNets() == "1")
            {
                PostSettingColours();
                if (save)
                {
                    m_importer.SaveProject();
                }
            }
        }

        public void ShowReadWriteAccess(IProgress<Progress> progress, bool bold, bool save) => ShowAccess(m_colours.ReadWrite, "read-write", progress, bold, save);

        public void ShowReadAccess(IProgress<Progress> progress, bool bold, bool save) => ShowAccess(m_colours.ReadOnly, "read-only", progress, bold, save);

        public void ShowWriteAccess(IProgress<Progress> progress, bool bold, bool save) => ShowAccess(m_colours.WriteOnly, "write-only", progress, bold, save);

        public void ShowTapAccess(IProgress<Progress> progress, bool bold, bool save) => ShowAccess(m_colours.Tap, "TAP", progress, bold, save);

        public void ShowPowerAccess(IProgress<Progress> progress, bool bold, bool save) => ShowAccess(m_colours.PowerGround, "power/ground", progress, bold, save);

        public void ShowNoAccess(IProgress<Progress> progress, bool bold, bool save) => ShowAccess(m_colours.NoAccess, "no-access", progress, bold, save);

        /// <summary>
        /// Capture has no drawing to hold back while colours are set.
        /// </summary>
        public void PreSettingColours()
        {
        }

        public void PostSettingColours()
        {
            OrcadCaptureMain.Redraw();
        }

        private void ShowAccess(Color colour, string description, IProgress<Progress> progress, bool bold, bool save)
        {
            var netNames = m_netData.GetAllNetColours()[colour];
            var nets = m_importer.DesignerBoard.Nets.Where(n => netNames.Contains(n.Name)).ToList();
            string rgb = $"{colour.R} {colour.G} {colour.B}";

            for (int i = 0; i < nets.Count; i++)
            {
                foreach (var id in nets[i].LineIds)
                {
                    OrcadCaptureMain.SetNetColour(id, rgb, bold ? "1" : "0");
                }
                Progress.ReportProgress(progress, $"Showing {description} nets...", i + 1, nets.Count);
            }

            if (save)
            {
                PostSettingColours();
                m_importer.SaveProject();
            }
        }
    }
}
