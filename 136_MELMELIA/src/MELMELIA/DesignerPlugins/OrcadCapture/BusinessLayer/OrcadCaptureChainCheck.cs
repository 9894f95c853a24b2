/*
 * Runs only the shared base chain checks for this designer. Nothing is reported afterwards, since
 * ReportErrorsAndWarnings has an empty body.
 */
namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer
{
    using Common.BusinessLayer;
    using Autofac;

    [Lifetime(Lifetime.DependencyScope, LifetimeScope.Project)]
    public class OrcadCaptureChainCheck : DesignerPluginChainCheck
    {
        public override void DoChecks(System.Collections.Generic.List<MELMELIA.ProjectClasses.ExtraChainInfo> jtagChainNames, MELMELIA.ProjectClasses.Project project)
        {
            DoChecksBase(jtagChainNames, project);
        }

        public override void ReportErrorsAndWarnings(MELMELIA.ProjectClasses.Project project)
        {
        }
    }
}
