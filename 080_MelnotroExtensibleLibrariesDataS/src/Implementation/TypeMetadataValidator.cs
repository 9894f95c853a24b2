/*
 * Checks a TypeMetadata against its DataContext and reports each problem as an Error annotation.
 * The problems are an empty id, a base type id that is set but not registered, a missing or
 * malformed type name, and a name already used by another type in the context.
 */
using System;
using System.Text.RegularExpressions;
using Melnotro.ExtensibleLibraries.Properties;
using Melnotro.Infrastructure.Validation;
using System.Linq;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    internal class TypeMetadataValidator : ValidatorBase<TypeMetadata, DataContext>
    {
        /// <summary>
        /// Uses the same pattern as property names: a letter first, then letters, digits,
        /// underscores or dots, with any non-whitespace last character. One-letter names therefore
        /// fail.
        /// </summary>
        private static readonly Regex typeNameRegex =
            new Regex(@"^[a-z][a-z\d_\.]*\S$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public TypeMetadataValidator(TypeMetadata objectToValidate, DataContext validationContext)
            : base(objectToValidate, validationContext)
        {
        }

        public override IValidationResult Validate()
        {
            var result = new ValidationResult<DataContext>(ValidationContext);

            if (ObjectToValidate.Id.Equals(Guid.Empty))
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "Id",
                    string.Format(Resources.Validation_TypeIdEmpty),
                    ValidationSeverity.Error));
            }

            // An empty BaseTypeId means the type has no base, so only a non-empty id must resolve
            // in the context.
            if (!ObjectToValidate.BaseTypeId.Equals(Guid.Empty) && !ValidationContext.Types.ContainsKey(ObjectToValidate.BaseTypeId))
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "BaseTypeId",
                    string.Format(Resources.Validation_TypeBaseTypeNotFound, ObjectToValidate.BaseTypeId),
                    ValidationSeverity.Error));
            }

            // The whitespace test comes first, so the regex never receives a null name, which
            // would make IsMatch throw.
            if(string.IsNullOrWhiteSpace(ObjectToValidate.TypeName))
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "TypeName",
                    string.Format(Resources.Validation_TypeNameEmpty),
                    ValidationSeverity.Error));
            }
            else if(!typeNameRegex.IsMatch(ObjectToValidate.TypeName))
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "TypeName",
                    string.Format(Resources.Validation_TypeNameRules, ObjectToValidate.TypeName),
                    ValidationSeverity.Error));
            }

            // The duplicate check runs even for blank names. It excludes this instance by
            // reference and compares names ordinally and case-sensitively, so two types whose
            // names are both null count as duplicates.
            if(ValidationContext.Types.Where(x => x != ObjectToValidate && x.TypeName == ObjectToValidate.TypeName).Any())
            {
                result.Annotations.Add(new ValidationAnnotation(
                    ObjectToValidate,
                    "TypeName",
                    string.Format(Resources.Validation_TypeNameDuplicate, ObjectToValidate.TypeName),
                    ValidationSeverity.Error));
            }

            return result;

        }
    }
}
