/*
 * Groups the errors and warnings reported for one named variant into an immutable record.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
    public record VariantErrorsAndWarnings(
        string VariantName,
        IEnumerable<Error> Errors,
        IEnumerable<Warning> Warnings
        )
    {
        /// <summary>
        /// Builds a new instance on every access, with an empty name and no errors or warnings.
        /// </summary>
        public static VariantErrorsAndWarnings Empty => new VariantErrorsAndWarnings(
            "",
            Enumerable.Empty<Error>(),
            Enumerable.Empty<Warning>()
            );
    }
}
