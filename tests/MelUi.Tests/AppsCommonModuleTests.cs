using System;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using MELMELIA;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Output.Logging;
using MELMELIA.Controls;
using MELMELIA.DI;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Output;
using MELMELIA.Settings;
using Xunit;

namespace MelUi.Tests
{
    public class AppsCommonModuleTests
    {
        /// <summary>
        /// The designer plug-ins' container (as 164's LordaliaApp builds it) with no project open: the
        /// device filters fall back to the no-project controller, which still has the default filters.
        /// </summary>
        [Fact]
        public void DesignerContainerGivesNoProjectDeviceFiltersWithoutAProject()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new CommonModule());
            builder.RegisterModule(new ProjectModule());
            builder.RegisterModule(new ControlsModule(FolderId.Launcher));
            builder.RegisterModule(new AppsCommonModule());

            using (var container = builder.Build())
            using (var scope = container.BeginLifetimeScope(LifetimeScope.SwIntegration))
            {
                var filters = scope.Resolve<IDeviceFiltersController>();

                Assert.IsType<NoProjectDeviceFiltersController>(filters);
                Assert.Contains(filters.GetDeviceCategories(), c => c.DisplayName == "Suggested Pull Resistors");
            }
        }

        /// <summary>
        /// Assembly registration leaves out only the types marked NotRegistered: a type made per
        /// dependency is still registered.
        /// </summary>
        [Fact]
        public void AssemblyRegistrationLeavesOutOnlyNotRegisteredTypes()
        {
            var builder = new ContainerBuilder();
            builder.RegisterAssembly(new AppsCommonModule());

            using (var container = builder.Build())
            {
                Assert.True(container.IsRegistered<MELMELIA.AppsCommon.QueryProject.DisplayNameService>());
                Assert.False(container.IsRegistered(typeof(AppsCommonModule).Assembly.GetType("MELMELIA.AppsCommon.BusinessLayer.Explorer.ExplorerNet", true)));
            }
        }

        /// <summary>
        /// The project file watcher reports a file changed outside the application, but not one the
        /// application wrote while the watcher was suspended.
        /// </summary>
        [Fact]
        public void FileWatcherReportsOutsideChangesOnly()
        {
            string dir = Path.Combine(Path.GetTempPath(), "misc055_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string own = Path.Combine(dir, "own.xje");
            string outside = Path.Combine(dir, "outside.xje");
            File.WriteAllText(own, "a");
            File.WriteAllText(outside, "a");
            try
            {
                using (var watcher = new FileWatcher { FileChangePeriod = TimeSpan.FromMilliseconds(100) })
                using (var reported = new ManualResetEventSlim())
                {
                    watcher.AddFile(new MelmeliaFile(own, MelmeliaFileType.Board, BaseIoContext.Default));
                    watcher.AddFile(new MelmeliaFile(outside, MelmeliaFileType.Board, BaseIoContext.Default));
                    string[] changed = null;
                    watcher.FilesChanged += (s, e) => { changed = e.Files.Select(f => f.Path).ToArray(); reported.Set(); };
                    watcher.Start();

                    using (watcher.Suspend())
                        File.WriteAllText(own, "b");
                    File.WriteAllText(outside, "b");

                    Assert.True(reported.Wait(TimeSpan.FromSeconds(10)));
                    Assert.Equal(new[] { outside }, changed);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The plain-text log (055) takes text that overwrites the last line past its end: the rest is appended.
        /// </summary>
        [Fact]
        public void PlainTextLogAppendsWhatOverwritesPastTheEndOfTheLastLine()
        {
            using (var log = new PlainTextLoggingHandler(null))
            {
                log.AppendText(OutputTextType.Normal, null, "x\nab");

                log.ReplaceText(1, "XY", null);

                Assert.Equal("x\naXY", log.AllText);
            }
        }
    }
}
