using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using SCH;
using MELMELIA.Melnotro.BusinessLayer.Controllers;
using MELMELIA.Melnotro.BusinessLayer.NetClasses;
using MELMELIA.Melnotro.Properties;
using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Parser;

namespace MELMELIA.Melnotro.BusinessLayer.Controllers
{
    using DXP = RT_ClientServerInterface;
    using Rt_Schematic;
    using MELMELIA.Errors;
    using EDP = RT_Workspace;
    /// <summary>
    /// One instance exists per project lifetime scope, so every caller within a project shares the
    /// same board and library references.
    /// </summary>
    [Lifetime(Lifetime.Singleton, LifetimeScope.Project)]
    internal class CategorisationController : MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers.ICategorisationController
    {
        /// <summary>
        /// Message codes sent to the schematic robot manager around parameter edits in
        /// SetParameter.
        /// </summary>
        private const ushort PrimitiveRegistrationMessage = 1;
        private const ushort BeginModifyMessage = 2;
        private const ushort EndModifyMessage = 3;

        private readonly IProjectState m_projState;
        private readonly INetlistBuilder m_netlistBuilder;
        private readonly SchematicHelper m_schHelper;
        private readonly IXJEaseLibraryController m_library;

        public CategorisationController(IProjectState projState, INetlistBuilder netlistBuilder, IXJEaseLibraryController library)
        {
            m_projState = projState;
            m_netlistBuilder = netlistBuilder;
            m_library = library;
            m_schHelper = new SchematicHelper();
        }

        /// <summary>Gets a dictionary of physical references to JTAG device strings.</summary>
        public Dictionary<string, string> JtagDevices
        {
            // ToDictionary throws if two JTAG components share a physical reference.
            get { return m_netlistBuilder.MelnotroBoard.JtagComponents.ToDictionary(c => c.Reference, c => c.CategorisationString); }
        }

        /// <summary>Gets a dictionary of physical references to passive device strings.</summary>
        public Dictionary<string, string> PassiveDevices
        {
            // ToDictionary throws if two passive components share a physical reference.
            get { return m_netlistBuilder.MelnotroBoard.PassiveComponents.ToDictionary(c => c.Reference, c => c.CategorisationString); }
        }

        /// <summary>Adds a JTAG device to the Project and categorises the Schematic part.</summary>
        /// <param name="reference">Specifies the physical reference of the electrical Component.</param>
        /// <param name="bsdlPath">The file path of the BSDL covering the device.</param>
        /// <returns>A value representing whether the device was successfully categorised.</returns>
        public bool AddJtagDevice(string reference, string bsdlPath)
        {
            EDP.IProject proj = GetCurrentProject();
            if (proj == null)
            {
                return false;
            }

            Project currentProject = m_projState.Preamble;
            string bsdlFileName = Path.GetFileName(bsdlPath);
            // Only the file name is kept, so the BSDL always lands directly in the project folder.
            string projectBsdlPath = currentProject.Io.GetFullPath(bsdlFileName);
            // An existing project file with the same name is kept and not overwritten, so a
            // different BSDL with that name is ignored.
            if (!File.Exists(projectBsdlPath))
            {
                File.Copy(bsdlPath, projectBsdlPath);
            }

            // The BSDL is copied before the schematic is touched, so it stays in the project
            // folder even when categorising fails.
            if (!CategoriseDevice(proj, reference, bsdlFileName))
            {
                return false;
            }

            MelmeliaFile bsdlFile = new MelmeliaFile(bsdlFileName, MelmeliaFileType.Bsdl, currentProject.Io);
            Error error = currentProject.FirstBoard.AddJTAGDevice(new JtagDevice(reference, bsdlFile, currentProject.Io));
            // By now the schematic parameter has already been written and the sheets saved; an
            // error here does not reset them.
            if (error != null)
            {
                global::DXP.Utils.ShowError(error.BareMessage, "Categorise Device Error");
                return false;
            }

            return true;
        }

        /// <summary>Removes a JTAG device from the Project and resets the Schematic part.</summary>
        /// <param name="reference">Specifies the physical reference of the device to be removed.</param>
        public void RemoveJtagDevice(string reference)
        {
            EDP.IProject proj = GetCurrentProject();
            if (proj == null)
            {
                return;
            }

            // The return value is ignored, so the device is removed from the board even when no
            // schematic part is found.
            CategoriseDevice(proj, reference, "None");
            m_projState.Preamble.FirstBoard.RemoveJTAGDevice(reference);
        }

        /// <summary>Adds Passive Components to the Project and categorises their Schematic parts.</summary>
        /// <param name="references">A list of physical references of Components to be categorised.</param>
        /// <param name="pddFilePath">The library, absolute or project relative path of the PDD covering the set of Passive Components.</param>
        public void AddPassiveDevices(IEnumerable<string> references, string pddFilePath)
        {
            EDP.IProject proj = GetCurrentProject();
            if (proj == null)
            {
                return;
            }

            Project currentProject = m_projState.Preamble;
            string relativePddPath = null;
            // Library files take precedence over any file of the same path on disk.
            LibraryFile libraryFile = m_library.Current.GetFile(pddFilePath);
            if (libraryFile != null && !(libraryFile is NullLibraryFile))
            {
                string projectPddPath = currentProject.Io.GetFullPath(pddFilePath);
                // Overwrites any existing project copy with the library version.
                libraryFile.CopyFile(projectPddPath, true);
                relativePddPath = pddFilePath;
            }
            else if (Path.IsPathRooted(pddFilePath))
            {
                // A rooted path is reduced to its file name, so C:\Parts\res.pdd becomes res.pdd
                // in the project folder.
                relativePddPath = Path.GetFileName(pddFilePath);
                string projectPddPath = currentProject.Io.GetFullPath(relativePddPath);
                // File.Copy throws when source and destination are the same file. This is a plain
                // string comparison, so a path to the project file written with different casing
                // or form still reaches the copy.
                if (pddFilePath != projectPddPath)
                {
                    File.Copy(pddFilePath, projectPddPath, true);
                }
            }
            else if (File.Exists(currentProject.Io.GetFullPath(pddFilePath)))
            {
                relativePddPath = pddFilePath;
            }
            else
            {
                global::DXP.Utils.ShowError("Invalid PDD file path.", "Categorise Device Error");
                return;
            }

            // References not found on the board are skipped here, but the loop below still adds a
            // connection for each of them.
            CategoriseDevices(proj, references, relativePddPath);

            // Parsed from the project copy, so all three branches above must leave the file under
            // relativePddPath.
            PddParser pddParser = new PddParser();
            PDDFile pdd = pddParser.Parse(new MelmeliaFile(relativePddPath, MelmeliaFileType.Pdd, currentProject.Io));
            currentProject.PDDFiles.Add(pdd);
            MelmeliaFile pddFile = new MelmeliaFile(relativePddPath, MelmeliaFileType.Pdd, currentProject.Io);
            foreach (string reference in references)
            {
                ConnectPDD connectPdd = new ConnectPDD(new DeviceRef(currentProject.FirstBoard.Name, reference), pdd, pddFile);
                currentProject.AddConnection(connectPdd);
            }
        }

        /// <summary>Disconnects the specified passive Components in the current Project and resets the Schematic parts.</summary>
        /// <param name="references">A list of physical references of Components to be disconnected.</param>
        public void RemovePassiveDevices(IEnumerable<string> references)
        {
            EDP.IProject proj = GetCurrentProject();
            if (proj == null)
            {
                return;
            }

            CategoriseDevices(proj, references, "None");

            foreach (string reference in references)
            {
                // Runs for every reference, including ones CategoriseDevices skipped.
                m_projState.Preamble.RemoveConnection(new DeviceRef(m_projState.Preamble.FirstBoard.Name, reference));
            }
        }

        /// <summary>Sets the categorisation of the specified MELMELIA device in the Netlist and the Schematic document.</summary>
        /// <param name="proj">The Melnotro Project containing the Schematic documents.</param>
        /// <param name="deviceReference">The physical reference string specifying the device.</param>
        /// <param name="categorisation">
        ///     When the value is "None", the device is being removed as a member of a BSDL or PDD covered set.
        ///     Otherwise, the value represents the relative path to the BSDL or PDD covering the device.
        /// </param>
        /// <returns>A value representing whether the device was successfully categorised.</returns>
        private bool CategoriseDevice(EDP.IProject proj, string deviceReference, string categorisation)
        {
            MelnotroComponent deviceCmp = m_netlistBuilder.MelnotroBoard.Components.FirstOrDefault(c => c.Reference == deviceReference);
            if (deviceCmp == null)
            {
                global::DXP.Utils.ShowError($"Unable to find any device with the physical reference {deviceReference}.", "Categorise Device Error");
                return false;
            }

            // Already categorised: returns success without editing or saving any sheet.
            if (deviceCmp.CategorisationString == categorisation)
            {
                return true;
            }

            // A logical reference can match several schematic parts; every one of them gets the
            // parameter.
            List<ISch_Component> cmpParts = m_schHelper.FindComponent(proj, deviceCmp.LogicalReference).ToList();
            if (cmpParts.Count == 0)
            {
                global::DXP.Utils.ShowError($"Unable to find any device on the schematic with the logical reference {deviceCmp.LogicalReference}.", "Categorise Device Error");
                return false;
            }

            DXP.IServerModule sch = global::SCH.GlobalVars.SchServer as DXP.IServerModule;
            if (sch == null)
            {
                global::DXP.Utils.ShowError("Unable to access Schematic API.", "Categorise Device Error");
                return false;
            }

            CategoriseSchematicParts(sch, cmpParts, categorisation);
            return true;
        }

        /// <summary>Sets the categorisation of the specified physical Components in the Netlist and the Schematic documents.</summary>
        /// <param name="proj">The Melnotro Project containing the Schematic documents.</param>
        /// <param name="deviceReferences">A list of physical reference strings specifying the devices to be categorised.</param>
        /// <param name="categorisation">
        ///     When the value is "None", the devices are being removed as members of a BSDL or PDD covered set.
        ///     Otherwise, the values represents the relative path to the BSDL or PDD covering the devices.
        /// </param>
        private void CategoriseDevices(EDP.IProject proj, IEnumerable<string> deviceReferences, string categorisation)
        {
            // Parts for all devices are gathered first, so each sheet is processed and saved once
            // rather than once per device.
            List<ISch_Component> cmpParts = new List<ISch_Component>();
            foreach (string deviceRef in deviceReferences)
            {
                MelnotroComponent deviceCmp = m_netlistBuilder.MelnotroBoard.Components.FirstOrDefault(c => c.Reference == deviceRef);
                if (deviceCmp == null)
                {
                    // Unknown references are skipped without an error, unlike in CategoriseDevice.
                    continue;
                }

                if (deviceCmp.CategorisationString == categorisation)
                {
                    continue;
                }

                cmpParts.AddRange(m_schHelper.FindComponent(proj, deviceCmp.LogicalReference));
            }

            DXP.IServerModule sch = global::SCH.GlobalVars.SchServer as DXP.IServerModule;
            if (sch == null)
            {
                // Returns silently with nothing changed; no error is shown here.
                return;
            }

            CategoriseSchematicParts(sch, cmpParts, categorisation);
        }

        /// <summary>Gets the Melnotro Project that is currently focused in the workspace.</summary>
        /// <returns>The current Project.</returns>
        private EDP.IProject GetCurrentProject()
        {
            DXP.IDXPWorkSpace ws = global::DXP.GlobalVars.DXPWorkSpace;
            if (ws == null)
            {
                global::DXP.Utils.ShowError("Unable to access Workspace Manager API.", "Categorise Device Error");
                return null;
            }

            EDP.IProject proj = ws.DM_FocusedProject() as EDP.IProject;
            // Shows the error, but still returns null, which every caller treats as "do nothing".
            if (proj == null)
            {
                global::DXP.Utils.ShowError("Unable to find the currently focused project.", "Categorise Device Error");
            }

            return proj;
        }

        /// <summary>Sets the categorisation of the specified Schematic parts to a device type.</summary>
        /// <param name="sch">The server module managing access to the Schematic document.</param>
        /// <param name="cmpParts">The list of physical Component Parts to be categorised.</param>
        /// <param name="categorisation">Specifies the device type that the Components will be categorised as.</param>
        private void CategoriseSchematicParts(DXP.IServerModule sch, IEnumerable<ISch_Component> cmpParts, string categorisation)
        {
            // Distinct ensures each sheet is pre-processed, post-processed and saved exactly once,
            // even when it holds several parts.
            List<ISch_Document> sourceDocs = cmpParts.Select(c => c.GetState_OwnerSchDocument()).Distinct().ToList();
            foreach (ISch_Document doc in sourceDocs)
            {
                // Pre-processing brackets the edits. The finally block below guarantees the
                // matching PostProcess for every sheet, even if setting a parameter throws.
                sch.GetProcessControl().PreProcess(doc, "");
            }

            try
            {
                foreach (ISch_Component cmp in cmpParts)
                {
                    // The result is ignored: a part that cannot take a parameter shows an error,
                    // and the remaining parts are still updated.
                    SetParameter(cmp, categorisation);
                }

                foreach (ISch_Document doc in sourceDocs)
                {
                    doc.GraphicallyInvalidate();
                }
            }
            finally
            {
                foreach (ISch_Document doc in sourceDocs)
                {
                    sch.GetProcessControl().PostProcess(doc, "");
                }
            }

            // Saving happens only after post-processing has closed every sheet's edit bracket.
            foreach (ISch_Document doc in sourceDocs)
            {
                // The sheet is reopened by name through the client to get the server document that
                // can save it in its original format.
                DXP.IServerDocument serverDoc = global::DXP.IClientHelper.OpenDocument(global::DXP.GlobalVars.Client, "SCH", doc.GetState_DocumentName());
                serverDoc.DoFileSave(doc.GetState_LoadFormat());
            }
        }

        /// <summary>Sets the MELMELIA device type parameter to the specified Schematic part.</summary>
        /// <param name="cmp">The Component Part to be categorised.</param>
        /// <param name="categorisation">Specifies the device type of the Component.</param>
        /// <returns>A value respresenting whether the part was categorised.</returns>
        private bool SetParameter(ISch_Component cmp, string categorisation)
        {
            ISch_Parameter param = m_schHelper.FindParameter(cmp, Resources.Melmelia_Parameter);
            if (param != null)
            {
                // The Annotation server needs to be informed about the modification
                global::SCH.GlobalVars.SchServer.GetState_RobotManager().SendMessage(param, SCHConstant.BroadCast, BeginModifyMessage, SCHConstant.NoEventData);
                param.SetState_Text(categorisation);
                global::SCH.GlobalVars.SchServer.GetState_RobotManager().SendMessage(param, SCHConstant.BroadCast, EndModifyMessage, SCHConstant.NoEventData);
            }
            else
            {
                // A new parameter must have its name and text set before it is registered with the
                // robot manager below.
                param = cmp.AddSchParameter();
                if (param == null)
                {
                    global::DXP.Utils.ShowError($"Unable to add a parameter to device {cmp.GetState_SchDesignator().GetState_Text()}.", "Categorise Device Error");
                    return false;
                }

                param.SetState_Name(Resources.Melmelia_Parameter);
                param.SetState_Text(categorisation);
                // The Annotation server also needs to know about adding new parameter objects
                global::SCH.GlobalVars.SchServer.GetState_RobotManager().SendMessage(cmp, SCHConstant.BroadCast, PrimitiveRegistrationMessage, param);
            }

            return true;
        }
    }
}
