/*
 * Supplies the hosting settings for the layer stack manager component. It runs in an isolated app
 * domain, loads assemblies from the module's folder, its Components subfolder and two package
 * folders beside it, and shares a resource dictionary with the application resources. The
 * constructor attaches that dictionary and builds the resolver. Dispose detaches the dictionary
 * and releases the resolver, so it must be called when hosting ends. The theme name is read from
 * the theme manager each time it is asked for.
 */
using Melnotro.Infrastructure.AppDomains;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Logging;
using Melnotro.Infrastructure.Utilities;
using Melnotro.Infrastructure.Wpf.Components.Hosting;
// using Melnotro.LayerStackManager.Module.Component.Infrastructure; (no such namespace; declaring it would hide Melnotro.Infrastructure in this namespace)
using DXP.DxpThemeManager;
using DXP.Infrastructure.Utilities.DxP;
using RT_ClientServerInterface;
using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Melnotro.LayerStackManager.Module.Component.Configuration
{
    internal class DxpUIComponentHostingProvider : IUIComponentHostingProvider
    {
        /****************************************************************************************************
       * Constructor
       ****************************************************************************************************/
        public DxpUIComponentHostingProvider(LayerStackManagerDxpModule dxpModule)
        {
            DxpModule = dxpModule;
            var currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var parentDir = Path.GetDirectoryName(currentDir);
            // Search folders are resolved from the executing assembly's location: for a module at
            // C:\App\LSM, parentDir is C:\App, so the packages come from
            // C:\App\DotNet\Unity.Container.5.8.6 and C:\App\DotNet\AutoMapper.6.2.2.
            AssemblyResolver = new AssemblyResolver(new string[] {
                currentDir,
                Path.Combine(parentDir, "DotNet\\Unity.Container.5.8.6"),
                Path.Combine(parentDir, "DotNet\\AutoMapper.6.2.2"),
                Path.Combine(currentDir, "Components")
            });
            AppResources = new ResourceDictionary();
            Config.AttachApplicationResources(AppResources);
            // If the module has no client, the null-conditional calls give a null UserDataLocation
            // instead of throwing.
            IClientAPI_Interface clientApi = dxpModule.Client?.GetClientAPI();
            UserDataLocation = clientApi?.SpecialFolder_MelnotroApplicationData();
        }

        /****************************************************************************************************
        * IDisposable Implementation
        ****************************************************************************************************/
        public void Dispose()
        {
            // This undoes the attach made in the constructor, so the shared application resources
            // no longer carry this component's dictionary.
            Config.DetachApplicationResources(AppResources);
            ((IDisposable)AssemblyResolver).Dispose();
        }

        /****************************************************************************************************
        * Properties
        ****************************************************************************************************/
        public LayerStackManagerDxpModule DxpModule { get; }
        public string ComponentId => "LayerStackManagerModule";
        public ComponentHostingMode HostingMode => ComponentHostingMode.IsolatedAppDomain;
        public IAssemblyResolver AssemblyResolver { get; }
        public string UserDataLocation { get; }
        string IUIComponentHostingProvider.ThemeName => ThemeManager.CurrentUITheme().GetHRID();
        ResourceDictionary IUIComponentHostingProvider.Resources => AppResources;
        private ResourceDictionary AppResources { get; }
    }
}
