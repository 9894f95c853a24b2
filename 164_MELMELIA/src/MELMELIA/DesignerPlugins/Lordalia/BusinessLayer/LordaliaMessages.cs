/*
 * Sends this plugin's designer error reports to the plugin's own message box, using the header as
 * its title.
 */
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;


namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer
{
    [Lifetime(Lifetime.InstancePerScope, LifetimeScope.Plugin)]
   internal class LordaliaMessages : DesignerMessagesBase
    {
        public override void DisplayErrorInDesigner(string message, string header)
        {
            DisplayErrorInPluginMessageBox(message, header);
        }
    }
}
