/*
 * Keeps a single-board MELMELIA project in a hidden MELMELIA folder beside the designer project
 * and builds it from the netlist builder's designer board. OpenMelmeliaProject is the entry point:
 * it opens the .xjd file or, if that fails, calls CreateProject. Otherwise it opens the project
 * scope, regenerates the designer board and checks consistency, then either rebuilds the board via
 * UpdateMelmeliaProject or clears TAP pins. Board building in CreateMelmeliaBoardCore adds power
 * and ground nets and categorises JTAG and passive components through m_categorisationController.
 * That field is set by the scope collection's callback, so within this class the scope manager is
 * opened before any board is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.BusinessLayer.SaveAs;
using MELMELIA.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DI;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers {
    public abstract class ProjectControllerBase : IProjectController {
        /// <summary>
        /// Its only entry is a callback that stores the ICategorisationController it receives into
        /// m_categorisationController.
        /// </summary>
        private readonly ScopeCollection m_projectScope;
        protected readonly ProjectScopeManager m_projectScopeManager;
        protected readonly IProjectOpener m_projectOpener;
        protected readonly IProjectSaveManager m_projectSaveManager;
        protected readonly IDesignerMessages m_messages;
        protected readonly INetlistBuilder m_netlistBuilder;
        /// <summary>
        /// Not readonly because the scope callback assigns it after construction; it stays null
        /// until that happens.
        /// </summary>
        protected ICategorisationController m_categorisationController;

        public IProjectState ProjectState { get; protected set; }
        public bool JtagAccessEnabled { get; set; }

        /// <summary>
        /// Base default is false; subclasses override it.
        /// </summary>
        public virtual bool RequireNetlistSettings {
            get { return false; }
        }

        public NetlistSettings NetlistSettings { get; set; }

        public abstract string DesignerProjectFullPath { get; }

        protected ProjectControllerBase(ProjectScopeManager projectScopeManager, IProjectOpener projectOpener,
                                        IProjectSaveManager projectSaveManager, IDesignerMessages messages,
                                        INetlistBuilder netlistBuilder) {
            m_projectSaveManager = projectSaveManager;
            m_projectScopeManager = projectScopeManager;
            m_projectOpener = projectOpener;
            m_messages = messages;
            m_netlistBuilder = netlistBuilder;
            m_projectScope = new ScopeCollection {
                {
                    (ICategorisationController instance) => m_categorisationController = instance,
                    null
                }
            };
            // Registered once per controller instance, in the constructor.
            m_projectScopeManager.AddCollection(m_projectScope);
        }

        /// <summary>
        /// If the .xjd file is missing, opening is skipped and the null-or-board-count test below
        /// decides whether a new project is created.
        /// </summary>
        public virtual void OpenMelmeliaProject(IProgress<Progress> progress) {
            if (progress != null) {
                progress.Report(new Progress("Opening MELMELIA project...", complete: false, success: false));
            }

            OutputSource.Log.WriteLine("Opening MELMELIA project.");
            // Also creates the hidden MELMELIA folder if it does not exist yet.
            string melmeliaProjectPath = GetMelmeliaProjectFullPath(DesignerProjectFullPath);
            if (File.Exists(melmeliaProjectPath)) {
                var ioContext = new BaseIoContext(Path.GetDirectoryName(melmeliaProjectPath));
                // Only the first tuple item, the project state, is kept.
                var retVal = m_projectOpener.OpenProject(ioContext, melmeliaProjectPath);
                ProjectState = retVal.Item1;
            }

            // A project is used only with exactly one board. For example, an opened project with
            // zero or two boards is replaced by a new one created at the same path.
            if (ProjectState == null || ProjectState.Preamble.Boards.Count != 1) {
                OutputSource.Log.WriteLine("No existing MELMELIA project or opening existing project failed.");
                CreateProject(melmeliaProjectPath, progress);
            } else {
                Board board = ProjectState.Preamble.FirstBoard;

                // Copies BOM details from the netlist into the NC board when the netlist carries
                // them.
                if (board.NetList.ContainsBomInfo) {
                    board.NCBoard.SetBomData(board.NetList.BomData.GetBomDetailsWithRef());
                }

                // Opened before UpdateDesignerProject and any rebuild, so the categorisation
                // controller is in place when the board is populated.
                m_projectScopeManager.Open();

                // The base version always returns true; when an override returns false, opening
                // stops with a Fail report, the project scope stays open and no success is logged.
                if (!UpdateDesignerProject(progress)) {
                    OutputSource.Log.WriteLine("Updating designer project failed. Aborting project open.");
                    progress?.Report(Progress.Fail);
                    return;
                }

                List<Error> errors;
                // An inconsistent board is rebuilt without regenerating the designer side
                // (updateDesigner false). The TAP pin check runs only when the board is
                // consistent, because UpdateMelmeliaProject does its own TAP check.
                if (!CheckConsistency(progress, out errors)) {
                    OutputSource.Log.WriteLine("Consistency check failed:\n" + errors.StringJoin("\n"));
                    UpdateMelmeliaProject(false, progress);
                } else if (!CheckTapPins()) {
                    ClearTapPins();
                }
            }
            OutputSource.Log.WriteLine("Project open successful");

            if (progress != null) {
                progress.Report(Progress.Complete);
            }
        }

        /// <summary>
        /// Removes every board and deletes each board's project file. It then builds a fresh board,
        /// clears TAP pins that the designer board rejects, and saves. The while loop ends only
        /// because each pass removes the current first board.
        /// </summary>
        public virtual void UpdateMelmeliaProject(bool updateDesigner, IProgress<Progress> progress) {
            if (progress != null) {
                progress.Report(new Progress("Updating MELMELIA project...", complete: false, success: false));
            }

            OutputSource.Log.WriteLine("Updating MELMELIA project.");
            var project = ProjectState.Preamble;

            while (project.Boards.Any()) {
                // The path is taken before RemoveBoard because FirstBoard refers to a different
                // board, or to none, afterwards.
                string projectPath = project.Io.GetFullPath(project.FirstBoard.Filename.ProjectFileName);
                project.RemoveBoard(project.FirstBoard, out _);
                File.Delete(projectPath);
            }

            CreateMelmeliaBoard(updateDesigner, progress);
            if (!m_netlistBuilder.DesignerBoard.CheckTapPins(project.Chain)) {
                ClearTapPins();
            }
            SaveProject();

            OutputSource.Log.WriteLine("Project update successful.");

            if (progress != null) {
                progress.Report(Progress.Complete);
            }
        }

        /// <summary>
        /// The base version regenerates the designer board and always returns true.
        /// </summary>
        public virtual bool UpdateDesignerProject(IProgress<Progress> progress) {
            OutputSource.Log.WriteLine("Updating designer project.");
            m_netlistBuilder.GenerateDesignerBoard(progress);

            return true;
        }

        public bool SaveProjectAs(string newPath) {
            CopyProjectConfig copyProjPath = new DesignerPluginExportConfig(newPath);
            // The save UI is parented on the messages' main form.
            return m_projectSaveManager.SaveAs(ProjectState, copyProjPath, new SaveUi(m_messages.Parent));
        }

        public void SaveProject() {
            OutputSource.Log.WriteLine("Saving MELMELIA project.");
            // Requires an open ProjectState and saves to its own ProjectPath.
            m_projectSaveManager.Save(ProjectState, ProjectState.ProjectPath);
            OutputSource.Log.WriteLine("Save successful.");
        }

        /// <summary>
        /// For each index up to the TDI pin count, removes whichever of the TDI and TDO pins are
        /// defined there. It then replaces the JTAG chain names with an empty list.
        /// </summary>
        public void ClearTapPins() {
            OutputSource.Log.WriteLine("TAP pins missing from netlist. Clearing TAP pins.");
            var chain = ProjectState.Preamble.Chain;

            for (int index = 0; index < chain.TdiPins.Count; index++) {
                if (chain.TDIPinDefined(index)) {
                    chain.RemoveTDIPin(index);
                }

                if (chain.TDOPinDefined(index)) {
                    chain.RemoveTDOPin(index);
                }
            }

            ProjectState.DeveloperProject.JTAGChainNames = new List<ExtraChainInfo>();
        }

        /// <summary>
        /// With no project open, it still closes the scope manager and clears NetlistSettings, but
        /// skips the save and the dispose.
        /// </summary>
        public virtual void CloseProject() {
            OutputSource.Log.WriteLine("Closing MELMELIA project.");
            if (ProjectState != null) {
                SaveProject();
            }

            m_projectScopeManager.Close();
            NetlistSettings = null;

            if (ProjectState != null) {
                ProjectState.Dispose();
                ProjectState = null;
            }
        }

        public virtual void CheckProjectReadyToEdit(bool errorIfNewer = true) {
            // Do nothing
        }

        /// <summary>
        /// Base default; CheckConsistency combines this with the designer board check.
        /// </summary>
        public virtual bool CheckProvidedNetlistConsistency() {
            return true;
        }

        public virtual bool IsProvidedNetlistUpToDate(IProgress<Progress> progress) {
            return true;
        }

        public virtual bool DisplayNetlistSettings(IWin32Window parent) {
            return false;
        }

        /// <summary>
        /// Builds the netlist with generateNetlist always true and updateDesigner passed through,
        /// then populates the board from the builder's designer board.
        /// </summary>
        protected virtual void CreateMelmeliaBoard(bool updateDesigner, IProgress<Progress> progress) {
            string newNetlistPath = m_netlistBuilder.Build(ProjectState.Preamble.Io, progress, updateDesigner, true);
            CreateMelmeliaBoardCore(newNetlistPath, m_netlistBuilder.DesignerBoard, progress);
        }

        /// <summary>
        /// Resolves the netlist path, loads the netlist into a new board named after the designer
        /// board and adds it to the project. It then adds power and ground nets and categorises
        /// JTAG and passive components. Progress goes from 0 to 1 in quarter steps.
        /// </summary>
        protected void CreateMelmeliaBoardCore(string netlistPath, IDesignerBoard designerBoard, IProgress<Progress> progress) {
            OutputSource.Log.WriteLine("Creating MELMELIA board.");

            // With no settings, or the provided-netlist option unchecked, the builder's path is
            // used unchanged.
            if (NetlistSettings?.ProvidedNetlistChecked ?? false) {
                if (!File.Exists(NetlistSettings.ProvidedNetlistFullPath)) {
                    throw new DesignerPluginException(string.Format("Provided netlist not found: {0}",
                                                                    NetlistSettings.ProvidedNetlistFullPath));
                }

                // Example: a provided netlist "D:\nets\board.net" is copied into the project
                // directory as "board.net", overwriting any existing copy, and that copy becomes
                // the netlist path.
                netlistPath = ProjectState.ProjectIo.GetFullPath(Path.GetFileName(NetlistSettings.ProvidedNetlistFullPath));

                try {
                    File.Copy(NetlistSettings.ProvidedNetlistFullPath, netlistPath, true);
                } catch (Exception ex) {
                    throw new DesignerPluginException("Unable to use provided netlist: " +
                                                      NetlistSettings.ProvidedNetlistFullPath + ": " + ex.Message);
                }
            }

            var project = ProjectState.Preamble;

            if (progress != null) {
                progress.Report(new Progress("Populating MELMELIA project...", 0m));
            }

            //Create an empty board and add to project
            Netlist netlist = new Netlist(project.Io.CreateFile(netlistPath, MelmeliaFileType.Netlist));
            Board board = new Board(designerBoard.Name, project.Io, netlist);

            // The board is added inside the updater's using block, so the updater is disposed
            // right after the add.
            using (project.GetUpdater()) {
                project.AddBoard(board);
            }

            // The board is already in the project when a netlist error is thrown here.
            if (board.NetListError != null) throw new DesignerPluginException(board.NetListError.BareMessage);

            if (board.NetList.ContainsBomInfo) {
                board.NCBoard.SetBomData(board.NetList.BomData.GetBomDetailsWithRef());
            }

            // Settings are saved only after the netlist loaded without error.
            if (NetlistSettings != null) NetlistSettings.Save();

            if (progress != null) {
                progress.Report(new Progress("Populating MELMELIA project...", 0.25m));
            }

            //Now populate it with power nets
            foreach (var net in designerBoard.PowerNets) {
                // Power nets are added first, then ground nets, each by name only.
                board.AddPowerNet(new PowerNet(PowerNetType.Power, net.Name));
            }

            foreach (var net in designerBoard.GroundNets) {
                board.AddPowerNet(new PowerNet(PowerNetType.Ground, net.Name));
            }

            if (progress != null) {
                progress.Report(new Progress("Populating MELMELIA project...", 0.5m));
            }

            //Now categorise JTAG items
            List<string> jtagDevicesNotFound = new List<string>();

            // Each JTAG component's categorisation string is resolved as a BSDL file. A component
            // whose file is invalid or missing is un-categorised, and all such components are
            // reported together in one message after the loop.
            foreach (var device in designerBoard.JtagComponents) {
                var bsdlFile = project.Io.CreateFile(device.CategorisationString, MelmeliaFileType.BSDL);

                if (!bsdlFile.IsValid || !File.Exists(bsdlFile.GetAbsolutePath())) {
                    jtagDevicesNotFound.Add(device.Reference);
                    m_categorisationController.RemoveJtagDevice(device.Reference);

                    continue;
                }

                m_categorisationController.AddJtagDevice(device.Reference, device.CategorisationString);
            }

            if (jtagDevicesNotFound.Any()) {
                m_messages.DisplayErrorInPluginMessageBox(
                    $"Could not find the BSDL file for the following JTAG devices: {string.Join(", ", jtagDevicesNotFound)}. The devices have been un-categorised.",
                    "Load Project Error");
            }

            if (progress != null) {
                progress.Report(new Progress("Populating MELMELIA project...", 0.75m));
            }

            //and passives
            List<string> pddFilesNotFound = new List<string>();

            // Passives are reported once per distinct missing PDD file. For example, three
            // capacitors sharing a missing "cap.pdd" give one message and three un-categorise
            // calls.
            foreach (var passive in designerBoard.PassiveComponents) {
                var pddFile = project.Io.CreateFile(passive.CategorisationString, MelmeliaFileType.PDD);

                if (!pddFile.IsValid || !File.Exists(pddFile.GetAbsolutePath())) {
                    if (!pddFilesNotFound.Contains(passive.CategorisationString)) {
                        m_messages.DisplayErrorInPluginMessageBox(
                            $"Could not find the PDD file \"{passive.CategorisationString}.\" Devices using this file will be un-categorised.",
                            "Load Project Error");
                        pddFilesNotFound.Add(passive.CategorisationString);
                    }

                    m_categorisationController.RemovePassiveDevices(new[] { passive.Reference });

                    continue;
                }

                m_categorisationController.AddPassiveDevices(new[] { passive.Reference }, passive.CategorisationString);
            }

            if (progress != null) {
                progress.Report(new Progress("Populating MELMELIA project...", 1m));
            }

            // If anything was un-categorised, the designer project is updated again; its result is
            // ignored here.
            if (jtagDevicesNotFound.Any() || pddFilesNotFound.Any()) {
                OutputSource.Log.WriteLine("Device files missing from project directory.");
                UpdateDesignerProject(progress);
            }

            OutputSource.Log.WriteLine("MELMELIA board created successfully.");
        }

        /// <summary>
        /// For example, "C:\Designs\Board.prj" maps to "C:\Designs\MELMELIA\Board.xjd".
        /// </summary>
        protected string GetMelmeliaProjectFullPath(string designerProjectPath) {
            // GetProjectDirectory creates the hidden folder when it is missing, so computing this
            // path can touch the filesystem.
            var projDir = GetProjectDirectory(designerProjectPath);
            string fileName = Path.GetFileNameWithoutExtension(designerProjectPath);
            return Path.Combine(projDir, fileName + ".xjd");
        }

        /// <summary>
        /// Creates the project with AppId.NotSet, opens the scope, then builds the board with the
        /// designer also updated. The default pin mapping is set afterwards, and everything is
        /// saved.
        /// </summary>
        protected void CreateProject(string melmeliaFullProjectPath, IProgress<Progress> progress) {
            if (progress != null) {
                progress.Report(new Progress("Creating new MELMELIA project...", complete: false, success: false));
            }

            OutputSource.Log.WriteLine("Creating new MELMELIA project.");
            ProjectState = m_projectOpener.CreateProject(melmeliaFullProjectPath, AppId.NotSet, false);
            m_projectScopeManager.Open();
            CreateMelmeliaBoard(true, progress);
            ProjectState.Preamble.Chain.PinMapping =
                PinmapFactory.Create(PinMappingType.MELMELIA, false, PowerFromUsb.Neither);
            SaveProject();
            OutputSource.Log.WriteLine("MELMELIA project creation successful.");
        }

        /// <summary>
        /// Closing saves an open project before disposing it.
        /// </summary>
        protected void ProjectClosing(object sender, EventArgs e) {
            CloseProject();
        }

        /// <summary>
        /// Activation also closes the current project, saving it first if one is open.
        /// </summary>
        protected void ProjectActivating(object sender, EventArgs e) {
            CloseProject();
        }

        protected bool CheckConsistency(IProgress<Progress> progress, out List<Error> errors) {
            // Short-circuits: the provided-netlist check runs only when the designer board check
            // passes.
            return m_netlistBuilder.DesignerBoard.CheckConsistency(ProjectState.Preamble.FirstBoard, progress, out errors) && CheckProvidedNetlistConsistency();
        }

        protected bool CheckTapPins() {
            return m_netlistBuilder.DesignerBoard.CheckTapPins(ProjectState.Preamble.Chain);
        }

        /// <summary>
        /// The hidden attribute is set only when the folder is created here; an existing MELMELIA
        /// folder keeps its attributes.
        /// </summary>
        private string GetProjectDirectory(string designerProjectPath) {
            string projectDirectory = Path.GetDirectoryName(designerProjectPath);
            string melmeliaProjectPath = Path.Combine(projectDirectory, "MELMELIA");

            if (!Directory.Exists(melmeliaProjectPath)) {
                DirectoryInfo xjDirInfo = Directory.CreateDirectory(melmeliaProjectPath);
                xjDirInfo.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }

            return melmeliaProjectPath;
        }
    }
}
