/*
 * Keeps the impedance part of a layer stack document view in step with the document's stackup: it
 * mirrors the stackup's impedance profiles and, for the selected profile and stack, one
 * transmission line per stack layer, into observable collections for binding. Selection is held
 * both as objects and as Ids, and each pair of setters feeds the other, so the view, the parent
 * document view model and selection messages can all drive it. Selecting a line also resolves the
 * actual transmission line from the stackup, and that line decides which layers are marked Ref or
 * Disabled in LayerStates. Messenger handlers refresh these collections on stackup changes,
 * filtered by document Id, and after most changes the integration service is told the selection
 * changed. Commands add, delete, export and calculate through the document editor inside
 * UpdateSource.
 */
using System.Linq;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Wpf.Extensions;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
	public class ImpedanceMainViewModel : DocumentViewChildViewModelBase, Melnotro.LayerStackManager.UI.ViewModels.Abstracts.IIntegrationDataSource
	{
		public const string CViewId = "Impedance";
		public const string CViewDisplayName = "Impedance";
		public const string CGridSettingsKey = "ImpedanceGrid";
		/// <summary>
		/// Selection object and Id pairs: each setter's callback updates its partner, so setting
		/// either one leaves both consistent.
		/// </summary>
		private ImpedanceProfileViewModel selectedImpedanceProfile;
		private System.Nullable<System.Guid> selectedImpedanceProfileId;
		private TransmissionLineViewModel selectedTransmissionLine;
		private System.Nullable<TransmissionLineId> selectedTransmissionLineId;
		/// <summary>
		/// The actual line is the one the stackup resolves for the selected line; it is only set
		/// internally, from the selected line's Id.
		/// </summary>
		private TransmissionLineViewModel selectedActualTransmissionLine;
		private System.Nullable<TransmissionLineId> selectedActualTransmissionLineId;
		/// <summary>
		/// Holds the last resolved integration service; the getter refreshes it on each read while
		/// the service is registered.
		/// </summary>
		private Melnotro.LayerStackManager.Integrations.IIntegrationService integrationService;
		/// <summary>
		/// Both flags mirror the background calculator's state and are refreshed only when a
		/// stackup aggregated message for this document arrives.
		/// </summary>
		private System.Boolean isCalculating;
		private System.Boolean isTimeout;

		public System.Collections.ObjectModel.ObservableCollection<ImpedanceProfileViewModel> ImpedanceProfiles
		{
			get; 
		} = new System.Collections.ObjectModel.ObservableCollection<ImpedanceProfileViewModel>();

		/// <summary>
		/// Holds only lines of the selected profile on the selected stack, in that stack's layer
		/// order; empty when either selection is missing.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<TransmissionLineViewModel> TransmissionLines
		{
			get; 
		} = new System.Collections.ObjectModel.ObservableCollection<TransmissionLineViewModel>();

		/// <summary>
		/// Per-layer display state derived from the selected actual line's reference layers;
		/// cleared when no actual line applies.
		/// </summary>
		public Melnotro.Infrastructure.Collections.ObservableDictionary<LayerId, Melnotro.LayerStackManager.UI.Controls.LayerState> LayerStates
		{
			get; 
		} = new Melnotro.Infrastructure.Collections.ObservableDictionary<LayerId, Melnotro.LayerStackManager.UI.Controls.LayerState>();
		/// <summary>
		/// Commands are created here so they exist before any binding reads the command properties.
		/// </summary>
		public ImpedanceMainViewModel(DocumentViewModelBase documentViewModel) : base(documentViewModel) { InitializeCommands(); }

		public override System.String ViewId => CViewId;

		public override System.String ViewDisplayName => CViewDisplayName;

		public System.String GridSettingsKey => CGridSettingsKey;

		/// <summary>
		/// Passes the parent document view model's stack selection through; transmission lines are
		/// rebuilt against this value.
		/// </summary>
		public System.Nullable<System.Guid> SelectedStackId => DocumentViewModel.SelectedStackId;

		/// <summary>
		/// Paired with CreateDefaultSettings, which must return an instance of this type when no
		/// stored settings exist.
		/// </summary>
		protected override System.Type RequiredSettingsType
			=> typeof(Melnotro.LayerStackManager.UI.Settings.ImpedanceMainViewSettings);

		protected override System.Object CreateDefaultSettings()
		{
			return new Melnotro.LayerStackManager.UI.Settings.ImpedanceMainViewSettings();
		}

		public ImpedanceProfileViewModel SelectedImpedanceProfile
		{
			get
			{
				return this.selectedImpedanceProfile;
			}
			set
			{
				// After the field changes, the callback copies the profile's Id into
				// SelectedImpedanceProfileId, which drives the rest of the refresh.
				this.SetAndNotify(ref this.selectedImpedanceProfile, value, nameof(SelectedImpedanceProfile), () => { OnSelectedImpedanceProfileChanged(); });
			}
		}

		public System.Nullable<System.Guid> SelectedImpedanceProfileId
		{
			get
			{
				return this.selectedImpedanceProfileId;
			}
			set
			{
				// Setting the Id from a message or command rebuilds the lines and notifies
				// integrations through OnSelectedImpedanceProfileIdChanged.
				this.SetAndNotify(ref this.selectedImpedanceProfileId, value, nameof(SelectedImpedanceProfileId), () => { OnSelectedImpedanceProfileIdChanged(); });
			}
		}

		public TransmissionLineViewModel SelectedTransmissionLine
		{
			get
			{
				return this.selectedTransmissionLine;
			}
			set
			{
				this.SetAndNotify(ref this.selectedTransmissionLine, value, nameof(SelectedTransmissionLine), () => { OnSelectedTransmissionLineChanged(); });
			}
		}

		public System.Nullable<TransmissionLineId> SelectedTransmissionLineId
		{
			get
			{
				return this.selectedTransmissionLineId;
			}
			set
			{
				// Setting the Id also resolves the actual transmission line, which in turn
				// rebuilds LayerStates.
				this.SetAndNotify(ref this.selectedTransmissionLineId, value, nameof(SelectedTransmissionLineId), () => { OnSelectedTransmissionLineIdChanged(); });
			}
		}

		public TransmissionLineViewModel SelectedActualTransmissionLine
		{
			get { return this.selectedActualTransmissionLine; }
			// Private because the value is always derived from SelectedTransmissionLineId; setting
			// it directly would bypass that lookup.
			private set
			{
				this.SetAndNotify(ref this.selectedActualTransmissionLine, value,nameof(SelectedActualTransmissionLine), () => { OnSelectedActualTransmissionLineChanged(); });
			}
		}
		public System.Nullable<TransmissionLineId> SelectedActualTransmissionLineId
		{
			get { return this.selectedActualTransmissionLineId; }
			private set
			{
				this.SetAndNotify(ref this.selectedActualTransmissionLineId, value, nameof(SelectedActualTransmissionLineId), () => { OnSelectedActualTransmissionLineIdChanged(); });
			}
		}
		/// <summary>
		/// A null profile yields a null Id, which clears the line list on the next step.
		/// </summary>
		private void OnSelectedImpedanceProfileChanged()
		{
			this.SelectedImpedanceProfileId = this.SelectedImpedanceProfile?.Id;
		}

		public Melnotro.LayerStackManager.Integrations.IIntegrationService IntegrationService
		{
			get
			{
				// Resolved from the document's own container, so each document can have its own
				// integration service or none.
				Melnotro.Infrastructure.Composition.IDIContainer iDIContainer = Document.GetDocumentContainer();
				if (iDIContainer.IsRegistered(typeof(Melnotro.LayerStackManager.Integrations.IIntegrationService)))
				{
					this.integrationService = iDIContainer.Resolve<Melnotro.LayerStackManager.Integrations.IIntegrationService>();
				}
				return this.integrationService;
			}
		}
		/// <summary>
		/// Document messages for other documents are ignored; any message that is not a
		/// DocumentMessageBase triggers a notification unconditionally.
		/// </summary>
		private void OnNotifyIntegrationServicesRequired<T>(T obj)
		{
			Melnotro.LayerStackManager.Messages.DocumentMessageBase documentMessageBase = (object)obj as Melnotro.LayerStackManager.Messages.DocumentMessageBase;
			if (documentMessageBase != null)
			{
				if (documentMessageBase.DocumentId == this.Document.DocumentId)
				{
					this.NotifyIntegrationServices(null);
				}
			}
			else
			{
				this.NotifyIntegrationServices(null);
			}
		}

		public void NotifyIntegrationServices(System.String viewId = null)
		{
			// Read-only documents never send integration notifications, neither the view
			// notification nor the selection change.
			if (this.Document.IsReadOnly)
			{
				return;
			}
			// A view Id adds a separate view notification before the selection notification;
			// handlers here pass null, so only the selection notification is sent.
			if (viewId != null)
			{
				this.IntegrationService?.Notify(this, this.Document.DocumentId, viewId);
			}
			// The entity adapter wraps the document, the selected stack and this view as an
			// Impedance object; with no integration service both calls are skipped.
			Melnotro.LayerStackManager.Integrations.ILayerStackManagerEntity iLayerStackManagerEntity = this.IntegrationService?.ConstructEntityAdapter(Melnotro.LayerStackManager.Integrations.ObjectType.Impedance, this.Document, this.DocumentViewModel.SelectedStack, this);
			this.IntegrationService?.Notify(this, this.Document.DocumentId, Melnotro.LayerStackManager.Integrations.NotificationType.SelectionChanged, iLayerStackManagerEntity);
		}

		/// <summary>
		/// Order matters: the parent view model gets the Id first, then the object is looked up,
		/// then lines are rebuilt for the new profile, and only then are integrations told, so they
		/// see the refreshed lines.
		/// </summary>
		private void OnSelectedImpedanceProfileIdChanged()
		{
			this.DocumentViewModel.SelectedImpedanceProfileId = this.SelectedImpedanceProfileId;
			if (this.SelectedImpedanceProfileId.HasValue)
			{
				// An Id with no matching profile in the collection leaves the object selection
				// null while the Id keeps its value.
				this.SelectedImpedanceProfile = System.Linq.Enumerable.FirstOrDefault(this.ImpedanceProfiles, (ImpedanceProfileViewModel ip) => ip.Id == this.SelectedImpedanceProfileId.Value);
			}
			else
			{
				this.SelectedImpedanceProfile = null;
			}
			this.UpdateTransmissionLinesFromSource();
			this.NotifyIntegrationServices(null);
			// IsImpedanceProfileExist is computed, so its change has to be raised by hand here and
			// after profile refreshes.
			this.OnPropertyChanged(nameof(IsImpedanceProfileExist));
		}

		private void OnSelectedTransmissionLineChanged()
		{
			this.SelectedTransmissionLineId = SelectedTransmissionLine?.Id;
		}

		/// <summary>
		/// The parent view model receives the Id first, so other views see the selection even if
		/// this collection has no matching line.
		/// </summary>
		private void OnSelectedTransmissionLineIdChanged()
		{
			this.DocumentViewModel.SelectedTransmissionLineId = this.SelectedTransmissionLineId;
			if (this.SelectedTransmissionLineId.HasValue)
			{
				// Copied to a local so the lambda and the stackup lookup use the same value even
				// if the property changes during the lookup.
				System.Nullable<TransmissionLineId> nullable = this.SelectedTransmissionLineId;
				this.SelectedTransmissionLine = System.Linq.Enumerable.FirstOrDefault(this.TransmissionLines, (TransmissionLineViewModel ip) => ip.Id == nullable.Value);
				ITransmissionLine actualTransmissionLine = this.Document.Stackup.GetActualTransmissionLine(nullable.Value);
				// If the stackup resolves no actual line, the actual Id becomes null, which clears
				// LayerStates.
				this.SelectedActualTransmissionLineId = actualTransmissionLine?.Id;
			}
			else
			{
				this.SelectedTransmissionLine = null;
				this.SelectedActualTransmissionLineId = null;
			}
			this.NotifyIntegrationServices(null);
		}

		private void OnSelectedActualTransmissionLineChanged()
		{
			this.SelectedActualTransmissionLineId = SelectedActualTransmissionLine?.Id;
		}
		/// <summary>
		/// The actual line is searched in this view's TransmissionLines, so an actual line from
		/// another profile or stack is not shown and its layer states are cleared.
		/// </summary>
		private void OnSelectedActualTransmissionLineIdChanged()
		{
			if(this.SelectedActualTransmissionLineId.HasValue)
				this.SelectedActualTransmissionLine = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(this.TransmissionLines, (TransmissionLineViewModel ip) => ip.Id == this.SelectedActualTransmissionLineId.Value));
			else
				this.SelectedActualTransmissionLine = null;
			this.UpdateLayerStates();
		}

		/// <summary>
		/// Layer states are built only for an enabled actual line that still exists in the stackup;
		/// otherwise the dictionary is emptied.
		/// </summary>
		private void UpdateLayerStates()
		{
			if (this.SelectedActualTransmissionLine != null && this.SelectedActualTransmissionLine.IsEnabled &&
				this.Document.Stackup.TransmissionLines.ContainsKey(this.SelectedActualTransmissionLine.Id))
			{
				// Layers are read from the actual line's own stack, which may differ from the
				// selected stack.
				System.Collections.Generic.IEnumerable<ILayer> layersOfStack = this.Document.Stackup.GetLayersOfStack(this.SelectedActualTransmissionLine.Id.StackId);
				// Top reference is searched from the start and bottom reference from the end; a
				// missing reference Id gives -1, and the code treats any negative index as no
				// match.
				System.Int32 topRefLayerIndex = this.SelectedActualTransmissionLine.TopRefLayerId.HasValue
					? layersOfStack.FirstIndexWhere((ILayer l) => l.Id == this.SelectedActualTransmissionLine.TopRefLayerId) : -1;
				System.Int32 botRefLayerIndex = this.SelectedActualTransmissionLine.BottomRefLayerId.HasValue
					? layersOfStack.LastIndexWhere((ILayer l) => l.Id == this.SelectedActualTransmissionLine.BottomRefLayerId) : -1;
				// With at least one reference found, a missing side extends to the stack edge.
				// Example with 6 layers: top ref at index 1 and no bottom gives bottom 5, so
				// layers 1 to 5 are Ref and layer 0 Disabled; only bottom at index 3 gives layers
				// 0 to 3 Ref and 4 to 5 Disabled.
				if (topRefLayerIndex >= 0 || botRefLayerIndex >= 0)
				{
					if (topRefLayerIndex < 0)
						topRefLayerIndex = 0;
					if (botRefLayerIndex < 0)
						botRefLayerIndex = layersOfStack.Count() - 1;
					// The range is inclusive at both ends; if top lies below bottom in the stack,
					// every layer is Disabled.
					System.Collections.Generic.Dictionary<LayerId, Melnotro.LayerStackManager.UI.Controls.LayerState> newStates = layersOfStack
						.Select((ILayer l, System.Int32 i) => new { Layer = l, State = (topRefLayerIndex <= i && i <= botRefLayerIndex) ? Melnotro.LayerStackManager.UI.Controls.LayerState.Ref : Melnotro.LayerStackManager.UI.Controls.LayerState.Disabled })
						.ToDictionary(x => x.Layer.LayerId, x => x.State);
					// now update the dictionary
					this.LayerStates.SynchronizeWith(newStates);
				}
				else
				{
					// Neither reference layer found in the stack, so no layer is highlighted.
					this.LayerStates.Clear();
				}
			}
			else
			{
				this.LayerStates.Clear();
			}
		}
		/// <summary>
		/// Every registration here has a matching Unregister in UnsubscribeMessenger with the same
		/// handler; adding a message type means changing both lists.
		/// </summary>
		protected override void SubscribeMessenger()
		{
			base.SubscribeMessenger();
			this.Messenger.Register<Melnotro.LayerStackManager.Messages.StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
			this.Messenger.Register<Melnotro.LayerStackManager.UI.Messages.SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
			this.Messenger.Register<Melnotro.LayerStackManager.UI.Messages.SelectedImpedanceProfileChangedMessage>(this, OnSelectedImpedanceProfileChangedMessage);
			this.Messenger.Register<Melnotro.LayerStackManager.UI.Messages.SelectedTransmissionLineChangedMessage>(this, OnSelectedTransmissionLineChangedMessage);
			// Feature, stackup, layer and profile computation messages need no collection refresh,
			// only an integration notification.
			this.Messenger.Register<Melnotro.Infrastructure.Features.FeatureSetChangedMessage>(this, this.OnNotifyIntegrationServicesRequired<Melnotro.Infrastructure.Features.FeatureSetChangedMessage>);
			this.Messenger.Register<Melnotro.LayerStackManager.Messages.LayerStackChangedMessage>(this, OnLayerStackChangedMessage);
			this.Messenger.Register<Melnotro.LayerStackManager.Messages.StackupChangedMessage>(this, this.OnNotifyIntegrationServicesRequired<Melnotro.LayerStackManager.Messages.StackupChangedMessage>);
			this.Messenger.Register<Melnotro.LayerStackManager.Messages.LayerChangedMessage>(this, this.OnNotifyIntegrationServicesRequired<Melnotro.LayerStackManager.Messages.LayerChangedMessage>);
			this.Messenger.Register<Melnotro.LayerStackManager.Messages.ImpedanceProfileComputedMessage>(this, this.OnNotifyIntegrationServicesRequired<Melnotro.LayerStackManager.Messages.ImpedanceProfileComputedMessage>);
			this.Messenger.Register<Melnotro.LayerStackManager.UI.Messages.SelectedDocumentPartChangedMessage>(this, OnSelectedPartChangedMessage);
		}

		protected override void UnsubscribeMessenger()
		{
			base.UnsubscribeMessenger();
			this.Messenger.Unregister<Melnotro.LayerStackManager.Messages.StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
			this.Messenger.Unregister<Melnotro.LayerStackManager.UI.Messages.SelectedStackChangedMessage>(this, OnSelectedStackChangedMessage);
			this.Messenger.Unregister<Melnotro.LayerStackManager.UI.Messages.SelectedImpedanceProfileChangedMessage>(this, OnSelectedImpedanceProfileChangedMessage);
			this.Messenger.Unregister<Melnotro.LayerStackManager.UI.Messages.SelectedTransmissionLineChangedMessage>(this, OnSelectedTransmissionLineChangedMessage);
			this.Messenger.Unregister<Melnotro.Infrastructure.Features.FeatureSetChangedMessage>(this, this.OnNotifyIntegrationServicesRequired<Melnotro.Infrastructure.Features.FeatureSetChangedMessage>);
			this.Messenger.Unregister<Melnotro.LayerStackManager.Messages.LayerStackChangedMessage>(this, OnLayerStackChangedMessage);
			this.Messenger.Unregister<Melnotro.LayerStackManager.Messages.StackupChangedMessage>(this, this.OnNotifyIntegrationServicesRequired<Melnotro.LayerStackManager.Messages.StackupChangedMessage>);
			this.Messenger.Unregister<Melnotro.LayerStackManager.Messages.LayerChangedMessage>(this, this.OnNotifyIntegrationServicesRequired<Melnotro.LayerStackManager.Messages.LayerChangedMessage>);
			this.Messenger.Unregister<Melnotro.LayerStackManager.Messages.ImpedanceProfileComputedMessage>(this, this.OnNotifyIntegrationServicesRequired<Melnotro.LayerStackManager.Messages.ImpedanceProfileComputedMessage>);
			this.Messenger.Unregister<Melnotro.LayerStackManager.UI.Messages.SelectedDocumentPartChangedMessage>(this, OnSelectedPartChangedMessage);
		}

		/// <summary>
		/// Layer stack changes rebuild the lines before notifying, so integrations see lines for
		/// the current layers.
		/// </summary>
		private void OnLayerStackChangedMessage(Melnotro.LayerStackManager.Messages.LayerStackChangedMessage message)
		{
			if (message.DocumentId == this.Document.DocumentId)
			{
				this.UpdateTransmissionLinesFromSource();
				this.OnNotifyIntegrationServicesRequired<Melnotro.LayerStackManager.Messages.LayerStackChangedMessage>(message);
			}
		}
		/// <summary>
		/// Handles a batch of document changes at once: profile collection changes refresh
		/// profiles, layer additions, changes or removals refresh lines, and layer states are
		/// rebuilt only when the line set or the selected actual line may have changed.
		/// </summary>
		private void OnStackupDocumentAggregatedMessage(Melnotro.LayerStackManager.Messages.StackupDocumentAggregatedMessage message)
		{
			if (message.DocumentId != this.Document.DocumentId)
			{
				return;
			}
			if (System.Linq.Enumerable.Any(message.GetMessages<Melnotro.LayerStackManager.Messages.ImpedanceProfileCollectionChangedMessage>()))
			{
				this.UpdateImpedanceProfilesFromSource();
			}
			System.Boolean lineSelectionChanged = false;
			if (System.Linq.Enumerable.Any(message.GetLayerMessages<Melnotro.LayerStackManager.Messages.LayerAddedMessage>()) ||
				System.Linq.Enumerable.Any(message.GetLayerMessages<Melnotro.LayerStackManager.Messages.LayerChangedMessage>()) ||
				System.Linq.Enumerable.Any(message.GetLayerMessages<Melnotro.LayerStackManager.Messages.LayerRemovedMessage>()))
			{
				this.UpdateTransmissionLinesFromSource();
				lineSelectionChanged = true;
			}
			// Counts as a change when any changed line resolves, through the stackup, to the
			// currently selected actual line; with no actual line selected this check is skipped.
			lineSelectionChanged |= SelectedActualTransmissionLineId.HasValue &&
									System.Linq.Enumerable.Any(message.GetTransmissionLineMessages<Melnotro.LayerStackManager.Messages.TransmissionLineChangedMessage>(),
												(Melnotro.LayerStackManager.Messages.TransmissionLineChangedMessage m) => {
													TransmissionLineId? currentId = this.Document.Stackup.GetActualTransmissionLine(m.TransmissionLineId)?.Id;
													return currentId.HasValue == SelectedActualTransmissionLineId.HasValue &&
															(!currentId.HasValue || currentId.GetValueOrDefault() == SelectedActualTransmissionLineId.GetValueOrDefault()); });
			if (lineSelectionChanged)
			{
				UpdateLayerStates();
			}
			// Calculator status is copied only when the document uses a background calculator;
			// otherwise IsCalculating and IsTimeout keep their last values.
			Melnotro.LayerStackManager.Services.IBackgroundTransmissionLineCalculator backgroundCalculator = this.Document.DocumentServices.TransmissionLineCalculator as Melnotro.LayerStackManager.Services.IBackgroundTransmissionLineCalculator;
			if (backgroundCalculator != null)
			{
				this.IsCalculating = backgroundCalculator.IsBusy;
				this.IsTimeout = backgroundCalculator.IsTimeOut;
			}
		}
		private void OnSelectedStackChangedMessage(Melnotro.LayerStackManager.UI.Messages.SelectedStackChangedMessage message)
		{
			// Stack changes are ignored while another document part is shown;
			// OnSelectedPartChangedMessage catches up when this view is selected again.
			if (message.DocumentId != this.Document.DocumentId || this.DocumentViewModel.SelectedDocumentPartViewId != ViewId)
			{
				return;
			}
			this.UpdateTransmissionLinesFromSource();
			this.NotifyIntegrationServices(null);
		}
		/// <summary>
		/// Refreshes lines and integrations when the user switches to this view, since stack
		/// changes may have been skipped while it was hidden.
		/// </summary>
		private void OnSelectedPartChangedMessage(Melnotro.LayerStackManager.UI.Messages.SelectedDocumentPartChangedMessage message)
		{
			if (message.DocumentId != this.Document.DocumentId)
			{
				return;
			}
			if (message.SelectedDocumentPartViewId != ViewId)
			{
				return;
			}
			this.UpdateTransmissionLinesFromSource();
			this.NotifyIntegrationServices(null);
		}

		private void OnSelectedImpedanceProfileChangedMessage(Melnotro.LayerStackManager.UI.Messages.SelectedImpedanceProfileChangedMessage message)
		{
			if (message.DocumentId != this.Document.DocumentId)
			{
				return;
			}
			// Goes through the Id setter, so the same refresh runs as for a selection made in this
			// view.
			this.SelectedImpedanceProfileId = message.SelectedImpedanceProfileId;
		}

		private void OnSelectedTransmissionLineChangedMessage(Melnotro.LayerStackManager.UI.Messages.SelectedTransmissionLineChangedMessage message)
		{
			if (message.DocumentId != this.Document.DocumentId)
			{
				return;
			}
			this.SelectedTransmissionLineId = message.SelectedTransmissionLineId;
		}
		/// <summary>
		/// Profiles are refreshed before lines because the line list depends on the profile
		/// selection that the refresh restores.
		/// </summary>
		protected override void UpdateFromSourceCore(bool initializing)
		{
			base.UpdateFromSourceCore(initializing);
			this.UpdateImpedanceProfilesFromSource();
			this.UpdateTransmissionLinesFromSource();
		}

		private void UpdateImpedanceProfilesFromSource()
		{
			using ((base.NewUpdateFromSourceScope()))
			{
				// Profile view models are matched to stackup profiles by Id; unmatched ones get
				// new view models, and the value returned by the helper becomes the new selection.
				this.SelectedImpedanceProfile = ImpedanceProfiles.UpdateListAndRestoreSelection(SelectedImpedanceProfile,() =>
					{
						ImpedanceProfiles.SynchronizeVMWith(
							Document.Stackup.ImpedanceProfiles, 
							(src, dst) => src.Id == dst.Id,
							(src) => new ImpedanceProfileViewModel(this, src)
						);
					});
			}
			this.OnPropertyChanged(nameof(IsImpedanceProfileExist));
		}

		private void UpdateTransmissionLinesFromSource()
		{
			using ((base.NewUpdateFromSourceScope()))
			{
				// Lines need a selected profile, a selected stack and that stack still present in
				// the stackup; otherwise the list is cleared and its view models disposed.
				if (this.SelectedImpedanceProfileId.HasValue && SelectedStackId.HasValue &&
					Document.Stackup.Stacks.ContainsKey(SelectedStackId.Value))
				{
					// Each line is keyed by profile Id, layer Id and stack Id; layers without a
					// line for this profile yield null and are filtered out, so the list follows
					// the stack's layer order.
					System.Collections.Generic.IEnumerable<ITransmissionLine> newTransmissionLines = (from l in Document.Stackup.Stacks.GetByKey(SelectedStackId.Value).Layers
																										select
																																				Document.Stackup.TransmissionLines.Dictionary
																																						.GetOrDefault(
																																							new TransmissionLineId(
																																								SelectedImpedanceProfileId.Value,
																																								l.Id,
																																								SelectedStackId.Value),
																																							null)).Where(l => l != null);
					// Existing view models are kept when their Id still matches, so a bound
					// selection is not lost on every refresh.
					TransmissionLines.SynchronizeVMWith(
						newTransmissionLines,
						(src, dst) => src.Id == dst.Id,
						(src) => new TransmissionLineViewModel(this, src)
					);
					
				}
				else
				{
					TransmissionLines.ClearAndDispose();
				}
			}
		}

		/// <summary>
		/// Adds one summary error for this view when any document error targets an impedance
		/// profile or a transmission line, however many there are.
		/// </summary>
		protected override Melnotro.Infrastructure.Validation.ValidationResult GetOverallValidationResult()
		{
			System.Collections.Generic.IEnumerable<Melnotro.Infrastructure.Validation.ValidationAnnotation> impedanceAnnotation =
				Document.ValidationResult.Errors.Where(x => x.Target is IImpedanceProfile || x.Target is ITransmissionLine);
			var result = base.GetOverallValidationResult();
			if (impedanceAnnotation.Any())
			{
				result.Annotations.Add(new Melnotro.Infrastructure.Validation.ValidationAnnotation(null,null,"Impedance Deviation(s) found",Melnotro.Infrastructure.Validation.ValidationSeverity.Error));
			}
			return result;
		}

		private void InitializeCommands()
		{
			this.AddImpedanceProfileCommand = new Melnotro.Infrastructure.Wpf.Commands.SimpleCommand(AddImpedanceProfileExecuted, AddImpedanceProfileCanExecute);
			this.DeleteImpedanceProfileCommand = new Melnotro.Infrastructure.Wpf.Commands.SimpleCommand(DeleteImpedanceProfileExecuted, DeleteImpedanceProfileCanExecute);
			this.ExportImpedanceProfileCommand = new Melnotro.Infrastructure.Wpf.Commands.SimpleCommand(ExportImpedanceProfileExecuted, ExportImpedanceProfileCanExecute);
			this.RunImpedanceCalculatorCommand = new Melnotro.Infrastructure.Wpf.Commands.SimpleCommand(RunImpedanceCalculatorExecuted, RunImpedanceCalculatorCanExecute);
		}

		public System.Windows.Input.ICommand AddImpedanceProfileCommand { get; private set; }

		/// <summary>
		/// The new profile's Id is captured inside the edit and selected afterwards; if no editor
		/// exists or the insert returns null, the selection stays unchanged.
		/// </summary>
		private void AddImpedanceProfileExecuted()
		{
			IImpedanceProfile newImpedanceProfile = null;
			this.UpdateSource("Add impedance profile", () =>
				{
					newImpedanceProfile = this.Document.DocumentEditor?.ImpedanceProfileEditor?.InsertDefaultImpedanceProfile(ImpedanceProfileType.Single, null, false);
				}
			);
			if (newImpedanceProfile != null)
			{
				this.SelectedImpedanceProfileId = newImpedanceProfile.Id;
			}
		}

		/// <summary>
		/// A missing editor makes the comparison with true false, and any exception in the check
		/// also yields false through the barrier's handler.
		/// </summary>
		private System.Boolean AddImpedanceProfileCanExecute()
		{
			System.Boolean canExecute = false;
			base.UIService.ExceptionBarrier(() =>
				{
					canExecute= Document.DocumentEditor?.ImpedanceProfileEditor?.CanInsertDefaultImpedanceProfile(ImpedanceProfileType.Single, null, false) == true;
				}, nameof(AddImpedanceProfileCanExecute), this, (ex) =>
				{
					canExecute = false;
				});
			return canExecute;
		}

		/// <summary>
		/// True only for a non-empty collection; raised manually because the collection's changes
		/// do not raise it.
		/// </summary>
		public System.Boolean IsImpedanceProfileExist => ImpedanceProfiles?.Count > 0;
		public System.Windows.Input.ICommand DeleteImpedanceProfileCommand { get; private set; }

		/// <summary>
		/// Relies on DeleteImpedanceProfileCanExecute having required a selected profile Id; Value
		/// throws when it is null.
		/// </summary>
		private void DeleteImpedanceProfileExecuted()
		{
			this.UpdateSource("Delete impedance profile", () =>
				{
					Document.DocumentEditor?.ImpedanceProfileEditor?.DeleteImpedanceProfile(SelectedImpedanceProfileId.Value);
				}
			);
		}

		private System.Boolean DeleteImpedanceProfileCanExecute()
		{
			System.Boolean canExecute = false;
			base.UIService.ExceptionBarrier(() =>
			{
				canExecute = SelectedImpedanceProfileId.HasValue && Document.DocumentEditor?.ImpedanceProfileEditor?.CanDeleteImpedanceProfile(SelectedImpedanceProfileId.Value)==true;
			}, nameof(DeleteImpedanceProfileCanExecute), this, (ex) =>
			{
				canExecute = false;
			});
			return canExecute;
		}
		/// <summary>
		/// True whenever the variable is defined, with any value including empty; it is read on
		/// each access.
		/// </summary>
		public System.Boolean AllowExport => System.Environment.GetEnvironmentVariable("DebugExportImpedanceProfile") != null;

		public System.Boolean IsCalculating
		{
			get { return isCalculating; }
			set { SetAndNotify(ref isCalculating, value, nameof(IsCalculating)); }
		}

		public System.Boolean IsTimeout
		{
			get { return isTimeout; }
			set { SetAndNotify(ref isTimeout, value, nameof(IsTimeout)); }
		}
		public System.Windows.Input.ICommand ExportImpedanceProfileCommand { get; private set; }

		/// <summary>
		/// A cancelled or failed dialog returns before any edit; the chosen file name is captured
		/// first and then passed to the editor inside UpdateSource.
		/// </summary>
		private void ExportImpedanceProfileExecuted()
		{
			Melnotro.Infrastructure.Interactivity.FileDialogs.FileSaveContext dialogContext = 
				new Melnotro.Infrastructure.Interactivity.FileDialogs.FileSaveContext("Export To Simebor",null)
						{ Filter = "Simbeor Solution File(*.esx)|*.esx", AddExtension=true,
													OverwritePrompt = true, ValidateNames = true, DereferenceLinks = true };
		
			var interactive =
				this.DocumentViewModel.DocumentUIContainer.Resolve<Melnotro.Infrastructure.Interactivity.IInteractiveProcessFactory>()
						.CreateFor(dialogContext);
			interactive.Run();
			if (!interactive.Context.Success)
				return;
			System.String fileName = interactive.Context.FileName;
			this.UpdateSource("Export impedance profile", () =>
			{
				// Relies on ExportImpedanceProfileCanExecute having required a selected profile
				// Id.
				this.Document.DocumentEditor?.ImpedanceProfileEditor?.ExportImpedanceProfile(this.SelectedImpedanceProfileId.Value, fileName);
			});
		}
		private System.Boolean ExportImpedanceProfileCanExecute()
		{
			System.Boolean canExecute = false;
			base.UIService.ExceptionBarrier(() =>
			{
				canExecute = SelectedImpedanceProfileId.HasValue && Document.DocumentEditor?.ImpedanceProfileEditor?.CanExportImpedanceProfile(this.SelectedImpedanceProfileId.Value) == true;
			}, nameof(ExportImpedanceProfileCanExecute), this, (ex) =>
			{
				canExecute = false;
			});
			return canExecute;
		}

		public System.Windows.Input.ICommand RunImpedanceCalculatorCommand { get; private set; }

		private void RunImpedanceCalculatorExecuted()
		{
			this.UpdateSource("Run Impedance Calculator", ()=>
				{
					this.RunCalculator();
				}
			);
		}

		/// <summary>
		/// Only background calculators are handled; with any other calculator this does nothing.
		/// </summary>
		private void RunCalculator()
		{
			if (this.Document.DocumentServices.TransmissionLineCalculator is Melnotro.LayerStackManager.Services.IBackgroundTransmissionLineCalculator calculator)
			{
				// The timeout delay is set to zero before post-processing, and the scope is
				// completed only when PostProcessDataChanges returns without throwing.
				using (var scope = this.Document.BeginEditorScope())
				{
					calculator.TimeoutDelayInMS = 0;
					calculator.PostProcessDataChanges(scope);
					scope.Complete();
				}
			}
		}

		/// <summary>
		/// The command stays enabled even when RunCalculator will find no background calculator.
		/// </summary>
		private System.Boolean RunImpedanceCalculatorCanExecute()
		{
			return true;
		}
	}
}
