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
                builder.RegisterType<AppsCommonSettings>().AsSelf().AsImplementedInterfaces().ApplyLifetime().ApplySettingsFolderId(FolderId.AppsCommon);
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

        // App.Run starts with App.Initialise, which calls Melmelia.SystemInit (070): its Module1.IsSystemInitialised and
        // Module1.SystemInit are functions of the native half of common.dll, declared without a body, so Mono stops there
        // ("Method has zero rva"). The test runs as soon as 070 has them.
        [Fact(Skip = "Melmelia.SystemInit needs the native half of common.dll (070), which is not in the code base")]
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
    }
}
