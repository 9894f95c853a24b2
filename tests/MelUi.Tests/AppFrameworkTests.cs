using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Controls;
using MELMELIA.DI;
using MELMELIA.Settings;
using Xunit;

namespace MelUi.Tests
{
    [Collection("On screen")]
    public class AppFrameworkTests
    {
        /// <summary>
        /// The framework's start-up (055 App&lt;T&gt;.Run) with the framework's main form: it builds the
        /// container, wires the app, resolves and runs the form, and saves the settings on a clean exit.
        /// </summary>
        private sealed class FrameworkApp : App<StubMainForm>
        {
            public string Shot;
            public bool SettingsWired;

            public override bool PreferStandaloneLicence => false;

            protected override ContainerBuilder GetContainerBuilder()
            {
                var builder = new ContainerBuilder();
                builder.RegisterModule(new CommonModule());
                builder.RegisterModule(new ControlsModule(FolderId.AppsCommon));
                builder.RegisterModule(new MELMELIA.BsdlLibrary.BsdlLibraryModule());
                builder.RegisterModule(new AppsCommonModule());
                builder.RegisterInstance(new LayoutFormLauncherTests.Help()).As<MELMELIA.Controls.Help.IApplicationHelp>();
                builder.RegisterType<StubMainForm>();
                return builder;
            }

            protected override void OnMainFormCreated(StubMainForm mainForm)
            {
                mainForm.Text = "MELMELIA";
                mainForm.StartPosition = FormStartPosition.Manual;
                mainForm.Location = new Point(0, 0);
                mainForm.Size = new Size(480, 320);
                mainForm.Controls.Add(new Label { Text = "Framework main form", Location = new Point(20, 20), AutoSize = true });
                mainForm.Shown += (s, e) =>
                {
                    var end = DateTime.Now.AddMilliseconds(300);
                    while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
                    using (var bitmap = new Bitmap(480, 320))
                    {
                        using (var g = Graphics.FromImage(bitmap))
                            g.CopyFromScreen(0, 0, 0, 0, bitmap.Size);
                        bitmap.Save(Shot, ImageFormat.Png);
                    }
                    mainForm.Close();
                };
            }

            protected override void OnShutdown(bool clean)
            {
                SettingsWired = clean;
                base.OnShutdown(clean);
            }
        }

        [Fact]
        public void AppRunsTheMainFormAndSavesSettingsOnCleanExit()
        {
            var app = new FrameworkApp { Shot = Path.Combine(Path.GetTempPath(), "melui-mainform.png") };
            int result = -1;
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { result = app.Run(); }
                catch (Exception e) { failure = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)));

            Assert.Null(failure);
            Assert.Equal(0, result);
            Assert.True(app.SettingsWired);
            Assert.True(app.MainForm.IsDisposed);
            Assert.True(new FileInfo(app.Shot).Length > 0);
        }

        /// <summary>
        /// The system start-up every MELMELIA program and designer plug-in makes (055 App.Initialise, 070 SystemInit):
        /// it starts the error log with the command line, and the tidy-up runs the tidy handlers and stops the log, so
        /// that the next start starts it again.
        /// </summary>
        [Fact]
        public void SystemStartLogsTheCommandLineAndItsTidyUpRunsTheTidyHandlers()
        {
            int tidied = 0;
            EventHandler onTidy = (s, e) => tidied++;
            MELMELIA.Common.Initialisation.OnTidy += onTidy;
            try
            {
                for (int start = 0; start < 2; start++)
                {
                    App.Initialise();
                    Assert.True(MELMELIA.Common.Melmelia.SystemInitialised);
                    Assert.True(MELMELIA.Common.StandardLogFile.ErrorEnabled);
                    Assert.Contains("Command line: ", File.ReadAllText(MELMELIA.Common.StandardLogFile.Error.FileName));

                    App.Uninitialise();
                    Assert.Equal(start + 1, tidied);
                    Assert.False(MELMELIA.Common.StandardLogFile.ErrorEnabled);
                }
            }
            finally
            {
                MELMELIA.Common.Initialisation.OnTidy -= onTidy;
            }
        }
    }
}
