/*
 * Runs queued compile notifications of one type for a project version on the main context, without
 * blocking the calling compiler thread.
 */
namespace Melnotro.Sch.Compilation.Compiler
{
    using Melnotro.Sch.Base.Utils;
    using Melnotro.Sch.Core.Design;
    using Melnotro.Sch.Core.Model;
    using Melnotro.Sch.Interfaces.Compilation;
    using NLog;
    using System.Threading.Tasks;

    public static class CompileNotificationsSender
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static void Send(ProjectContainer projectContainer, string projectFilePath, int projectVersion, CompileNotificationType notificationType, ICompilationController compilationController)
        {
            // This check runs on the calling thread, so no task is started when nothing is queued.
            if (!projectContainer.HasAnyCompilationNotification(projectVersion, notificationType))
            {
                return;
            }

            // run it on a different thread - to not block the project compiler - SCH-13258
            Task.Run(() =>
            {
                // Suspension is checked before switching to the main context and again after it,
                // since it may change while the switch waits.
                if (compilationController.IsSuspended(projectFilePath))
                {
                    return;
                }

                ContextSwitcher.MainContextSync(() =>
                {
                    if (compilationController.IsSuspended(projectFilePath))
                    {
                        return;
                    }

                    Logger.Info("(V{0}) CompileNotifications sending...", projectVersion);
                    // Each action is invoked in turn on the main context; an exception from one
                    // stops the remaining ones in this batch.
                    foreach (var action in projectContainer.TakeCompilationNotifications(projectVersion, notificationType))
                    {
                        action.Invoke();
                        Logger.Info("(V{0}) CompileNotification sent.", projectVersion);
                    }
                });
            });
        }
    }
}
