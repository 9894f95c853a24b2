using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.DI;
using MELMELIA.Reflection;

namespace MELMELIA.DesignerPlugins.Common
{
    /// <summary>
    /// Registers the shared designer plug-in types of this assembly that carry a lifetime attribute.
    /// </summary>
    public class DesignerPluginsCommonModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            var types = new List<Type>(GetType().Assembly.GetTypes())
                .Where(t => !t.IsAbstract && t.HasAttribute<LifetimeAttribute>());
            foreach (var t in types)
            {
                builder.RegisterAndConfigureType(t);
            }

            // The view menus' state controller takes the schematic and layout viewers; the plug-ins hold no board,
            // so theirs is the layout viewer that is never available.
            builder.RegisterModule(new MELMELIA.SchematicViewer.SchematicViewerModule());
            builder.RegisterType<MELMELIA.LayoutViewer.Controllers.NullLayoutViewerCollectionController>()
                .As<MELMELIA.LayoutViewer.Controllers.ILayoutViewerCollectionController>().ApplyLifetime();

            // The plug-ins' projects belong to no MELMELIA application (see ProjectControllerBase.CreateProject).
            builder.Register(c => MELMELIA.Common.AppId.NotSet);

            // The project scopes open inside the application's scope, where the project controller that opens them lives.
            builder.RegisterType<BusinessLayer.ProjectScopeManager>().AsSelf().InstancePerMatchingLifetimeScope(LifetimeScope.Application);

            // A project scope's project is the one its project controller opened.
            builder.Register<MELMELIA.AppsCommon.IProjectState>(c => c.Resolve<BusinessLayer.Controllers.IProjectController>().ProjectState)
                .InstancePerMatchingLifetimeScope(LifetimeScope.Project);
        }
    }
}
