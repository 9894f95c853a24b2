using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MELMELIA.Controls.Validation
{
    /// <summary>
    /// Class implementing IDataErrorInfo using data annotations.
    /// This implementation uses a mixture of class-level and property-level validation.
    /// Class-level validation catches all errors (i.e. both class and property level errors) when called,
    /// but property-level validation catches any class-level errors that are associated with a particular property.
    /// </summary>
    public class DataErrorInfoValidator : IDataErrorInfo
    {
        [Browsable(false)]
        public string this[string property]
        {
            get
            {
                // An unknown property name reports no error rather than throwing.
                var propertyDescriptor = TypeDescriptor.GetProperties(this)[property];
                if (propertyDescriptor == null)
                {
                    return string.Empty;
                }

                var validationResults = new List<ValidationResult>();
                // TryValidateProperty requires MemberName to be set.
                var context = new ValidationContext(this) { MemberName = property };

                bool isValid = Validator.TryValidateProperty(
                    propertyDescriptor.GetValue(this),
                    context,
                    validationResults);

                if (!isValid)
                {
                    // Only the first error for the property is reported.
                    return validationResults.First().ErrorMessage;
                }
                return string.Empty;
            }
        }

        [Browsable(false)]
        public string Error
        {
            get
            {
                var results = new List<ValidationResult>();
                var context = new ValidationContext(this);

                // Class-level IValidatableObject checks run only after all property-level checks
                // pass.
                var valid = Validator.TryValidateObject(this, context, results, validateAllProperties: true);
                if (!valid)
                {
                    return string.Join(Environment.NewLine, results.Select(x => x.ErrorMessage));
                }
                // Returns null, not an empty string, when valid.
                // ValidateDataErrorInfoListAttribute tests Error against null.
                return null;
            }
        }
    }
}
