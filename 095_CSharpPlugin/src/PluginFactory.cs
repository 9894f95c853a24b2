/*
 * Picks one of two layer stack manager modules and loads it by reflection. InvokePluginFactory
 * uses the legacy module when no options manager is available, when the option is missing, or when
 * it reads true. RunLayerStackManager then loads the chosen DLL and constructs its module type,
 * passing the client to the constructor.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;

namespace CSharpPlugin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PluginFactory : IPluginFactory
    {
        private const string LegacyLsmMode = "Legacy.PCB.LSM";
        private const string LegacyLsmModeDescription = "Use Legacy LSM from AD 19.0";

        /// <summary>
        /// This is fetched again from the global client on every access, so one InvokePluginFactory
        /// call may query it up to three times.
        /// </summary>
        private static IInternalOptions Manager
        {
            get { return DXP.GlobalVars.Client.GetInternalOptions(); }
        }

        public object InvokePluginFactory(IClient client)
        {
            if (Manager != null)
            {
                if (!Manager.OptionExists(LegacyLsmMode))
                    return RunLayerStackManager(client, true);

                if (Manager.ReadBoolean(LegacyLsmMode))
                    return RunLayerStackManager(client, true);

                return RunLayerStackManager(client);
            }
            else
            {
                return RunLayerStackManager(client, true);
            }
        }

        private object RunLayerStackManager(IClient client, bool legacy = false)
        {
            var tempModule = legacy ? @"LayerStackManager\Melnotro.LayerStackManager.Module.dll" : @"LayerStackManager2\Melnotro.LayerStackManager.Module.dll";
            // The path is relative to this assembly's own directory, so both module folders must
            // sit beside it.
            var lsmAssembly = Assembly.LoadFrom(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + tempModule);
            var module = lsmAssembly.GetType("Melnotro.LayerStackManager.Module.LayerStackManagerDxpModule");

            return Activator.CreateInstance(module, new object[] {client});
        }
    }
}
