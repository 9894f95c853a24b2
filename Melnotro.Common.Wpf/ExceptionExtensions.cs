using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Common.Wpf.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// One message for the whole exception chain (inner and aggregated exceptions), leaving out the
        /// messages of the given wrapper types and repeated messages.
        /// </summary>
        public static string FlattenMessage(this Exception exception, params Type[] exceptionTypesToIgnore)
        {
            var messages = new List<string>();
            Collect(exception, exceptionTypesToIgnore ?? new Type[0], messages);
            if (messages.Count == 0 && exception != null)
                messages.Add(exception.Message);
            return string.Join(Environment.NewLine, messages.Distinct());
        }

        private static void Collect(Exception exception, Type[] ignored, List<string> messages)
        {
            if (exception == null)
                return;
            var wrapper = ignored.Any(t => t.IsInstanceOfType(exception)) || exception is AggregateException;
            if (!wrapper && !string.IsNullOrWhiteSpace(exception.Message))
                messages.Add(exception.Message);
            if (exception is AggregateException aggregate)
                foreach (var inner in aggregate.InnerExceptions)
                    Collect(inner, ignored, messages);
            else
                Collect(exception.InnerException, ignored, messages);
        }
    }
}
