/*
 * Chain check for this host that runs only the shared base-class checks. ReportErrorsAndWarnings
 * is empty, so this class reports nothing of its own.
 */
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using System.Collections.Generic;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.Common.Properties;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.MainForm)]
    class DxDesignerChainCheck : DesignerPluginChainCheck
    {
        #region DesignerPluginBase

        public override void DoChecks(List<ExtraChainInfo> jtagChainNames, Project project)
        {
            // Passes the chain list and project to the shared checks unchanged.
            base.DoChecksBase(jtagChainNames, project);
        }

        public override void ReportErrorsAndWarnings(Project project)
        {
        }

        #endregion
    }
}
