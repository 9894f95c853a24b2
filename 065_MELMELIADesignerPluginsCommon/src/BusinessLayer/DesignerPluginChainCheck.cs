/*
 * Runs the common chain checks for a designer plugin project and collects their errors and
 * warnings in one ChainReport. DoChecksBase resets the report and runs the project's own chain
 * check. Only when that check returns true does it go on to the device-count, termination and
 * compliance checks, and each check fills its own pair of report lists.
 */
using MELMELIA.Controls.ChainDiagram;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using System.Collections.Generic;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    public abstract class DesignerPluginChainCheck : IDesignerPluginChainCheck
    {
        public abstract void DoChecks(List<ExtraChainInfo> jtagChainNames, Project project);
        public abstract void ReportErrorsAndWarnings(Project project);

        public ChainReport ChainReport { get; } = new ChainReport();

        /// <summary>
        /// Do checks needed by most designer plugins
        /// </summary>
        /// <param name="project"></param>
        /// <param name="jtagChainNames"></param>
        protected void DoChecksBase(List<ExtraChainInfo> jtagChainNames, Project project)
        {
            // Clearing first keeps an earlier run's results out of this one, because every check
            // below only adds to the report lists.
            ChainReport.Reset();
            project.Chain.IncludeTerminationCheck = true;

            bool includeDiagram = CheckAllChains(project);

            // A false result from the chain check skips the other three checks, so their lists
            // keep only what Reset left.
            if (includeDiagram)
            {
                JtagDeviceCountCheck(project);
                CheckTermination(project, jtagChainNames);
                var complianceCheck = new ComplianceCheck(project.NCCircuit);
                complianceCheck.Check(ChainReport.ComplianceErrors, ChainReport.ComplianceWarnings);
            }
        }

        private bool CheckAllChains(Project project)
        {
            var chainCheck = project.Chain.ChainCheck;
            // This check object belongs to the project's Chain and is not created here, so its
            // previous results are cleared before reuse.
            chainCheck.ClearCheck();
            // The tracker is built before Check() runs, and its Errors and Warnings are copied
            // into the report afterwards.
            var tracker = new Tracker(chainCheck);
            bool includeDiagram = chainCheck.Check();
            ChainReport.ChainCheckErrors.AddRange(tracker.Errors);
            ChainReport.ChainCheckWarnings.AddRange(tracker.Warnings);
            tracker.Clear();
            return includeDiagram;
        }

        private void CheckTermination(Project project, List<ExtraChainInfo> jtagChainNames)
        {
            var chainCheck = new TerminationCheck(project.Chain, false)
            {
                ChainNames = jtagChainNames 
            };

            var tracker = new Tracker(chainCheck);
            chainCheck.Check();
            ChainReport.TerminationErrors.AddRange(tracker.Errors);
            ChainReport.TerminationWarnings.AddRange(tracker.Warnings);
        }

        internal void JtagDeviceCountCheck(Project project)
        {
            foreach (var jtagDevice in project.JtagDevices)
            {
                // Each JTAG device whose component is absent from the chain order adds one warning
                // naming that component.
                if (!project.Chain.ChainOrder.Contains(jtagDevice.NCComponent))
                    ChainReport.ChainCheckWarnings.Add(new Warning(WarningId.JtagDeviceNotInChain, jtagDevice.NCComponent.DisplayName));
            }
        }
    }
}
