/*
 * Autofac module that registers this assembly's types, one shared Direct2D Factory with
 * single-instance lifetime, and the collection controller interface with
 * LayoutViewerCollectionController or its NullLayoutViewerCollectionController fallback.
 */
using Autofac;
using MELMELIA.DI;
using MELMELIA.LayoutViewer.Controllers;

namespace MELMELIA.LayoutViewer
{
    public class LayoutViewerModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterAssembly(this);
            builder.RegisterType<SharpDX.Direct2D1.Factory>().AsSelf()
                .ApplyLifetime(Lifetime.SingleInstance, LifetimeScope.DependencyScoped);
            builder.RegisterTypeWithNoProjectFallback<ILayoutViewerCollectionController,
                LayoutViewerCollectionController, NullLayoutViewerCollectionController>();
        }
    }
}
