/*
 * Checks a proposed parameter name and throws a ValidationException with a fixed message at the
 * first failed rule. The rules run in order: the name must not be blank, must be unique, and must
 * avoid the listed characters.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.RegularExpressions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public class ValidationHelper
    {
        private const string EmptyParameterNameErrorMessage = "Parameter name must not be empty";
        private const string DuplicateParameterNameErrorMessage = "Parameter name must be unique";
        private const string InvalidCharacterErrorMessage = "Parameter name can contain only alphanumeric and underscore characters";

        public static void ValidateNewParameterName(string value, DrawingDocumentParameter documentParameter, IDrawingParameter[] parameters)
        {
            var newName = value.ToUpper();

            if (string.IsNullOrWhiteSpace(newName))
            {
                throw new ValidationException(EmptyParameterNameErrorMessage);
            }

            // The comparison is case-insensitive. Parameters sharing the edited parameter's
            // current name are skipped, so keeping the same name or changing only its case passes.
            if (parameters.Any(p => p.Name.ToUpper() != documentParameter.Name.ToUpper() && p.Name.ToUpper() == newName))
            {
                throw new ValidationException(DuplicateParameterNameErrorMessage);
            }

            // The pattern is a blacklist of whitespace and listed punctuation. Characters not in
            // the list pass this check.
            var regex = new Regex(@"[\s\[\]!""#$%&'()*+,./:;<=>?@\^`{|}~-]");

            if (regex.Match(newName).Success)
            {
                throw new ValidationException(InvalidCharacterErrorMessage);
            }
        }
    }
}
