using System;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Validators
{
    /// <summary>
    /// Validation logic of an <see cref="IImpedanceProfile"/>.
    /// </summary>
    public class ImpedanceProfileValidatorBase : ValidatorBase<IImpedanceProfile,IStackupDocument>
    {
        /// <summary>
        /// Regex for the Name of an ImpedanceProfile object.
        /// </summary>
        protected static readonly System.Text.RegularExpressions.Regex ImpedanceProfileNameRegex = new System.Text.RegularExpressions.Regex(@"^[0-9A-Za-z\x20\!\""\#\$\%\&\'\(\)\*\+\,\-\.\/\:\;\<\>\?\@\[\\\]\^_\`\{\}\~\=]*$",
                                                                                        System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Initializes a new instance of <see cref="ImpedanceProfileValidatorBase"/>.
        /// </summary>
        /// <param name="objectToValidate">The object that is to be validated.</param>
        /// <param name="validationContext">The context in which validation is performed.</param>
        public ImpedanceProfileValidatorBase(IImpedanceProfile objectToValidate, IStackupDocument validationContext)
            : base(objectToValidate, validationContext)
        {
        }

        /// <summary>
        /// The Stackup object.
        /// </summary>
        protected IStackup Stackup => ValidationContext.Stackup;

        /// <summary>
        /// The associated <see cref="IStackupDocument"/>.
        /// </summary>
        protected IStackupDocumentInternal Document => ValidationContext as IStackupDocumentInternal;

        /// <summary>
        /// The <see cref="IValidatorProvider"/> of the <see cref="IStackupDocument"/>.
        /// </summary>
        protected IValidatorProvider ValidatorProvider =>
            Document?.DocumentServices?.StackupValidatorProvider;

        /// <summary>
        /// The <see cref="IStackupInfoService"/> of the <see cref="IStackupDocument"/>.
        /// </summary>
        protected IStackupInfoService StackupInfoService =>
            Document?.DocumentServices?.StackupInfoService;

        /// <inheritdoc />
        public override IValidationResult Validate()
        {
            // Each check appends to the same result, so one profile can carry several annotations
            // at once, e.g. an invalid name together with a non-positive tolerance.
            ValidationResult validationResult = new ValidationResult();
            ValidateName(validationResult);
            ValidateImpedance(validationResult);
            ValidateTolerance(validationResult);

            return validationResult;
        }

        /// <summary>
        /// Validates the <see cref="IImpedanceProfileData.CustomName"/>.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateName(ValidationResult validationResult)
        {
            // A null or empty custom name is accepted here and skips the character check; only a
            // non-empty name must consist solely of the listed ASCII characters.
            if (!string.IsNullOrEmpty(ObjectToValidate.CustomName) && !ImpedanceProfileNameRegex.IsMatch(ObjectToValidate.CustomName))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IImpedanceProfileData.CustomName),
                    Properties.Resources.Validation_ImpedanceProfile_NameRegex));
            }

            // The duplicate check is skipped entirely when the document exposes no info service,
            // so no duplicate annotation can appear in that case.
            if (StackupInfoService != null)
            {
                // Display names are compared, not custom names, ignoring case, so "Z50" and "z50"
                // collide. The profile being checked matches itself, so a count of 1 means unique
                // and 2 or more means a clash.
                int duplicatedNumber = ValidationContext.Stackup.ImpedanceProfiles.Where(x =>
                        string.Equals(StackupInfoService.GetImpedanceProfileDisplayName(x.Id), StackupInfoService.GetImpedanceProfileDisplayName(ObjectToValidate.Id), StringComparison.OrdinalIgnoreCase))
                    .Count();
                // Every member of a clashing group runs this same count, so each of them gets its
                // own annotation.
                if (duplicatedNumber > 1)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IImpedanceProfileData.CustomName),
                        Properties.Resources.Validation_ImpedanceProfile_DisplayNameDuplicate));
                }
            }
        }

        /// <summary>
        /// Validates the <see cref="IImpedanceProfileData.Impedance"/>.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateImpedance(ValidationResult validationResult)
        {
            // Zero is rejected along with negative values; the impedance must be strictly
            // positive.
            if (ObjectToValidate.Impedance <= ElectricResistanceValue.Zero)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IImpedanceProfileData.Impedance),
                    Properties.Resources.Validation_ImpedanceProfile_ImpedanceNotPositive));
            }
        }

        /// <summary>
        /// Validates the <see cref="IImpedanceProfileData.Tolerance"/>.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateTolerance(ValidationResult validationResult)
        {
            // A tolerance of exactly zero is also reported, so a profile must allow some positive
            // deviation.
            if (ObjectToValidate.Tolerance <= RelativePercentValue.Zero)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IImpedanceProfileData.Tolerance),
                    Properties.Resources.Validation_ImpedanceProfile_ToleranceNotPositive));
            }
        }
    }
}
