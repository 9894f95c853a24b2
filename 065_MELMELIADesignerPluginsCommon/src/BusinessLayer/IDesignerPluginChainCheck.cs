/*
 * Checks a project's JTAG chain against the extra chain name info, keeps the result as a
 * ChainReport, and reports errors and warnings for a project.
 */
using System.Collections.Generic;

using MELMELIA.Common;
using MELMELIA.Controls.ChainDiagram;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer {
    public interface IDesignerPluginChainCheck {
        ChainReport ChainReport { get; }

        void DoChecks(List<ExtraChainInfo> jtagChainNames, Project project);
        void ReportErrorsAndWarnings(Project project);
    }
}
