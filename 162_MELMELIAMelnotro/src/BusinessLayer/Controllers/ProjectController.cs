/*
 * Keeps a board-test project (.xjd) in step with an open design project. It creates or opens that
 * project, rebuilds its single board from the netlist builder's output, fills in power and ground
 * nets and device categorisation, and saves it. The netlist builder holds the generated
 * MelnotroBoard that the consistency and tap-pin checks read, so the board must be generated
 * before those checks run. Notification events drive the rest: a compiled document regenerates the
 * board and refreshes the panel's up-to-date flag, while closing, activating and shutdown all
 * close the current project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.Melnotro.BusinessLayer.NetClasses;
using MELMELIA.Melnotro.PresentationLayer;
using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.PinMap;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Melnotro.BusinessLayer.Controllers
{
    using GenerateNetlistProgress = MELMELIA.DesignerPlugins.Common.BusinessLayer.Progress;
    using DXP = RT_ClientServerInterface;
    using MELMELIA.DI;
    using MELMELIA.Errors;
    using MELMELIA.IO;
    using EDP = RT_Workspace;
    [Lifetime(Lifetime.Instance, LifetimeScope.App)]
    internal class ProjectController
    {
        /// <summary>
        /// Registered with the scope manager in the constructor; its one entry is the setter that
        /// assigns m_categorisationController from the project scope.
        /// </summary>
        private readonly ScopeCollection m_projectScope;
        private readonly ProjectScopeManager m_projectScopeManager;
        private readonly IProjectOpener m_projectOpener;
        private readonly IProjectSaver m_projectSaver;
        private readonly NotificationController m_notificationController;
        private readonly INetlistBuilder m_netlistBuilder;

        /// <summary>
        /// Null while no project is open. CreateProject and OpenProjectAndCheckConsistency set it,
        /// and CloseProject disposes and clears it.
        /// </summary>
        public IProjectState ProjectState { get; private set; }

        /// <summary>
        /// Not injected through the constructor; it is filled in through m_projectScope, and
        /// AddBoard uses it. The creation paths open the scope before calling AddBoard.
        /// </summary>
        private CategorisationController m_categorisationController;

        public ProjectController(ProjectScopeManager projectScopeManager, IProjectOpener projectOpener,
                                 IProjectSaver projectSaver, NotificationController notifications,
                                 INetlistBuilder netlistBuilder)
        {
            m_projectScopeManager = projectScopeManager;
            m_projectOpener = projectOpener;
            m_projectSaver = projectSaver;
            m_notificationController = notifications;
            m_netlistBuilder = netlistBuilder;

            // The compile event regenerates the board, while the other three events all end in
            // CloseProject.
            m_notificationController.DocumentCompiled += m_notificationController_DocumentCompiled;
            m_notificationController.ProjectActivating += m_notificationController_ProjectActivating;
            m_notificationController.ProjectClosing += m_notificationController_ProjectClosing;
            m_notificationController.MelnotroShutDown += m_notificationController_MelnotroShutDown;

            m_projectScope = new ScopeCollection
                                {
                                    {(CategorisationController x) => m_categorisationController = x, null}
                                };

            m_projectScopeManager.AddCollection(m_projectScope);
        }
        /// <summary>
        /// The design project behind ProjectState. It is null while closed, and DocumentCompiled
        /// checks this before doing any work.
        /// </summary>
        private EDP.IProject m_melnotroProject;

        public void CreateProject(EDP.IProject melnotroProject, IProgress<GenerateNetlistProgress> progress)
        {
            progress.Report(new GenerateNetlistProgress("Creating new MELMELIA project..."));
            string filename = Path.GetFileNameWithoutExtension(melnotroProject.DM_ProjectFileName());
            // GetProjectDirectory creates the hidden MELMELIA folder if it is missing, so the path
            // built below always has an existing parent folder.
            string directory = GetProjectDirectory(melnotroProject.DM_ProjectFullPath());

            // For example, a project file Main.PrjPcb in folder Boards gives
            // Boards\MELMELIA\Main.xjd.
            string path = Path.Combine(directory, filename + ".xjd");
            ProjectState = m_projectOpener.CreateProject(path, AppId.MelnotroAssistant, false);
            m_projectScopeManager.Open();
            // Build inside AddBoard reads m_melnotroProject, so it is set first.
            m_melnotroProject = melnotroProject;
            AddBoard(true, progress);
            // The pin mapping is set only after the board has been added, and the whole project is
            // saved straight after.
            ProjectState.Preamble.Chain.PinMapping = PinmapFactory.Create(PinMappingType.MELMELIA, false, PowerFromUsb.Neither);
            m_projectSaver.Save(ProjectState, ProjectState.ProjectPath);
        }

        public void OpenProjectAndCheckConsistency(string path, EDP.IProject melnotroProject,
                                                   IProgress<GenerateNetlistProgress> progress)
        {
            progress.Report(new GenerateNetlistProgress("Opening MELMELIA project..."));
            List<Error> errors;
            (ProjectState, errors) = m_projectOpener.OpenProject(new BaseIoContext(Path.GetDirectoryName(path)), path);
            m_melnotroProject = melnotroProject;
            if ((ProjectState == null) || (ProjectState.Preamble.Boards.Count != 1))
            {
                //opening project failed for some reason, or there are 0 or 2+ boards, create a new project instead
                CreateProject(melnotroProject, progress);
                // CreateProject opens the scope, reports progress and saves on its own, so
                // returning here skips the board generation and checks below.
                return;
            }
            m_projectScopeManager.Open();
            // The board is generated before CheckConsistency, which reads
            // m_netlistBuilder.MelnotroBoard.
            m_netlistBuilder.GenerateMelnotroBoard(melnotroProject, progress);
            if (!CheckConsistency(progress))
            {
                // The board was generated just above, so false stops UpdateMelmeliaProject from
                // compiling and regenerating it again, and the project is rebuilt from the current
                // board.
                UpdateMelmeliaProject(false, progress);
            }
            else
            {
                // Tap pins are checked only on this branch, since UpdateMelmeliaProject does its
                // own tap-pin check.
                if (!CheckTapPins())
                {
                    ClearTapPins();
                }
            }
           //consistency has been checked - it doesn't need checking later
        }

        /// <summary>
        /// Returns whether the save succeeded; the resolved full path is not used. ExportErrorUi
        /// shows any errors and abandons the save.
        /// </summary>
        public bool SaveProjectAs(string newPath)
        {
            string fullNewPath;
            return m_projectSaver.SaveAs(ProjectState, newPath, out fullNewPath, new ExportErrorUi());
        }

        /// <summary>
        /// Reached from three notification handlers. The ProjectState checks mean that a repeat
        /// call skips saving and disposing, but the panel flag reset and scope close still run each
        /// time.
        /// </summary>
        public void CloseProject()
        {
            if (ProjectState != null)
            {
                m_projectSaver.Save(ProjectState, ProjectState.ProjectPath);
            }
            // Marks the netlist as not up to date on the assistant panel before the project goes
            // away.
            SetNetlistUpToDate(false);
            // The scope is closed before ProjectState is disposed, while the state still exists.
            m_projectScopeManager.Close();
            if (ProjectState != null)
            {
                ProjectState.Dispose();
                ProjectState = null;
            }
            m_melnotroProject = null;
        }

        /// <summary>
        /// Rebuilds the board from scratch and needs an open ProjectState. With updateMelnotroBoard
        /// true, the design project is compiled first if needed, and Build is told to refresh the
        /// board.
        /// </summary>
        public void UpdateMelmeliaProject(bool updateMelnotroBoard, IProgress<GenerateNetlistProgress> progress)
        {
            //Check if Melnotro project needs compiling     
            if (updateMelnotroBoard && m_melnotroProject.DM_NeedsCompile())
            {
                //currently works only for CodeSys projects.
                //If the button is pressed immediately after openning, the project hasn't enough time to be compiled.
                m_notificationController.ManuallyCompiling = true; //Indicate no callback from compiling to avoid cycling.
                m_melnotroProject.DM_Compile();
                m_notificationController.ManuallyCompiling = false;
            }

            // Just delete everything
            var preamble = ProjectState.Preamble;
            // Removes the first board again and again until none are left. The board file path is
            // resolved before removal so the file on disk can still be deleted afterwards.
            while (preamble.Boards.Any())
            {
                // Receives the connection items removed with the board; they are discarded.
                List<IConnectionListItem> trash;
                string boardFile = preamble.Io.GetFullPath(preamble.FirstBoard.Filename.ProjectFileName);
                preamble.RemoveBoard(preamble.FirstBoard, out trash);
                File.Delete(boardFile);
            }

            // After the loop the project holds exactly the one board that AddBoard creates.
            AddBoard(updateMelnotroBoard, progress);

            // The new board may have different pins, so tap pins that no longer match are cleared
            // before saving.
            if (!CheckTapPins())
            {
                ClearTapPins();
            }
            m_projectSaver.Save(ProjectState, ProjectState.ProjectPath);
            progress.Report(GenerateNetlistProgress.Complete);
        }

        /// <summary>
        /// Unlike UpdateMelmeliaProject, this resets ManuallyCompiling in a finally block, so the
        /// flag is cleared even if DM_Compile throws. The progress argument is optional, and null
        /// is passed on to GenerateMelnotroBoard.
        /// </summary>
        public void UpdateMelnotroProject(IProgress<GenerateNetlistProgress> progress = null)
        {
            if ((m_melnotroProject != null) && m_melnotroProject.DM_NeedsCompile())
            {
                //currently works only for CodeSys projects.
                //If the button is pressed immediately after openning, the project hasn't enough time to be compiled.
                m_notificationController.ManuallyCompiling = true; //Indicate no callback from compiling to avoid cycling.
                try
                {
                    if (progress != null)
                    {
                        progress.Report(new GenerateNetlistProgress("Compiling project..."));
                    }
                    m_melnotroProject.DM_Compile();
                }
                finally
                {
                    m_notificationController.ManuallyCompiling = false;
                }
            }
            //Regenerate MelnotroBoard
            m_netlistBuilder.GenerateMelnotroBoard(m_melnotroProject, progress);
        }

        /// <summary>
        /// Side effect: this creates a hidden MELMELIA folder next to the project file on first use.
        /// </summary>
        public string GetProjectDirectory(string projectPath)
        {
            // For example, C:\Boards\Main.PrjPcb gives C:\Boards\MELMELIA.
            string projdir = Path.GetDirectoryName(projectPath);
            string jtagdir = Path.Combine(projdir, "MELMELIA");
            if (!Directory.Exists(jtagdir))
            {
                DirectoryInfo dirinfo = Directory.CreateDirectory(jtagdir);
                // The Hidden attribute is set only when the folder is first created, not on a
                // folder that already exists.
                dirinfo.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }
            return jtagdir;
        }

        /// <summary>
        /// Walks the chain by index up to TdiPins.Count and removes any defined TDI and TDO pin at
        /// each index. It then resets the chain-name list to an empty one.
        /// </summary>
        public void ClearTapPins()
        {
            IChainDescription chain = ProjectState.Preamble.Chain;
            for (int i = 0; i < chain.TdiPins.Count; ++i)
            {
                if (chain.TDIPinDefined(i))
                {
                    chain.RemoveTDIPin(i);
                }
                if (chain.TDOPinDefined(i))
                {
                    chain.RemoveTDOPin(i);
                }
            }
            // Clear the "extra" chain information which is only relevant for boards imported from CAD
            // Visit WI #84789 and WI #77776
            ProjectState.DeveloperProject.JTAGChainNames = new List<ExtraChainInfo>();
        }

        /// <summary>
        /// Builds the netlist and adds it as a new board. It then adds power and ground nets and
        /// categorises each JTAG and passive device, reporting progress at 0, 0.25, 0.5, 0.75 and
        /// 1. A device whose file cannot be found is reported to the user, removed from
        /// categorisation, and triggers a recompile at the end.
        /// </summary>
        private void AddBoard(bool updateMelnotroBoard, IProgress<GenerateNetlistProgress> progress)
        {
            var preamble = ProjectState.Preamble;
            // MelnotroBoard is read straight after Build, so it reflects this build. The returned
            // file name is resolved through preamble.Io.
            string netFileName = m_netlistBuilder.Build(m_melnotroProject, preamble.Io, updateMelnotroBoard, progress);
            var board = m_netlistBuilder.MelnotroBoard;
            progress.Report(new GenerateNetlistProgress("Populating MELMELIA project...", 0.0M));
            // Add the netlist info
            Netlist netlist = new Netlist(preamble.Io.CreateFile(netFileName, MelmeliaFileType.Netlist));
            Board tbBoard = new Board(board.Name, preamble.Io, netlist);

            // Only the board addition runs inside the updater scope; the power nets are added
            // after it ends.
            using (preamble.GetUpdater())
            {
                preamble.AddBoard(tbBoard);
            }

            // Populate the power nets
            progress.Report(new GenerateNetlistProgress("Populating MELMELIA project...", 0.25M));
            foreach (var net in board.PowerNets)
            {
                tbBoard.AddPowerNet(new PowerNet(PowerNetType.Power, net.Name));
            }
            foreach (var net in board.GroundNets)
            {
                tbBoard.AddPowerNet(new PowerNet(PowerNetType.Ground, net.Name));
            }

            // Now populate the categorisation information
            // AddJtagDevices expects a dictionary of source device reference to 
            // path to its BSDL file. It's too complex to pass through such a nested 
            // data structure, so we handle devices one-by-one.
            progress.Report(new GenerateNetlistProgress("Populating MELMELIA project...", 0.5M));
            bool probsFound = false; // we have to do this to save the categorisation to melnotro if we remove a device
            foreach (var jtagDevice in board.JtagComponents)
            {
                // The device's categorisation string is treated as its BSDL file path and resolved
                // through the project's IO context.
                MelmeliaFile file = new MelmeliaFile(jtagDevice.CategorisationString, MelmeliaFileType.Bsdl, preamble.Io);
                if (!file.IsValid || !File.Exists(file.GetAbsolutePath()))
                {
                    // Each missing file raises its own error dialog, so three missing files mean
                    // three dialogs during one load.
                    global::DXP.Utils.ShowError($"Could not find the BSDL file for device {jtagDevice.Reference}. {file.GetAbsolutePath()} does not exist.", "Load Project Error");
                    m_categorisationController.RemoveJtagDevice(jtagDevice.Reference);
                    probsFound = true;
                    continue;
                }
                m_categorisationController.AddJtagDevice(jtagDevice.Reference, jtagDevice.CategorisationString);
            }

            progress.Report(new GenerateNetlistProgress("Populating MELMELIA project...", 0.75M));
            foreach (var passiveDevice in board.PassiveComponents)
            {
                // The same check as for JTAG devices, here against the passive device's PDD file.
                MelmeliaFile file = new MelmeliaFile(passiveDevice.CategorisationString, MelmeliaFileType.Pdd, preamble.Io);
                if (!file.IsValid || !File.Exists(file.GetAbsolutePath()))
                {
                    global::DXP.Utils.ShowError($"Could not find the PDD file for device {passiveDevice.Reference}. {file.GetAbsolutePath()} does not exist.", "Load Project Error");
                    m_categorisationController.RemovePassiveDevices(new[] { passiveDevice.Reference });
                    probsFound = true;
                    continue;
                }
                m_categorisationController.AddPassiveDevices(new[] { passiveDevice.Reference },
                                                             passiveDevice.CategorisationString);
            }
            progress.Report(new GenerateNetlistProgress("Populating MELMELIA project...", 1M));
            // After any removal, the design is recompiled and MelnotroBoard regenerated so it
            // reflects the dropped devices.
            if (probsFound)
            {
                UpdateMelnotroProject(progress);
            
            }
        }

        /// <summary>
        /// Compares the generated MelnotroBoard with the project's first board, so the board must
        /// be generated and the project must hold at least one board.
        /// </summary>
        private bool CheckConsistency(IProgress<GenerateNetlistProgress> progress)
        {
            return m_netlistBuilder.MelnotroBoard.CheckConsistency(ProjectState.Preamble.FirstBoard, progress);
        }

        private bool CheckTapPins()
        {
            // Checks that the tap pins recorded in the chain still fit the generated board.
            return m_netlistBuilder.MelnotroBoard.CheckTapPins(ProjectState.Preamble.Chain);
        }

        private void SetNetlistUpToDate(bool upToDate)
        {
            var client = global::DXP.GlobalVars.Client;
            // Finds the panel by its registered view name and casts it to AssistantPanel.
            var assistantPanel = global::DXP.IClientHelper.GetServerViewFromName(client, "SellaTor") as AssistantPanel;
            assistantPanel.NetlistUpToDate = upToDate;
        }

        private void m_notificationController_DocumentCompiled(object sender, EventArgs e)
        {
            // Runs only while both a design project and a MELMELIA project are open, and passes no
            // progress reporter.
            if ((m_melnotroProject != null) && (ProjectState != null))
            {
                //Regenerate MelnotroBoard
                m_netlistBuilder.GenerateMelnotroBoard(m_melnotroProject, null);

                //Check consistency if melnotro project is compiled.
                bool consistency = CheckConsistency(null) && CheckTapPins();
                SetNetlistUpToDate(consistency);
            }
        }

        private void m_notificationController_ProjectClosing(object sender, EventArgs e)
        {
            CloseProject();
        }

        /// <summary>
        /// Closing on activation saves and releases the current project before another one becomes
        /// active.
        /// </summary>
        private void m_notificationController_ProjectActivating(object sender, EventArgs e)
        {
            CloseProject();
        }

        private void m_notificationController_MelnotroShutDown(object sender, EventArgs e)
        {
            CloseProject();
        }

        /// <summary>
        /// Shows the errors of a failed export and abandons it.
        /// </summary>
        private class ExportErrorUi : ISaveUi
        {
            public bool OnSaveAsError(IEnumerable<Error> errors)
            {
                global::DXP.Utils.ShowError(string.Join(Environment.NewLine, errors.Select(e => e.Message)), "Save Project Error");
                // Returning false abandons the save after the errors have been shown, one message
                // per line.
                return false;
            }
        }
    }
}
