using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.AppsCommon.Mixed;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.DI;
using MELMELIA.Hwif;
using MELMELIA.Help;
using MELMELIA.WinForms;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Base class for applications that wish to make uses of Autofac.
    /// </summary>
    public abstract class App<T> : IApp
        where T : Form, IMainForm
    {
        /// <summary>
        /// Override this in a derived class to return true if this application loses portability when the standalone license function is used (see LicenseForm2).
        /// Typically this depends on if the application uses read/write access to project files.
        /// </summary>
        public abstract bool PreferStandaloneLicence { get; }

        [Autowire]
        readonly IAppsCommonSettings m_settings;

        /// <summary>
        /// This will contain references to objects created using Autofac dependency injection.
        /// It will be disposed when the application exits.
        /// </summary>
        readonly DisposeCollection m_disposables = new DisposeCollection();

        /// <summary>
        /// Override this to return the ContainerBuilder that will be used to create the application's main form.
        /// At this time, any custom parameters could be passed, see http://docs.autofac.org/en/latest/register/parameters.html.
        /// </summary>
        protected abstract ContainerBuilder GetContainerBuilder();

        protected App()
        {
        }

        /// <summary>
        /// Override this to perform application startup actions.  Returning false aborts the app.
        /// OnMainFormCreated will be called after successful completion of this method.
        /// </summary>
        protected virtual bool OnStartup()
        {
            return true;
        }

        /// <summary>
        /// Override this to do something after MainForm is created, before Application.Run, for example initialise mainform's menu.
        /// </summary>
        protected virtual void OnMainFormCreated(T mainForm)
        {
        }

        /// <summary>
        /// The form that is passed to Application.Run.  This is not populated until OnMainFormCreated is called.
        /// </summary>
        public T MainForm { get; private set; }

        /// <summary>
        /// Run the application.  Returns the overall return value of the application.
        /// </summary>
        public int Run()
        {
            App.Initialise();

            // Set before Startup so any licence check made while resolving services sees the
            // application's preference.
            Hwif.Licensing.PreferStandaloneLicence = PreferStandaloneLicence;

            // The outer finally runs even when Startup fails or Application.Run throws, so the
            // container, scope and static initialisation are always released.
            try  // ensure Windows.Forms.Application.EnableVisualStyles's effect is visible
            {
                using (new UiExceptionHandler())
                {
                    if (!Startup())
                        return 1;

                    // Stays false if Application.Run throws, so OnShutdown skips saving settings
                    // after a crash.
                    var clean = false;
                    try
                    {
                        Application.Run(MainForm);
                        clean = true;
                    }
                    finally
                    {
                        // Runs before the scope is disposed, so m_settings and other resolved
                        // services are still usable here.
                        OnShutdown(clean);
                    }
                }
            }
            finally
            {
                // Disposes the lifetime scope and container, added in that order by Startup; this
                // must happen before Uninitialise so nothing resolved outlives the system
                // initialisation.
                m_disposables.Dispose();
                App.Uninitialise();
            }

            return 0;
        }

        bool Startup()
        {
            var builder = GetContainerBuilder();

            // Feature modules must be registered before Build, because the container cannot be
            // changed afterwards.
            EnableFeatures(builder);

            var container = builder.Build();

            // Both container and scope are owned by m_disposables from here on, so an exception
            // later in Startup still has them disposed by Run.
            m_disposables.Add(container);
            var scope = container.BeginLifetimeScope(LifetimeScope.Application);
            m_disposables.Add(scope);

            // Wiring happens before OnStartup so derived overrides and OnShutdown can rely on
            // m_settings being set.
            var autowirer = scope.Resolve<IAutowirer>();
            autowirer.Wire(this);

            // Ensure the application help controller is created and initialised as soon as possible.
            scope.Resolve<IApplicationHelp>();

            // Returning false here leaves MainForm null; Run then returns 1 without calling
            // Application.Run or OnShutdown.
            if (!OnStartup())
            {
                return false;
            }

            var mainForm = scope.Resolve<T>();
            MainForm = mainForm;

            OnMainFormCreated(mainForm);

            return true;
        }

        /// <summary>
        /// Override to add to or change logic running at exit.
        /// </summary>
        protected virtual void OnShutdown(bool clean)
        {
            if (clean)
                m_settings.Save();
        }

        void EnableFeatures(ContainerBuilder builder)
        {
            // Feature file isn't mandatory (but if it exists is expected to be valid)
            if (!Features.Instance.All.Any(f => f.Enabled))
                return;

            // Module types are only looked up in this assembly; a feature whose module lives
            // elsewhere is logged as missing.
            var assembly = typeof(App).Assembly;
            var allTypes = assembly.GetTypes();
            foreach (var feature in Features.Instance.All.Where(f => f.Enabled))
            {
                OutputSource.Log.WriteLine($@"Enabling feature: {feature.Name}");
                foreach (var pair in feature.Arguments)
                {
                    OutputSource.Log.WriteLine($@"  {pair.Key} = {pair.Value}");
                }

                var module = CreateFeatureModule(allTypes, feature);
                if (module != null)
                {
                    builder.RegisterModule(module);
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "false positive - wrapping method")]
        static FeatureModuleBase CreateFeatureModule(Type[] allTypes, SwitchableFeature feature)
        {
            var moduleName = feature.Name + @"Module";
            // Matches on the simple type name only, so feature "X" needs a class named exactly
            // "XModule"; if several types share that name, the first found wins.
            var type = Array.Find(allTypes, t => t.Name == moduleName);
            if (type == null)
            {
                OutputSource.Log.WriteLine($@"No module found for feature {feature.Name}");
                return null;
            }

            try
            {
                // Requires a public parameterless constructor; a type of the right name but wrong
                // base is logged and skipped rather than failing startup.
                if (!(Activator.CreateInstance(type) is FeatureModuleBase module))
                {
                    OutputSource.Log.WriteLine($@"FAILED: type {moduleName} is not derived from {nameof(FeatureModuleBase)}");
                    return null;
                }

                module.Arguments = new ArgumentCollection(feature.Arguments);
                return module;
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                OutputSource.Log.WriteLine($@"FAILED: ctor for type {moduleName} threw an exception: {e.Dump()}");
            }
            catch (MemberAccessException e)
            {
                OutputSource.Log.WriteLine($@"FAILED: unable to call ctor for type {moduleName}: {e.Message}");
            }

            return null;
        }
    }

    public static class App
    {
        static IDisposable m_initialisation;

        /// <summary>
        /// Performs any required initialisation before an app can be run.
        /// </summary>
        public static void Initialise()
        {
            // EnableVisualStyles must run before any window is created; if one already exists, the
            // text rendering call throws and the app carries on with the current settings.
            try
            {
                // This isn't mandatory.  It may cause confusion when kICT is started from JetBrains, for example
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch (InvalidOperationException)
            {
            }

            ErrorMessagesDialog.Register();

            m_initialisation = Melmelia.SystemInit();
        }

        /// <summary>
        /// Performs any actions to allow another app to run in the same process later.
        /// </summary>
        public static void Uninitialise()
        {
            ErrorMessagesDialog.Unregister();

            // Null-conditional so Uninitialise is harmless if Initialise never reached SystemInit.
            m_initialisation?.Dispose();
        }

        public static void SetApplicationShellId(string id)
        {
            // Fix for BugRobot #18342
            if (OsVersion.IsWindows7OrGreater)
            {
                Microsoft.WindowsAPICodePack.Taskbar.TaskbarManager.Instance.ApplicationId = id;
            }
        }
    }
}
