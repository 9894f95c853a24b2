/*
 * Presents one impedance profile and its transmission line from a stackup document as a single
 * editable entity with flat properties. Most setters store the new value in a local field and then
 * rebuild a complete profile or transmission-line data object. That object goes to the document's
 * profile editor or transmission-line editor inside UpdateSource. TraceThickness, TraceInverted
 * and CoatedHeight1 instead read layers, or write them through the layer editor. Initialize
 * subscribes to the background calculator's Completed event, RunImpedanceCalculator starts a run,
 * and the completion handler commits the results and resets the calculator. While IsDataChanging
 * is true, transmission-line setters only store values and send nothing to the editor.
 */
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ImpedanceCalculator;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Integrations.Impedance;
using Melnotro.LayerStackManager.Module.Properties;
using Melnotro.LayerStackManager.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
	public partial class ImpedanceEntityAdapter : BaseLayerStackEntityAdapter, ILayerStackImpedanceEntity, ILayerStackEntity
	{
		/// <summary>
		/// These backing fields hold the values shown for editing. They can differ from the source
		/// profile and line whenever a push is skipped, for example when an editor is missing or
		/// IsDataChanging is true.
		/// </summary>
		private string name;

		private ImpedanceProfileType type;

		private ElectricResistanceValue impedance;

		private RelativePercentValue tolerance;

		private TLCalculationMode calcMode;

		private LengthValue? traceWidth;

		private LengthValue? traceGap;

		private DimensionlessValue? etchFactor;

		private PropagationDelayValue? propagationDelay;

		private ElectricInductancePerUnitLengthValue? inductance;

		private ElectricCapacitancePerUnitLengthValue? capacitance;

		private ElectricResistanceValue? transmissionImpedance;

		/// <summary>
		/// Written by the CoatedHeight2 setter and also directly by the CoatedHeight1 setter, which
		/// copies the same value here after changing the coated layer.
		/// </summary>
		private LengthValue? coatedHeight2;

		private LengthValue? clearanceToPlane;

		/// <summary>
		/// The setter stores the name and sends the whole profile through UpdateSourceProfile,
		/// where the name becomes CustomName. If there is no profile editor, only the local field
		/// changes.
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				UpdateSourceProfile("Name");
			}
		}

		public ImpedanceProfileType Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
				UpdateSourceProfile("Type");
			}
		}

		public ElectricResistanceValue Impedance
		{
			get
			{
				return impedance;
			}
			set
			{
				impedance = value;
				UpdateSourceProfile("Impedance");
			}
		}

		public RelativePercentValue Tolerance
		{
			get
			{
				return tolerance;
			}
			set
			{
				tolerance = value;
				UpdateSourceProfile("Tolerance");
			}
		}

		/// <summary>
		/// Tests the same condition UpdateSourceProfile checks, so it is true exactly when profile
		/// setters can reach the document.
		/// </summary>
		public bool CanEdit
		{
			get
			{
				return StackupDocument?.DocumentServices?.ImpedanceProfileEditor != null;
			}
		}

		public bool IsImpedanceProfileSelected
		{
			get;
			set;
		}

		/// <summary>
		/// Must be set before a profile setter runs with an editor present, because
		/// GetSourceProfileData reads its Id and AutoName.
		/// </summary>
		public IImpedanceProfile SourceImpedanceProfile
		{
			get;
			set;
		}

		public bool IsTransmissionLineEnabled
		{
			get;
			set;
		}

		public bool IsTransmissionLineSelected
		{
			get;
			set;
		}

		/// <summary>
		/// Getters fall back to defaults when this is null. UpdateTransimssionLine and the plating
		/// and solder-mask updates dereference it inside their delegates, so it must be set before
		/// those setters push.
		/// </summary>
		public ITransmissionLine SourceTransmissionLine
		{
			get;
			set;
		}

		public TLConfig TLConfig
		{
			get;
			set;
		}

		public bool CanEditImpedance
		{
			get;
			set;
		}

		public bool CanEditWidth
		{
			get;
			set;
		}

		public bool CanEditTransmission
		{
			get;
			set;
		}

		public bool CanEditGap
		{
			get;
			set;
		}

		public CalculationModeItem[] AvailableCalculationModes
		{
			get;
			set;
		}

		public RelativePercentValue? ImpedanceError
		{
			get;
			set;
		}

		/// <summary>
		/// In Propagation mode UpdateTransimssionLine writes this as Z, or for a differential line
		/// writes half of it as Zo.
		/// </summary>
		public ElectricResistanceValue? TransmissionImpedance
		{
			get
			{
				return transmissionImpedance;
			}
			set
			{
				transmissionImpedance = value;
				UpdateTransimssionLine();
			}
		}

		public TLCalculationMode CalcMode
		{
			get
			{
				return calcMode;
			}
			set
			{
				calcMode = value;
				UpdateTransimssionLine();
			}
		}

		public LengthValue? TraceWidth
		{
			get
			{
				return traceWidth;
			}
			set
			{
				traceWidth = value;
				UpdateTransimssionLine();
			}
		}

		/// <summary>
		/// Recomputed on every read as the thickness of the line's own layer plus the thickness of
		/// the plating layer, with a missing layer counting as zero. For example, a 35 µm trace
		/// layer with plating on and a 25 µm plating layer gives 60 µm, and with plating off it
		/// gives 35 µm.
		/// </summary>
		public LengthValue? TraceThickness
		{
			get
			{
				ILayer sourceTransmissionLineLayer = GetSourceTransmissionLineLayer();
				ILayer transmissionLinePlatingLayer = GetTransmissionLinePlatingLayer();
				return new LengthValue?(((sourceTransmissionLineLayer != null) ? sourceTransmissionLineLayer.Thickness : LengthValue.Zero) + ((transmissionLinePlatingLayer != null) ? transmissionLinePlatingLayer.Thickness : LengthValue.Zero));
			}
		}

		/// <summary>
		/// Needs a layer editor and a CopperOrientation entry in the layer type's default
		/// properties. The final answer comes from the editor's CanEditProperty for that property
		/// id.
		/// </summary>
		public bool CanEditTraceInverted
		{
			get
			{
				if (StackupDocument == null || ((IStackupDocument)StackupDocument).DocumentEditor == null || ((IStackupDocument)StackupDocument).DocumentEditor.LayerEditor == null)
				{
					return false;
				}
				ILayer sourceTransmissionLineLayer = GetSourceTransmissionLineLayer();
				if (sourceTransmissionLineLayer != null)
				{
					IPropertyMetadata orDefault = sourceTransmissionLineLayer.Type.DefaultProperties.Dictionary.GetOrDefault("CopperOrientation", null);
					if (orDefault != null)
					{
						return ((IStackupDocument)StackupDocument).DocumentEditor.LayerEditor.CanEditProperty(sourceTransmissionLineLayer.LayerId, orDefault.Id);
					}
				}
				return false;
			}
		}

		public bool TraceInverted
		{
			get
			{
				// No backing field: the value is read each time from the layer's
				// CopperOrientation, and it is false when the layer or the property is absent.
				ILayer sourceTransmissionLineLayer = GetSourceTransmissionLineLayer();
				if (sourceTransmissionLineLayer == null)
				{
					return false;
				}
				return sourceTransmissionLineLayer.Properties.ContainsKey("CopperOrientation") && sourceTransmissionLineLayer.GetCooperOrientation() == LayerSchema.CopperOrientation.InvertedMicrostrip;
			}
			set
			{
				// Writes the orientation straight through the layer editor rather than through
				// UpdateSource. It does nothing when the layer lacks a CopperOrientation property.
				ILayer sourceTransmissionLineLayer = GetSourceTransmissionLineLayer();
				if (sourceTransmissionLineLayer != null && sourceTransmissionLineLayer.Properties.ContainsKey("CopperOrientation"))
				{
					LayerSchema.CopperOrientation copperOrientation = value ? LayerSchema.CopperOrientation.InvertedMicrostrip : LayerSchema.CopperOrientation.Microstrip;
					LayerData layerData = ((IStackupDocument)StackupDocument).DocumentEditor.LayerEditor.GetLayerData(sourceTransmissionLineLayer.LayerId);
					layerData.Properties["CopperOrientation"] = copperOrientation;
					((IStackupDocument)StackupDocument).DocumentEditor.LayerEditor.UpdateLayer(layerData, sourceTransmissionLineLayer.LayerId.StackId, null);
				}
			}
		}

		public DimensionlessValue? EtchFactor
		{
			get
			{
				return etchFactor;
			}
			set
			{
				etchFactor = value;
				UpdateTransimssionLine();
			}
		}

		public LengthValue? TraceGap
		{
			get
			{
				return traceGap;
			}
			set
			{
				traceGap = value;
				UpdateTransimssionLine();
			}
		}

		public LengthValue? CoatedHeight1
		{
			get
			{
				// Reads the coated layer's thickness, or null when the line has no coated layer.
				ILayer coatedLayer = GetCoatedLayer();
				return coatedLayer?.Thickness;
			}
			set
			{
				// The layer thickness is written only when the layer exists, has a Thickness
				// property and the value is not null. The coatedHeight2 field is assigned
				// directly, so no second push happens through its setter. UpdateTransimssionLine
				// runs in every case, even when the layer write was skipped.
				ILayer coatedLayer = GetCoatedLayer();
				if (coatedLayer != null && coatedLayer.Properties.ContainsKey("Thickness") && value.HasValue)
				{
					LayerData layerData = ((IStackupDocument)StackupDocument).DocumentEditor.LayerEditor.GetLayerData(coatedLayer.LayerId);
					layerData.Properties["Thickness"] = value.Value;
					((IStackupDocument)StackupDocument).DocumentEditor.LayerEditor.UpdateLayer(layerData, coatedLayer.LayerId.StackId, null);
					coatedHeight2 = value;
				}
				UpdateTransimssionLine();
			}
		}

		public LengthValue? CoatedHeight2
		{
			get
			{
				return coatedHeight2;
			}
			set
			{
				coatedHeight2 = value;
				UpdateTransimssionLine();
			}
		}

		public LengthValue? ClearanceToPlane
		{
			get
			{
				return clearanceToPlane;
			}
			set
			{
				clearanceToPlane = value;
				UpdateTransimssionLine();
			}
		}

		/// <summary>
		/// True only when the stackup reports a related plating line for the source line.
		/// </summary>
		public bool CanUseCopperPlating
		{
			get
			{
				return GetRelatedTransmissionLinePlating() != null;
			}
		}

		public bool UseCopperPlating
		{
			// No local field: the value is read from the source line, and the setter pushes a copy
			// of the source line with only the plating flag changed.
			get
			{
				return SourceTransmissionLine?.HasPlating ?? false;
			}
			set
			{
				UpdateTransmissionLineHasPlating(value);
			}
		}

		public bool CanUseSolderMask
		{
			// True only when the source line has a CoatedLayerId that resolves to a layer in its
			// stack.
			get
			{
				return GetCoatedLayer() != null;
			}
		}

		public bool UseSolderMask
		{
			get
			{
				return SourceTransmissionLine?.UseSolderMask ?? false;
			}
			set
			{
				UpdateTransmissionLineUseSolderMask(value);
			}
		}

		public PropagationDelayValue? PropagationDelay
		{
			get
			{
				return propagationDelay;
			}
			set
			{
				propagationDelay = value;
				UpdateTransimssionLine();
			}
		}

		public ElectricInductancePerUnitLengthValue? Inductance
		{
			get
			{
				return inductance;
			}
			set
			{
				inductance = value;
				UpdateTransimssionLine();
			}
		}

		public ElectricCapacitancePerUnitLengthValue? Capacitance
		{
			get
			{
				return capacitance;
			}
			set
			{
				capacitance = value;
				UpdateTransimssionLine();
			}
		}

		/// <summary>
		/// Starts with the annotations that target the line itself. It then re-targets annotations
		/// on its electric parameters at this adapter under its own property names. Z, Zdif and
		/// annotations without a property name map to TransmissionImpedance, TP to
		/// PropagationDelay, L to Inductance and C to Capacitance. Any other property name is
		/// dropped.
		/// </summary>
		public IValidationResult TraceImpedanceValidationResults
		{
			get
			{
				if (SourceTransmissionLine == null)
				{
					return null;
				}
				ValidationResult validationResult = new ValidationResult(StackupDocument.ValidationResult.ValidationContext, StackupDocument.ValidationResult.GetAnnotationsForTarget(SourceTransmissionLine));
				foreach (ValidationAnnotation annotation in StackupDocument.ValidationResult.GetAnnotationsForTarget(SourceTransmissionLine.ElectricParameters))
				{
					switch (annotation.PropertyName)
					{
					case null:
					case "Z":
					case "Zdif":
						validationResult.Annotations.Add(new ValidationAnnotation(this, "TransmissionImpedance", annotation.Content, annotation.Severity));
						break;
					case "TP":
						validationResult.Annotations.Add(new ValidationAnnotation(this, "PropagationDelay", annotation.Content, annotation.Severity));
						break;
					case "L":
						validationResult.Annotations.Add(new ValidationAnnotation(this, "Inductance", annotation.Content, annotation.Severity));
						break;
					case "C":
						validationResult.Annotations.Add(new ValidationAnnotation(this, "Capacitance", annotation.Content, annotation.Severity));
						break;
					}
				}
				return validationResult;
			}
		}

		/// <summary>
		/// Returns the profile's annotations unchanged, or null when no profile is attached.
		/// </summary>
		public IValidationResult ImpedanceProfileValidationResults
		{
			get
			{
				if (SourceImpedanceProfile == null)
				{
					return null;
				}
				return new ValidationResult(StackupDocument.ValidationResult.ValidationContext, StackupDocument.ValidationResult.GetAnnotationsForTarget(SourceImpedanceProfile));
			}
		}

		/// <summary>
		/// False when there is no calculator or when it is not an
		/// IBackgroundTransmissionLineCalculator.
		/// </summary>
		public bool IsCalculatorTimeout
		{
			get
			{
				if (StackupDocument != null && StackupDocument.DocumentServices != null && StackupDocument.DocumentServices.TransmissionLineCalculator != null)
				{
					IBackgroundTransmissionLineCalculator backgroundTransmissionLineCalculator = StackupDocument.DocumentServices.TransmissionLineCalculator as IBackgroundTransmissionLineCalculator;
					if (backgroundTransmissionLineCalculator != null)
					{
						return backgroundTransmissionLineCalculator.IsTimeOut;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Same guards as IsCalculatorTimeout, reporting IsBusy instead.
		/// </summary>
		public bool IsCalculatorRunning
		{
			get
			{
				if (StackupDocument != null && StackupDocument.DocumentServices != null && StackupDocument.DocumentServices.TransmissionLineCalculator != null)
				{
					IBackgroundTransmissionLineCalculator backgroundTransmissionLineCalculator = StackupDocument.DocumentServices.TransmissionLineCalculator as IBackgroundTransmissionLineCalculator;
					if (backgroundTransmissionLineCalculator != null)
					{
						return backgroundTransmissionLineCalculator.IsBusy;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Returns false while data is missing or the calculator is running. A timeout counts as
		/// outdated before any line is inspected.
		/// </summary>
		public bool IsResultOutdated
		{
			get
			{
				if (StackupDocument == null || ((IStackupDocument)StackupDocument).Stackup == null || ((IStackupDocument)StackupDocument).Stackup.TransmissionLines == null || IsCalculatorRunning)
				{
					return false;
				}
				if (IsCalculatorTimeout)
				{
					return true;
				}
				// Only enabled lines that have a TLConfig are checked. A line is stale if it has
				// no electric parameters, or has neither Z nor Zdif and no calculation error. For
				// example, Z null, Zdif null and an empty CalculationError means outdated, while
				// the same line with an error message does not.
				if (Enumerable.Any(Enumerable.Where(((IStackupDocument)StackupDocument).Stackup.TransmissionLines, (ITransmissionLine x) => x.IsEnabled && x.TLConfig != null), (ITransmissionLine x) => (x.ElectricParameters != null) ? (!x.ElectricParameters.Z.HasValue && !x.ElectricParameters.Zdif.HasValue && string.IsNullOrEmpty(x.CalculationError)) : true))
				{
					return true;
				}
				return false;
			}
		}

		public bool IsDataChanging
		{
			get;
			set;
		}

		public ImpedanceEntityAdapter()
			: base(ObjectType.Impedance)
		{
			IsDataChanging = false;
		}

		/// <summary>
		/// The base call runs first so that StackupDocument is available for the lookup below. Each
		/// call to Initialize adds one more Completed handler.
		/// </summary>
		public override void Initialize(IStackupDocument stackupDocument, ILayerStack selectedStack, IUndoRecorder recorder, IUIService ui, IMessenger messenger)
		{
			base.Initialize(stackupDocument, selectedStack, recorder, ui, messenger);
			IBackgroundTransmissionLineCalculator backgroundTransmissionLineCalculator = StackupDocument?.DocumentServices?.TransmissionLineCalculator as IBackgroundTransmissionLineCalculator;
			if (backgroundTransmissionLineCalculator != null)
			{
				backgroundTransmissionLineCalculator.Completed += BackgroundCalculator_Completed;
			}
		}

		/// <summary>
		/// Acts only when the calculator reports IsDone. The results are committed inside an editor
		/// scope wrapped in UpdateSource, here with the flag true where the other callers pass
		/// false. SetReadyToRun runs after the commit.
		/// </summary>
		private void BackgroundCalculator_Completed(object sender, EventArgs e)
		{
			IBackgroundTransmissionLineCalculator backgroundCalculator = StackupDocument.DocumentServices.TransmissionLineCalculator as IBackgroundTransmissionLineCalculator;
			if (backgroundCalculator != null && backgroundCalculator.IsDone)
			{
				UpdateSource(string.Format(Resources.Calculator_CommitChanges), delegate
				{
					using (IEditorScope editorScope = StackupDocument.BeginEditorScope(null))
					{
						backgroundCalculator.CommitChanges();
						editorScope.Complete();
					}
				}, true);
				backgroundCalculator.SetReadyToRun();
			}
		}

		/// <summary>
		/// Returns null without a source line or stackup; otherwise asks the stackup for the
		/// plating line related to the source line's Id.
		/// </summary>
		private ITransmissionLine GetRelatedTransmissionLinePlating()
		{
			if (SourceTransmissionLine == null || (StackupDocument?.Stackup) == null)
			{
				return null;
			}
			return StackupDocument.Stackup.GetRelatedTransmissionLinePlating(SourceTransmissionLine.Id);
		}

		/// <summary>
		/// Rebuilds the data from the source line, passing the current UseSolderMask so only the
		/// plating flag changes.
		/// </summary>
		private void UpdateTransmissionLineHasPlating(bool value)
		{
			UpdateSource(string.Format(Resources.UIAction_ChangeTransmissionLineProperty), delegate
			{
				StackupDocument.DocumentServices.TransmissionLineEditor.UpdateTransmissionLine(GetSourceTransmissionLineData(SourceTransmissionLine, value, UseSolderMask));
			}, false);
		}

		/// <summary>
		/// Mirror of the plating update: passes the current UseCopperPlating so only the
		/// solder-mask flag changes.
		/// </summary>
		private void UpdateTransmissionLineUseSolderMask(bool value)
		{
			UpdateSource(string.Format(Resources.UIAction_ChangeTransmissionLineProperty), delegate
			{
				StackupDocument.DocumentServices.TransmissionLineEditor.UpdateTransmissionLine(GetSourceTransmissionLineData(SourceTransmissionLine, UseCopperPlating, value));
			}, false);
		}

		/// <summary>
		/// Pushes nothing when the transmission-line editor is missing or IsDataChanging is set.
		/// This lets fields be filled without each assignment producing an edit.
		/// </summary>
		private void UpdateTransimssionLine()
		{
			if (StackupDocument?.DocumentServices?.TransmissionLineEditor != null && !IsDataChanging)
			{
				UpdateSource(string.Format(Resources.UIAction_ChangeTransmissionLineProperty), delegate
				{
					// Starts from a clone of the line's current parameters, or a fresh set when it
					// has none. TP, L, C and the impedance are overwritten only in Propagation
					// mode. Width, gap, etch factor, coated heights and clearance are sent from
					// the adapter in every mode.
					TLElectricParameters tLElectricParameters = SourceTransmissionLine.ElectricParameters?.Clone() ?? new TLElectricParameters();
					if (CalcMode == TLCalculationMode.Propagation)
					{
						tLElectricParameters.TP = PropagationDelay;
						tLElectricParameters.L = Inductance;
						tLElectricParameters.C = Capacitance;
						if (SourceTransmissionLine.IsDifferential)
						{
							ElectricResistanceValue? differentialImpedance = TransmissionImpedance;
							// Differential impedance is halved into Zo; for example 100 Ω becomes
							// 50 Ω, and null stays null.
							tLElectricParameters.Zo = ((!differentialImpedance.HasValue) ? null : new ElectricResistanceValue?(differentialImpedance.GetValueOrDefault() * 0.5));
						}
						else
						{
							tLElectricParameters.Z = TransmissionImpedance;
						}
					}
					StackupDocument.DocumentServices.TransmissionLineEditor.UpdateTransmissionLine(GetSourceTransmissionLineData(tLElectricParameters));
				}, false);
			}
		}

		/// <summary>
		/// Copies geometry, parameters and calculation mode from the given line, and takes only the
		/// two flags from the arguments. Coated heights and clearance come from the adapter, and
		/// CoatedLayerId is read from SourceTransmissionLine rather than from the argument.
		/// </summary>
		private ITransmissionLineData GetSourceTransmissionLineData(ITransmissionLine transmissionLine, bool hasPlating, bool useSolderMask)
		{
			return new TransmissionLineData
			{
				Id = transmissionLine.Id,
				CalcMode = transmissionLine.CalcMode,
				BottomRefLayerId = transmissionLine.BottomRefLayerId,
				ElectricParameters = transmissionLine.ElectricParameters,
				EtchFactor = transmissionLine.EtchFactor,
				ImpedanceError = transmissionLine.ImpedanceError,
				IsDifferential = transmissionLine.IsDifferential,
				IsEnabled = transmissionLine.IsEnabled,
				HasPlating = hasPlating,
				UseSolderMask = useSolderMask,
				TLTypeName = transmissionLine.TLTypeName,
				TopRefLayerId = transmissionLine.TopRefLayerId,
				TraceGap = transmissionLine.TraceGap,
				TraceWidth = transmissionLine.TraceWidth,
				CoatedHeight1 = CoatedHeight1,
				CoatedHeight2 = CoatedHeight2,
				ClearanceToPlane = ClearanceToPlane,
				CoatedLayerId = SourceTransmissionLine.CoatedLayerId
			};
		}

		/// <summary>
		/// Identity, reference layers, differential and enabled state come from the source line.
		/// Calculation mode, etch factor, width, gap, flags, coated heights and clearance come from
		/// the adapter's current values.
		/// </summary>
		private ITransmissionLineData GetSourceTransmissionLineData(TLElectricParameters electricParameters)
		{
			return new TransmissionLineData
			{
				Id = SourceTransmissionLine.Id,
				CalcMode = CalcMode,
				BottomRefLayerId = SourceTransmissionLine.BottomRefLayerId,
				ElectricParameters = electricParameters,
				EtchFactor = EtchFactor,
				ImpedanceError = SourceTransmissionLine.ImpedanceError,
				IsDifferential = SourceTransmissionLine.IsDifferential,
				IsEnabled = SourceTransmissionLine.IsEnabled,
				TLTypeName = SourceTransmissionLine.TLTypeName,
				HasPlating = UseCopperPlating,
				UseSolderMask = UseSolderMask,
				TopRefLayerId = SourceTransmissionLine.TopRefLayerId,
				TraceGap = TraceGap,
				TraceWidth = TraceWidth,
				CoatedHeight1 = CoatedHeight1,
				CoatedHeight2 = CoatedHeight2,
				ClearanceToPlane = ClearanceToPlane,
				CoatedLayerId = SourceTransmissionLine.CoatedLayerId
			};
		}

		/// <summary>
		/// The property name fills the undo description format. All profile fields are sent
		/// together, not just the changed one.
		/// </summary>
		private void UpdateSourceProfile(string propertyName)
		{
			if (StackupDocument == null || StackupDocument.DocumentServices == null || StackupDocument.DocumentServices.ImpedanceProfileEditor == null)
			{
				return;
			}
			UpdateSource(string.Format(Resources.UIAction_ChangeImpedanceProfileProperty, propertyName), delegate
			{
				StackupDocument.DocumentServices.ImpedanceProfileEditor.UpdateImpedanceProfile(GetSourceProfileData());
			}, false);
		}

		private IImpedanceProfileData GetSourceProfileData()
		{
			// AutoName is carried over unchanged from the source profile, while the adapter's Name
			// is sent as CustomName.
			return new ImpedanceProfileData
			{
				Id = SourceImpedanceProfile.Id,
				AutoName = SourceImpedanceProfile.AutoName,
				CustomName = Name,
				Type = Type,
				Tolerance = Tolerance,
				Impedance = Impedance
			};
		}

		/// <summary>
		/// Looks up the layer whose Id equals the line's LayerId among the layers of the line's
		/// stack. Returns null when the line, document or stackup is missing or no layer matches.
		/// </summary>
		private ILayer GetSourceTransmissionLineLayer()
		{
			if (SourceTransmissionLine == null || StackupDocument == null || ((IStackupDocument)StackupDocument).Stackup == null)
			{
				return null;
			}
			List<ILayer> list = ((IStackupDocument)StackupDocument).Stackup.GetLayersOfStack(SourceTransmissionLine.Id.StackId, true, null).ToList();
			// A negative index means no match and is handled just below.
			int num = list.FirstIndexWhere((ILayer x) => x.Id.Equals(SourceTransmissionLine.Id.LayerId));
			if (num < 0)
			{
				return null;
			}
			return list[num];
		}

		/// <summary>
		/// Returns a layer only when a related plating line exists and UseCopperPlating is on.
		/// Otherwise TraceThickness counts no plating.
		/// </summary>
		private ILayer GetTransmissionLinePlatingLayer()
		{
			if (SourceTransmissionLine == null || StackupDocument == null || ((IStackupDocument)StackupDocument).Stackup == null)
			{
				return null;
			}
			ITransmissionLine relatedTransmissionLinePlating = GetRelatedTransmissionLinePlating();
			if (relatedTransmissionLinePlating == null || !UseCopperPlating)
			{
				return null;
			}
			return ((IStackupDocument)StackupDocument).Stackup.GetLayer(relatedTransmissionLinePlating.Id.FullLayerId);
		}

		/// <summary>
		/// The coated layer is addressed by the line's CoatedLayerId within the same stack as the
		/// line. Returns null when that id is absent.
		/// </summary>
		private ILayer GetCoatedLayer()
		{
			if (SourceTransmissionLine == null || StackupDocument == null || ((IStackupDocument)StackupDocument).Stackup == null || !SourceTransmissionLine.CoatedLayerId.HasValue)
			{
				return null;
			}
			return ((IStackupDocument)StackupDocument).Stackup.GetLayer(new LayerId(SourceTransmissionLine.CoatedLayerId.Value, SourceTransmissionLine.Id.StackId));
		}

		/// <summary>
		/// Does nothing unless the document's calculator is a background calculator. Inside an
		/// editor scope opened for impedance calculation, it resets the calculator, sets the
		/// timeout delay to zero and posts the pending data changes using the scope as transaction
		/// context. Results arrive later through BackgroundCalculator_Completed.
		/// </summary>
		public void RunImpedanceCalculator()
		{
			if (StackupDocument != null && StackupDocument.DocumentServices != null && StackupDocument.DocumentServices.TransmissionLineCalculator != null)
			{
				IBackgroundTransmissionLineCalculator backgroundTransmissionLineCalculator = StackupDocument.DocumentServices.TransmissionLineCalculator as IBackgroundTransmissionLineCalculator;
				if (backgroundTransmissionLineCalculator != null)
				{
					using (IEditorScope editorScope = StackupDocument.BeginEditorScope(TransmissionCalculationType.Impedance))
					{
						backgroundTransmissionLineCalculator.SetReadyToRun();
						backgroundTransmissionLineCalculator.TimeoutDelayInMS = 0;
						((ITransmissionLineCalculator)backgroundTransmissionLineCalculator).PostProcessDataChanges((IStackupDataTransactionContext)editorScope);
						editorScope.Complete();
					}
				}
			}
		}
	}
}
