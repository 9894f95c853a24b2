/*
 * Plugin entry point and host module for the extension. PluginFactory checks the installed .NET
 * Framework release, then constructs MelmeliaServerModule, which initialises the shared system and
 * dependency container, registers the assistant panel view, and subscribes a notification
 * controller. If construction fails, the user gets a message box and the loader gets null.
 * Commands registered by the module are handed to MELMELIA.Melnotro.Commands.
 */
using System.Runtime.InteropServices;
using System.Security;
using Autofac;
using MELMELIA.Melnotro;
using MELMELIA.Melnotro.BusinessLayer.Controllers;
using MELMELIA.Melnotro.PresentationLayer;
using MELMELIA.Common;

namespace CSharpPlugin
{
    using EDP = RT_Workspace;
    using DXP = RT_ClientServerInterface;
    [ClassInterface(ClassInterfaceType.None)]
    public class PluginFactory : IPluginFactory
    {
        /// <summary>
        /// Called by Melnotro when the plugin is loaded
        /// </summary>
        public object InvokePluginFactory(DXP.IClient a)
        {
            // The version gate runs before any extension type is touched, so an unsupported
            // machine gets a readable message instead of a load failure.
            if (!CheckDotNetFrameworkVersion())
            {
                System.Windows.Forms.MessageBox.Show("Unable to launch the SellaTor extension. " +
                        "It requires the .NET Framework v4.5.0 or higher to be installed in order to run.",
                    "Load Extension Error", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return null;
            }

            // Any exception from the module constructor, including container resolution failures,
            // is shown to the user and turned into a null return.
            try
            {
                return new MelmeliaServerModule(a, "SellaTor");
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(
                    string.Format("An error occurred while loading the SellaTor extension: \n{0}\n\n" +
                                  "Please contact support@dftvendor.example for more information.", e.Message),
                    "Load Extension Error", System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
                return null;
            }
        }

        /// <summary>
        /// Reads the Release value of the v4 Full setup key. Registry.GetValue returns null when
        /// the key is missing and int.MinValue when the value is missing, and both fail the is-int
        /// or threshold test.
        /// </summary>
        private bool CheckDotNetFrameworkVersion()
        {
            try
            {
                object value = Microsoft.Win32.Registry.GetValue(
                    @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\", "Release", int.MinValue);

                // Releases at or above 378389 pass, so 378389 returns true and 378388 returns
                // false.
                if (value is int && (int)value >= 378389)
                {
                    return true;
                }

                return false;
            }
            catch (SecurityException)
            {
                // If the registry cannot be read for permission reasons, the check passes and
                // loading proceeds.
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
        }
    }

    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class MelmeliaServerModule : global::DXP.ServerModule
    {
        /// <summary>
        /// Initialise must run before Container is first used, because the resolved types depend on
        /// the initialised system.
        /// </summary>
        public MelmeliaServerModule(DXP.IClient argClient, string argModuleName) : base(argClient, argModuleName)
        {
            MelmeliaExtension.Initialise();

            var assistantPanelForm = MelmeliaExtension.Container.Resolve<AssistantPanelForm>();
            var assistantPanel = new AssistantPanel(assistantPanelForm);

            // The panel is registered both with this module and with the global client.
            AddServerView(assistantPanel);
            global::DXP.GlobalVars.Client.AddServerView(assistantPanel);

            // Resolved here so that ReceiveNotificationImpl can forward every notification to it.
            m_notifications = MelmeliaExtension.Container.Resolve<NotificationController>();
        }

        protected override void InitializeCommands()
        {
            // The state callback leaves every ref flag as the host passed it.
            CommandLauncher.RegisterCommand("OpenDftAssistant", Command_OpenDftAssistant, GetState_OpenDftAssistant);
        }

        protected override void ReceiveNotificationImpl(DXP.INotification notification)
        {
            base.ReceiveNotificationImpl(notification);
            // The base handling runs first, then the controller sees the same notification.
            m_notifications.ReceiveNotification(notification);
        }

        protected override DXP.IServerDocument NewDocumentInstance(string kind, string fileName)
        {
            // The module creates no documents, so any requested kind yields null.
            return null;
        }

        private void GetState_OpenDftAssistant(DXP.IServerDocumentView argContext, ref string argParameters,
            ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption,
            ref string argImageFile)
        {
        }

        private void Command_OpenDftAssistant(DXP.IServerDocumentView argView, ref string argParameters)
        {
            var commands = new MELMELIA.Melnotro.Commands();
            commands.Command_OpenDftAssistant(argView, ref argParameters);
        }

        private readonly NotificationController m_notifications;
    }
}
