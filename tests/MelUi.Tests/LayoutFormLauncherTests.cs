using System;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using MELMELIA;
using MELMELIA.Controls;
using MELMELIA.Controls.Help;
using MELMELIA.Controls.Selectors;
using MELMELIA.LayoutViewer;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.LayoutViewer.Controllers;
using MELMELIA.Settings;
using MELMELIA.Controls.Settings;
using Xunit;

namespace MelUi.Tests
{
    [Collection("On screen")]
    public class LayoutFormLauncherTests
    {
        /// <summary>
        /// The layout viewer's module makes one launcher per form scope, and the launcher opens the
        /// board's window, named after the board, with its stand-alone menu items hidden.
        /// </summary>
        [Fact]
        public void TheLauncherOpensTheBoardWindowOfItsFormScope()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new MELMELIA.DI.CommonModule());
            builder.RegisterModule(new ControlsModule(FolderId.Developer));
            builder.RegisterModule(new LayoutViewerModule());
            // What the hosting application gives the viewer: its settings, window layouts (none kept here), view menu items, help, keys, banner and the board's selector queries.
            builder.RegisterInstance(new LayoutViewerSettings());
            builder.RegisterType<NullViewToolStripItems>().As<IViewToolStripItems>();
            builder.RegisterType<NullFormLayoutSettings>().As<IFormLayoutSettings>();
            builder.RegisterInstance(new Help()).As<IApplicationHelp>();
            builder.RegisterInstance(new Keys()).As<IGlobalCommandKeyProcessor>();
            builder.RegisterInstance(new Banner()).As<IBannerDisplaySettings>();
            builder.RegisterType<LayoutNetSelectorQueryService>().As<INetSelectorQueryService>().InstancePerMatchingLifetimeScope(LifetimeScope.Form);
            builder.RegisterType<LayoutDeviceSelectorQueryService>().As<IDeviceSelectorQueryService>().InstancePerMatchingLifetimeScope(LifetimeScope.Form);

            Exception failure = null;
            string name = null;
            bool visible = false, standAloneItems = true;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var container = builder.Build())
                    using (var application = container.BeginLifetimeScope(LifetimeScope.Application))
                    using (var project = application.BeginLifetimeScope(LifetimeScope.Project))
                    using (var formScope = project.BeginLifetimeScope(LifetimeScope.Form))
                    {
                        var launcher = formScope.Resolve<LayoutFormLauncher>();
                        launcher.CreateForm("pcb");
                        ControlsOnScreenTests.Pump(500);
                        var form = launcher.LayoutForm;
                        name = form.Name;
                        visible = form.Visible;
                        standAloneItems = form.ShowStandAloneMenuItems;
                        form.Close();
                        ControlsOnScreenTests.Pump(300);
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            Assert.Null(failure);
            Assert.Equal("pcb", name);
            Assert.True(visible);
            Assert.False(standAloneItems);
        }

        internal sealed class Help : ApplicationHelp
        {
            public Help() : base(MELMELIA.Common.AppId.None)
            {
            }

            public override string IndexName => "";
            public override void GotoTableOfContents() { }
            public override void OpenSupportForm() { }
        }

        private sealed class Banner : IBannerDisplaySettings
        {
            public BannerProperties Properties => default;
            public bool IsParentProject => false;
            public bool IsVariantProject => false;
            public string VariantName => "";
            public event EventHandler SettingsUpdated;
            public void NotifySettingsHaveChanged() => SettingsUpdated?.Invoke(this, EventArgs.Empty);
        }

        private sealed class Keys : IGlobalCommandKeyProcessor
        {
            public bool ProcessCommandKey(System.Windows.Forms.Keys keyData) => false;
        }
    }
}
