/*
 * Sends error messages meant for the designer to the shared plug-in message box instead, with the
 * given message and header passed through unchanged.
 */
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.DesignerPlugins.Common.Properties;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.MainForm)]
    class DxDesignerMessages : DesignerMessagesBase
    {
        #region Public methods

        public override void DisplayErrorInDesigner(string message, string header)
        {
            DisplayErrorInPluginMessageBox(message, header);
        }

        #endregion

    }
}
