/*
 * Builds the Autofac container that supplies every comment service. Each local registration is
 * SingleInstance, so every Resolve for that service on the same container returns one shared
 * object. The data-provider and UI assemblies then add their own registrations before the
 * container is built. CommentsServerModule calls Build once in its constructor, so each module
 * instance owns its own container and singletons.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.ServerModule.Adapters;
using Melnotro.Comments.ServerModule.DocumentComments;
using Melnotro.Comments.ServerModule.Helpers;
using Melnotro.Comments.ServerModule.Services;
using Melnotro.Comments.ServerModule.Settings;
using Autofac;
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.ServerModule
{
    public class Bootstrapper
    {
        public static IContainer Build()
        {
            var containerBuilder = new ContainerBuilder();

            // Project URLs and session credentials come from ProjectSettings, and the
            // data-provider and UI services resolve them from this container.
            containerBuilder.RegisterType<ProjectSettings>().As<IProjectSettings>().SingleInstance();
            containerBuilder.RegisterType<CommentServiceAdapter>().As<ICommentService>().SingleInstance();
            containerBuilder.RegisterType<CommentDocumentService>().As<ICommentDocumentService>().SingleInstance();
            containerBuilder.RegisterType<CommentAppService>().As<ICommentAppService>().SingleInstance();
            containerBuilder.RegisterType<UserManagerService>().As<IUserManagerService>().SingleInstance();
            containerBuilder.RegisterType<DxpHelper>().As<IDxpHelper>().SingleInstance();
            containerBuilder.RegisterType<EdpHelperDeprecated>().As<IEdpHelper>().SingleInstance();
            // These run after the local registrations. If they register a service already listed
            // above, Autofac resolves the later registration by default.
            global::Melnotro.Comments.DataProvider.BootstrapperBuilder.Register(containerBuilder);
            global::Melnotro.Comments.UI.BootstrapperBuilder.Register(containerBuilder);

            // An Autofac ContainerBuilder can be built only once, so each call to Build creates a
            // fresh builder.
            return containerBuilder.Build();
        }
    }
}
