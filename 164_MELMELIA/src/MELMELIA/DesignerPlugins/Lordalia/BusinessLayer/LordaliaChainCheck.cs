/*
 * Runs only the shared chain checks from the base class and adds no reporting of its own.
 */
using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DI;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer
{
    [Lifetime(Lifetime.Global, LifetimeScope.SwIntegration)]
    internal class LordaliaChainCheck : DesignerPluginChainCheck
    {
        public override void DoChecks(List<ExtraChainInfo> jtagChainNames, Project project)
        {
            DoChecksBase(jtagChainNames, project);
        }

        /// <summary>
        /// The body is empty, so a call after the checks produces no errors or warnings from this
        /// class.
        /// </summary>
        public override void ReportErrorsAndWarnings(Project project)
        {
        }
    }
}
