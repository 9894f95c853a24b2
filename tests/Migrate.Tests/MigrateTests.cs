using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ComponentSync.Core.Configuration;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.CategoryRecognizer;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Infrastructure.InversionOfControl;
using LibraryMigrator.Server;
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.ViewModels;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using Melnotro.HostStandIn;
using Rt_EDMS;
using Sch.Tests;
using Xunit;

namespace Migrate.Tests
{
    /// <summary>
    /// The component sync plug-in (061), the library migrator engine (076) and its plug-in (130)
    /// as the host stand-in runs them. Their editor views are WPF and the vault is reached only
    /// through the host's native EDMS interface, so here they run up to those points.
    /// </summary>
    public class MigrateTests
    {
        private static string Run(params string[] args)
        {
            var output = new StringWriter();
            Program.Run(args, output);
            return output.ToString();
        }

        private static string TempFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Migrate.Tests", Path.GetRandomFileName())).FullName;
        }

        [Fact]
        public void ComponentSync_HostOpensACmpSyncConfigurationWithTheComponentSyncServer()
        {
            var folder = TempFolder();
            var options = Path.Combine(folder, "host.ini");
            File.WriteAllText(options, "[DocumentKinds]\n.CmpSync=CmpSync\n[DocumentServers]\nCmpSync=ComponentSync\n");
            var file = Path.Combine(folder, "Parts.CmpSync");
            new ComponentSyncConfiguration().SaveToFile(file);

            var output = new StringWriter();
            var client = new HostClient(new IniFile(options), output);
            client.RegisterServer("ComponentSync", typeof(ComponentSync.Server.ComponentSyncServerModule).Assembly.Location);
            client.OpenDocument(string.Empty, file);

            // The kind comes from the extension and the server from the kind; the server's own
            // document takes the file.
            Assert.Contains("[log] ComponentSync debug: Creating new document '" + file + "'", output.ToString());
        }

        [Fact]
        public void MigratorEngine_WithoutASignedInVault_RefusesAndSaysSo()
        {
            DXP.GlobalVars.Client = new HostClient(new IniFile(null), new StringWriter());
            var container = new DependencyContainer();
            Bootstrapper.Initialize(container);

            var serverData = container.Resolve<IServerDataProvider>();

            Assert.False(serverData.CheckLoginToServer(out var message));
            Assert.StartsWith("Please login to server", message);
        }

        private static T Stub<T>(params (string, Func<object[], object>)[] answers) where T : class
            => Defaults<T>.Create(answers.ToDictionary(a => a.Item1, a => a.Item2));

        private static IULB_Folder Folder(string guid, string hrid, string parentGuid)
            => Stub<IULB_Folder>(("GetGUID", a => guid), ("GetHRID", a => hrid), ("GetParentFolderGUID", a => parentGuid), ("GetFolderTypeGUID", a => "T-LIB"));

        // The vault holds a folder Capacitors under Symbols and one under Footprints; the migrator asks for the
        // one under Footprints.
        [Fact]
        public async Task ServerHelper_GetOrCreateFolder_FindsTheFolderOfThatNameUnderTheGivenParent()
        {
            var folders = new object[] { Folder("F-SYM-CAP", "Capacitors", "F-SYM"), Folder("F-FP-CAP", "Capacitors", "F-FP") };
            var list = Stub<rt_basic.IInterfaceList>(("GetCount", a => folders.Length), ("Get", a => folders[(int)a[0]]));
            var result = Stub<IULB_FoldersResult>(("GetOutput", a => Stub<IEDM_Result>(("GetSuccess", b => true))), ("GetFolders", a => list));
            var vault = Stub<IEDMS_Vault>(("GetAllFolders", a => result));

            var folder = await ServerHelper.GetOrCreateFolder(vault, Folder("F-FP", "Footprints", null), "Capacitors", "T-LIB", 0);

            Assert.Equal("F-FP-CAP", folder.Item.GetGUID());
            Assert.False(folder.IsCreated);
        }

        [Fact]
        public void ConnectorRecognizer_RecognizesAPartNamedConnectorByItsName()
        {
            var recognizer = new CategoryRecognizerConnector(null);

            Assert.True(recognizer.TryRecognizeExt("USB connector", new Dictionary<string, Parameter>()));
        }

        [Fact]
        public void LibraryMigrator_ExportConfigurationWithoutAMigratorView_ExportsNothing()
        {
            var output = Run("LibraryMigrator.Server.dll", "LibraryMigrator", "ExportConfiguration", "--exit");

            Assert.Contains("[server] LibraryMigrator started as LibraryMigrator", output);
            Assert.DoesNotContain("[error", output);
        }

        [Fact]
        public void LibraryMigrator_MigrateLibraryList_StopsAtTheEditorLicence()
        {
            var library = Path.Combine(TempFolder(), "Resistors.SchLib");
            File.WriteAllText(library, string.Empty);

            var output = Run("LibraryMigrator.Server.dll", "LibraryMigrator", "MigrateLibraryList", "LibraryPath=" + library, "--exit");

            Assert.Contains("[error-dialog] Your current license does not support this operation", output);
        }

        [Fact]
        public void LibraryMigrator_CommandsAreHiddenWhileNoVaultIsConnected()
        {
            var client = new HostClient(new IniFile(null), new StringWriter());
            client.RegisterServer("LibraryMigrator", Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LibraryMigrator.Server.dll"));
            bool enabled = true, isChecked = false, visible = true;

            client.GetCommandState(new StringBuilder("LibraryMigrator:ShowAdvancedMigrator"), new StringBuilder(), null, ref enabled, ref isChecked, ref visible, new StringBuilder(), new StringBuilder());

            Assert.False(visible);
            Assert.False(enabled);
        }
    
        // The simple migration dialog as the module shows it (UIFactory, from the dialog's container), below its WPF
        // view: the container's own registrations name the WPF views, which do not load here, so the test's container
        // holds the engine and the dialog's services, with a view in place of the WPF one. The report dialog (WPF) and
        // the messages panel (the host's) are not reached by a cancel. Migrate stays off while the library is
        // analysed, and Cancel closes the view with the close reason Cancel.
        [Fact]
        public void SimpleMigrationDialog_CancelWhileAnalysing_ClosesTheViewAsCancel()
        {
            DXP.GlobalVars.Client = new HostClient(new IniFile(null), new StringWriter());
            var view = new CancellingView();
            var container = new DependencyContainer();
            Bootstrapper.Initialize(container);
            container.Register<ISimpleMigrationDialog, LibraryMigrator.Server.Dialogs.SimpleMigrationDialog>()
                .Register<ITaskDialog, LibraryMigrator.Server.Dialogs.TaskDialog>()
                .Register<IModuleCommandSender, LibraryMigrator.Server.Services.ModuleCommandSender>()
                .RegisterInstanceFactoryMethodFor<IMigrationReportDialog>(null)
                .RegisterInstanceFactoryMethodFor<IMessagePanelAdapter>(null)
                .RegisterInstanceFactoryMethodFor<ISimpleMigrationView>(view);

            var closeReason = new UIFactory().ShowSimpleMigrationDialog(Path.Combine(TempFolder(), "Resistors.SchLib"), null, container);

            Assert.False(view.MigrateWasEnabled);
            Assert.True(view.Closed);
            Assert.Equal(CloseReason.Cancel, closeReason);
        }

        /// <summary>The dialog's view: when shown, the user presses Cancel.</summary>
        private class CancellingView : ISimpleMigrationView
        {
            public event System.EventHandler<System.EventArgs> ViewLoaded;
            public object DataContext { get; set; }
            public bool? DialogResult { get; set; }
            public bool Closed { get; private set; }
            public bool MigrateWasEnabled { get; private set; }

            public bool? ShowDialog()
            {
                var viewModel = (SimpleMigrationViewModel)DataContext;
                MigrateWasEnabled = viewModel.MigrateCommand.CanExecute(this);
                viewModel.CancelCommand.Execute(this);
                return DialogResult;
            }

            public void Close() => Closed = true;
        }
    }
}
