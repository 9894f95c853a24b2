/*
 * Writes a categorisation value onto schematic components and saves the sheets they are on. A
 * board device is found by its physical reference through the netlist builder's board. Its logical
 * reference is then used to find the matching components in the focused project's schematics.
 * CategoriseSchematicParts wraps the edits in PreProcess/PostProcess calls on each affected
 * document, then saves those documents. SetParameter adds, updates or removes one named parameter
 * on each component. An empty categorisation means the parameter is removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melnotro.SDK;
using Melnotro.SDK.SCH;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.SingleInstance, LifetimeScope.InstancePerLifetimeScope)]
    class MelnotroCategorisationController : CategorisationControllerBase
    {
        /// <summary>
        /// Message codes passed to the robot manager's SendMessage. SchmBeginModify and
        /// SchmEndModify bracket a change to an existing parameter's text.
        /// SchmPrimitiveRegistration is sent on the owning component after a parameter is added or
        /// removed, with that parameter as event data.
        /// </summary>
        private const ushort SchmPrimitiveRegistration = 1;
        private const ushort SchmBeginModify = 2;
        private const ushort SchmEndModify = 3;

        /// <summary>
        /// Created once per controller and used for every schematic lookup; it keeps no state
        /// between calls.
        /// </summary>
        private readonly SchematicHelper m_schHelper;

        public MelnotroCategorisationController(
            IProjectState projState,
            INetlistBuilder netlistBuilder,
            IXJEaseLibraryController library,
            IDesignerMessages messages,
            IProjectSaver projectSaver)
            : base(projState, library, messages, projectSaver, netlistBuilder)
        {
            m_schHelper = new SchematicHelper();
        }

        /// <summary>
        /// Returns false after showing an error box if there is no focused project, no board device
        /// with that reference, no matching schematic component, or no Schematic API. It returns
        /// true when the edit was made or was not needed.
        /// </summary>
        protected override bool CategoriseDevice(string deviceReference, string categorisation)
        {
            EDP.IProject projFound = GetCurrentProject();
            if (projFound == null)
            {
                return false;
            }

            var cmp = m_netlistBuilder.DesignerBoard.GetComponentByReference(deviceReference);
            if (cmp == null)
            {
                m_messages.DisplayErrorInPluginMessageBox($"Unable to find any device with the physical reference {deviceReference}.", "Categorise Device Error");
                return false;
            }

            // Skips the work when the device already carries the requested value. An empty request
            // never takes this shortcut, so an existing parameter with empty text is still
            // removed.
            if (cmp.CategorisationString == categorisation && categorisation != "")
            {
                return true;
            }
            // One logical designator can match components on several sheets. ToList fixes the
            // result before the count check and the later edits.
            var schCmps = m_schHelper.FindComponent(projFound, cmp.LogicalReference).ToList();
            if (schCmps.Count == 0)
            {
                m_messages.DisplayErrorInPluginMessageBox($"Unable to find any device on the schematic with the logical reference {cmp.LogicalReference}.", "Categorise Device Error");
                return false;
            }

            // The Schematic server must also be a DXP server module, because
            // PreProcess/PostProcess and GetProcessControl come from that interface.
            var serverModule = SCH.GlobalVars.SchServer as DXP.IServerModule;
            if (serverModule == null)
            {
                m_messages.DisplayErrorInPluginMessageBox("Unable to access Schematic API.", "Categorise Device Error");
                return false;
            }

            CategoriseSchematicParts(serverModule, schCmps, categorisation);

            return true;
        }

        /// <summary>
        /// Batch form of CategoriseDevice. References with no board device are skipped without a
        /// message. Only GetCurrentProject reports errors here; a missing Schematic API just
        /// returns with nothing changed.
        /// </summary>
        protected override void CategoriseDevices(IEnumerable<string> deviceReferences, string categorisation)
        {

            EDP.IProject projFound = GetCurrentProject();
            if (projFound == null)
            {
                return;
            }

            var schematicComponents = new List<ISch_Component>();
            foreach (string deviceReference in deviceReferences)
            {
                var cmp = m_netlistBuilder.DesignerBoard.GetComponentByReference(deviceReference);
                // Devices whose current value already equals the request are left out. A device
                // with no parameter has a null CategorisationString, so a request to clear it
                // still reaches SetParameter, which then does nothing.
                if (cmp != null && cmp.CategorisationString != categorisation)
                {
                    schematicComponents.AddRange(m_schHelper.FindComponent(projFound, cmp.LogicalReference));
                }
            }

            var serverModule = SCH.GlobalVars.SchServer as DXP.IServerModule;
            if (serverModule == null)
            {
                return;
            }

            CategoriseSchematicParts(serverModule, schematicComponents, categorisation);
        }

        /// <summary>
        /// Shows an error box and returns null when either the workspace or its focused project is
        /// missing. Callers then stop without showing a message of their own.
        /// </summary>
        private EDP.IProject GetCurrentProject()
        {
            var workspace = DXP.GlobalVars.DXPWorkSpace;
            if (workspace == null)
            {
                m_messages.DisplayErrorInPluginMessageBox("Unable to access Workspace Manager API.", "Categorise Device Error");
                return null;
            }

            var projFound = workspace.DM_FocusedProject() as EDP.IProject;

            if (projFound == null)
            {
                m_messages.DisplayErrorInPluginMessageBox("Unable to find the currently focused project.", "Categorise Device Error");
            }

            return projFound;
        }

        /// <summary>
        /// Each owning document gets PreProcess before any parameter is edited. It gets PostProcess
        /// afterwards even if an edit throws, and is saved only if every edit finished.
        /// </summary>
        private void CategoriseSchematicParts(DXP.IServerModule sch, IEnumerable<ISch_Component> cmpParts, string categorisation)
        {
            // Distinct means a sheet holding several matched parts is processed and saved only
            // once. For example, three parts on two sheets give two documents.
            var processedDocs = cmpParts.Select(c => c.GetState_OwnerSchDocument()).Distinct().ToList();
            foreach (var doc in processedDocs)
            {
                sch.GetProcessControl().PreProcess(doc, "");
            }

            try
            {
                foreach (ISch_Component cmp in cmpParts)
                {
                    SetParameter(cmp, categorisation);
                }

                foreach (var doc in processedDocs)
                {
                    doc.GraphicallyInvalidate();
                }
            }
            finally
            {
                // The finally block makes sure every PreProcess gets its PostProcess, so a failed
                // edit cannot leave a document still open for modification.
                foreach (var doc in processedDocs)
                {
                    sch.GetProcessControl().PostProcess(doc, "");
                }
            }

            // Saving happens only after post-processing. Each document is opened again by name
            // through the client and saved in the format it was loaded from.
            foreach (var doc in processedDocs)
            {
                DXP.IClient client = DXP.GlobalVars.Client;
                client.OpenDocument("SCH", doc.GetState_DocumentName()).DoFileSave(doc.GetState_LoadFormat());
            }
        }

        /// <summary>
        /// Four cases. An existing parameter with a non-empty request has its text changed. An
        /// existing parameter with an empty request is removed. A missing parameter with a
        /// non-empty request is created. A missing parameter with an empty request is left alone.
        /// Returns false only when a parameter cannot be added.
        /// </summary>
        private bool SetParameter(ISch_Component cmp, string categorisation)
        {
            var robotManager = (SCH.GlobalVars.SchServer as ISch_ServerInterface).GetState_RobotManager();
            var param = m_schHelper.FindParameter(cmp, Common.Properties.Resources.Melmelia_Parameter);

            if (param != null)
            {
                // Only the exact empty string counts as "remove"; a null request goes to the
                // update branch.
                if (categorisation != "")
                {
                    robotManager.SendMessage(param, SCHConstant.BroadCast, SchmBeginModify, SCHConstant.NoEventData);

                    param.SetState_Text(categorisation);

                    robotManager.SendMessage(param, SCHConstant.BroadCast, SchmEndModify, SCHConstant.NoEventData);
                }
                else
                {
                    // The parameter is removed first, and the component is then told through the
                    // registration message, with the removed parameter as event data.
                    cmp.RemoveSchObject(param);
                    robotManager.SendMessage(cmp, SCHConstant.BroadCast, SchmPrimitiveRegistration, param);
                }
            }
            else
            {
                if (categorisation != "")
                {
                    // AddSchParameter can return null. The error names the component by its
                    // schematic designator text.
                    param = cmp.AddSchParameter();
                    if (param == null)
                    {
                        m_messages.DisplayErrorInPluginMessageBox($"Unable to add a parameter to device {cmp.GetState_SchDesignator().GetState_Text()}.", "Categorise Device Error");
                        return false;
                    }

                    param.SetState_Name(Common.Properties.Resources.Melmelia_Parameter);
                    param.SetState_Text(categorisation);

                    // The new parameter is named and its text set before the component is told, so
                    // the message carries a complete parameter.
                    robotManager.SendMessage(cmp, SCHConstant.BroadCast, SchmPrimitiveRegistration, param);
                }
            }

            return true;
        }
    }
}
