using System;
using System.Linq;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Validators
{
    /// <summary>
    /// Validation logic of a <see cref="ILayerStack"/>.
    /// </summary>
    public class LayerStackValidatorBase : ValidatorBase<ILayerStack,IStackupDocument>
    {
        /// <summary>
        /// Regex for the Name of a LayerStack object.
        /// </summary>
        protected static readonly System.Text.RegularExpressions.Regex StackNameRegex = new System.Text.RegularExpressions.Regex(@"^[0-9A-Za-z\x20\!\""\#\$\%\&\'\(\)\*\+\,\-\.\/\:\;\<\>\?\@\[\\\]\^_\`\{\}\~\=]*$",
                                                                                        System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Initializes a new instance of <see cref="LayerStackValidatorBase"/>.
        /// </summary>
        /// <param name="objectToValidate">The object that is to be validated.</param>
        /// <param name="validationContext">The context in which validation is performed.</param>
        public LayerStackValidatorBase(ILayerStack objectToValidate, IStackupDocument validationContext)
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

        /// <inheritdoc />
        public override IValidationResult Validate()
        {
            ValidationResult validationResult = new ValidationResult();
            // Order matters only for the sequence of annotations; each step writes into the shared
            // result and none stops the later ones.
            ValidateName(validationResult);
            ValidateLayers(validationResult);
            ValidateLayerOrdering(validationResult);
            ValidateViaSpans(validationResult);
            ValidateDrillSpans(validationResult);


            return validationResult;
        }

        /// <summary>
        /// Validates the <see cref="ILayerStackData.Name"/>.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateName(ValidationResult validationResult)
        {
            // An empty name gets only the empty-name annotation; the character check runs only on
            // non-empty names.
            if (string.IsNullOrEmpty(ObjectToValidate.Name))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(ILayerStackData.Name),
                    Properties.Resources.Validation_Stack_NameEmpty));
            }
            else if (!StackNameRegex.IsMatch(ObjectToValidate.Name))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(ILayerStackData.Name),
                    Properties.Resources.Validation_Stack_NameRegex));
            }

            // The comparison ignores case and includes this stack itself, so more than one match
            // means a duplicate. Empty names are compared too, so two unnamed stacks also get a
            // duplicate annotation.
            int duplicatedNumber = ValidationContext.Stackup.Stacks.Where(x => string.Equals(x.Name, ObjectToValidate.Name, StringComparison.OrdinalIgnoreCase)).Count();
            if (duplicatedNumber > 1)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(ILayerStackData.Name),
                    Properties.Resources.Validation_Stack_NameDuplicate));
            }
        }

        /// <summary>
        /// Validates the <see cref="ILayerStackData.Layers"/>.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateLayers(ValidationResult validationResult)
        {
            // Hidden layers are never validated. Each visible layer's annotations are merged into
            // this stack's result.
            foreach (ILayer layer in ObjectToValidate.Layers.Where(x => !x.IsHidden()))
            {
                // A null provider throws here, while a null validator or a null result is skipped
                // without error.
                IValidationResult layerValidationResult = ValidatorProvider.GetValidatorFor<ILayer, IStackupDocument>(layer, ValidationContext)?.Validate();
                if (layerValidationResult != null)
                    validationResult.Merge(layerValidationResult);
            }
        }

        /// <summary>
        /// Validates the the <see cref="ILayerStackData.Layers"/> layers's ordering in the stack.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateLayerOrdering(ValidationResult validationResult)
        {
            // This dereferences Document and its services without null checks, unlike the
            // ValidatorProvider property.
            var stackInfo = Document.DocumentServices.StackupInfoService.CreateLayerStackInfo(Stackup, ObjectToValidate.Id);
            if (stackInfo != null && !stackInfo.IsValidLayerOrdering)
            {
                foreach (var error in stackInfo.GetLayerOrderingErrors())
                {
                    ValidationAnnotation annotation = new ValidationAnnotation(error.Layer, propertyName: null, errorMessage: error.Description);
                    // Each ordering error is annotated on the offending layer with no property
                    // name. The containment check keeps a repeated error from adding a second
                    // equal annotation.
                    if (!validationResult.Annotations.ContainsKey(annotation))
                        validationResult.Annotations.Add(annotation);
                }
            }
        }

        /// <summary>
        /// Validates the <see cref="ILayerStackData.ViaSpans"/>
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateViaSpans(ValidationResult validationResult)
        {
            foreach (IViaSpan viaSpan in ObjectToValidate.ViaSpans)
            {
                // Results are merged only when a validator exists for the via span and returns a
                // result.
                IValidationResult viaSpanValidationResult = ValidatorProvider.GetValidatorFor<IViaSpan, IStackupDocument>(viaSpan, ValidationContext)?.Validate();
                if (viaSpanValidationResult != null)
                    validationResult.Merge(viaSpanValidationResult);
            }
        }

        /// <summary>
        /// Validates the <see cref="ILayerStackData.DrillSpans"/>
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateDrillSpans(ValidationResult validationResult)
        {
            foreach (IDrillSpan drillSpan in ObjectToValidate.DrillSpans)
            {
                // Drill span validators compare each span against its siblings, so every span in
                // the stack is checked here and their results are merged.
                IValidationResult drillSpanValidationResult = ValidatorProvider.GetValidatorFor<IDrillSpan, IStackupDocument>(drillSpan, ValidationContext)?.Validate();
                if (drillSpanValidationResult != null)
                    validationResult.Merge(drillSpanValidationResult);
            }
        }
    }
}
