/*
 * Registers the dependency-injection modules that the apps share, in one call on an Autofac
 * container builder.
 */
using Autofac;
using MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap;
using MELMELIA.BsdlLibrary;
using MELMELIA.Controls;
using MELMELIA.DI;
using MELMELIA.Settings;
using MELMELIA.BelriTix;

namespace MELMELIA.AppsCommon
{
    public static class ContainerBuilderExtensions
    {
        /// <summary>
        /// Only the controls module receives the application folder id; the other four modules take
        /// no arguments.
        /// </summary>
        public static void RegisterCoreAppModules(this ContainerBuilder builder, FolderId applicationFolderId)
        {
            builder.RegisterModule(new CommonModule());
            builder.RegisterModule(new ControlsModule(applicationFolderId));
            builder.RegisterModule(new BsdlLibraryModule());
            builder.RegisterModule(new PinmapControlsModule());
            builder.RegisterModule(new BelriTixCommonModule());
        }
    }
}
