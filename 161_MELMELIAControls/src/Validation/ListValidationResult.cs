/*
 * Carries the ValidationContext along with a result, so ModelValidator can show the error on
 * Context.MemberName and pass each member name as the description.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELMELIA.Controls.Validation
{
    public class ListValidationResult : ValidationResult
    {
        public ValidationContext Context { get; }
        public ListValidationResult(string errorMessage, IEnumerable<string> memberNames, ValidationContext context)
                : base(errorMessage, memberNames)
        {
            Context = context;
        }
    }
}
