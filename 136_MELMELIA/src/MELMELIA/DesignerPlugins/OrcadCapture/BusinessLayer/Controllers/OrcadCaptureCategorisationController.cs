using System.Collections.Generic;
using MELMELIA.AppsCommon;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Common.Properties;
using MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.OrcadCapture.Tcl;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.Controllers
{
    /// <summary>
    /// Categorises a part in Capture: its MELMELIA property, set through the Tcl side on each placed part the
    /// component was read from (the sections of its package). The changed design is saved through the importer, which
    /// then expects the design's new time.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.NcBoardLifetime)]
    class OrcadCaptureCategorisationController : CategorisationControllerBase
    {
        private readonly OrcadCaptureImporter m_importer;

        public OrcadCaptureCategorisationController(IProjectState projState, IXJEaseLibraryController library, IDesignerMessages messages,
                                                    IProjectSaveManager saver, OrcadCaptureImporter importer)
            : base(projState, library, messages, saver, importer)
        {
            m_importer = importer;
        }

        protected override bool CategoriseDevice(string reference, string fileName)
        {
            if (!(m_netlistBuilder.DesignerBoard.GetComponentByReference(reference) is Component component))
            {
                m_messages.DisplayErrorInPluginMessageBox($"Unable to find any device with the reference {reference}.", "Categorise Device Error");
                return false;
            }

            // A part already categorised to this file is left as it is.
            if (component.CategorisationString != fileName && !SetMelmeliaProperty(component, fileName))
            {
                m_messages.DisplayErrorInPluginMessageBox($"Unable to set the property of device {reference}.", "Categorise Device Error");
                return false;
            }

            return true;
        }

        protected override void CategoriseDevices(IEnumerable<string> references, string fileName)
        {
            foreach (var reference in references)
            {
                CategoriseDevice(reference, fileName);
            }
        }

        /// <summary>
        /// The Tcl side answers the error marker where it cannot set the property.
        /// </summary>
        private bool SetMelmeliaProperty(Component component, string fileName)
        {
            foreach (var id in component.Ids)
            {
                if (OrcadCaptureMain.SetComponentProperty(id, Resources.Melmelia_Parameter, fileName) == TclParserHelper.MelmeliaError)
                {
                    return false;
                }
            }

            component.Properties[Resources.Melmelia_Parameter] = fileName;
            m_importer.SaveProject();
            return true;
        }
    }
}
