using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Core;
using Autofac;
using Autofac.Features.ResolveAnything;
using System.Windows.Threading;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.Converters;
using Melnotro.Edp.Search.Common.View.Converters;
using Melnotro.Edp.ComponentSearch.View.Utils.DragAndDrop;
using Melnotro.Edp.Search.Common.Interfaces.Benchmark;

namespace Melnotro.Edp.ComponentSearch.View
{
    /// <summary>
    /// Holds DI container of ComponentsSearchView library. Because we use single instance of view models. 
    /// We need single instance of this class per application.
    /// 
    /// To initialize use ActiveMelnotroEDPApp.ConfigureServicesForAssembly(...) method.
    ///   ViewContainer container = ActiveMelnotroEDPApp.ConfigureServicesForAssembly(Assembly.GetExecutingAssembly()) as ViewContainer;
    /// </summary>
    public sealed class ViewContainer
    {
        /// <summary>
        /// Builder of DI container. Deferred initialization.
        /// </summary>
        internal readonly Lazy<IContainerBuilder> Builder;

        /// <summary>
        /// Built on first Resolve, after Builder has produced all registrations; later
        /// registrations made through Builder are not seen.
        /// </summary>
        private readonly Lazy<IContainer> container;

        /// <summary>
        /// As I understand the filters features will be implemented be a separate plugin, so we don't need to subscribe to the filters changed event
        /// <para> WARNING! Keep in mind that environment. If you want to use the component search
        ///           panel in some another place, you have to use another constructor, as otherwise structure of the component panel will be irrelevant.
        /// </para>
        /// </summary>
        public ViewContainer()
        {
            // Both values are lazy, so creating the container costs nothing until something is
            // first resolved.
            Builder = new Lazy<IContainerBuilder>(CreateBuilder);
            container = new Lazy<IContainer>(CreateContainer);
        }

        /// <summary>
        /// As I understand the filters features will be implemented be a separate plugin, so we don't need to subscribe to the filters changed event
        /// <para> WARNING! Keep in mind that environment. If you want to use the component search
        ///           panel in some another place, you have to use another constructor, as otherwise structure of the component panel will be irrelevant.
        /// </para>
        /// </summary>
        public ViewContainer(ComponentsPanelMode mode)
        {
            // The mode is captured and used only when the builder is first created.
            Builder = new Lazy<IContainerBuilder>(() => CreateBuilder(mode));
            container = new Lazy<IContainer>(CreateContainer);
        }

        private IContainerBuilder CreateBuilder()
        {
            // A null mode takes the default branch in ViewTypeRegistration, the general search
            // sources provider.
            return CreateBuilder(null);
        }

        private IContainerBuilder CreateBuilder(ComponentsPanelMode? mode)
        {
            var containerBuilder = new ContainerBuilder();
            // Any concrete class can be resolved without registration, so a type that is left out
            // still resolves with default settings.
            containerBuilder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
            var builder = new BuilderWrapper(containerBuilder);
            // Core registrations come first, so view registrations made later for the same service
            // take precedence in Autofac.
            new CoreTypeRegestration().Register(builder);
            new ViewTypeRegistration().Register(builder, mode);
            // The container itself is registered, so resolved types can ask for ViewContainer.
            builder.RegisterInstance(this);
            return builder;
        }

        /// <summary>
        /// Building through Builder.Value again after the container exists calls Build a second
        /// time on the same ContainerBuilder.
        /// </summary>
        public IContainer CreateContainer()
        {
            return ((BuilderWrapper)Builder.Value).Build();
        }

        /// <summary>
        /// Resolves instance of needed class.
        /// </summary>
        public T Resolve<T>() where T : class
        {
            // Returns null for a type that cannot be resolved.
            return container.Value.ResolveOptional<T>();
        }

        /// <summary>
        /// Resolves instance of needed class.
        /// </summary>
        public T ResolveParams<T>(params KeyValuePair<string, object>[] p) where T : class
        {
            // Unlike Resolve, this throws when resolution fails; parameters are matched by
            // constructor argument name.
            return container.Value.Resolve<T>(p.Select(m => new NamedParameter(m.Key, m.Value)));
        }

        /// <summary>
        /// Wraps ContainerBuilder instance and redirect methods.
        /// </summary>
        private class BuilderWrapper : IContainerBuilder
        {
            private readonly ContainerBuilder builder;

            public BuilderWrapper(ContainerBuilder builder)
            {
                this.builder = builder;
            }

            public void RegisterInstance<T>(T value) where T : class
            {
                builder.RegisterInstance(value);
            }

            public void Register<T>()
            {
                builder.RegisterType<T>().AsSelf();
            }

            public void Register<TImp, TServ>() where TImp : TServ
            {
                builder.RegisterType<TImp>().As<TServ>();
            }

            public void RegisterSingeltone<TImp, TServ>() where TImp : TServ
            {
                builder.RegisterType<TImp>().As<TServ>().SingleInstance();
            }

            public void RegisterSingeltone<TImp, TServ1, TServ2>() where TImp : TServ1, TServ2
            {
                builder.RegisterType<TImp>().As<TServ1>().As<TServ2>().SingleInstance();
            }

            public void RegisterServiceAndImplementationSingeltone<TImp, TServ>() where TImp : TServ
            {
                builder.RegisterType<TImp>().AsSelf().As<TServ>().SingleInstance();
            }

            public void RegisterSingeltone<T>()
            {
                builder.RegisterType<T>().AsSelf().SingleInstance();
            }

            public void RegisterInstancePerLifetimeScope<T>()
            {
                // Registered only as itself, not as any interface.
                builder.RegisterType<T>().InstancePerLifetimeScope();
            }

            public void RegisterInstancePerLifetimeScope<TImp, TServ>()
            {
                // Registered both as itself and as TServ, and both resolve to the same instance
                // within a scope.
                builder.RegisterType<TImp>().AsSelf().As<TServ>().InstancePerLifetimeScope();
            }

            public void RegisterInstancePerLifetimeScope<TImp, TServ1, TServ2>()
            {
                builder.RegisterType<TImp>().AsSelf().As<TServ1>().As<TServ2>().InstancePerLifetimeScope();
            }

            internal IContainer Build()
            {
                return builder.Build();
            }
        }
    }
}
