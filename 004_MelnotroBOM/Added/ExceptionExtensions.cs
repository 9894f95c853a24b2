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
    }
}
