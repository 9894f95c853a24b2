/*
 * Collects distinct error texts in the order they arrive, creating the list on the first error,
 * and joins them with blank lines; with no errors, Errors is an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FPGA.PinMapper.Infrastructure
{
    internal class MessageHoarder
    {
        internal MessageHoarder()
        {
        }

        private List<string> errors;

        internal void AddError(string errorText)
        {
            if (errors == null)
                errors = new List<string>();
            if (!errors.Contains(errorText))
                errors.Add(errorText);
        }

        internal string Errors => errors == null ? string.Empty : string.Join("\n\n", errors);
    }
}
