using System;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace Melnotro.BOM
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Rethrows the error (keeping its stack trace) unless it is of one of the <paramref name="ignoredTypes"/>.
        /// </summary>
        public static void ThrowOrIgnore(this Exception error, params Type[] ignoredTypes)
        {
            if (ignoredTypes.Any(type => type.IsInstanceOfType(error)))
                return;
            ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Rethrows the error, keeping its stack trace.</summary>
        public static void Throw(this Exception error)
        {
            ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// The task, with its error given to the handler: one the handler handles (returns true
        /// for) ends there, any other is rethrown.
        /// </summary>
        public static async System.Threading.Tasks.Task OnException(this System.Threading.Tasks.Task task, Func<Exception, bool> handler)
        {
            try
            {
                await task.ConfigureAwait(true);
            }
            catch (Exception error) when (!(error is OperationCanceledException) && handler(error))
            {
            }
        }
    }
}
