/*
 * Registers the comment data-provider types with an Autofac container builder, so callers can
 * resolve them through their interfaces.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.DataProvider.Notifications;
using Melnotro.Comments.DataProvider.Repositories;
using Autofac;

namespace Melnotro.Comments.DataProvider
{
    public class BootstrapperBuilder
    {
        public static void Register(ContainerBuilder builder)
        {
            // There is a single comment service per container because it owns the per-project
            // provider cache and the current-project state.
            builder.RegisterType<CommentServiceInternal>().As<ICommentServiceInternal>().SingleInstance();
            // Without a lifetime setting, Autofac builds a new project service on each resolve, so
            // each project gets its own.
            builder.RegisterType<ProjectCommentServiceInternal>().As<IProjectCommentServiceInternal>();
            builder.RegisterType<CommentRepository>().As<ICommentRepository>();

            builder.RegisterType<NotificationHandler>();
        }
    }
}
