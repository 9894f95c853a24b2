using Autofac;
using Autofac.Features.ResolveAnything;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Utilities;

namespace Melnotro.Comments.UI
{
    public class BootstrapperBuilder
    {
        /// <summary>
        /// The UI service is one for the container (it owns the panel and the open dialog); the
        /// views, forms and view models of this assembly are made anew on each request, so nothing
        /// of the UI (WPF) is loaded before it is asked for.
        /// </summary>
        public static void Register(ContainerBuilder builder)
        {
            builder.Register<ICommentUIService>(c => new CommentUIService(c.Resolve<ILifetimeScope>(), c.Resolve<ICommentServiceInternal>(), c.Resolve<ICommentAppService>(), c.Resolve<ICommentDocumentService>(), c.Resolve<IDxpHelper>()))
                .SingleInstance();
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(t => t.Assembly == typeof(BootstrapperBuilder).Assembly));
        }
    }
}
