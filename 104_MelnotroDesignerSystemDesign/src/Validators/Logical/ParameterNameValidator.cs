/*
 * Validates parameter names. The inherited checks run first: the name must not be empty and must
 * be unique among sibling parameters in the owner container. After that, a regular expression
 * rejects names containing whitespace or any listed punctuation character. When throwException is
 * true, a failure raises ValidationException; otherwise the method returns false.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Validators.Logical
{
    internal class ParameterNameValidator<TParameter> : UniquePropertyValueLogicalValidator<TParameter, string> where TParameter : Parameter
    {
        #region Members

        private const string InvalidCharacterErrorMessage = "Parameter name can contain only alphanumeric and underscore characters";

        #endregion

        #region Constructor

        public ParameterNameValidator(PropertyAccessor<TParameter, string> accessor)
            : base(accessor)
        {
        }

        #endregion

        #region UniquePropertyValueValidator overrides

        protected override bool IsValueEmpty(string value)
        {
            return ValidationServiceInitializerBase.DefaultIsEmptyStringMethod.Invoke(value);
        }

        protected override bool IsSameValues(string value1, string value2)
        {
            return ValidationServiceInitializerBase.DefaultIsSameStringsMethod.Invoke(value1, value2);
        }

        public override bool CanSetValue(TParameter obj, string value, bool throwException)
        {
            // The base result, including its exception, comes first, so an empty or duplicate name
            // is reported before any character check.
            if (!base.CanSetValue(obj, value, throwException))
            {
                return false;
            }

            // The class holds whitespace plus the listed punctuation, and "_" is not in it. For
            // example, "my_param1" passes, while "my-param" and "my param" fail.
            var regex = new Regex("[\\s\\[\\]!\"#$%&'()*+,./:;<=>?@\\^`{|}~-]");
            // Match finds the first offending character anywhere in the value. One such character
            // is enough to reject the name.
            if (regex.Match(value).Success)
            {
                if (throwException)
                {
                    throw new ValidationException(InvalidCharacterErrorMessage);
                }

                return false;
            }

            return true;
        }

        #endregion
    }
}
