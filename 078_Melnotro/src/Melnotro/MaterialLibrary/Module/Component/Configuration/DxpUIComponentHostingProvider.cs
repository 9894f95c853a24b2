/*
 * Supplies the module's local hosting environment: an assembly resolver over the component folder
 * and two shared library folders, a resource dictionary merged into the theme, the user data
 * folder and the current theme name. Config.CreateModuleContainer builds one instance and
 * registers it under both hosting interfaces. Dispose detaches the resources and disposes the
 * resolver.
 */
using Melnotro.Infrastructure.AppDomains;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Wpf.Components.Hosting;
using DXP.DxpThemeManager;
using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Melnotro.MaterialLibrary.Module.Component.Configuration
{
    internal class DxpUIComponentHostingProvider : IUIComponentHostingProvider, IComponentHostingProvider, IDisposable
    {
        public DxpUIComponentHostingProvider(MaterialLibraryDxpModule dxpModule)
        {
            DxpModule              = dxpModule;
            // E.g. an assembly at C:\A\B\m.dll gives componentLoc C:\A\B and sharedFolderLoc C:\A,
            // so the two extra probe folders lie under C:\A\DotNet.
            string componentLoc    = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string sharedFolderLoc = Path.GetDirectoryName(componentLoc);
            AssemblyResolver = new AssemblyResolver(
                componentLoc,
                Path.Combine(sharedFolderLoc, @"DotNet\Unity.Container.5.8.6"),
                    Path.Combine(sharedFolderLoc, @"DotNet\AutoMapper.6.2.2")
                );
            AppResources = new ResourceDictionary();
            Config.AttachApplicationResources(AppResources);
            // Null when the module's client or its client API is null.
            UserDataLocation = dxpModule.Client?.GetClientAPI()?.SpecialFolder_MelnotroApplicationData();
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Config.DetachApplicationResources(AppResources);
            AssemblyResolver.Dispose();
        }

        /// <inheritdoc />
        public string UserDataLocation { get; }

        public MaterialLibraryDxpModule DxpModule { get; }

        /// <inheritdoc />
        public string ComponentId => Config.ComponentId;

        /// <inheritdoc />
        public ComponentHostingMode HostingMode => ComponentHostingMode.Local;

        /// <inheritdoc />
        public IAssemblyResolver AssemblyResolver { get; }

        /// <summary>
        /// Exposed only through the explicit IUIComponentHostingProvider.Resources member.
        /// </summary>
        private ResourceDictionary AppResources { get; }

        /// <inheritdoc />
        string IUIComponentHostingProvider.ThemeName
            => ThemeManager.CurrentUITheme().GetHRID();

        /// <inheritdoc />
        ResourceDictionary IUIComponentHostingProvider.Resources
            => AppResources;
    }
}
