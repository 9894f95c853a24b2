/*
 * Helpers for walking and rethrowing exceptions. GetAllExceptions yields the exception and then
 * each InnerException in turn. Innermost takes the last link of that chain;
 * StripTargetInvocationException takes the first link that is not a TargetInvocationException, or
 * the original if every link is one. Rethrow uses ExceptionDispatchInfo to keep the original stack
 * trace. RethrowAfter runs the action and then rethrows e even if the action throws.
 */
namespace MELMELIA.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Reflection;
    using System.Security;

    using ExceptionDispatchInfo = System.Runtime.ExceptionServices.ExceptionDispatchInfo;

    public static class ExceptionExtensions2
    {
        public static IEnumerable<Exception> GetAllExceptions(this Exception @this)
        {
            for (Exception i = @this; i != null; i = i.InnerException)
            {
                yield return i;
            }
        }

        public static Exception Innermost(this Exception @this)
        {
            return @this.GetAllExceptions().Last();
        }

        public static Exception StripTargetInvocationException(this Exception e)
        {
            return e.GetAllExceptions().FirstOrDefault(x => !(x is TargetInvocationException)) ?? e;
        }

        public static void Rethrow(this Exception e) => ExceptionDispatchInfo.Capture(e).Throw();

        public static void RethrowAfter(this Exception e, Action action)
        {
            try
            {
                action();
            }
            finally
            {
                e.Rethrow();
            }
        }

        public static bool IsIOException(this Exception e)
        {
            return e is IOException || e is SecurityException || e is UnauthorizedAccessException;
        }
    }
}
