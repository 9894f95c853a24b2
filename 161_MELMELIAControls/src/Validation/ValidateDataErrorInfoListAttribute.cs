/*
 * Fails a property holding DataErrorInfoValidator items when any item's Error is non-null,
 * reporting one "List contains errors" result on the property's own member name; null or other
 * values pass.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MELMELIA.Controls.Validation
{
    public class ValidateDataErrorInfoListAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var list = value as IEnumerable<DataErrorInfoValidator>;

            if (list != null && list.Any(l => l.Error != null))
            {
                return new ValidationResult("List contains errors", new List<string> { validationContext.MemberName });
            }
            return ValidationResult.Success;
        }
    }
}
