/*
 * Shows designer errors in the designer's own message box, passing the header first and then the
 * message.
 */
namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer
{
    using Autofac;
    using Common.BusinessLayer;

    [Lifetime(Lifetime.DependencyScope, LifetimeScope.Project)]
    public class OrcadCaptureMessages : DesignerMessagesBase
    {
        public override void DisplayErrorInDesigner(string message, string header) => OrcadCaptureMain.DisplayMessageBox(header, message);
    }
}
