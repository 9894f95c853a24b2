/*
 * Builds an InvalidOperationException whose message includes the given text and the full runtime
 * type name of context, which must not be null.
 */
using System;

namespace Melnotro.Sch.Core.Utils
{
    public static class ExceptionUtils
    {
        public static InvalidOperationException CreateInvalidOperationException(string message, object context)
        {
            return new InvalidOperationException($"Invalid operation: {message} on object type={context.GetType().FullName}");
        }
    }
}
