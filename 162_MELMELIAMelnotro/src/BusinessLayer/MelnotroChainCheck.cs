/*
 * Runs a project's chain check and, only if it passes, a JTAG device count check, the termination
 * check and ComplianceCheck, collecting every result in ChainReport. ReportErrorsToMelnotro then
 * posts the collected lists to the workspace messages manager, using the three MELMELIA message
 * classes, and FindDocument names the schematic file each message points to. Call DoChecks before
 * ReportErrorsToMelnotro. DoChecks first resets the report and removes earlier MELMELIA messages.
 * Both the clearing and the reporting return quietly when there is no workspace or messages
 * manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DXP;
using SCH;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Melnotro.BusinessLayer
{
    using MELMELIA.Errors;
    using MELMELIA.Controls.ChainDiagram;
    using DXP = RT_ClientServerInterface;
    using GlobalVars = global::DXP.GlobalVars;
    using Rt_Schematic;
    using EDP = RT_Workspace;
    class MelnotroException : Exception
    {
        public MelnotroException(string message)
            : base(message)
        {
        }
    }

    public class MelnotroChainCheck
    {
        public ChainReport ChainReport { get; private set; }

        // Used by FindDocument
        private readonly SchematicHelper m_schHelper = new SchematicHelper();

        public MelnotroChainCheck()
        {
            ChainReport = new ChainReport();
        }

        /// <summary>
        /// Runs the chain check, then the termination and compliance checks, and collects
        /// everything in ChainReport. Nothing is shown in the tool until ReportErrorsToMelnotro is
        /// called.
        /// </summary>
        public void DoChecks(List<ExtraChainInfo> jtagChainNames, Project project)
        {
            // The previous report and the tool's MELMELIA messages are cleared first, so a rerun
            // does not add to results from the last run.
            ClearChainCheckMessages();

            var chainDescription = project.Chain;

            // Perform the actual check
            var chainCheck = chainDescription.ChainCheck;

            // Force check to be redone
            chainDescription.ChainCheck.ClearCheck();

            // The tracker observes the chain check from before Check runs, so the errors and
            // warnings raised during it go into ChainCheckErrors and ChainCheckWarnings.
            var chainTracker = new Tracker(chainCheck);
            
            bool success = chainCheck.Check();

            ChainReport.ChainCheckErrors.AddRange(chainTracker.Errors);
            ChainReport.ChainCheckWarnings.AddRange(chainTracker.Warnings);

            // On failure the JTAG, termination and compliance lists stay empty, because the report
            // was reset at the start.
            if (success)
            {
                // Its warnings go into ChainCheckWarnings after the tracker's warnings were copied
                // in, so they appear after them.
                JtagDeviceCountCheck(project);

                // Run the termination check
                var terminationCheck = new TerminationCheck(project.Chain, false) { ChainNames = jtagChainNames };
                // Each check gets its own tracker, so termination results are kept apart from the
                // chain check's.
                var tracker = new Tracker(terminationCheck);
                terminationCheck.Check();
                ChainReport.TerminationWarnings.AddRange(tracker.Warnings);
                ChainReport.TerminationErrors.AddRange(tracker.Errors);

                // Run the compliance check
                var compliance = new ComplianceCheck(project.NCCircuit);
                // ComplianceCheck appends straight into the report's lists rather than going
                // through a tracker.
                compliance.Check(ChainReport.ComplianceErrors, ChainReport.ComplianceWarnings);
            }
        }

        /// <summary>
        /// Posts the six report lists in a fixed order: chain errors, chain warnings, termination
        /// errors, termination warnings, compliance errors, then compliance warnings. Chain check
        /// errors go out as fatal errors with 9 as the numeric argument, the other errors with 8,
        /// and all warnings with 7. Returns without posting anything when the workspace or messages
        /// manager is missing.
        /// </summary>
        public void ReportErrorsToMelnotro(Project project)
        {
            var workspace = GlobalVars.DXPWorkSpace;
            if (workspace == null)
            {
                return;
            }

            var msgsMgr = workspace.DM_MessagesManager();
            if (msgsMgr == null)
            {
                return;
            }

            // The additions are bracketed by BeginUpdate and EndUpdate, and the message view is
            // shown only after EndUpdate.
            msgsMgr.BeginUpdate();

            foreach (var error in ChainReport.ChainCheckErrors)
            {
                msgsMgr.AddMessage("[MELMELIA Fatal Error]", error.BareMessage, "SellaTor", FindDocument(project, error), "", "", 9, false, "", "");
            }
            foreach (var warning in ChainReport.ChainCheckWarnings)
            {
                msgsMgr.AddMessage("[MELMELIA Warning]", warning.BareMessage, "SellaTor", FindDocument(project, warning), "", "", 7, false, "", "");
            }
            foreach (var error in ChainReport.TerminationErrors)
            {
                msgsMgr.AddMessage("[MELMELIA Error]", error.BareMessage, "SellaTor",
                    FindDocument(project, error), "", "", 8, false, "", "");
            }
            foreach (var warning in ChainReport.TerminationWarnings)
            {
                msgsMgr.AddMessage("[MELMELIA Warning]", warning.BareMessage, "SellaTor",
                    FindDocument(project, warning), "", "", 7, false, "", "");
            }
            foreach (var error in ChainReport.ComplianceErrors)
            {
                msgsMgr.AddMessage("[MELMELIA Error]", error.BareMessage, "SellaTor",
                    FindDocument(project, error), "", "", 8, false, "", "");
            }
            foreach (var warning in ChainReport.ComplianceWarnings)
            {
                msgsMgr.AddMessage("[MELMELIA Warning]", warning.BareMessage, "SellaTor", FindDocument(project, warning), "", "", 7, false, "", "");
            }

            msgsMgr.EndUpdate();

            workspace.DM_ShowMessageView();
        }

        /// <summary>
        /// Adds one warning for each JTAG device of the project whose component is not in the chain
        /// order; a device listed twice gives two warnings.
        /// </summary>
        internal void JtagDeviceCountCheck(Project project)
        {
            foreach (var device in project.JtagDevices)
            {
                if (!project.Chain.ChainOrder.Contains(device.NCComponent))
                {
                    ChainReport.ChainCheckWarnings.Add(new Warning(WarningId.JtagDeviceNotInChain, device.NCComponent.DisplayName));
                }
            }
        }

        /// <summary>
        /// The class names cleared here must match those used in ReportErrorsToMelnotro, or old
        /// messages would remain. The report is reset even when no workspace is available.
        /// </summary>
        private void ClearChainCheckMessages()
        {
            ChainReport.Reset();

            // Clear messages
            var workspace = GlobalVars.DXPWorkSpace;
            if (workspace != null)
            {
                var msgsMgr = workspace.DM_MessagesManager();
                if (msgsMgr != null)
                {
                    msgsMgr.ClearMessagesOfClass("[MELMELIA Fatal Error]");
                    msgsMgr.ClearMessagesOfClass("[MELMELIA Error]");
                    msgsMgr.ClearMessagesOfClass("[MELMELIA Warning]");
                }
            }
        }

        /// <summary>
        /// Returns a bare file name: the focused project's file by default, or the owning schematic
        /// document's file when the message's first descriptor argument resolves to a component
        /// found there. Returns an empty string when there is no workspace or no focused project.
        /// </summary>
        private string FindDocument(Project project, ErrorBase error)
        {
            var workspace = GlobalVars.DXPWorkSpace;
            if (workspace == null)
            {
                return "";
            }

            // The schematic lookup uses the workspace's focused project, while net names are
            // resolved against the project passed in.
            var sharedProject = workspace.DM_FocusedProject() as EDP.IProject;
            if (sharedProject == null)
            {
                return "";
            }

            string projectFilename = sharedProject.DM_ProjectFileName();
            // Only the first argument of the message that is a descriptor is used; later
            // descriptors are ignored.
            var descriptor = error.RawMessage.GetArguments().OfType<IDescriptor>().FirstOrDefault();
            if (descriptor == null)
            {
                return Path.GetFileName(projectFilename);
            }

            string reference = null;

            // Find out where the descriptor object is defined
            if (descriptor is DeviceDescriptor)
            {
                // A device descriptor gives its reference directly, and a pin descriptor gives its
                // device's reference; for example, a pin of the device with reference U1 resolves
                // to U1.
                reference = ((DeviceDescriptor)descriptor).Reference;
            }
            else if (descriptor is PinDescriptor)
            {
                reference = ((PinDescriptor)descriptor).Device.Reference;
            }
            else if (descriptor is NetDescriptor)
            {
                // A net has no reference of its own, so the first directly connected pin's
                // component stands in for it. If the net is not on the first board or has no pins,
                // the project file name is returned.
                var netRef = ((NetDescriptor)descriptor).NetName;

                // Find the net in the board that has the name
                var net = project.FirstBoard.NCBoard.Nets.FirstOrDefault<global::MELMELIA.NetClasses.NCNet>(n => n.Name == netRef);
                if (net != null)
                {
                    var pin = net.DirectlyConnectedPins.FirstOrDefault();
                    if (pin != null)
                    {
                        reference = pin.Component.Reference;
                    }
                }
            }

            if (reference != null)
            {
                // When several components match the reference, only the first is used.
                var component = m_schHelper.FindComponent(sharedProject, reference).FirstOrDefault();
                if (component != null)
                {
                    // Get the SchDoc object and then the filename
                    var schDoc = component.GetState_OwnerSchDocument();
                    projectFilename = schDoc.GetState_DocumentName();
                }
            }

            return Path.GetFileName(projectFilename);
        }
    }
}
