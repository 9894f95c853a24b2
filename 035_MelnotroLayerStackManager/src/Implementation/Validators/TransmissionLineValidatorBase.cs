/*
 * Checks a transmission line against the stackup document it belongs to and gathers every problem
 * as an annotation in one validation result, rather than stopping at the first. Validate is the
 * gate: only an enabled line that is the stackup's actual line for its id reaches
 * ValidateConfiguration. That method checks the reference layers, then calls the width, gap,
 * etch-factor and electric-parameter checks in that order. Each check is a protected virtual
 * method that adds to the shared ValidationResult, so a subclass can replace one step and keep the
 * others. The impedance profile is looked up once in the constructor and read later by the
 * tolerance check.
 */
using Melnotro.Infrastructure.Validation;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;

using Melnotro.LayerStackManager.Validation;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Properties;
using Melnotro.LayerStackManager.LayerSchema;



namespace Melnotro.LayerStackManager.Implementation.Validators
{
    /// <summary>
    /// Base validator for transmission lines. ObjectToValidate is the line and ValidationContext is
    /// the stackup document. Each annotation carries the object it concerns and the nameof of the
    /// property at fault, either on the line or on its ElectricParameters object.
    /// </summary>
    public class TransmissionLineValidatorBase : ValidatorBase<ITransmissionLine, IStackupDocument>
    {
        public TransmissionLineValidatorBase(ITransmissionLine objectToValidate, IStackupDocument validationContext)
            : base(objectToValidate, validationContext)
        {
            // This runs after the base constructor, so ObjectToValidate and ValidationContext are
            // already available. The profile is fetched by the ProfileId part of the line's id
            // once, here, and not at validation time.
            ImpedanceProfile = ValidationContext.Stackup.ImpedanceProfiles.GetByKey(ObjectToValidate.Id.ProfileId);
        }

        protected IStackup Stackup
        {
            get { return ValidationContext.Stackup; }
        }

        protected IImpedanceProfile ImpedanceProfile { get; }
        /// <summary>
        /// Null when the context does not implement IStackupDocumentInternal, because of the as
        /// cast.
        /// </summary>
        protected IStackupDocumentInternal Document => ValidationContext as IStackupDocumentInternal;
        /// <summary>
        /// Null when Document or its DocumentServices is null, through the null-conditional chain.
        /// </summary>
        protected IValidatorProvider ValidatorProvider => Document?.DocumentServices?.StackupValidatorProvider;

        public override IValidationResult Validate()
        {
            ValidationResult validationResult = new ValidationResult();

            // Objects which are not actually used in stackup do not need to be validated deeply
            if ((ObjectToValidate.IsEnabled) && (ObjectToValidate == Stackup.GetActualTransmissionLine(ObjectToValidate.Id)))
            {
                // The == compares interface references. A line that is enabled but is not the
                // object GetActualTransmissionLine returns for its id is skipped, and so is a
                // disabled line. In both cases an empty result is returned.
                ValidateConfiguration(validationResult);
            }

            return validationResult;
        }

        protected virtual void ValidateConfiguration(ValidationResult validationResult)
        {
            IStackup stackup = Stackup;

            ILayer traceLayer = stackup.GetLayer(new LayerId(ObjectToValidate.Id.LayerId, ObjectToValidate.Id.StackId));
            // A disabled trace layer ends validation here, before the width, gap, etch and
            // electric checks at the end of this method. Such a line therefore gets no annotations
            // at all.
            if (!traceLayer.IsEnabled)
            {
                return;
            }
            ILayerStackInfo stackInfo = Stackup.GetLayerStackInfo(ObjectToValidate.Id.StackId);
            // The master layer index gives the trace's position in the stack. The ordering checks
            // below treat a larger index as lower in the stack. The index is nullable, and a
            // lifted comparison with null is false, so a layer without an index never triggers an
            // order annotation.
            int? traceStackLayerIndex = stackInfo.GetMasterLayerIndex(traceLayer);

            // Reference layers are looked up in the trace's own stack. A reference id that is not
            // set gives a null layer without a lookup. For an id that is set, the not-found check
            // below treats a null result as an unknown layer.
            ILayer topRefLayer = ObjectToValidate.TopRefLayerId == null ? null : Stackup.GetLayer(new LayerId(ObjectToValidate.TopRefLayerId.Value, ObjectToValidate.Id.StackId));
            ILayer botRefLayer = ObjectToValidate.BottomRefLayerId == null ? null : Stackup.GetLayer(new LayerId(ObjectToValidate.BottomRefLayerId.Value, ObjectToValidate.Id.StackId));



            // A line needs at least one reference layer unless it is coplanar. When it has none,
            // both reference properties receive the same message so each field shows the problem.
            if ((ObjectToValidate.TopRefLayerId == null) && (ObjectToValidate.BottomRefLayerId == null) && (!ObjectToValidate.IsCoplanar))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                          nameof(ObjectToValidate.TopRefLayerId),
                                                                          Resources.Validation_TransmissionLine_TopAndBotRefEmpty));
                validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                          nameof(ObjectToValidate.BottomRefLayerId),
                                                                          Resources.Validation_TransmissionLine_TopAndBotRefEmpty));
            }
            else
            {
                // Every coplanar line reaches this branch, with or without reference layers. Its
                // clearance to the plane must be set and strictly positive: a clearance of 0 is
                // rejected just like a missing one.
                if ((ObjectToValidate.IsCoplanar) && ((ObjectToValidate.ClearanceToPlane == null) || (ObjectToValidate.ClearanceToPlane.Value.Value <= 0)))
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                              nameof(ObjectToValidate.ClearanceToPlane),
                                                                              Resources.Validation_TransmissionLine_InvalidClearanceToPlane));
                }

                if (ObjectToValidate.TopRefLayerId != null)
                {
                    // The else-if chain reports only the first failure for the top reference,
                    // checked in this order: not found, not electric, same layer as the trace,
                    // then position.
                    if (topRefLayer == null)
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                                  nameof(ObjectToValidate.TopRefLayerId),
                                                                                  Resources.Validation_TransmissionLine_TopRefNotFound));
                    else if (!topRefLayer.IsElectric())
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                                  nameof(ObjectToValidate.TopRefLayerId),
                                                                                  Resources.Validation_TransmissionLine_TopRefNotElectric));
                    else if (topRefLayer == traceLayer)
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                                  nameof(ObjectToValidate.TopRefLayerId),
                                                                                  Resources.Validation_TransmissionLine_TopRefAndTraceAreSame));
                    else
                    {
                        int? topRefStackLayerIndex = stackInfo.GetMasterLayerIndex(topRefLayer);
                        // The top reference must not lie below the trace. With the trace at index
                        // 3, a top reference at index 5 is reported, while one at index 2 is not.
                        if (topRefStackLayerIndex > traceStackLayerIndex)
                            validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                                      nameof(ObjectToValidate.TopRefLayerId),
                                                                                      Resources.Validation_TransmissionLine_TopRefBelowTrace));
                    }
                }
                if (ObjectToValidate.BottomRefLayerId != null)
                {
                    // Mirrors the top-reference chain, with the position test reversed.
                    if (botRefLayer == null)
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                                  nameof(ObjectToValidate.BottomRefLayerId),
                                                                                  Resources.Validation_TransmissionLine_BotRefNotFound));
                    else if (!botRefLayer.IsElectric())
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                                  nameof(ObjectToValidate.BottomRefLayerId),
                                                                                  Resources.Validation_TransmissionLine_BotRefNotElectric));
                    else if (botRefLayer == traceLayer)
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                                  nameof(ObjectToValidate.BottomRefLayerId),
                                                                                  Resources.Validation_TransmissionLine_BotRefAndTraceAreSame));
                    else
                    {
                        int? botRefStackLayerIndex = stackInfo.GetMasterLayerIndex(botRefLayer);
                        // With the trace at index 3, a bottom reference at index 1 is reported as
                        // above the trace, while one at index 5 is not.
                        if (botRefStackLayerIndex < traceStackLayerIndex)
                            validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                                      nameof(ObjectToValidate.BottomRefLayerId),
                                                                                      Resources.Validation_TransmissionLine_BotRefAboveTrace));
                    }
                }
                // This runs in addition to the per-reference chains, so a layer chosen for both
                // references can collect more than one annotation. For example, if that layer lies
                // above the trace, the bottom chain flags it as above the trace and this block
                // then flags both properties again.
                if ((topRefLayer != null) && (topRefLayer == botRefLayer))
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                              nameof(ObjectToValidate.TopRefLayerId),
                                                                              Resources.Validation_TransmissionLine_TopAndBotRefsAreSame));
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                              nameof(ObjectToValidate.BottomRefLayerId),
                                                                              Resources.Validation_TransmissionLine_TopAndBotRefsAreSame));
                }
            }

            // These four checks run in this order whatever the reference-layer checks found, and
            // each adds to the same result.
            ValidateTraceWidth(validationResult);
            ValidateTraceGap(validationResult);
            ValidateEtchFactor(validationResult);
            ValidateElectricParameters(validationResult);
        }

        protected virtual void ValidateTraceWidth(ValidationResult validationResult)
        {
            // A width is required only when the calculation mode is not TraceWidth; in that mode a
            // missing width is accepted. A null width and a width of zero or less produce
            // different messages.
            if (ObjectToValidate.CalcMode != TLCalculationMode.TraceWidth)
            {
                if (ObjectToValidate.TraceWidth == null)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                              nameof(ObjectToValidate.TraceWidth),
                                                                              Resources.Validation_TransmissionLine_WidthEmpty));
                }
                else if (ObjectToValidate.TraceWidth <= LengthValue.Zero)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                              nameof(ObjectToValidate.TraceWidth),
                                                                              Resources.Validation_TransmissionLine_WidthNotPositive));
                }
            }
        }
        protected virtual void ValidateTraceGap(ValidationResult validationResult)
        {
            // The gap is checked only for differential lines whose mode is not Geometric, so
            // single-ended lines are never checked for a gap. A null gap and a gap of zero or less
            // produce different messages.
            if ((ObjectToValidate.IsDifferential) && (ObjectToValidate.CalcMode != TLCalculationMode.Geometric))
            {
                if (ObjectToValidate.TraceGap == null)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                              nameof(ObjectToValidate.TraceGap),
                                                                              Resources.Validation_TransmissionLine_GapEmpty));
                }
                else if (ObjectToValidate.TraceGap <= LengthValue.Zero)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate,
                                                                              nameof(ObjectToValidate.TraceGap),
                                                                              Resources.Validation_TransmissionLine_GapNotPositive));
                }
            }
        }
        /// <summary>
        /// This class performs no checks here, so the etch factor is not validated unless a
        /// subclass overrides this hook.
        /// </summary>
        protected virtual void ValidateEtchFactor(ValidationResult validationResult)
        {
        }
        protected virtual void ValidateElectricParameters(ValidationResult validationResult)
        {
            // In Electric mode the impedance target is required and the other electric values are
            // only range-checked. In any other mode, the only thing reported here is a stored
            // calculation error.
            if(ObjectToValidate.CalcMode == TLCalculationMode.Electric)
            {
                // Differential lines are checked on Zdif and single-ended lines on Z; the other
                // impedance value is not looked at. These annotations are attached to the
                // ElectricParameters object, not to the line itself.
                if (ObjectToValidate.IsDifferential)
                {
                    ElectricResistanceValue? zdif = ObjectToValidate.ElectricParameters.Zdif;
                    if (zdif == null)
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                                  nameof(ObjectToValidate.ElectricParameters.Zdif),
                                                                                  Resources.Validation_TransmissionLine_ImpedanceEmpty));
                    }
                    else if (zdif <= ElectricResistanceValue.Zero)
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                                  nameof(ObjectToValidate.ElectricParameters.Zdif),
                                                                                  Resources.Validation_TransmissionLine_ImpedanceNotPositive));
                    }
                }
                else
                {
                    ElectricResistanceValue? z = ObjectToValidate.ElectricParameters.Z;
                    if (z == null)
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                                  nameof(ObjectToValidate.ElectricParameters.Z),
                                                                                  Resources.Validation_TransmissionLine_ImpedanceEmpty));
                    }
                    else if (z <= ElectricResistanceValue.Zero)
                    {
                        validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                                  nameof(ObjectToValidate.ElectricParameters.Z),
                                                                                  Resources.Validation_TransmissionLine_ImpedanceNotPositive));
                    }
                }
                PropagationDelayValue? tp = ObjectToValidate.ElectricParameters.TP;
                // Unlike the impedance, TP, L and C may be left empty. A lifted comparison with
                // null is false, so only a value that is set and is zero or negative gets an
                // annotation.
                if (tp <= PropagationDelayValue.Zero)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                              nameof(ObjectToValidate.ElectricParameters.TP),
                                                                              Resources.Validation_TransmissionLine_PropagationDelayNotPositive));
                }
                ElectricInductancePerUnitLengthValue? l = ObjectToValidate.ElectricParameters.L;
                if (l <= ElectricInductancePerUnitLengthValue.Zero)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                              nameof(ObjectToValidate.ElectricParameters.L),
                                                                              Resources.Validation_TransmissionLine_InductanceNotPositive));
                }
                ElectricCapacitancePerUnitLengthValue? c = ObjectToValidate.ElectricParameters.C;
                if (c <= ElectricCapacitancePerUnitLengthValue.Zero)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                              nameof(ObjectToValidate.ElectricParameters.C),
                                                                              Resources.Validation_TransmissionLine_CapacitanceNotPositive));
                }
            }
            else
            {
                // The pattern match limits this to the concrete DataModel.TransmissionLine type,
                // so other ITransmissionLine implementations never get a calculation-error
                // annotation. The null property name attaches the message to the parameters object
                // as a whole.
                if (ObjectToValidate is DataModel.TransmissionLine tl && tl.CalculationError != null)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                              null,
                                                                              tl.CalculationError));
                }
            }

            // The tolerance check runs in every calculation mode. Abs is applied so that negative
            // and positive deviations count alike. For example, an error of -12 against a
            // tolerance of 10 gives 12 > 10 and is reported, while -8 is not. If either value is
            // null, the lifted comparison is false and nothing is reported.
            RelativePercentValue? impErr = ObjectToValidate.ImpedanceError?.Abs();
            RelativePercentValue? toler = ImpedanceProfile.Tolerance;
            if (impErr > toler)
            {
                // The annotation goes on Zdif or Z to match the impedance value the line uses, in
                // the same way as the Electric-mode checks above.
                if (ObjectToValidate.IsDifferential)
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                              nameof(ObjectToValidate.ElectricParameters.Zdif),
                                                                              Resources.Validation_TransmissionLine_ImpedanceErrorExceedsTolerance));
                }
                else
                {
                    validationResult.Annotations.Add(new ValidationAnnotation(ObjectToValidate.ElectricParameters,
                                                                              nameof(ObjectToValidate.ElectricParameters.Z),
                                                                              Resources.Validation_TransmissionLine_ImpedanceErrorExceedsTolerance));
                }
            }
        }
    }
}
