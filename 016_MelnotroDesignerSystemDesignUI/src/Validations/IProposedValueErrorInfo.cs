/*
 * Returns an error object for a value proposed for a named property under a given culture, and
 * holds a settable error flag.
 */
using System.Globalization;

namespace Melnotro.Designer.SystemDesign.UI.Validations
{
    public interface IProposedValueErrorInfo
    {
        object GetError(string propertyName, object value, CultureInfo cultureInfo);
        bool HasProposedValueValidationErrors { get; set; }
    }
}
