/*
 * Holds the shared view-model state of a stackup document view. It resolves the document and its
 * UI components from the per-document container, tracks the selected document part, branch,
 * section, stack, layer and other stackup items, and keeps unit preferences and a navigation tree
 * in step with the document. Each Selected*Id setter looks up the matching object in
 * Document.Stackup, stores it in a paired read-only property and sends a selection message.
 * Navigation lists are rebuilt from the stackup's branches only while the rigid-flex feature is
 * active, and GetNavigationPath and SetNavigationPath translate between those nodes and the
 * selection ids. InitializeCore registers the undo snapshot and subscribes to document events, and
 * DisposeCore undoes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Data.Dimensional;
using Melnotro.Data.Dimensional.Collections;
using Melnotro.Data.Dimensional.Extensions;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf.Windows;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Configuration;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Parts;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Component;
using Melnotro.LayerStackManager.UI.Helpers;
using Melnotro.LayerStackManager.UI.Localization;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Parts;
using Melnotro.LayerStackManager.UI.PCBContext;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.Settings;
using Melnotro.LayerStackManager.UI.Themes.Colors.Infastructure;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Melnotro.MaterialLibrary;
using Melnotro.Pcb;
using Melnotro.Pcb.PDN;
using ILayerStack = Melnotro.LayerStackManager.ILayerStack;
using ViewModelBase = Melnotro.LayerStackManager.UI.ViewModels.Abstracts.ViewModelBase;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// Also implements IStateManager, so the undo recorder can snapshot and restore the selection,
    /// and INavigationSource, so a navigation control can read and drive the branch and stack
    /// selection.
    /// </summary>
    public abstract class DocumentViewModelBase : Infrastructure.Wpf.ViewModelBase, IDocumentViewModel,
        IStateManager, INavigationSource
    {
        #region IDI Integration

        /// <summary>
        /// The per-document container that every service, component and the document itself are
        /// resolved from.
        /// </summary>
        public IDIContainer DocumentUIContainer { get; }

        #endregion

        #region IStackManagerDocument Integration

        /// <summary>
        /// Resolved once in the constructor; every lookup in this class reads Document.Stackup, so
        /// the document must exist in the container.
        /// </summary>
        public IStackupDocumentInternal Document { get; private set; }

        public IFeatureSetManager FeatureSetManager => Document.FeatureSetManager;

        #endregion

        #region Optional Components Integration

        /// <summary>
        /// Required: Resolve is used for it in the constructor. It also serves as the fallback
        /// source of the layer brush resource key provider.
        /// </summary>
        public ILayerStackManagerUIComponent LsmUIComponent { get; }

        public ILayerStackManagerComponent LsmComponent => LsmUIComponent.LayerStackManagerComponent;

        /// <summary>
        /// Optional: TryResolve is used, so this stays null when no 3D visualization component is
        /// registered in the container.
        /// </summary>
        public IThreeDVisualizationComponent ThreeDVisualizationComponent { get; }

        #endregion

        protected override Type RequiredSettingsType => typeof(DocumentViewSettingsBase);

        #region Constructors

        /// <summary>
        /// Last fallback in ChangeUnitSystem, used when no designator is passed and the document
        /// data provider supplies none.
        /// </summary>
        private const string DefaultMeasurementSystem = "mil";

        public DocumentViewModelBase(IDIContainer documentUIContainer)
            : base(documentUIContainer)
        {
            DocumentUIContainer = documentUIContainer;
            // The UI component and the document are resolved with Resolve, so both must be
            // registered. Only the 3D component is looked up with TryResolve.
            LsmUIComponent = DocumentUIContainer.Resolve<ILayerStackManagerUIComponent>();
            ThreeDVisualizationComponent = DocumentUIContainer.TryResolve<IThreeDVisualizationComponent>();
            Document = DocumentUIContainer.Resolve<IStackupDocumentInternal>();
        }

        protected override void InitializeCore()
        {
            base.InitializeCore();
            
            // Registering here lets the undo recorder capture GetState before a change and call
            // RestoreState on undo or redo, so the selection follows the edit history.
            UndoRecorder?.RegisterStateManager(this);

            // Passing true picks the technology UI component and layout service but does not call
            // UpdateFromSource. Later technology changes pass false, which refreshes all view
            // state.
            UpdateTechnologyUIComponent(true);

            // Subscribe to technology component changed event
            Document.TechnologyComponentChanged += OnTechnologyComponentChanged;
            // DisposeCore removes both handlers, so each subscription made here has a matching
            // removal there.
            Document.DocumentDimPreferencesChanged += OnDocumentDimPreferencesChanged;
        }

        /// <summary>
        /// Fires when the document replaces its dimension preferences. It broadcasts the new
        /// preferences and raises a change for the DimPreferences pass-through property so that
        /// bindings re-read it.
        /// </summary>
        private void OnDocumentDimPreferencesChanged(object sender, EventArgs e)
        {
	        Messenger?.Send<DimPreferencesChangedMessage>(new DimPreferencesChangedMessage(this, Document.DimPreferences));
	        OnPropertyChanged("DimPreferences");
        }

        protected override void DisposeCore()
        {
            // Unregisters from the undo recorder and detaches the document handlers before base
            // disposal, mirroring InitializeCore in reverse.
            UndoRecorder?.UnregisterStateManager(this);
            Document.TechnologyComponentChanged -= OnTechnologyComponentChanged;
            Document.DocumentDimPreferencesChanged -= OnDocumentDimPreferencesChanged;
            base.DisposeCore();
        }

        /// <summary>
        /// Reads straight through to Document.DimPreferences and has no backing field. Change
        /// notification for it comes only from OnDocumentDimPreferencesChanged.
        /// </summary>
        public DimPreferences DimPreferences
        {
			get
			{
				return Document.DimPreferences;
			}
        }

        #endregion

        #region Properties

        /// <summary>
        /// PropertyPanelViewModel to ViewModel's methods and properties  if it is DocumentViewModel's.
        /// </summary>
        IStackupDocumentInternal IDocumentViewModel.Document => Document;
        
        /// <summary>
        /// A TechnologyComponent of the Document
        /// </summary>
        protected IStackupTechnologyComponent TechnologyComponent => Document.TechnologyComponent;

        /// <summary>
        /// Currently selected technology UI component, this property can be null (user cannot select material UI component).
        /// </summary>
        protected IStackupTechnologyUIComponent TechnologyUIComponent { get; private set; }

        /// <summary>
        /// Gets the layer brush resource key provider of the view model.
        /// </summary>
        public ILayerBrushResourceKeyProvider LayerBrushResourceKeyProvider { get; private set; }

        /// <summary>
        /// Gets a value that marks whether we are in dialog mode.
        /// </summary>
        public virtual bool IsDialogMode => false;

        #region Settings

        /// <summary>
        /// Gets or sets settings of the document.
        /// Settings are all custom settings of the document that user can adjust to meet his needs.
        /// </summary>
        public new DocumentViewSettingsBase Settings
        {
            // Casts the base settings object. A settings object of any type not derived from
            // DocumentViewSettingsBase would throw InvalidCastException here.
            get => (DocumentViewSettingsBase)base.Settings;
            set => base.Settings = value;
        }

        #endregion

        #region Layer Schema

        private ITypeMetadataProvider layerSchema;

        /// <summary>
        /// Gets or sets a <see cref="ITypeMetadataProvider"/> instance that actually describes the layers.
        /// </summary>
        public ITypeMetadataProvider LayerSchema
        {
            get => layerSchema;
            // Raises a property change so that views bound to the schema refresh when
            // OnTechnologyUIComponentChanged swaps it.
            set => SetAndNotify(ref layerSchema, value);
        }

        #endregion

        #region ReverseMainLayers

        /// <summary>
        /// Set in UpdateFromSourceCore to true only when the stackup type is Mirrored.
        /// </summary>
        private bool reverseMainLayers;

        /// <summary>
        /// Get or sets a value that indicates whether <see cref="IStackup.MainLayers"/> are reversed.
        /// </summary>
        public bool ReverseMainLayers
        {
            get => reverseMainLayers;
            set => SetAndNotify(ref reverseMainLayers, value);
        }

        #endregion //ReverseMainLayers

        #region IsSelectedBlankSection

        /// <summary>
        /// Returns a value that indicates whether there is a selected section and it contains no stacks
        /// </summary>
        public bool IsSelectedBlankSection => SelectedSection != null && SelectedSection.Stacks.Count == 0;

        #endregion //IsSelectedBlankSection

        #region Navigation Lists

        /// <summary>
        /// Flat list with one node per branch, each holding that branch's stack nodes.
        /// GetNavigationPath searches this list.
        /// </summary>
        public ObservableCollectionEx<NavigationNodeModel> SimpleNavigationList { get; } = new ObservableCollectionEx<NavigationNodeModel>();

        /// <summary>
        /// Tree that starts at the branch with no parent. A stack node nests the child branch that
        /// owns that stack's section.
        /// </summary>
        public ObservableCollectionEx<NavigationNodeModel> HierarchyNavigationList { get; } = new ObservableCollectionEx<NavigationNodeModel>();

        #endregion

        #region Document Part Selection

        private string selectedDocumentPartViewId;
        private Guid? selectedStackId;

        /// <summary>
        /// Gets or sets the view identifier of the selected document part.
        /// </summary>
        public string SelectedDocumentPartViewId
        {
            get => selectedDocumentPartViewId;
            // The callback sends SelectedDocumentPartChangedMessage and notifies the integration
            // service.
            set => SetAndNotify(ref selectedDocumentPartViewId, value, nameof(SelectedDocumentPartViewId), OnSelectedDocumentPartViewIdChanged);
        }

        public Guid? SelectedStackId
        {
            get => selectedStackId;
            set => SetAndNotify(ref selectedStackId, value, nameof(SelectedStackId), OnSelectedStackIdChanged);
        }

        /// <summary>
        /// Returns false for a null id, and also for an id that is not among the stackup's stacks.
        /// </summary>
        public bool IsContainsStack(Guid? id)
        {
	        return id != null && Document.Stackup.Stacks.Dictionary.ContainsKey(id.Value);
        }

        /// <summary>
        /// Null-safe through the document, the feature set manager and the active feature set, so
        /// it yields false rather than throwing when any of them is missing.
        /// </summary>
        public bool IsRigidFlex =>
	        Document?.FeatureSetManager?.ActiveFeatureSet != null &&
	        Document.FeatureSetManager.ActiveFeatureSet.ContainsKey(FeatureDescriptors.RigidFlexFeature.Id);
        /// <summary>
        /// Rigid-flex documents open on the "Board" part and all others on "Stackup". Assigning the
        /// id runs OnSelectedDocumentPartViewIdChanged.
        /// </summary>
        public void SetDefaultView()
        {
	        SelectedDocumentPartViewId = IsRigidFlex ? "Board" : "Stackup";
        }

        #endregion

        #region Layer Selection

        /// <summary>
        /// Each id field is paired with a resolved object field. The id is what callers set; the
        /// object is recomputed from Document.Stackup in the matching On*Changed method.
        /// </summary>
        private Guid? selectedBranchId;
        private IBranch selectedBranch;
        private BranchSectionId? selectedSectionId;
        private IBranchSection selectedSection;
        private ILayerStack selectedStack;
        private LayerId? selectedLayerId;
        private ILayer selectedLayer;
        private Guid? selectedImpedanceProfileId;
        private IImpedanceProfile selectedImpedanceProfile;
        private TransmissionLineId? selectedTransmissionLineId;
        private ITransmissionLine selectedTransmissionLine;
        private ITransmissionLine selectedActualTransmissionLine;
        private ViaSpanId? selectedViaSpanId;
        private IViaSpan selectedViaSpan;
        private DrillSpanId? selectedDrillSpanId;
        private IDrillSpan selectedDrillSpan;

        public Guid? SelectedBranchId
        {
            get => selectedBranchId;
            // The callback re-resolves SelectedBranch and raises NavigationPathChanged, unless
            // that notification is suppressed.
            set => SetAndNotify(ref selectedBranchId, value, nameof(SelectedBranchId), OnSelectedBranchIdChanged);
        }

        public IBranch SelectedBranch
        {
            get => selectedBranch;
            protected set => SetAndNotify(ref selectedBranch, value);
        }

        public BranchSectionId? SelectedSectionId
        {
            get => selectedSectionId;
            // The callback also forces SelectedBranchId to the section's branch, so the branch and
            // section selections stay consistent.
            set => SetAndNotify(ref selectedSectionId, value, nameof(SelectedSectionId), OnSelectedSectionIdChanged);
        }

        public IBranchSection SelectedSection
        {
            get => selectedSection;
            private set => SetAndNotify(ref selectedSection, value);
        }

        public ILayerStack SelectedStack
        {
            get => selectedStack;
            private set => SetAndNotify(ref selectedStack, value);
        }

        public LayerId? SelectedLayerId
        {
            get => selectedLayerId;
            // The callback resolves the layer through Stackup.GetLayer and always sends its
            // message at once, even while navigation notifications are suppressed.
            set => SetAndNotify(ref selectedLayerId, value, nameof(SelectedLayerId), OnSelectedLayerIdChanged);
        }

        public ILayer SelectedLayer
        {
            get => selectedLayer;
            private set => SetAndNotify(ref selectedLayer, value);
        }

        public Guid? SelectedImpedanceProfileId
        {
            get => selectedImpedanceProfileId;
            set => SetAndNotify(ref selectedImpedanceProfileId, value, nameof(SelectedImpedanceProfileId), OnSelectedImpedanceProfileIdChanged);
        }

        public IImpedanceProfile SelectedImpedanceProfile
        {
            get => selectedImpedanceProfile;
            private set => SetAndNotify(ref selectedImpedanceProfile, value);
        }

        /// <summary>
        /// TransmissionLineId of a transmission line that was set as active.
        /// </summary>
        public TransmissionLineId? SelectedTransmissionLineId
        {
            get => selectedTransmissionLineId;
            // The callback sets both SelectedTransmissionLine and SelectedActualTransmissionLine
            // from this one id.
            set => SetAndNotify(ref selectedTransmissionLineId, value, nameof(SelectedTransmissionLineId), OnSelectedTransmissionLineIdChanged);
        }

        /// <summary>
        /// A transmission line that was set as active.
        /// </summary>
        public ITransmissionLine SelectedTransmissionLine
        {
            get => selectedTransmissionLine;
            private set => SetAndNotify(ref selectedTransmissionLine, value);
        }

        /// <summary>
        /// An actual transmission line obtained from TransmissionLineGeometry of the document's stackup.
        /// </summary>
        public ITransmissionLine SelectedActualTransmissionLine
        {
            get => selectedActualTransmissionLine;
            private set => SetAndNotify(ref selectedActualTransmissionLine, value);
        }

        /// <summary>
        /// ViaSpanId of a via span that was set as active.
        /// </summary>
        public ViaSpanId? SelectedViaSpanId
        {
            get => selectedViaSpanId;
            set => SetAndNotify(ref selectedViaSpanId, value, nameof(SelectedViaSpanId), OnSelectedViaSpanIdChanged);
        }

        /// <summary>
        /// A via span that was set as active.
        /// </summary>
        public IViaSpan SelectedViaSpan
        {
            get => selectedViaSpan;
            private set => SetAndNotify(ref selectedViaSpan, value);
        }

        /// <summary>
        /// DrillSpanId of a via span that was set as active.
        /// </summary>
        public DrillSpanId? SelectedDrillSpanId
        {
            get => selectedDrillSpanId;
            set => SetAndNotify(ref selectedDrillSpanId, value, nameof(SelectedDrillSpanId), OnSelectedDrillSpanIdChanged);
        }

        /// <summary>
        /// A drill span that was set as active.
        /// </summary>
        public IDrillSpan SelectedDrillSpan
        {
            get => selectedDrillSpan;
            private set => SetAndNotify(ref selectedDrillSpan, value);
        }

        #endregion

        #region Integration

        private IIntegrationService integrationService;

        /// <summary>
        /// Resolves again on every read while the service is registered. If it is not registered,
        /// the last resolved instance is returned, or null if none was ever resolved.
        /// </summary>
        public IIntegrationService IntegrationService
        {
            get
            {
                if (DocumentUIContainer.IsRegistered(typeof(IIntegrationService)))
                {
                    integrationService = DocumentUIContainer.Resolve<IIntegrationService>();
                }

                return integrationService;
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Supplies the settings object used when no saved settings exist. It matches
        /// RequiredSettingsType.
        /// </summary>
        protected override object CreateDefaultSettings()
        {
            return new DocumentViewSettingsBase();
        }

        /// <summary>
        /// Both the messenger and the optional integration service hear about the new part view id
        /// together with the document id. A null IntegrationService is skipped.
        /// </summary>
        protected virtual void OnSelectedDocumentPartViewIdChanged()
        {
            Messenger.Send(new SelectedDocumentPartChangedMessage(this, Document.DocumentId,SelectedDocumentPartViewId));
            IntegrationService?.Notify(this, Document.DocumentId, SelectedDocumentPartViewId);
        }

        /// <summary>
        /// Latched to true the first time ChangeUnitSystem gets an explicit designator. From then
        /// on, calls without a designator, such as those from UnitSystemChangedMessage, are
        /// ignored.
        /// </summary>
        private bool isManualyChanged;

        /// <summary>
        /// A null id clears SelectedBranch. Otherwise the branch is looked up by id in the
        /// stackup's branch dictionary.
        /// </summary>
        private void OnSelectedBranchIdChanged()
        {
            SelectedBranch = SelectedBranchId == null
                ? null
                : Document.Stackup.Branches.Dictionary.GetOrDefault(SelectedBranchId.Value);

            OnNavigationPathChanged();
        }

        /// <summary>
        /// Setting a non-null section id first selects its branch, which also runs
        /// OnSelectedBranchIdChanged. The section is found through the branch, so an unknown branch
        /// yields a null section via ?..
        /// </summary>
        protected virtual void OnSelectedSectionIdChanged()
        {
            if (SelectedSectionId != null)
            {
                SelectedBranchId = SelectedSectionId.Value.BranchId;
                SelectedSection = Document.Stackup.Branches.Dictionary.GetOrDefault(SelectedSectionId.Value.BranchId)?.BranchSections.Dictionary.GetOrDefault(SelectedSectionId.Value.Id);
            }
            else
            {
                SelectedSection = null;
            }

            // While SetNavigationPath runs, this message is queued in suspendedNotifications and
            // sent later in EndSuppressNavigationNotificationChanged. Otherwise it goes out at
            // once.
            var message = new SelectedSectionChangedMessage(this, Document.DocumentId, SelectedSectionId);
            if (isNavigationNotificationSuppressed)
            {
                suspendedNotifications.Add(message);
            }
            else
            {
                Messenger.Send(message);
            }

            OnNavigationPathChanged();
        }

        /// <summary>
        /// Follows the same pattern as the section handler: resolve the stack from Stackup.Stacks,
        /// then send or queue the message depending on the suppression flag, then signal a
        /// navigation change.
        /// </summary>
        protected virtual void OnSelectedStackIdChanged()
        {
            SelectedStack = SelectedStackId == null
                ? null
                : Document.Stackup.Stacks.Dictionary.GetOrDefault(SelectedStackId.Value);

            var message = new SelectedStackChangedMessage(this, Document.DocumentId, SelectedStackId);
            if (isNavigationNotificationSuppressed)
            {
                suspendedNotifications.Add(message);
            }
            else
            {
                Messenger.Send(message);
            }

            OnNavigationPathChanged();
        }

        /// <summary>
        /// The layer, impedance profile, transmission line, via span and drill span handlers never
        /// queue their messages and do not signal a navigation path change.
        /// </summary>
        protected virtual void OnSelectedLayerIdChanged()
        {
            SelectedLayer = SelectedLayerId == null
                ? null
                : Document.Stackup.GetLayer(SelectedLayerId.Value);

            Messenger.Send(new SelectedLayerChangedMessage(this, Document.DocumentId, SelectedLayerId));
        }

        protected virtual void OnSelectedImpedanceProfileIdChanged()
        {
            SelectedImpedanceProfile = SelectedImpedanceProfileId == null
                ? null
                : Document.Stackup.ImpedanceProfiles.Dictionary.GetOrDefault(SelectedImpedanceProfileId.Value);

            Messenger.Send(new SelectedImpedanceProfileChangedMessage(this, Document.DocumentId, SelectedImpedanceProfileId));
        }

        protected virtual void OnSelectedTransmissionLineIdChanged()
        {
            SelectedTransmissionLine = SelectedTransmissionLineId == null
                ? null
                : Document.Stackup.TransmissionLines.Dictionary.GetOrDefault(SelectedTransmissionLineId.Value);

            // The actual line is recomputed from the stackup through GetActualTransmissionLine,
            // separate from the stored line looked up just above.
            SelectedActualTransmissionLine = SelectedTransmissionLineId == null
                ? null
                : Document.Stackup.GetActualTransmissionLine(SelectedTransmissionLineId.Value);

            Messenger.Send(new SelectedTransmissionLineChangedMessage(this, Document.DocumentId, SelectedTransmissionLineId));
        }

        protected virtual void OnSelectedViaSpanIdChanged()
        {
            SelectedViaSpan = SelectedViaSpanId == null
                ? null
                : Document.Stackup.GetViaSpan(SelectedViaSpanId.Value);

            Messenger.Send(new SelectedViaSpanChangedMessage(this, Document.DocumentId, SelectedViaSpanId));
        }

        protected virtual void OnSelectedDrillSpanIdChanged()
        {
            SelectedDrillSpan = SelectedDrillSpanId == null
                ? null
                : Document.Stackup.GetDrillSpan(SelectedDrillSpanId.Value);

            Messenger.Send(new SelectedDrillSpanChangedMessage(this, Document.DocumentId, SelectedDrillSpanId));
        }


        /// <summary>
        /// Uses false so that, unlike the call during initialization, a full UpdateFromSource
        /// follows the new component choice.
        /// </summary>
        protected virtual void OnTechnologyComponentChanged(object sender, EventArgs e)
        {
            UpdateTechnologyUIComponent(false);
        }

        /// <summary>
        /// Ignores messages sent by a different stackup document. A sender that is not an
        /// IStackupDocument at all is accepted and triggers the change.
        /// </summary>
        private void OnUnitSystemChangedMessage(UnitSystemChangedMessage obj)
        {
            if (obj.Sender is IStackupDocument doc && doc.DocumentId != Document?.DocumentId)
                return;

            ChangeUnitSystem();
        }

        /// <summary>
        /// Applies a length unit to the document's dimension preferences. The designator is chosen
        /// as the explicit argument, else the document data provider's UnitSystemDesignator, else
        /// "mil". For example, ChangeUnitSystem("mm") latches isManualyChanged, so a later
        /// UnitSystemChangedMessage leaves "mm" in place.
        /// </summary>
        protected void ChangeUnitSystem(string unitDesignator = null)
        {
            if (unitDesignator == null && isManualyChanged)
                return;

            if (unitDesignator != null)
                isManualyChanged = true;

            var unitSystemDesignator = unitDesignator ?? Document.DocumentDataProvider.UnitSystemDesignator ??
                                       DefaultMeasurementSystem;

            // Only length units are searched, and the first unit whose Designator matches wins. If
            // none matches, the preferences are left as they are, but the internal message is
            // still sent.
            var unitSystem = DimUnitRepository.UnitsByDimension[Dimension.Length]
	            .FirstOrDefault(x1 => x1.Designator == unitSystemDesignator);

            if (unitSystem != null)
            {
	            // DimPreferences.Current is pointed at the document's preferences before the copy
	            // and at the new ones afterwards.
	            DimPreferences.Current = Document.DimPreferences;
	            // Builds a copy rather than editing the document's object, so assigning it back to
	            // Document.DimPreferences is a real replacement. If the document has none,
	            // auto-precision preferences are created instead.
	            var preferences = Document.DimPreferences != null
		            ? new DimPreferences(Document.DimPreferences)
		            : DimPreferences.CreateAsIsUnitAutoPrecisionPreferences();
	            preferences.System = unitSystem.System;
	            var lengthDimPrefs = preferences.UnitPreferences.Dictionary.GetOrDefault(Dimension.Length);
	            // Copies the existing length preferences when present, or starts new ones for
	            // Length. Unit, system and manual selection are then forced to the chosen unit.
	            var lengthDimPrefs2 = lengthDimPrefs != null
		            ? new DimUnitPreferences(lengthDimPrefs)
		            : new DimUnitPreferences(Dimension.Length, false, null);

	            lengthDimPrefs2.DimUnitId = unitSystem.Id;
	            lengthDimPrefs2.AutoUnitSelection = false;
	            lengthDimPrefs2.System = unitSystem.System;

	            // Removing and then adding keeps a single Length entry, keyed by dimension, in the
	            // copied preferences.
	            preferences.UnitPreferences.RemoveByKey(Dimension.Length);
	            preferences.UnitPreferences.Add(lengthDimPrefs2);
	           
	            Document.DimPreferences = preferences;
	            DimPreferences.Current = Document.DimPreferences;
				
            }
            // Sent whether or not a unit was found, so listeners refresh after every call that
            // gets past the early return.
            Messenger.Send(new UnitSystemChangedInternalMessage(this, Document.DocumentId));
        }

        #endregion

        #region Messenger Methods

        /// <summary>
        /// Each registration here has a matching Unregister in UnsubscribeMessenger. Three
        /// structural messages share OnLayerStackCountChangedMessage.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            Messenger.Register<DocumentValidationResultChangedMessage>(this, OnDocumentValidationResultChangedMessage);
            Messenger.Register<UnitSystemChangedMessage>(this, OnUnitSystemChangedMessage);
            Messenger.Register<BranchSectionStackAddedMessage>(this, OnLayerStackCountChangedMessage);
            Messenger.Register<BranchSectionStackRemovedMessage>(this, OnLayerStackCountChangedMessage);
            Messenger.Register<BranchSectionChangedMessage>(this, OnLayerStackCountChangedMessage);
            Messenger.Register<FeaturesToggledMessage>(this,true,FeaturesToggled);
        }

        /// <summary>
        /// Reacts only to features that are present in the new set but not in the old set. When
        /// rigid-flex is newly turned on, the default view is re-chosen and the stack selection is
        /// cleared. ToDictionary throws if either set holds duplicate ids.
        /// </summary>
        private void FeaturesToggled(FeaturesToggledMessage message)
        {
            if (message.DocumentId!=Document.DocumentId)
                return;

			var oldFeatureDict = message.OldFeatureSet.ToDictionary(f => f.Id, f => f);

			if (message.NewFeatureSet.ToDictionary(f => f.Id, f => f).Where(f=>!oldFeatureDict.ContainsKey(f.Key))
				.Select(f=>f.Value).Any(x => x.Id == FeatureDescriptors.RigidFlexFeature.Id))
			{
				SetDefaultView();
				SelectedStackId = null;
			}
		}

		/// <summary>
		/// Stacks being added, removed or changed in a branch section of this document rebuild the
		/// navigation lists. Messages for other documents are ignored.
		/// </summary>
		private void OnLayerStackCountChangedMessage(DocumentMessageBase message)
        {
            var documentMessageBase = message;
            if (documentMessageBase.DocumentId == Document.DocumentId)
            {
                UpdateNavigationFromSource();
            }
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<UnitSystemChangedMessage>(this, OnUnitSystemChangedMessage);
            Messenger.Unregister<DocumentValidationResultChangedMessage>(this, OnDocumentValidationResultChangedMessage);
            Messenger.Unregister<BranchSectionStackAddedMessage>(this, OnLayerStackCountChangedMessage);
            Messenger.Unregister<BranchSectionStackRemovedMessage>(this, OnLayerStackCountChangedMessage);
            Messenger.Unregister<BranchSectionChangedMessage>(this, OnLayerStackCountChangedMessage);
            Messenger.Unregister<FeaturesToggledMessage>(this,true, FeaturesToggled);
        }

        /// <summary>
        /// Recomputes the overall validation result only for this document's validation messages.
        /// </summary>
        private void OnDocumentValidationResultChangedMessage(DocumentValidationResultChangedMessage message)
        {
            if (message.DocumentId == Document.DocumentId)
            {
                ValidationManager.UpdateOverallValidationResult();
            }
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Picks the first IStackupTechnologyUIComponent among the components of the active feature
        /// sets, or null if none provides one.
        /// </summary>
        private void UpdateTechnologyUIComponent(bool initializing)
        {
            TechnologyUIComponent = Document.GetActualFeatureSetComponents().Values
                .SelectMany(fc => fc.Components).OfType<IStackupTechnologyUIComponent>().FirstOrDefault();
            OnTechnologyUIComponentChanged();

            if (!initializing)
            {
                UpdateFromSource();
            }
        }

        protected virtual void OnTechnologyUIComponentChanged()
        {
            LayerSchema = Document.LayerSchema;
            // TechnologyUIComponent may be null when no feature provides one, and then no layout
            // service is created.
            LayoutService = TechnologyUIComponent?.CreateViewLayoutService(this);
            // Falls back to the layer stack manager's provider when the technology component
            // is absent or supplies none.
            LayerBrushResourceKeyProvider = TechnologyUIComponent?.GetLayerBrushResourceKeyProvider() ??
                                            LsmUIComponent.GetLayerBrushResourceKeyProvider();
        }

        /// <summary>
        /// Exposes the base scope to the rest of the assembly. UpdateNavigationFromSource wraps its
        /// list rebuild in such a scope.
        /// </summary>
        internal NestedScope NewUpdateFromSourceScope()
        {
            return base.NewUpdateFromSourceScope();
        }

        /// <summary>
        /// Exposes the base UpdateSource, with its action name, error callback and optional
        /// skipping of the undo record, to code elsewhere in the assembly.
        /// </summary>
        internal void UpdateSource(string actionName, Action updateAction, Action<Exception> onErrorAction = null, bool skipUndoRecord = false)
        {
            base.UpdateSource(actionName, updateAction, onErrorAction, skipUndoRecord);
        }

        /// <summary>
        /// Runs on every refresh from the document: the base refresh first, then the mirrored flag,
        /// then the navigation lists.
        /// </summary>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            ReverseMainLayers = Document.Stackup.Type == StackupType.Mirrored;

            UpdateNavigationFromSource();
        }

        /// <summary>
        /// Does nothing for documents that are not rigid-flex, so the lists keep whatever they last
        /// held. Both lists are rebuilt inside an update-from-source scope, and
        /// NavigationPathChanged is raised afterwards.
        /// </summary>
        private void UpdateNavigationFromSource()
        {
            if (!IsRigidFlex)
                return;

            using (NewUpdateFromSourceScope())
            {
                ConstructSimpleNavigation();
                ConstructHierarchyNavigation();
            }

            OnNavigationPathChanged();
        }

        /// <summary>
        /// Change events are suppressed while the list is cleared and refilled. If no branch lacks
        /// a parent, the list is left empty; the early return still disposes the suppress block.
        /// </summary>
        private void ConstructHierarchyNavigation()
        {
            using (HierarchyNavigationList.DeclareSuppressChangeEventsBlock())
            {
                HierarchyNavigationList.Clear();
                var mainBranch = Document.Stackup.Branches.FirstOrDefault(x => x.ParentBranchId == null);
                if (mainBranch == null)
                {
                    return;
                }

                FillHierarchy(mainBranch, HierarchyNavigationList);
            }
        }

        /// <summary>
        /// Adds one node for the branch to the collection. Its children are the branch's stack
        /// nodes, but only for stacks whose LayerStackId exists in the stackup. A stack whose
        /// section belongs to a child branch gets that child's subtree, built recursively, as its
        /// children.
        /// </summary>
        private void FillHierarchy(IBranch branch, IList<NavigationNodeModel> collection)
        {
            var allChildBranches = Document.Stackup.Branches.Where(x => x.ParentBranchId == branch.Id).ToList();

            // A branch whose BranchSections is null contributes no stack nodes instead of
            // throwing.
            var allStacks = branch.BranchSections?.SelectMany(x => x.Stacks) ?? new List<IBranchSectionStack>();
            var nodeModels = new List<NavigationNodeModel>();

            foreach (var stackSection in allStacks)
            {
	            if (stackSection.LayerStackId != null &&
	                Document.Stackup.Stacks.Dictionary.ContainsKey(stackSection.LayerStackId.Value))
	            {
		            var stack = Document.Stackup.Stacks.Dictionary.GetByKey(stackSection.LayerStackId.Value);
		            // The child branch is the one whose own sections include this stack's section
		            // id. If no child matches, the stack becomes a leaf node.
		            var bunchBranch = allChildBranches.FirstOrDefault(x =>
			            x.BranchSections.Dictionary.ContainsKey(stackSection.BranchSectionStackId.BranchSectionId));

		            if (bunchBranch != null)
		            {
			            var nestedCollection = new List<NavigationNodeModel>();
			            FillHierarchy(bunchBranch, nestedCollection);

			            // The node id XORs the stack section id with the branch id, so ids stay
			            // the same across rebuilds. The same id is computed in
			            // ConstructSimpleNavigation.
			            nodeModels.Add(new NavigationNodeModel(CombineGuids(stackSection.Id, branch.Id), stack.Name,
				            stackSection, nestedCollection));
		            }
		            else
		            {
			            nodeModels.Add(new NavigationNodeModel(CombineGuids(stackSection.Id, branch.Id), stack.Name,
				            stackSection, new NavigationNodeModel[0]));
		            }
	            }
            }

            collection.Add(new NavigationNodeModel(branch.Id, branch.Name, branch, nodeModels));
        }

        /// <summary>
        /// Lists every branch at the top level, in stackup order, with no nesting. Each branch node
        /// holds leaf nodes for the stacks whose LayerStackId resolves.
        /// </summary>
        private void ConstructSimpleNavigation()
        {
            using (SimpleNavigationList.DeclareSuppressChangeEventsBlock())
            {
                SimpleNavigationList.Clear();

                foreach (var branch in Document.Stackup.Branches)
                {
                    var allStacks = branch.BranchSections?.SelectMany(x => x.Stacks) ?? new List<IBranchSectionStack>();

                    var nodeModels = new List<NavigationNodeModel>();
                    foreach (var stackSection in allStacks)
                    {
                        if (stackSection.LayerStackId != null &&
                            Document.Stackup.Stacks.Dictionary.ContainsKey(stackSection.LayerStackId.Value))
                        {
                            var stack = Document.Stackup.Stacks.Dictionary.GetByKey(stackSection.LayerStackId.Value);
                            nodeModels.Add(new NavigationNodeModel(CombineGuids(stackSection.Id, branch.Id), stack.Name,
                                stackSection, new NavigationNodeModel[0]));
                        }
                    }

                    SimpleNavigationList.Add(new NavigationNodeModel(branch.Id, branch.Name, branch, nodeModels));
                }
            }
        }

        /// <summary>
        /// Combines two GUIDs byte by byte with XOR. The result is deterministic and does not
        /// depend on argument order; for example, bytes 0x0F and 0xF0 give 0xFF.
        /// </summary>
        private Guid CombineGuids(Guid guid1, Guid guid2)
        {
            var bytes = new byte[16];
            var bytesGuid1 = guid1.ToByteArray();
            var bytesGuid2 = guid2.ToByteArray();
            for (int i = 0; i < 16; ++i)
            {
                bytes[i] = (byte)(bytesGuid1[i] ^ bytesGuid2[i]);
            }

            return new Guid(bytes);
        }
            #endregion

        #region State Manager

        /// <summary>
        /// Snapshot of the selection ids kept for undo and redo. Branch and section ids are not
        /// stored.
        /// </summary>
        private class DocumentViewState
		{
            public string SelectedDocumentPartViewId { get; set; }
            public Guid? SelectedStackId { get; set; }
	        public LayerId? SelectedLayerId { get; set; }
	        public Guid? SelectedImpedanceProfileId { get; set; }
	        public TransmissionLineId? SelectedTransmissionLineId { get; set; }
	        public ViaSpanId? SelectedViaSpanId { get; set; }
	        public DrillSpanId? SelectedDrillSpanId { get; set; }
        }

        object IStateManager.GetState()
        {
            return new DocumentViewState
            {
                SelectedDocumentPartViewId = SelectedDocumentPartViewId,
                SelectedStackId = SelectedStackId,
                SelectedLayerId = SelectedLayerId,
                SelectedImpedanceProfileId = SelectedImpedanceProfileId,
                SelectedTransmissionLineId = SelectedTransmissionLineId,
                SelectedViaSpanId = SelectedViaSpanId,
                SelectedDrillSpanId = SelectedDrillSpanId
            };
        }

        /// <summary>
        /// Ignores any state that is not a DocumentViewState. Each assignment goes through the
        /// public setter, so the usual lookups and selection messages run again for the restored
        /// ids.
        /// </summary>
        void IStateManager.RestoreState(object state)
        {
	        if (state is DocumentViewState docState)
	        {
		        SelectedDocumentPartViewId = docState.SelectedDocumentPartViewId;
		        SelectedStackId = docState.SelectedStackId;
		        SelectedLayerId = docState.SelectedLayerId;
		        SelectedImpedanceProfileId = docState.SelectedImpedanceProfileId;
		        SelectedTransmissionLineId = docState.SelectedTransmissionLineId;
		        SelectedViaSpanId = docState.SelectedViaSpanId;
		        SelectedDrillSpanId = docState.SelectedDrillSpanId;
	        }
        }

        #endregion

        //===INavigationSource===
        public event EventHandler NavigationPathChanged;

        /// <summary>
        /// Builds at most two nodes from SimpleNavigationList: the selected branch node, then its
        /// child node whose LayerStackId equals SelectedStackId. The path is empty when no branch
        /// is selected or the branch is not in the list, which is always the case for
        /// non-rigid-flex documents.
        /// </summary>
        public IList<object> GetNavigationPath()
        {
            var navPath = new List<object>();
            if (SelectedBranch == null)
                return navPath;

            var selectedBranchNode = SimpleNavigationList.OfType<NavigationNodeModel>()
                .Where(x => x.Value is IBranch)
                .FirstOrDefault(x => ((IBranch)x.Value)?.Id == SelectedBranchId);

            if (selectedBranchNode == null)
                return navPath;

            navPath.Add(selectedBranchNode);

            if (SelectedStack == null)
                return navPath;

            // The stack node is matched by layer stack id, not by node id, and is searched for
            // only under the selected branch node.
            var selectedStackNode = selectedBranchNode.Children
                .Where(x => x.Value is IBranchSectionStack)
                .FirstOrDefault(x => ((IBranchSectionStack)x.Value).LayerStackId == SelectedStackId);

            if (selectedStackNode != null)
            {
                navPath.Add(selectedStackNode);
            }

            return navPath;
        }

        /// <summary>
        /// Applies a navigation path to the selection. Paths of two or more nodes are first reduced
        /// by CutNavigationPath. For example, a [main, stack] path selects the branch, then the
        /// section and stack, and switches "Board" to "Stackup". A single branch node shows "Board"
        /// and clears the stack and section.
        /// </summary>
        public void SetNavigationPath(IList<object> path)
        {
            // Suppression holds back section and stack messages and NavigationPathChanged until
            // the finally block, so listeners see one change after all setters have run.
            BeginSuppressNavigationNotificationChanged();
            try
            {
                var navPath = path.OfType<NavigationNodeModel>().ToArray();
                if (navPath.Length >= 2)
                {
                    navPath = CutNavigationPath(navPath);
                }

                foreach (var node in navPath)
                {
                    // Branch nodes come before stack nodes in the cut path, so SelectedBranchId is
                    // already set when a stack node builds its section id.
                    if (node.Value is IBranch branch)
                    {
                        SelectedBranchId = branch.Id;
                        continue;
                    }

                    if (node.Value is IBranchSectionStack stackSection)
                    {
                        // With no selected branch, the section selection is left as it was and
                        // only the stack id changes.
                        if (SelectedBranchId != null)
                        {
                            SelectedSectionId = new BranchSectionId(stackSection.BranchSectionStackId.BranchSectionId, SelectedBranchId.Value);
                        }
                        SelectedStackId = stackSection.LayerStackId;
                        continue;
                    }
                }

                // A two-node path means a branch and one of its stacks, so the stack view replaces
                // the board view. Any other length shows the board and drops the stack and section
                // selection.
                if (navPath.Length == 2)
                {
                    if (SelectedDocumentPartViewId == "Board")
                    {
                        SelectedDocumentPartViewId = "Stackup";
                    }
                }
                else
                {
                    SelectedDocumentPartViewId = "Board";
                    SelectedStackId = null;
                    SelectedSectionId = null;
                }
            }
            finally
            {
                // Runs even if a setter throws, so the flag is reset and queued messages are not
                // left pending.
                EndSuppressNavigationNotificationChanged();
            }
        }

        /// <summary>
        /// Keeps only the last two nodes. If the last node is a branch, the node before it is
        /// dropped, leaving just that branch. For example, [main, stack, child] becomes [child],
        /// while [main, stack] stays [main, stack].
        /// </summary>
        private NavigationNodeModel[] CutNavigationPath(NavigationNodeModel[] navigationPath)
        {
            // Extract two last items from the path (it's bottom-up at this time)
            var slise = navigationPath.Reverse().ToList().Take(2).ToList();

            // If we already are at the 'main' branch, then remove the first item from the selected items
            // Otherwise we will have the paths duplicated
            if (slise[0].Value is IBranch)
            {
                slise.Remove(slise[1]);
            }

            // Reverse the items to return it back as a top-down list
            slise.Reverse();
            navigationPath = slise.ToArray();
            return navigationPath;
        }

        /// <summary>
        /// Raises the event only when suppression is off. EndSuppressNavigationNotificationChanged
        /// raises it once after lifting suppression.
        /// </summary>
        protected virtual void OnNavigationPathChanged()
        {
            if (isNavigationNotificationSuppressed) return;
            NavigationPathChanged?.Invoke(this, EventArgs.Empty);
        }

        // use to suspend NavigationPathChanged notifications in get/set methods.
        // Additionally suspends selection changed messages form OnSelected*** methods.
        private bool isNavigationNotificationSuppressed = false;
        /// <summary>
        /// Holds section and stack selection messages queued during suppression, in the order they
        /// were raised.
        /// </summary>
        private List<MessageBase> suspendedNotifications = new List<MessageBase>();

        /// <summary>
        /// Sets a single flag rather than incrementing a counter, so Begin and End calls do not
        /// nest: the first End lifts suppression.
        /// </summary>
        private void BeginSuppressNavigationNotificationChanged()
        {
            isNavigationNotificationSuppressed = true;
        }

        /// <summary>
        /// Clears the flag before sending, so the queued messages go out in order and the final
        /// OnNavigationPathChanged actually fires. The queue is emptied so nothing is sent twice.
        /// </summary>
        private void EndSuppressNavigationNotificationChanged()
        {
            isNavigationNotificationSuppressed = false;
            foreach (var mess in suspendedNotifications)
            {
                Messenger.Send(mess);
            }
            suspendedNotifications.Clear();
            OnNavigationPathChanged();
        }
    }

    //===INavigationSource end===
}
