/*
 * Checks one drill span against the layer stack it belongs to and collects all findings in a
 * single ValidationResult. The constructor resolves that stack once from the span's
 * DrillSpanId.StackId, and StackInfo, the layer lookups and the duplicate search all read from it.
 * Validate runs three checks in turn: a name hook that is empty here, the start and stop layer
 * configuration, and a search for other spans in the same stack with an equivalent configuration.
 * Subclasses can override each step independently.
 */
using System.Linq;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Validators
{
    /// <summary>
    /// Validation logic of a <see cref="IDrillSpan"/>.
    /// </summary>
    public class DrillSpanValidatorBase : ValidatorBase<IDrillSpan,IStackupDocument>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="DrillSpanValidatorBase"/>.
        /// </summary>
        /// <param name="objectToValidate">The object that is to be validated.</param>
        /// <param name="validationContext">The context in which validation is performed.</param>
        public DrillSpanValidatorBase(IDrillSpan objectToValidate, IStackupDocument validationContext)
            : base(objectToValidate, validationContext)
        {
            // Resolved once here, not per call, so every check works against the stack selected by
            // the span's own key.
            Stack = validationContext.Stackup.Stacks.GetByKey(ObjectToValidate.DrillSpanId.StackId);
        }

        /// <summary>
        /// The Stackup object.
        /// </summary>
        protected IStackup Stackup => ValidationContext.Stackup;

        /// <summary>
        /// The Stackup Stack.
        /// </summary>
        protected ILayerStack Stack { get; }

        /// <summary>
        /// The Stackup Stack's <see cref="ILayerStackInfo"/>.
        /// </summary>
        protected ILayerStackInfo StackInfo => Stack.LayerStackInfo;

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
            // Each step appends to the same result and none stops the others, so one run reports
            // name, configuration and duplication problems together.
            ValidationResult validationResult = new ValidationResult();
            ValidateName(validationResult);
            ValidateConfiguration(validationResult);
            ValidateDuplication(validationResult);

            return validationResult;
        }

        /// <summary>
        /// Validates the <see cref="IDrillSpan"/> name.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateName(ValidationResult validationResult)
        {
        }

        /// <summary>
        /// Validates the <see cref="IDrillSpan"/> configuration.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateConfiguration(ValidationResult validationResult)
        {
            // Disabled layers are included so a span that points at a disabled layer counts as
            // found and is judged only on whether the layer is electric.
            ILayer startLayer = StackInfo.GetLayer(ObjectToValidate.StartLayerId, includeDisabled: true);
            ILayer stopLayer = StackInfo.GetLayer(ObjectToValidate.StopLayerId, includeDisabled: true);

            // A missing layer gets only the not-found annotation; the not-electric check runs only
            // on a layer that resolved.
            if (startLayer == null)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IDrillSpanData.StartLayerId),
                    Properties.Resources.Validation_DrillSpan_StartLayerNotFound));
            }
            else
            {
                if (!startLayer.IsElectric())
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IDrillSpanData.StartLayerId),
                        Properties.Resources.Validation_DrillSpan_StartLayerNotElectric));
                }
            }

            if (stopLayer == null)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IDrillSpanData.StopLayerId),
                    Properties.Resources.Validation_DrillSpan_StopLayerNotFound));
            }
            else
            {
                if (!stopLayer.IsElectric())
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IDrillSpanData.StopLayerId),
                        Properties.Resources.Validation_DrillSpan_StopLayerNotElectric));
                }
            }

            // The pairwise and type-specific checks need two usable layers, so they are skipped
            // whenever either layer already produced an annotation above.
            if (startLayer != null && startLayer.IsElectric() && stopLayer != null && stopLayer.IsElectric())
            {
                // Reference comparison of the resolved layers. Both properties are annotated so
                // the error appears on each field, and the early return skips the back drill
                // check, which would add nothing for a zero-length span.
                if (startLayer == stopLayer)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IDrillSpanData.StartLayerId),
                        Properties.Resources.Validation_DrillSpan_StartStopLayersAreSame));
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IDrillSpanData.StopLayerId),
                        Properties.Resources.Validation_DrillSpan_StartStopLayersAreSame));
                    return;
                }
                var type = ObjectToValidate.Type;
                // BackDrill is the only type with an extra rule; any other type passes once the
                // shared checks succeed.
                switch (type)
                {
                    case DrillSpanType.BackDrill:
                        ValidateBackDrillConfiguration(startLayer, stopLayer, validationResult);
                        break;
                }
            }
        }

        /// <summary>
        /// Validates the specified back drill configuration.
        /// </summary>
        /// <param name="startLayer">The starting layer.</param>
        /// <param name="stopLayer">The stopping layer.</param>
        /// <param name="validationResult">The result of the validation.</param>
        protected virtual void ValidateBackDrillConfiguration(ILayer startLayer, ILayer stopLayer, ValidationResult validationResult)
        {
            // A back drill may not stop on the top or bottom electric layer of the stack. Only the
            // stop layer is tested; the start layer has no such restriction here.
            if (stopLayer == StackInfo.TopElectricLayer || stopLayer == StackInfo.BotElectricLayer)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, nameof(IDrillSpanData.StopLayerId),
                    Properties.Resources.Validation_DrillSpan_StopLayerOuterElectric));
            }
        }

        /// <summary>
        /// Validates the duplication of the <see cref="IDrillSpan" />.
        /// </summary>
        /// <param name="validationResult">The validation result.</param>
        protected virtual void ValidateDuplication(ValidationResult validationResult)
        {
            // The span excludes itself by reference, and the rest are matched with
            // CompareConfigurations, which subclasses may redefine.
            var duplicatedDrillspans = Stack.DrillSpans.Where(x => x != ObjectToValidate).Where(x => CompareConfigurations(x, ObjectToValidate)).ToArray();
            if (duplicatedDrillspans.Any())
            {
                // Only the later copies are flagged. For example, if identical spans sit at
                // indices 0 and 3, validating index 3 gives index1 = 3 and index2 = 0, so it is
                // annotated, while validating index 0 gives 0 against 3 and adds nothing. With
                // copies at 0, 2 and 5, both 2 and 5 are flagged and 0 is kept.
                var index1 = Stack.DrillSpans.IndexByKey(ObjectToValidate.Id);
                var index2 = duplicatedDrillspans.Select(x => Stack.DrillSpans.IndexByKey(x.Id)).Min();
                if (index1 > index2)
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, propertyName: null,
                        errorMessage: Properties.Resources.Validation_DrillSpan_Duplicate));
            }
        }

        /// <summary>
        /// Compares the configurations.
        /// </summary>
        /// <param name="drillSpan1">The drill span1.</param>
        /// <param name="drillSpan2">The drill span2.</param>
        protected virtual bool CompareConfigurations(IDrillSpan drillSpan1, IDrillSpan drillSpan2)
        {
            // Spans of different types are never duplicates, even when their layers match.
            if (drillSpan1.Type != drillSpan2.Type)
                return false;

            // Direction is ignored: start A, stop B matches start B, stop A.
            bool isDuplicated = (drillSpan1.StartLayerId == drillSpan2.StartLayerId && drillSpan1.StopLayerId == drillSpan2.StopLayerId)
                            || (drillSpan1.StartLayerId == drillSpan2.StopLayerId && drillSpan1.StopLayerId == drillSpan2.StartLayerId);

            // For a symmetric span, its layers are also mapped to their symmetric master layers
            // and compared with the other span's raw ids in both directions. For example, a
            // symmetric span on two layers whose masters are L1 and L2 matches a plain span from
            // L1 to L2.
            if (drillSpan1.IsSymmetric)
            {
                var startMasterLayer = StackInfo.GetSymmetricMasterLayer(drillSpan1.StartLayerId);
                var stopMasterLayer = StackInfo.GetSymmetricMasterLayer(drillSpan1.StopLayerId);

                isDuplicated = isDuplicated
                            || (startMasterLayer.LayerId.Id == drillSpan2.StartLayerId && stopMasterLayer.LayerId.Id == drillSpan2.StopLayerId)
                            || (startMasterLayer.LayerId.Id == drillSpan2.StopLayerId && stopMasterLayer.LayerId.Id == drillSpan2.StartLayerId);
            }

            // The mirrored check gives the same answer whichever span is passed first. The master
            // layers of two symmetric spans are not compared with each other, only with the other
            // span's raw ids.
            if (drillSpan2.IsSymmetric)
            {
                var startMasterLayer = StackInfo.GetSymmetricMasterLayer(drillSpan2.StartLayerId);
                var stopMasterLayer = StackInfo.GetSymmetricMasterLayer(drillSpan2.StopLayerId);

                isDuplicated = isDuplicated
                            || (startMasterLayer.LayerId.Id == drillSpan1.StartLayerId && stopMasterLayer.LayerId.Id == drillSpan1.StopLayerId)
                            || (startMasterLayer.LayerId.Id == drillSpan1.StopLayerId && stopMasterLayer.LayerId.Id == drillSpan1.StartLayerId);
            }

            return isDuplicated;
        }
    }
}
