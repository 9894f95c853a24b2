/*
 * Connects the project focused in the host workspace to a MELMELIA project file. Opening fetches
 * the focused project, passes it to the netlist builder and compiles it if needed. It then opens
 * or creates the MELMELIA project and reconciles it with the generated designer board. The
 * notification controller's ProjectCompiled event triggers a recheck of whether the netlist still
 * matches. Compiles started here set ManuallyCompiling, so that event is not raised for them.
 * m_melnotroProject is the shared state: it is null until opening and after CloseProject, and the
 * compile handler ignores events while it or ProjectState is null.
 */
using Autofac.Features.AttributeFilters;
using System;
using System.IO;
using System.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Designer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.DesignerPlugins.Common.PresentationLayer.Windows;
using MELMELIA.DesignerPlugins.Melnotro.PresentationLayer;
using MELMELIA.DI;
using MELMELIA.ProjectClasses;
using MELMELIA.DesignerPlugins.Common.PresentationLayer.VisualAnnotations;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Application)]
    class MelnotroProjectController : ProjectControllerBase
    {
        readonly INotificationController m_notificationController;
        readonly IMelnotroNetlistBuilder m_netlistBuilder;

        /// <summary>
        /// Captured focused project; DesignerProjectFullPath falls back to querying the workspace
        /// while it is null.
        /// </summary>
        EDP.IProject m_melnotroProject;

        public MelnotroProjectController(ProjectScopeManager projectScopeManager, IProjectOpener projectOpener, IProjectSaver projectSaver, INotificationController notifications, 
            IMelnotroNetlistBuilder netlistBuilder, IDesignerMessages messages)
            : base(projectScopeManager, projectOpener, projectSaver, messages)
        {
            
            m_notificationController = notifications;
            m_netlistBuilder = netlistBuilder;

            // No handler is unsubscribed anywhere in this class, so these subscriptions last as
            // long as the application-scoped controller.
            m_notificationController.ProjectCompiled += m_notificationController_DocumentCompiled;
            m_notificationController.ProjectChanged += ProjectActivating;
            m_notificationController.ProjectClosed += ProjectClosing;
        }

        #region IXJTAGDesignerProjectController implementation

        /// <summary>
        /// Order matters: the builder needs the project before compiling and board generation, and
        /// DesignerProjectFullPath then reads the stored project instead of querying again. Throws
        /// DesignerPluginException when no usable project is focused.
        /// </summary>
        public override void OpenMelmeliaProject(IProgress<Progress> progress)
        {
            m_melnotroProject = GetProjectFromMelnotroAPI();
            m_netlistBuilder.SetProject(m_melnotroProject);
            CompileMelnotroProject(progress);
            var melmeliaProjectPath = GetMelmeliaProjectFullPath(DesignerProjectFullPath);
            OpenProjectAndCheckConsistency(melmeliaProjectPath, progress);

            progress.Report(Progress.Complete);
        }

        /// <summary>
        /// With updateDesigner false, no compile happens and the existing DesignerBoard is reused
        /// as is; OpenProjectAndCheckConsistency relies on this right after generating the board.
        /// </summary>
        public override void UpdateMelmeliaProject(bool updateDesigner, IProgress<Progress> progress)
        {
            if (updateDesigner)
            {
                CompileMelnotroProject(progress);
            }
            UpdateMelmeliaProjectCore(m_netlistBuilder.DesignerBoard, updateDesigner, progress);
        }

        /// <summary>
        /// Compiles first so the regenerated designer board reflects the latest schematic.
        /// </summary>
        public override void UpdateDesignerProject(IProgress<Progress> progress)
        {
            CompileMelnotroProject(progress);
            m_netlistBuilder.GenerateDesignerBoard(progress);
        }

        protected override void CreateMelmeliaBoard(bool updateDesigner, IProgress<Progress> progress)
        {
            // Reads the I/O set from the open project's preamble, so ProjectState must already be
            // set.
            var preamble = ProjectState.Preamble;
            var netState = m_netlistBuilder.Build(preamble.Io, progress,
                updateDesigner, includeHangingNonTaps: true); // Don't treat components with no nets connected as hanging (to match the netlist exporter)
            var board = m_netlistBuilder.DesignerBoard;

            CreateMelmeliaBoardCore(netState, board, updateDesigner, progress);
        }

        public override void CloseProject()
        {
            // The base close runs first, then the project reference is cleared so later compile
            // notifications are ignored.
            base.CloseProject();
            m_melnotroProject = null;
        }

        public override bool EnableNetlistSettings => false;

        #endregion

        #region Private Methods

        public override string DesignerProjectFullPath
        {
            // Before a project has been opened, the focused project is queried, so this getter can
            // throw the same exception as GetProjectFromMelnotroAPI.
            get => (m_melnotroProject ?? GetProjectFromMelnotroAPI()).DM_ProjectFullPath();
        }

        /// <summary>
        /// Both failures throw the same exception: a missing workspace, or a focused project that
        /// is null, not an EDP.IProject, or whose path equals "Free Documents".
        /// </summary>
        EDP.IProject GetProjectFromMelnotroAPI()
        {
            var workspace = DXP.GlobalVars.DXPWorkSpace;
            if (workspace == null)
            {
		        throw new DesignerPluginException("No schematic project found.");
	        }

            var project = workspace.DM_FocusedProject() as EDP.IProject;

	        if (project == null || project.DM_ProjectFullPath() == "Free Documents")
	        {
		        throw new DesignerPluginException("No schematic project found.");
	        }
	        return project;
        }

        void CompileMelnotroProject(IProgress<Progress> progress)
        {
            // Does nothing when there is no project or no compile is pending.
            if (m_melnotroProject?.DM_NeedsCompile() ?? false)
            {
                progress?.Report(new Progress("Compiling project...", false));
                try
                {
                    m_notificationController.ManuallyCompiling = true;
                    m_melnotroProject.DM_Compile();
                }
                finally
                {
                    m_notificationController.ManuallyCompiling = false;
                }
            }
        }

        void OpenProjectAndCheckConsistency(string path, IProgress<Progress> progress)
        {
            progress.Report(new Progress("Opening MELMELIA project...", false));
            // If the file is missing, ProjectState keeps its previous value, so the check below
            // decides whether to create a new project.
            if (File.Exists(path))
            {
                var ioContext = new BaseIoContext(Path.GetDirectoryName(path));
                var openResult = m_projectOpener.OpenProject(ioContext, path);
                ProjectState = openResult.projectState;
            }

            // Anything other than exactly one board, for example 0 or 2, leads to recreating the
            // project.
            if (ProjectState == null || ProjectState.Preamble.Boards.Count != 1)
            {
                CreateProject(path, progress);
            }
            else
            {
                // Open the MELMELIA devices and throw away PCB and schematic page lists as the current design may have a
                // different device set
                ((ScopeManager)m_projectScopeManager).Open();
                m_netlistBuilder.GenerateDesignerBoard(progress);
                // An inconsistent board triggers a full update without recompiling; if it is
                // consistent and only the tap pins disagree, just the tap pins are cleared.
                if (!CheckConsistency(progress))
                {
                    UpdateMelmeliaProject(false, progress);
                } else if (!CheckTapPins())
                {
                    ClearTapPins();
                }
            }
        }

        bool CheckConsistency(IProgress<Progress> progress = null)
        {
            // Compares against the project's first board only; progress is optional so the compile
            // handler can call this without one.
            return m_netlistBuilder.DesignerBoard.CheckConsistency(ProjectState.Preamble.FirstBoard, progress);
        }

        bool CheckTapPins()
        {
            return m_netlistBuilder.DesignerBoard.CheckTapPins(ProjectState.Preamble.Chain);
        }

        void SetNetlistUpToDate(bool upToDate)
        {
            // Finds the panel by its view name and sets its up-to-date flag.
            var dftAssistant = DXP.IClientHelper.GetServerViewFromName(DXP.GlobalVars.Client, "MELMELIA DFT Assistant") as AssistantPanel;
            dftAssistant.NetlistUpToDate = upToDate;
        }

        void m_notificationController_DocumentCompiled(object sender, EventArgs e)
        {
            // Compiles are ignored while no MELMELIA project is open.
            if (m_melnotroProject != null && ProjectState != null)
            {
                m_netlistBuilder.GenerateDesignerBoard(progress: null);
                if (m_netlistBuilder.DesignerBoard.Components.Any())
                {
                    // The netlist counts as up to date only if both the board consistency and the
                    // tap-pin checks pass.
                    SetNetlistUpToDate(CheckConsistency() && CheckTapPins());
                }
                else
                {
                    // Project compiled but no netlist components, probably because the project now has no netlist components - most 
                    // likely because the DFT schematic has been removed or renamed. Close the project.
                    SetNetlistUpToDate(false);
                    CloseProject();
                }
            }
        }

        #endregion
    }
}
