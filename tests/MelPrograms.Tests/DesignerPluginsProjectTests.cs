using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.BusinessLayer.SaveAs;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;
using Xunit;

namespace MelPrograms.Tests
{
    /// <summary>The test project a designer plug-in keeps beside the design (065's ProjectControllerBase).</summary>
    public partial class DesignerPluginsCommonTests
    {
        [Fact]
        public void Update_rebuilds_the_test_project_board_from_the_design_and_saves()
        {
            string dir = Path.Combine(Path.GetTempPath(), "designer-project-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var design = new Board("Main");
                design.Connect("VCC", ("U1", "14"), ("R1", "1"));
                design.Connect("GND", ("U1", "7"), ("R1", "2"));
                design.Connect("SIG", ("U1", "1"), ("R2", "1"));
                var io = new BaseIoContext(dir);
                using (var project = new Project(io, "test.xjp"))
                using (var container = new ContainerBuilder().Build())
                {
                    var saves = new SaveManager();
                    var controller = new Controller(new ProjectScopeManager(container), saves, new Builder(design),
                                                    new State(project, new MelmeliaProject(Path.Combine(dir, "test.xjd"))));

                    controller.UpdateMelmeliaProject(true, null);

                    var board = project.Boards.Single();
                    Assert.Equal("Main", board.Name);
                    Assert.Equal(3, board.NCBoard.Components.Count());
                    Assert.Equal(new[] { "GND", "VCC" }, board.PowerNets.Select(n => n.Name).OrderBy(n => n).ToArray());
                    Assert.Equal(1, saves.Saved);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Each_backup_of_a_project_goes_to_a_new_folder_beside_it()
        {
            string dir = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
            try
            {
                var first = SaveProjectDestination.GetBackupDestination(Path.Combine(dir, "Alpha.xje"));
                Directory.CreateDirectory(first.Directory);
                var second = SaveProjectDestination.GetBackupDestination(Path.Combine(dir, "Alpha.xje"));

                Assert.StartsWith(Path.Combine(dir, "BackUp"), first.Directory);
                Assert.StartsWith(Path.Combine(dir, "BackUp"), second.Directory);
                Assert.NotEqual(first.Directory, second.Directory);
                Assert.Equal(Path.Combine(second.Directory, "Alpha.xjd"), second.XjdPath);
                Assert.False(second.KeepStructure);
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        private class Controller : ProjectControllerBase
        {
            public Controller(ProjectScopeManager scopes, IProjectSaveManager saves, INetlistBuilder builder, IProjectState state)
                : base(scopes, null, saves, null, builder)
            {
                ProjectState = state;
            }

            public override string DesignerProjectFullPath => Path.Combine(ProjectState.Preamble.Io.GetFullPath("."), "design.sch");
        }

        private class SaveManager : IProjectSaveManager
        {
            public int Saved { get; private set; }
            public void CopyAllProjectFiles(IProjectState projectState, CopyProjectConfig config, List<Error> errors, bool updateFile) => throw new NotSupportedException();
            public void Save(IProjectState projectState, string projectPath) => Saved++;
            public bool SaveAs(IProjectState projectState, CopyProjectConfig config, ISaveUi saveUi) => throw new NotSupportedException();
        }

        private sealed class State : IProjectState
        {
            public State(Project preamble, MelmeliaProject developerProject)
            {
                Preamble = preamble;
                DeveloperProject = developerProject;
            }

            public RootIoContext ProjectIo => Preamble.Io;
            public Project Preamble { get; }
            public MelmeliaProject DeveloperProject { get; }
            public IPackFileData PackFile => null;
            public XJEEngine Engine => null;
            public string PreamblePath => Preamble.Io.GetFullPath("test.xjp");
            public string ProjectPath => DeveloperProject.ProjectPath;
            public string ProjectName => Path.GetFileNameWithoutExtension(ProjectPath);
            public IProjectSettings ProjectSettings => null;
            public ITracker Tracker => Preamble.ProjectTracker;
            public List<string> GeneratedLogFiles { get; } = new List<string>();
            public string GetProjectFilename(string path) => Preamble.Io.Relativise(path);
            public bool IsOngoingRevision => false;
            public void Dispose() { }
        }
    }
}
