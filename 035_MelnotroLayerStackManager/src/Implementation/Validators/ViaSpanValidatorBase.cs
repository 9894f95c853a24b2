/*
 * Checks one via span against the stackup document it belongs to and collects every problem it
 * finds into a single ValidationResult. The constructor finds the layer stack that owns the span,
 * and the other members read layers from that stack's info. Validate runs three checks in a fixed
 * order: name, layer configuration, then duplicates. The configuration check first confirms both
 * end layers exist and are electric, then sends the span to a type-specific rule. The duplicate
 * check compares the span with its siblings in the same stack, and mirrored layers count as the
 * same layer when a span is symmetric.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure.Validation;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Properties;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Validators
{
    /// <summary>
    /// Base validator for via spans; each check is a protected virtual method, so subclasses can
    /// replace one rule without copying Validate.
    /// </summary>
    public class ViaSpanValidatorBase : ValidatorBase<IViaSpan, IStackupDocument>
    {
        public ViaSpanValidatorBase(IViaSpan objectToValidate, IStackupDocument validationContext)
            : base(objectToValidate, validationContext)
        {
            // The stack is looked up once, here, by the stack id inside the span's id, so every
            // later check works on the stack found at construction time.
            Stack = validationContext.Stackup.Stacks.GetByKey(ObjectToValidate.ViaSpanId.StackId);
        }
        protected IStackup Stackup => ValidationContext.Stackup;
        protected ILayerStack Stack { get; }
        protected ILayerStackInfo StackInfo => Stack.LayerStackInfo;
        /// <summary>
        /// The context is cast with "as", so this is null when it does not implement the internal
        /// interface, and ValidatorProvider then yields null through its null-conditional chain.
        /// </summary>
        protected IStackupDocumentInternal Document => ValidationContext as IStackupDocumentInternal;
        protected IValidatorProvider ValidatorProvider => Document?.DocumentServices?.StackupValidatorProvider;

        #region ValidatorBase overrides

        /// <summary>
        /// Every check writes into one shared result, so the annotations from all three checks are
        /// returned together rather than stopping at the first error.
        /// </summary>
        public override IValidationResult Validate()
        {
            var result = new ValidationResult();
            ValidateName(result);
            ValidateConfiguration(result);
            ValidateDuplication(result);
            return result;
        }

        #endregion
        #region Validate impl

        /// <summary>
        /// Empty in the base class; a subclass that overrides it adds its name rules to the same
        /// result.
        /// </summary>
        protected virtual void ValidateName(ValidationResult validationResult)
        {
            // Nothing to do
        }

        protected virtual void ValidateConfiguration(ValidationResult validationResult)
        {
            var startLayer = StackInfo.GetLayer(ObjectToValidate.StartLayerId, false);
            var stopLayer = StackInfo.GetLayer(ObjectToValidate.StopLayerId, false);

            // Start and stop are checked separately, so one pass can report a missing or
            // non-electric layer on both fields at once.
            if (startLayer == null)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StartLayerId", Resources.Validation_ViaSpan_StartLayerNotFound, ValidationSeverity.Error));
            }
            else
            {
                if (!startLayer.IsElectric())
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StartLayerId", Resources.Validation_ViaSpan_StartLayerNotElectric, ValidationSeverity.Error));
            }

            if (stopLayer == null)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StopLayerId", Resources.Validation_ViaSpan_StopLayerNotFound, ValidationSeverity.Error));
            }
            else
            {
                if (!stopLayer.IsElectric())
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StopLayerId", Resources.Validation_ViaSpan_StopLayerNotElectric, ValidationSeverity.Error));
            }

            // The type-specific rules assume two distinct electric layers, so they run only when
            // both ends passed the checks above; otherwise only those errors are reported.
            if (startLayer != null && startLayer.IsElectric() && stopLayer != null && stopLayer.IsElectric())
            {
                // A span that starts and stops on the same layer gets the error on both fields,
                // and the return skips the type rule, which would only add confusing errors for
                // such a span.
                if (startLayer == stopLayer)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StartLayerId", Resources.Validation_ViaSpan_StartStopLayersAreSame, ValidationSeverity.Error));
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StopLayerId", Resources.Validation_ViaSpan_StartStopLayersAreSame, ValidationSeverity.Error));
                    return;
                }

                // A type with no case here gets no further configuration checks.
                switch (ObjectToValidate.Type)
                {
                    case ViaSpanType.Thru:
                        ValidateThruViaConfiguration(startLayer, stopLayer, validationResult);
                        return;
                    case ViaSpanType.Blind:
                        ValidateBlindViaConfiguration(startLayer, stopLayer, validationResult);
                        return;
                    case ViaSpanType.Buried:
                        ValidateBuriedViaConfiguration(startLayer, stopLayer, validationResult);
                        return;
                    case ViaSpanType.StackedMicroVia:
                        ValidateStackedMicroViaConfiguration(startLayer, stopLayer, validationResult);
                        return;
                    case ViaSpanType.SkipMicroVia:
                        ValidateSkipMicroViaConfiguration(startLayer, stopLayer, validationResult);
                        return;
                }
            }
        }

        /// <summary>
        /// A through via must run from outer electric layer to outer electric layer; each end that
        /// is not the top or bottom electric layer is flagged on its own field.
        /// </summary>
        protected virtual void ValidateThruViaConfiguration(ILayer startLayer, ILayer stopLayer, ValidationResult validationResult)
        {
            // Each flag is true when the layer is the stack's top or bottom electric layer; the
            // start and stop layers are already known to differ.
            var startLayerOuter = (startLayer == StackInfo.TopElectricLayer || startLayer == StackInfo.BotElectricLayer);
            var stopLayerOuter = (stopLayer == StackInfo.TopElectricLayer || stopLayer == StackInfo.BotElectricLayer);
            if (!startLayerOuter)
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StartLayerId", Resources.Validation_ViaSpan_StartLayerNotOuterElectric, ValidationSeverity.Error));
            if (!stopLayerOuter)
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StopLayerId", Resources.Validation_ViaSpan_StopLayerNotOuterElectric, ValidationSeverity.Error));
        }

        /// <summary>
        /// A blind via needs exactly one outer end: both inner or both outer is an error, and each
        /// case is reported on both fields because neither end alone is at fault.
        /// </summary>
        protected virtual void ValidateBlindViaConfiguration(ILayer startLayer, ILayer stopLayer, ValidationResult validationResult)
        {
            var startLayerOuter = (startLayer == StackInfo.TopElectricLayer || startLayer == StackInfo.BotElectricLayer);
            var stopLayerOuter = (stopLayer == StackInfo.TopElectricLayer || stopLayer == StackInfo.BotElectricLayer);

            if (!startLayerOuter && !stopLayerOuter)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StartLayerId", Resources.Validation_ViaSpan_StartAndStopLayersNotOuterElectric, ValidationSeverity.Error));
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StopLayerId", Resources.Validation_ViaSpan_StartAndStopLayersNotOuterElectric, ValidationSeverity.Error));
            }
            if (startLayerOuter && stopLayerOuter)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StartLayerId", Resources.Validation_ViaSpan_StartAndStopLayersOuterElectric, ValidationSeverity.Error));
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StopLayerId", Resources.Validation_ViaSpan_StartAndStopLayersOuterElectric, ValidationSeverity.Error));
            }
        }

        /// <summary>
        /// A buried via must have no outer end; each end on the top or bottom electric layer is
        /// flagged on its own field.
        /// </summary>
        protected virtual void ValidateBuriedViaConfiguration(ILayer startLayer, ILayer stopLayer, ValidationResult validationResult)
        {
            var startLayerOuter = (startLayer == StackInfo.TopElectricLayer || startLayer == StackInfo.BotElectricLayer);
            var stopLayerOuter = (stopLayer == StackInfo.TopElectricLayer || stopLayer == StackInfo.BotElectricLayer);
            if (startLayerOuter)
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StartLayerId", Resources.Validation_ViaSpan_StartLayerOuterElectric, ValidationSeverity.Error));
            if (stopLayerOuter)
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StopLayerId", Resources.Validation_ViaSpan_StopLayerOuterElectric, ValidationSeverity.Error));
        }

        protected virtual void ValidateStackedMicroViaConfiguration(ILayer startLayer, ILayer stopLayer, ValidationResult validationResult)
        {
            var electricSpanningLayers = StackInfo.GetSpanningLayers(ObjectToValidate).Where(l => l.IsElectric()).ToList();
            var prev = electricSpanningLayers.FirstOrDefault();
            var containsCores = false;
            var containsPreregs = false;
            foreach (var spanningLayer in electricSpanningLayers.Skip(1))
            {
                var layersBetween = StackInfo.GetLayersBetween(prev.Id, spanningLayer.Id);
                containsCores |= layersBetween.Count() > 1;
                containsPreregs |= layersBetween.Any(l => l.IsIsolationCore());
            }
        }

        protected virtual void ValidateStaggeredMicroViaConfiguration(ILayer startLayer, ILayer stopLayer, ValidationResult validationResult)
        {
            ValidateStackedMicroViaConfiguration(startLayer, stopLayer, validationResult);
        }

        protected virtual void ValidateSkipMicroViaConfiguration(ILayer startLayer, ILayer stopLayer, ValidationResult validationResult)
        {
            var electricSpanningLayers = StackInfo.GetSpanningLayers(ObjectToValidate).Where(l => l.IsElectric()).ToList();
            var prev = electricSpanningLayers.FirstOrDefault();
            var containsCores = false;
            var containsPreregs = false;
            foreach (var spanningLayer in electricSpanningLayers.Skip(1))
            {
                var layersBetween = StackInfo.GetLayersBetween(prev.Id, spanningLayer.Id);
                containsCores |= layersBetween.Count() > 1;
                containsPreregs |= layersBetween.Any(l => l.IsIsolationCore());
            }
            // The electric layers returned for the span must number exactly three; a list of two
            // or four marks both fields with an error.
            if (electricSpanningLayers.Count != 3)
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StartLayerId", Resources.Validation_ViaSpan_SkipMicroViaSpansNotOneElectric, ValidationSeverity.Error));
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, "StopLayerId", Resources.Validation_ViaSpan_SkipMicroViaSpansNotOneElectric, ValidationSeverity.Error));
            }
        }

        /// <summary>
        /// Flags duplicates so that only one span in each matching group stays unflagged; the span
        /// being validated is left out so it does not match itself.
        /// </summary>
        protected virtual void ValidateDuplication(ValidationResult validationResult)
        {
            var duplicates = Stack.ViaSpans.Where(x => x != ObjectToValidate).Where(x => CompareConfigurations(x, ObjectToValidate)).ToArray();
            if (duplicates.Any())
            {
                var objectIdx = Stack.ViaSpans.IndexByKey(ObjectToValidate.Id);
                // The earliest duplicate in the stack's list is the reference; for example, if
                // matching spans sit at indexes 0 and 2, validating index 2 gives 2 > 0 and is
                // flagged, while validating index 0 gives 0 > 2, which is false, so it is not.
                var duplicatesMinIdx = duplicates.Select(x => Stack.ViaSpans.IndexByKey(x.Id)).Min();
                var duplicate = Stack.ViaSpans[duplicatesMinIdx];
                // A symmetric span outranks a non-symmetric one whatever their order: the earlier
                // non-symmetric duplicate gets the annotation instead of this span.
                if ((ObjectToValidate.IsSymmetric && !duplicate.IsSymmetric))
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(duplicate, Resources.Validation_ViaSpan_Duplicate));
                }
                else if (objectIdx > duplicatesMinIdx)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate, Resources.Validation_ViaSpan_Duplicate));
                }
            }
        }

        /// <summary>
        /// Two spans match when their types are equal and their end layers are equal in either
        /// direction, so a span from A to B matches one from B to A.
        /// </summary>
        protected virtual bool CompareConfigurations(IViaSpan viaSpan1, IViaSpan viaSpan2)
        {
            if (viaSpan1.Type != viaSpan2.Type) return false;

            var equal = viaSpan1.StartLayerId == viaSpan2.StartLayerId && viaSpan1.StopLayerId == viaSpan2.StopLayerId ||
                        viaSpan1.StartLayerId == viaSpan2.StopLayerId && viaSpan1.StopLayerId == viaSpan2.StartLayerId;
            // For a symmetric span, its ends are also replaced by the layers
            // GetSymmetricMasterLayer returns and compared again; for example, if those layers for
            // ends L1 and L2 are L6 and L5, a span from L5 to L6 of the same type also matches.
            if (viaSpan1.IsSymmetric)
            {
                var startSym = StackInfo.GetSymmetricMasterLayer(viaSpan1.StartLayerId);
                var stopSym = StackInfo.GetSymmetricMasterLayer(viaSpan1.StopLayerId);
                equal |= startSym.LayerId.Id == viaSpan2.StartLayerId && stopSym.LayerId.Id == viaSpan2.StopLayerId ||
                         startSym.LayerId.Id == viaSpan2.StopLayerId && stopSym.LayerId.Id == viaSpan2.StartLayerId;
            }
            // The same mapping is applied from the other side, so the result does not depend on
            // which span is passed first.
            if (viaSpan2.IsSymmetric)
            {
                var startSym = StackInfo.GetSymmetricMasterLayer(viaSpan2.StartLayerId);
                var stopSym = StackInfo.GetSymmetricMasterLayer(viaSpan2.StopLayerId);
                equal |= startSym.LayerId.Id == viaSpan1.StartLayerId && stopSym.LayerId.Id == viaSpan1.StopLayerId ||
                         startSym.LayerId.Id == viaSpan1.StopLayerId && stopSym.LayerId.Id == viaSpan1.StartLayerId;
            }

            return equal;
        }

        #endregion


    }
}
