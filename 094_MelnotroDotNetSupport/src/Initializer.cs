/*
 * Performs one-time process setup in a static constructor that runs on first use of Initializer.
 * In order it disables eager COM wrapper cleanup on the current thread, sets the WinForms text
 * rendering default, hooks assembly loading, registers a software rendering option, initializes
 * the WPF and WinForms UI themes, forces explicit WPF shutdown, starts a dimension-unit loader and
 * configures TLS and certificate validation. Module and class names come from the "Designspace"
 * section of the client's product info, and modules load from the client's system folder. WPF
 * theme setup also fills DialogServiceModule and DialogServiceClass, which DotNetTools reads to
 * find its dialog service.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DXP;
using RT_ClientServerInterface;
using RT_UIThemes;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;

namespace Melnotro.DotNetSupport
{
    public class Initializer
    {
        /// <summary>
        /// Full path of the WPF themes assembly, set only after the WPF theme initializes; until
        /// then DotNetTools shows no dialog.
        /// </summary>
        public static string DialogServiceModule;

        public static string DialogServiceClass;

        private static bool wpfUiThemeInitialized;
        private static bool winFormsUiThemeInitialized;

        private const string IsSoftwareRenderModeOptionName = "System.UI.SoftwareRender";
        private const string IsSoftwareRenderModeOptionsDescription = "Use the property to force software rendering for the current UI. You can avoid many rendering issues that occur in application.";

        /// <summary>
        /// Fetched anew on each access and may be null, which SetRenderOptions checks.
        /// </summary>
        private static IInternalOptions Manager => GlobalVars.Client.GetInternalOptions();

        static Initializer()
        {
            try
            {
                // Wrappers created on this thread are then not released automatically;
                // DotNetTools.CleanupRuntimeCallableWrappers releases unused ones on request.
                Thread.CurrentThread.DisableComObjectEagerCleanup();

                // SetCompatibleTextRenderingDefault throws once any window handle exists, so it is
                // set only when NativeWindow reports none.
                if (!GetAnyHandleCreated())
                {
                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                }

                AppDomain.CurrentDomain.AssemblyLoad += CurrentDomainAssemblyLoad;

                // All steps share one try block: an exception in any of them, including
                // InitAdditionalData and InitSecurityProtocols which have no handler of their own,
                // skips every step after it.
                SetRenderOptions();
                InitWpfUiTheme();
                InitWinFormsUITheme();
                InitApplicationShutdownMode();
                InitAdditionalData();
                InitSecurityProtocols();
            }
            catch (Exception ex)
            {
                WriteDebugMessage("Cannot create Initializer instance. {0}", ex);
            }
        }

        private static void InitAdditionalData()
        {
            string moduleName = GetDesignspaceItemByName("DimUnitRepModule");
            string loaderName = GetDesignspaceItemByName("DimUnitRepClass");

            if (string.IsNullOrEmpty(moduleName) || string.IsNullOrEmpty(loaderName))
            {
                return;
            }

            string filePath = Path.Combine(GlobalVars.Client.GetClientAPI().SpecialFolder_MelnotroSystem(), moduleName);
            var assemblyDimUnitRepresentation = Assembly.LoadFile(filePath);

            Type loaderType = assemblyDimUnitRepresentation.GetType(loaderName);

            // The parameterless static Initialize runs on a thread-pool task, so the static
            // constructor does not wait for it, and exceptions thrown there stay in the task.
            Task.Factory.StartNew(() =>
            {
                MethodInfo method = loaderType.GetMethod("Initialize", Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(null, null);
                }
            });
        }

        private static void InitWinFormsUITheme()
        {
            if (winFormsUiThemeInitialized)
            {
                return;
            }

            try {
                string winFormsThemesModule = GetDesignspaceItemByName("WinFormsThemesModule");
                string wfThemesClass = GetDesignspaceItemByName("WinFormsThemesClass");

                if (string.IsNullOrEmpty(winFormsThemesModule) || string.IsNullOrEmpty(wfThemesClass))
                {
                    return;
                }

                IUITheme theme = (GlobalVars.Client as IUIThemeManager)?.CurrentUITheme();

                string filePath = Path.Combine(GlobalVars.Client.GetClientAPI().SpecialFolder_MelnotroSystem(), winFormsThemesModule);
                var assemblyDll = Assembly.LoadFile(filePath);

                Type type = assemblyDll.GetType(wfThemesClass);

                // With a current theme, Init(string, string) receives its HRID and attribute
                // dictionary; without one, the parameterless Init is used. A missing overload is
                // skipped and the flag is still set.
                if (theme != null)
                {
                    var method = type.GetMethod("Init", new Type[] { typeof(string), typeof(string) });
                    method?.Invoke(null, new string[] { theme.GetHRID(), theme.GetAttributeDictionary() });
                }
                else
                {
                    var method = type.GetMethod("Init", Type.EmptyTypes);
                    method?.Invoke(null, null);
                }

                winFormsUiThemeInitialized = true;
            } catch (Exception ex) {
                WriteDebugMessage("Cannot initialize UI theme. {0}", ex);
            }
        }

        private static void CurrentDomainAssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            // Runs only for assemblies loaded after the handler is attached; each type named by an
            // AssemblyLoadAttribute gets its class constructor run, which the runtime executes at
            // most once per type.
            foreach (var attributeData in args.LoadedAssembly.GetCustomAttributes(typeof(Melnotro.Dxp.Interfaces.AssemblyLoadAttribute), false))
            {
                RuntimeHelpers.RunClassConstructor(((Melnotro.Dxp.Interfaces.AssemblyLoadAttribute)attributeData).Type.TypeHandle);
            }
        }

        private static void SetRenderOptions()
        {
            if (Manager == null)
            {
                return;
            }

            // Registers the option with default true only when absent, so a stored value is not
            // overwritten.
            if (!Manager.OptionExists(IsSoftwareRenderModeOptionName))
            {
                Manager.RegisterBoolean(IsSoftwareRenderModeOptionName, true, IsSoftwareRenderModeOptionsDescription);
            }
        }

        private static string GetDesignspaceItemByName(string name)
        {
            // Every module and class name is read from the "Designspace" section of the product
            // info; an empty result makes the callers skip that step.
            return GlobalVars.Client.ProductInfo().GetValue("Designspace", name);
        }

        private static bool GetAnyHandleCreated()
        {
            try
            {
                // AnyHandleCreated is a non-public static property read by reflection; false is
                // returned when it is missing, is not a bool, or reading it throws.
                var anyHandleCreatedInfo = typeof(System.Windows.Forms.NativeWindow).GetProperty("AnyHandleCreated", BindingFlags.NonPublic | BindingFlags.Static);

                return anyHandleCreatedInfo != null
                    && anyHandleCreatedInfo.PropertyType == typeof(bool)
                    && (bool)anyHandleCreatedInfo.GetValue(null, null);
            }
            catch (Exception ex)
            {
                WriteDebugMessage("Cannot get NativeWindow.AnyHandleCreated value. {0}", ex);
            }

            return false;
        }

        [Conditional("DEBUG")]
        private static void WriteDebugMessage(string format, params object[] args)
            => Debug.WriteLine(format, args);

        private static void InitWpfUiTheme()
        {
            if (wpfUiThemeInitialized)
            {
                return;
            }

            try
            {
                string wpfThemesModule = GetDesignspaceItemByName("WpfThemesModule");
                string wpfThemesClass = GetDesignspaceItemByName("WpfThemesClass");
                string wpfDialogServiceClass = GetDesignspaceItemByName("WpfDialogServiceClass");

                IUITheme theme = (GlobalVars.Client as IUIThemeManager)?.CurrentUITheme();
                // Needs a current theme and both names; otherwise nothing is loaded and
                // DialogServiceModule stays unset.
                if (theme != null && !string.IsNullOrEmpty(wpfThemesModule) && !string.IsNullOrEmpty(wpfThemesClass))
                {
                    string filePath = Path.Combine(GlobalVars.Client.GetClientAPI().SpecialFolder_MelnotroSystem(), wpfThemesModule);
                    var assemblyDll = Assembly.LoadFile(filePath);

                    Type type = assemblyDll.GetType(wpfThemesClass);
                    // Init is bound at run time on an instance through dynamic and receives the
                    // layout id, the theme folder and the attribute dictionary.
                    dynamic wpfEnum = Activator.CreateInstance(type);
                    wpfEnum.Init(theme.GetLayoutId(), DxpThemeManager.SpecialFolderMelnotroTheme, theme.GetAttributeDictionary());

                    DialogServiceModule = filePath;
                    // The dialog service class is looked up in this same themes assembly; if
                    // WpfDialogServiceClass is empty, DotNetTools.InitDialogService returns
                    // without loading.
                    DialogServiceClass = wpfDialogServiceClass;

                    wpfUiThemeInitialized = true;
                }
            }
            catch (Exception ex)
            {
                WriteDebugMessage("Cannot initialize UI theme. {0}", ex);
            }
        }

        private static void InitApplicationShutdownMode()
        {
            try
            {
                // Creates an Application only when none exists in the domain; OnExplicitShutdown
                // keeps WPF from ending the application when its last window closes.
                Application app = Application.Current ?? new Application();
                if (app.ShutdownMode != ShutdownMode.OnExplicitShutdown)
                {
                    app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                }
            }
            catch (Exception ex)
            {
                WriteDebugMessage("Cannot initialize application shutdown mode. {0}", ex);
            }
        }

        private static void InitSecurityProtocols()
        {
            // OR-ing adds TLS 1.1 and 1.2 while keeping any protocols already enabled.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = ServerCertificateValidationCallback;
        }

        private static bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when there are no SSL policy errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public static void CheckServerCertificateValidationCallback()
        {
            var validationCallback = new RemoteCertificateValidationCallback(ServerCertificateValidationCallback);
            // Delegate equality compares target and method, so a new delegate for the same static
            // method equals the installed one and nothing happens; any other callback, or null, is
            // replaced and reported in a message box.
            if (ServicePointManager.ServerCertificateValidationCallback != validationCallback)
            {
                // Reads the current callback before replacing it; if another component set it to
                // null the message is empty.
                string message = string.Format("{0}", ServicePointManager.ServerCertificateValidationCallback?.Method.DeclaringType);
                ServicePointManager.ServerCertificateValidationCallback = validationCallback;
                System.Windows.Forms.MessageBox.Show(message, "Invalid ServerCertificateValidationCallback", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
    }
}
