/*
 * Exposes the settings of a layer stack and its stackup as settable properties, and each setter
 * writes the change back into the stackup document through its editors inside an undo scope.
 * Initialize must run first to supply the document, selected stack, undo recorder, UI service and
 * messenger. The name and flex setters update only the selected stack through UpdateSourceStack.
 * The symmetry, library-compliance and roughness setters go through UpdateStackupData, which
 * rewrites the stackup and then every stack. Both paths do nothing while Initializing is true, so
 * values can be loaded without producing edits.
 */
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Services;
using System;

using Properties = Melnotro.LayerStackManager.Module.Properties;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Adapters
{
	public partial class BaseLayerStackEntityAdapter : ILayerStackEntity
	{
		protected IMessenger Messenger { get; private set; }
		protected IUndoRecorder UndoRecorder { get; private set; }
		protected IUIService Uiservice { get; private set; }

		protected IStackupDocumentInternal StackupDocument { get; private set; }
		protected ILayerStack SelectedStack { get; private set; }
		
		/// <summary>
		/// While true, setters only store their values: UpdateStackupData, UpdateSourceStack and
		/// UpdateSource all return early, so no edit or undo frame is produced.
		/// </summary>
		public bool Initializing { get; set; }

		public int? ElectricLayersCount { get; set; }
		public int? IsolationLayersCount { get; set; }
		public LengthValue? TotalThickness { get; set; }
		public LengthValue? ElectricLayersThickness { get; set; }
		public LengthValue? IsolationLayersThickness { get; set; }

		private readonly ObjectType objectType;

		public BaseLayerStackEntityAdapter(ObjectType objectType)
		{
			this.objectType = objectType;
		}

		public virtual void Initialize(IStackupDocument stackupDocument, ILayerStack selectedStack, 
			IUndoRecorder recorder, IUIService ui, IMessenger messenger)
		{
			// The cast yields null for a document that is not an IStackupDocumentInternal, and the
			// update paths then return early because StackupDocument?.Stackup is null.
			StackupDocument = stackupDocument as IStackupDocumentInternal;
			SelectedStack = selectedStack;
			Messenger = messenger;
			UndoRecorder = recorder;
			Uiservice = ui;
		}

		private partial class LayerStackAdapter : ILayerStackData
		{
			private ILayerStack layerStack;

			/// <summary>
			/// Name and IsFlex are copied here so a caller can override them before the editor
			/// reads them, while Id, Type, IsManaged and the lists read the wrapped stack live.
			/// </summary>
			public LayerStackAdapter(ILayerStack layerStack)
			{
				this.layerStack = layerStack;
				Name = layerStack.Name;
				IsFlex = layerStack.IsFlex;
			}

			public Guid Id => layerStack.Id;

			public string Name { get; set; }

			public LayerStackType Type => layerStack.Type;

			/// <summary>
			/// Not a copy: setting IsSymmetric, as GetLayerStackData does, writes straight to the
			/// wrapped stack itself.
			/// </summary>
			public bool IsSymmetric
			{
				get { return layerStack.IsSymmetric; }
				set { layerStack.IsSymmetric = value; }
			}

			public bool IsFlex { get; set; }
			public bool IsManaged => layerStack.IsManaged;

			/// <summary>
			/// Each list is a read-only view of the stack's own list, typed as the data interface.
			/// </summary>
			public IReadOnlyHashedList<Guid, ILayerData> Layers => layerStack.Layers
				.AsGeneralizedReadOnlyHashedList<Guid, ILayer, ILayerData>();

			public IReadOnlyHashedList<Guid, IViaSpanData> ViaSpans => layerStack.ViaSpans
				.AsGeneralizedReadOnlyHashedList<Guid, IViaSpan, IViaSpanData>();

			public IReadOnlyHashedList<Guid, IDrillSpanData> DrillSpans => layerStack.DrillSpans
				.AsGeneralizedReadOnlyHashedList<Guid, IDrillSpan, IDrillSpanData>();
		}

		/// <summary>
		/// Setters store into these fields before starting the update, so the data objects built
		/// during the update already see the new value.
		/// </summary>
		private bool stackSymmetry;
		private bool libraryCompliance;
		private string stackName;
		private bool isFlex;
		private RoughnessModelType roughnessModelType;
		private LengthValue roughnessFactorModelSr;
		private RelativePercentValue roughnessFactorModelRf;

		private partial class StackupAdapter : IStackupData
		{
			private readonly IStackup stackup;

			/// <summary>
			/// Copies the editable stackup settings so GetStackupData can replace them with the
			/// adapter's values, while Type and the collections read the live stackup.
			/// </summary>
			public StackupAdapter(IStackup stackup)
			{
				this.stackup = stackup;
				IsSymmetric = stackup.IsSymmetric;
				LibraryCompliance = stackup.LibraryCompliance;
				RoughnessModelType = stackup.RoughnessModelType;
				RoughnessFactorModelRF = stackup.RoughnessFactorModelRF;
				RoughnessFactorModelSR = stackup.RoughnessFactorModelSR;
			}

			public StackupType Type => stackup.Type;
			public bool IsSymmetric { get; set; }
			
			public bool LibraryCompliance
			{
				get;
				set;
			}

			public RoughnessModelType RoughnessModelType
			{
				get;
				set;
			}

			public LengthValue RoughnessFactorModelSR
			{
				get;
				set;
			}

			public RelativePercentValue RoughnessFactorModelRF
			{
				get;
				set;
			}

			public IReadOnlyHashedList<Guid, ILayerStackData> Stacks => stackup.Stacks
				.AsGeneralizedReadOnlyHashedList<Guid, ILayerStack, ILayerStackData>();

			public IReadOnlyHashedList<Guid, IImpedanceProfileData> ImpedanceProfiles => stackup.ImpedanceProfiles
				.AsGeneralizedReadOnlyHashedList<Guid, IImpedanceProfile, IImpedanceProfileData>();

			public IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLineData> TransmissionLines => stackup.TransmissionLines
				.AsGeneralizedReadOnlyHashedCollection<TransmissionLineId, ITransmissionLine, ITransmissionLineData>();
		}

		
		public string StackName
		{
			get { return stackName; }
			set
			{
				stackName = value;
				UpdateSourceStack(nameof(StackName));
			}
		}

		public bool IsFlex
		{
			get { return isFlex; }
			set
			{
				isFlex = value;
				UpdateSourceStack(nameof(IsFlex));
			}
		}

		public bool StackSymmetry
		{
			get { return stackSymmetry; }
			set
			{
				stackSymmetry = value;
				UpdateStackupData();
			}
		}

		public bool LibraryCompliance
		{
			get { return libraryCompliance; }
			set
			{
				libraryCompliance = value;
				UpdateStackupData();
			}
		}

		public RoughnessModelType RoughnessModelType
		{
			get { return roughnessModelType; }
			set
			{
				roughnessModelType = value;
				UpdateStackupData();
			}
		}

		public LengthValue RoughnessFactorModelSR
		{
			// With the roughness model None, this reports zero picometers whatever is stored, and
			// the RF getter reports 1. Because GetStackupData reads these getters, the stackup
			// receives those neutral values rather than the stored ones.
			get { return RoughnessModelType == RoughnessModelType.None
					? new LengthValue(0, LengthUnit.Picometers) : roughnessFactorModelSr; }
			set
			{
				roughnessFactorModelSr = value;
				UpdateStackupData();
			}
		}

		public RelativePercentValue RoughnessFactorModelRF
		{
			get { return RoughnessModelType == RoughnessModelType.None
					? new RelativePercentValue(1) : roughnessFactorModelRf; }
			set
			{
				roughnessFactorModelRf = value;
				UpdateStackupData();
			}
		}

		public bool IsRigidFlex { get; set; }
		public bool IsPrinted { get; set; }

		/// <summary>
		/// Writes the stackup-wide settings and then rebuilds each stack with the adapter's
		/// symmetry, all in one undo scope, so a single undo reverts the stackup and every stack
		/// together.
		/// </summary>
		private void UpdateStackupData()
		{
			if (StackupDocument?.Stackup == null || Initializing)
				return;
			UpdateSource(string.Format(Properties.Resources.UIAction_ChangeStackupProperty),
				() =>
				{
					var stackupData = GetStackupData();
					StackupDocument.DocumentServices.StackupEditor.UpdateStackup(stackupData);
					foreach (var stack in StackupDocument.Stackup.Stacks)
					{
						// Every stack takes the adapter's symmetry, but keeps its own name and
						// flex flag.
						var stackData = GetLayerStackData(stack, stackSymmetry, false);
						StackupDocument.DocumentEditor.StackEditor.UpdateStack(stackData);
					}
				});
		}

		private IStackupData GetStackupData()
		{
			return new StackupAdapter(StackupDocument.Stackup)
			{
				IsSymmetric = StackSymmetry,
				LibraryCompliance = LibraryCompliance,
				RoughnessModelType = RoughnessModelType,
				RoughnessFactorModelRF = RoughnessFactorModelRF,
				RoughnessFactorModelSR = RoughnessFactorModelSR
			};
		}
		
		/// <summary>
		/// Updates only SelectedStack, applying the adapter's StackName and IsFlex while keeping
		/// that stack's current symmetry (false when SelectedStack is null). displayName only fills
		/// in the undo action text.
		/// </summary>
		private void UpdateSourceStack(string displayName)
		{
			if (StackupDocument?.Stackup == null || Initializing)
				return;
			UpdateSource(string.Format(Properties.Resources.UIAction_ChangeStackProperties, displayName),
				() =>
				{
					var stackData = GetLayerStackData(SelectedStack, SelectedStack?.IsSymmetric ?? false);
					StackupDocument.DocumentEditor.StackEditor.UpdateStack(stackData);
				});
		}

		/// <summary>
		/// With useCurrentStackName true, the adapter's StackName and IsFlex replace the stack's
		/// own. With false, the stack keeps its own values, which is how the stackup-wide update
		/// treats every stack.
		/// </summary>
		private ILayerStackData GetLayerStackData(ILayerStack stack, bool isSymmetric, bool useCurrentStackName = true)
		{
			return new LayerStackAdapter(stack)
			{
				Name = useCurrentStackName ? StackName : stack.Name,
				IsFlex = useCurrentStackName ? IsFlex : stack.IsFlex,
				IsSymmetric = isSymmetric,
			};
		}

		public ObjectType GetEntityType()
		{
			return objectType;
		}

		public DimPreferences DimPreferences
		{
			get
			{
				// Falls back to as-is units with automatic precision when no document is set.
				var preferences = StackupDocument?.DimPreferences;
				return preferences ??
					DimPreferences.CreateAsIsUnitAutoPrecisionPreferences();
			}
		}

		public IValidationResult ValidationResult { get; set; }

		/// <summary>
		/// Runs updateAction inside an undo scope, wrapped in the UI service's exception barrier,
		/// and s.Complete() is reached only when updateAction returns normally. With
		/// appendToPreFrame and an existing last frame, the change joins that frame instead of
		/// opening a new one named actionName. Nothing runs while initializing or before Initialize
		/// has supplied the UI service and recorder.
		/// </summary>
		protected void UpdateSource(string actionName, Action updateAction, bool appendToPreFrame = false)
		{
			if (Initializing || Uiservice == null || UndoRecorder == null)
				return;
			Uiservice.ExceptionBarrier(() =>
			{
				if (appendToPreFrame && UndoRecorder.LastFrame != null)
				{
					using (var s = UndoRecorder.AppendScope(UndoRecorder.LastFrame))
					{
						updateAction();
						s.Complete();
					}
				}
				else
				{
					using (var s = UndoRecorder.BeginScope(actionName))
					{
						updateAction();
						s.Complete();
					}
				}
			});
		}
	}
}
