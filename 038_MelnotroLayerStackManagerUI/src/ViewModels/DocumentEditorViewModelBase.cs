/*
 * Edits one stack-up document in a view model. It mirrors stack-up properties (type and roughness
 * model) into bindable properties and pushes edits back to the stack-up editor. It builds the
 * document part views from layout sources and keeps a valid stack selected as stacks are added or
 * removed. It also exposes layer, template, save and export commands. Commands are created during
 * initialization, and most are also registered with a command proxy by name. The index-based proxy
 * commands are re-registered with a freshly built state dictionary whenever their source list
 * changes. Closing goes through PrepareToClose, which asks whether to apply changes and then
 * commits document and settings together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Data.Dimensional;
using Melnotro.Data.Dimensional.Wpf;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.DataModel;
using Melnotro.LayerStackManager.DataModel.Documents;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Properties;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Microsoft.Win32;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// Implements IStackupData so that this object itself can be handed to the stack-up editor's
    /// UpdateStackup as the carrier of edited stack-up properties.
    /// </summary>
    public abstract class DocumentEditorViewModelBase : DocumentViewModelBase, IStackupData
    {
        /// <summary>
        /// Holds only the templates whose IsPrinted matches the current stack-up type; it is
        /// rebuilt by UpdatePresetsFromSource.
        /// </summary>
        public ObservableList<IStackupTemplate> StackupTemplates { get; } = new ObservableList<IStackupTemplate>();
        /// <summary>
        /// Holds the add-layer entries for the selected stack, with a null entry between
        /// consecutive layer type groups as a separator.
        /// </summary>
        public ObservableList<AddLayerItem> AddLayerItems { get; } = new ObservableList<AddLayerItem>();

        public DocumentEditorViewModelBase(IDIContainer documentUIContainer) : base(documentUIContainer) { }

        /// <summary>
        /// Reads through Document on every access, so it always reflects the document's current
        /// stack-up object.
        /// </summary>
        private IStackup Stackup => Document.Stackup;

		#region IStackupData

	    private StackupType type;
        public StackupType Type
        {
            get { return this.type; }
            // The setter is private because Type is only refreshed from the source stack-up and
            // never pushed back. It also raises a change for IsPrintedStackupType, which is
            // derived from Type.
            private set
            {
                SetAndNotify(ref this.type, value);
                OnPropertyChanged(nameof(IsPrintedStackupType));
            }
        }

        public bool IsPrintedStackupType { get { return Type == StackupType.Printed; } }

        private RoughnessModelType roughnessModelType;
        public RoughnessModelType RoughnessModelType
        {
            get { return this.roughnessModelType; }
            // Each roughness setter passes UpdateSourceStackup as its change callback, so an edit
            // here is written to the document through the stack-up editor.
            set { this.SetAndNotify(ref this.roughnessModelType, value, () => UpdateSourceStackup()); }
        }

        private LengthValue roughnessFactorModelSr;
        public LengthValue RoughnessFactorModelSR
        {
            get { return this.roughnessFactorModelSr; }
            set { this.SetAndNotify(ref this.roughnessFactorModelSr, value, () => UpdateSourceStackup()); }
        }

        private RelativePercentValue roughnessFactorModelRf;
        public RelativePercentValue RoughnessFactorModelRF
        {
            get { return this.roughnessFactorModelRf; }
            set { this.SetAndNotify(ref this.roughnessFactorModelRf, value, () => UpdateSourceStackup()); }
        }

        /// <summary>
        /// The collection members of IStackupData return null. Through this object, the editor
        /// receives only the scalar stack-up properties.
        /// </summary>
        IReadOnlyHashedList<Guid, ILayerStackData> IStackupData.Stacks => null;
        IReadOnlyHashedList<Guid, IImpedanceProfileData> IStackupData.ImpedanceProfiles => null;
        IReadOnlyHashedList<Guid, IBranchData> IStackupData.Branches => null;
        IReadOnlyHashedList<Guid, ILayerStackData> IStackupData.StackTemplates => null;
        IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLineData> IStackupData.TransmissionLines => null;
        // Symmetry and library compliance are edited on the stacks; the stack-up keeps the document's.
        bool IStackupData.IsSymmetric => Stackup.IsSymmetric;
        bool IStackupData.LibraryCompliance => Stackup.LibraryCompliance;
        #endregion

        /// <summary>
        /// Commands are created after base initialization so that the command proxy can be resolved
        /// from the document container when RegisterCommands runs.
        /// </summary>
        protected override void InitializeCore()
        {
            base.InitializeCore();
            InitializeCommands();
        }

        /// <summary>
        /// Builds the part views after initialization, then settles stack selection and the default
        /// view. Finally it handles outdated calculation data before clearing the outdated flag.
        /// </summary>
        protected override void OnAfterInitialized()
        {
            base.OnAfterInitialized();
            if (Document?.DocumentDataProvider?.IsPcbLibrary == true)
            {
                // A PCB library uses the "LibraryMain" layout and starts with no part selected.
                // Other documents use "Main". The getter and setter lambdas let the layout source
                // read and write the selection.
                SelectedDocumentPart = null;
                DocumentParts = CreateLayoutViewModelsSource("LibraryMain", () => SelectedDocumentPart,
                    part => SelectedDocumentPart = (IViewModel)part);
            }
            else
            {
                DocumentParts = CreateLayoutViewModelsSource("Main", () => SelectedDocumentPart,
                    part => SelectedDocumentPart = (IViewModel)part);
            }
            // The parts must be populated before selection by view id can work, because
            // OnSelectedDocumentPartViewIdChanged looks parts up in this collection.
            DocumentParts.UpdateCollection();
            if (IsDialogMode)
            {
                // The single-view sources for the stack list and the grid footer exist only in
                // dialog mode, which is why DisposeCore disposes them with null checks.
                layerStacksViewModelSource = CreateSingleLayoutViewModelSource("LayerStacks", lsvm => LayerStacks = (IViewModel)lsvm);

                layerStackSummaryViewModelSource = CreateSingleLayoutViewModelSource("LayerGridFooter", lsvm => LayerStackSummary = (IViewModel)lsvm);
            }
            EnsureStackSelected();
            SetDefaultView();
            // The update is only needed when stored results are outdated and transmission lines
            // exist. Otherwise the flag is cleared straight away at the end of the method.
            if (Document?.DocumentDataProvider?.IsDataOutdated == true)
            {
                if (Document?.Stackup?.TransmissionLines?.Count > 0)
                {
                    // The notice and recalculation are queued at ApplicationIdle so that they run
                    // after the view has finished loading. Because of the return below, the
                    // outdated flag is cleared only inside this queued action. If there is no
                    // current application, the flag stays set.
                    Application.Current?.Dispatcher?.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        UIService.DialogService.ShowConfirmation(
                        "Your Impedance Profiles are out of date. All profiles will be updated.",
                        new[] {DialogButton.OK}, DialogButton.OK);

                        // The recalculation runs inside an editor scope for layer properties, and
                        // the scope is completed only after PostProcessDataChanges returns.
                        using (var scope = Document.BeginEditorScope(TransmissionCalculationType.LayerProperties))
                        {
                            Document?.DocumentServices?.TransmissionLineCalculator?.PostProcessDataChanges(scope);
                            scope.Complete();
                        }

                        Document.DocumentDataProvider.IsDataOutdated = false;

                    }));
                    return;
                }
            }

            Document.DocumentDataProvider.IsDataOutdated = false;
        }

        /// <summary>
        /// Disposes the layout sources before the base class. DocumentParts is used without a null
        /// check, so disposal expects OnAfterInitialized to have run.
        /// </summary>
        protected override void DisposeCore()
        {
            layerStacksViewModelSource?.Dispose();
            layerStackSummaryViewModelSource?.Dispose();
            DocumentParts.Dispose();
            base.DisposeCore();
        }

        /// <summary>
        /// The three permission flags are set in UpdateFromSourceCore from which editors the
        /// document currently offers.
        /// </summary>
        private bool canAddAnyLayer;
        public bool CanAddAnyLayer
        {
            get { return this.canAddAnyLayer; }
            private set { SetAndNotify(ref this.canAddAnyLayer, value); }
        }

        private bool canEditLibraryCompliance;
        public bool CanEditLibraryCompliance
        {
            get { return this.canEditLibraryCompliance; }
            private set { SetAndNotify(ref this.canEditLibraryCompliance, value); }
        }

        private bool canEditIsSymmetric;
        public bool CanEditIsSymmetric
        {
            get { return this.canEditIsSymmetric; }
            private set { SetAndNotify(ref this.canEditIsSymmetric, value); }
        }

        public ViewModelsSource DocumentParts { get; private set; }

        private SingleViewModelSource layerStacksViewModelSource;
        private IViewModel layerStacks;
        /// <summary>
        /// Setting this runs OnLayerStacksViewModelChanged, which re-checks stack selection when
        /// the stack list view goes away.
        /// </summary>
        public IViewModel LayerStacks
        {
            get { return this.layerStacks; }
            set { SetAndNotify(ref this.layerStacks, value, OnLayerStacksViewModelChanged); }
        }

        private SingleViewModelSource layerStackSummaryViewModelSource;
        private IViewModel layerStackSummary;
        public IViewModel LayerStackSummary
        {
            get { return this.layerStackSummary; }
            set { SetAndNotify(ref this.layerStackSummary, value); }
        }

        /// <summary>
        /// Remembers the position of the selected stack so that EnsureStackSelected can pick a
        /// neighbour after that stack disappears.
        /// </summary>
        public int? SelectedStackIndex { get; set; }

        private void OnLayerStacksViewModelChanged()
        {
            if (LayerStacks == null)
            {
                EnsureStackSelected();
            }
        }

        /// <summary>
        /// Keeps SelectedStackId pointing at an existing stack. When the rigid-flex feature is
        /// active, selection is left untouched. A still-valid id is kept. With no remembered index,
        /// the first stack is taken. Otherwise the stack just before the old position is chosen.
        /// Example: with stacks A, B, C and C selected at index 2, deleting C gives index 1, so B
        /// is selected.
        /// </summary>
        private void EnsureStackSelected()
        {
            if (Document.FeatureSetManager?.ActiveFeatureSet.ContainsKey(Melnotro.LayerStackManager.Component.Configuration.FeatureDescriptors.RigidFlexFeature.Id) == true)
            {
                return;
            }

            if (SelectedStackId != null && Document.Stackup.Stacks.ContainsKey((Guid)SelectedStackId))
            {
                return;
            }

            if (SelectedStackIndex == null)
            {
                SelectedStackId = Document.Stackup.Stacks.FirstOrDefault()?.Id;
                // When there are no stacks, the id is null and Guid.Empty is looked up in its
                // place.
                SelectedStackIndex = Document.Stackup.Stacks.IndexByKey(SelectedStackId ?? Guid.Empty);
                return;
            }

            // Decrementing moves to the previous stack. From index 0 the result is -1, which fails
            // the range check below and falls back to the first stack.
            SelectedStackIndex = SelectedStackIndex - 1;
            if (SelectedStackIndex >= 0 && SelectedStackIndex < Document.Stackup.Stacks.Count)
            {
                SelectedStackId = Document.Stackup.Stacks[(int)(SelectedStackIndex)]?.Id;
                return;
            }

            SelectedStackId = Document.Stackup.Stacks.FirstOrDefault()?.Id;
        }

        private IViewModel selectedDocumentPart;
        public IViewModel SelectedDocumentPart
        {
            get { return this.selectedDocumentPart; }
            set { SetAndNotify(ref this.selectedDocumentPart, value, OnSelectedDocumentPartChanged); }
        }

        /// <summary>
        /// The two change handlers keep SelectedDocumentPart and SelectedDocumentPartViewId in
        /// step, each deriving one from the other.
        /// </summary>
        private void OnSelectedDocumentPartChanged()
        {
            SelectedDocumentPartViewId = SelectedDocumentPart?.ViewId;
        }

        protected override void OnSelectedDocumentPartViewIdChanged()
        {
            base.OnSelectedDocumentPartViewIdChanged();
            if (!string.IsNullOrEmpty(SelectedDocumentPartViewId))
            {
                // If no part carries the requested view id, the selected part becomes null.
                SelectedDocumentPart = DocumentParts.Cast<IViewModel>().Where(s => s.ViewId == SelectedDocumentPartViewId).FirstOrDefault();
            }
            else
            {
                SelectedDocumentPart = null;
            }
        }

        /// <summary>
        /// The index is recomputed from the id so that later fallbacks start from the right
        /// position. Add-layer items are then rebuilt because the available layer types depend on
        /// the selected stack.
        /// </summary>
        protected override void OnSelectedStackIdChanged()
        {
            base.OnSelectedStackIdChanged();
            if (SelectedStackId != null)
            {
                SelectedStackIndex = Document.Stackup.Stacks.IndexByKey((Guid)SelectedStackId);
            }
            UpdateAddLayerItemsFromSource();
        }

		#region DocumentViewModelBase
		protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            // These three registrations must match the three Unregister calls in
            // UnsubscribeMessenger.
            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Register<ActiveDocumentChanged>(this, OnActiveDocumentChangedMessage);
            Messenger.Register<FeatureSetChangedMessage>(this, OnFeatureSetChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Unregister<ActiveDocumentChanged>(this, OnActiveDocumentChangedMessage);
            Messenger.Unregister<FeatureSetChangedMessage>(this, OnFeatureSetChangedMessage);
        }

        /// <summary>
        /// Acts only when this view model's own document becomes active. The selected part, if it
        /// is an integration data source, then announces its view id to the integration services.
        /// </summary>
        private void OnActiveDocumentChangedMessage(ActiveDocumentChanged message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            (DocumentParts.Cast<IViewModel>().Where(s => s.ViewId == SelectedDocumentPartViewId).FirstOrDefault() as IIntegrationDataSource)
                    ?.NotifyIntegrationServices(SelectedDocumentPartViewId);
        }

        /// <summary>
        /// Aggregated messages for other documents are ignored. A stack-up change refreshes Type,
        /// and a change to the stack collection re-validates the selected stack.
        /// </summary>
        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            if (message.GetMessages<StackupChangedMessage>().Any())
            {
                UpdateStackupFromSource();
            }

            if (message.GetMessages<LayerStackCollectionChangedMessage>().Any())
            {
                EnsureStackSelected();
            }
        }

        /// <summary>
        /// The order matters: Type is refreshed before UpdatePresetsFromSource, because the preset
        /// filter reads IsPrintedStackupType.
        /// </summary>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);
            UpdateAddLayerItemsFromSource();
            UpdateStackupFromSource();

            // Layer adding depends on a layer editor. Both library compliance and symmetry editing
            // depend on a stack-up editor.
            CanAddAnyLayer = Document.DocumentEditor?.LayerEditor != null;
            CanEditLibraryCompliance = Document.DocumentEditor?.StackupEditor != null;
            CanEditIsSymmetric = Document.DocumentEditor?.StackupEditor != null;

            UpdatePresetsFromSource();
        }

        private void UpdatePresetsFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                // Synchronizes the list with the component's templates whose printed flag matches
                // the current stack-up type.
                StackupTemplates.SynchronizeWith(LsmComponent.GetStackupTemplates().Where(x => x.IsPrinted == IsPrintedStackupType));
            }

            // The state dictionary captures template names when it is built, so the command is
            // unregistered and registered again to publish the current list.
            if (CommandProxy?.IsCommandRegistred(nameof(OpenPresetCommand)) == true)
            {
                CommandProxy?.UnRegisterCommand(nameof(OpenPresetCommand));
            }
            CommandProxy?.RegisterCommand(nameof(OpenPresetCommand),
            new RelayCommand<int>(OpenPresetCommand, CanOpenPresetCommandState), GetStackupTemplatesCommandState());
        }


        /// <summary>
        /// Rebuilds the add-layer entries, then re-registers "LayerAdd" so that its name list
        /// matches them. Example: groups [a, b] and [c] give entries a, b, null, c, and proxy index
        /// 2 maps to c because AvailableAddLayers drops the null separator.
        /// </summary>
        private void UpdateAddLayerItemsFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                AddLayerItems.Clear();
                bool frs = true;
                var groups = Helper.GetAvailableLayerTypeGroups(Document, SelectedStackId);
                foreach (var group in groups)
                {
                    if (!frs)
                        AddLayerItems.Add(null);
                    frs = false;
                    foreach (var type in group)
                    {
                        AddLayerItems.Add(new AddLayerItem(this, type));
                    }
                }
            }
            if (CommandProxy?.IsCommandRegistred("LayerAdd") == true)
            {
                CommandProxy?.UnRegisterCommand("LayerAdd");
            }
            CommandProxy?.RegisterCommand("LayerAdd",
            new RelayCommand<int>(LayerAddCommand, CanLayerAddCommandState), GetLayerAddCommandState());
        }

        /// <summary>
        /// Only Type is read back from the source stack-up; the roughness properties are not
        /// refreshed here.
        /// </summary>
        private void UpdateStackupFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                Type = Stackup.Type;
            }
        }

        /// <summary>
        /// Writes all scalar stack-up properties at once, passing this object as IStackupData,
        /// under a named action taken from the resources.
        /// </summary>
        private void UpdateSourceStackup()
        {
            UpdateSource(
                String.Format(Melnotro.LayerStackManager.UI.Properties.Resources.UIAction_ChangeStackupProperty), () =>
                {
                    Document.DocumentServices.StackupEditor.UpdateStackup(this);
                });
        }

        /// <summary>
        /// Groups the document save, which is skipped when settingsOnly is true, and the settings
        /// commit in one TransactionScope. Complete is reached only after both calls return.
        /// </summary>
        protected void CommitChanges(bool settingsOnly = false)
        {
            using (var transaction = new System.Transactions.TransactionScope())
            {
                if (!settingsOnly)
                {
                    Document.Save();
                }
                SettingsDataSource.CommitChanges();
                transaction.Complete();
            }
        }

        /// <summary>
        /// Returns true only when the lambda runs to its end. With no changes, it commits settings
        /// only. Yes commits document and settings, No commits settings only, and Cancel leaves
        /// canClose false without committing.
        /// </summary>
        public bool PrepareToClose()
        {
            bool canClose = false;
            UIService.ExceptionBarrier(() =>
            {
                var doChanges = Document.HasChanges;
            if (doChanges)
            {
                var result = UIService.DialogService.ShowConfirmation("Apply changes?", DialogButtons.YesNoCancel, DialogButton.Yes);
                if (result == DialogResult.Cancel) return;
                DocumentEditorDialogResult = result;
                if (result == DialogResult.No) doChanges = false;
            }

            CommitChanges(!doChanges);
            canClose = true;
        });
        return canClose;
    }

    /// <summary>
    /// Set only when there were changes and the user answered Yes or No. It stays null when there
    /// were no changes or the user cancelled.
    /// </summary>
    public DialogResult? DocumentEditorDialogResult { get; private set; }

    public event EventHandler CloseEvent;
    /// <summary>
    /// Raised by SaveExecuted after a successful commit.
    /// </summary>
    protected void OnCloseEvent()
    {
        CloseEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// RegisterCommands comes last because it publishes the command objects created above.
    /// </summary>
    protected virtual void InitializeCommands()
    {
        LoadTemplateCommand = new RelayCommand<IStackupTemplate>(LoadTemplateExecute, LoadTemplateCanExecute);
        OpenSettingsCommand = new SimpleCommand(OpenSettingsExecuted, OpenSettingsCanExecute);
        AddLayerCommand = new RelayCommand<Guid?>(AddLayerExecuted, AddLayerCanExecute);
        DeleteLayerCommand = new SimpleCommand(DeleteLayerExecuted, DeleteLayerCanExecute);
        MoveLayerUpCommand = new SimpleCommand(MoveLayerUpExecuted, MoveLayerUpCanExecute);
        MoveLayerDownCommand = new SimpleCommand(MoveLayerDownExecuted, MoveLayerDownCanExecute);
        SaveCommand = new SimpleCommand(SaveExecuted, SaveCanExecute);
        LoadTemplateFromFileCommand = new SimpleCommand(LoadTemplateFromFileExecuted, LoadTemplateFromFileCanExecute);
        SaveCopyToFileCommand = new SimpleCommand(SaveCopyToFileExecuted, SaveCopyToFileCanExecute);
        SaveAsCommand = new SimpleCommand(SaveAsExecuted, SaveAsCanExecute);
        ShowLayerStackVisualizationCommand = new SimpleCommand(OpenVisualizationExecuted, CanOpenVisualizationExecute);
        ExportCsvCommand = new SimpleCommand(ExportCsvExecuted, ExportCsvCanExecute);
        ExportToSimbeorCommand = new SimpleCommand(ExportToSimbeorExecuted, ExportToSimbeorCanExecute);
        OpenMaterialLibraryCommand = new SimpleCommand(OpenMaterialLibraryExecuted, CanOpenMaterialLibraryExecute);
        SaveCopyToFileSilentCommand = new Melnotro.Controls.Wpf.RelayCommand<object>(SaveCopyToFileSilentExecuted, SaveCopyToFileSilentCanExecute);
        RegisterCommands();
    }

    private ICommandProxyManager commandProxy = null;
    /// <summary>
    /// Resolved lazily and cached once found. While it cannot be resolved, every registration
    /// through it is skipped by the null-conditional calls.
    /// </summary>
    public ICommandProxyManager CommandProxy => commandProxy = commandProxy ?? DocumentUIContainer?.TryResolve<ICommandProxyManager>();

    /// <summary>
    /// Publishes the fixed commands under their proxy names. EnableFeature and
    /// ChangeMeasurementUnits take an index into the name list of the state dictionary registered
    /// with them.
    /// </summary>
    private void RegisterCommands()
    {
        CommandProxy?.RegisterCommand("ExportCsv", ExportCsvCommand);
        CommandProxy?.RegisterCommand("ExportToSimbeor", ExportToSimbeorCommand);
        CommandProxy?.RegisterCommand("EditTableSettings", OpenSettingsCommand);
        CommandProxy?.RegisterCommand("OpenMaterialLibrary", OpenMaterialLibraryCommand);
        CommandProxy?.RegisterCommand("LayerUp", MoveLayerUpCommand);
        CommandProxy?.RegisterCommand("LayerDown", MoveLayerDownCommand);
        CommandProxy?.RegisterCommand("LayerDelete", DeleteLayerCommand);
        CommandProxy?.RegisterCommand("Save", SaveCommand);
        CommandProxy?.RegisterCommand("SaveToFile", SaveCopyToFileCommand);
        CommandProxy?.RegisterCommand("OpenFromFile", LoadTemplateFromFileCommand);
        CommandProxy?.RegisterCommand("SaveToFileSilent", SaveCopyToFileSilentCommand);
        CommandProxy?.RegisterCommand(nameof(EnableFeature),
            new RelayCommand<int>(EnableFeature, CanEnableFeatureCommandState), GetFeaturesState());
        CommandProxy?.RegisterCommand(nameof(ChangeMeasurementUnits),
            new RelayCommand<int>(ChangeMeasurementUnits, ChangeMeasurementUnitsCommandState), GetChangeMeasurementUnitsState());

    }

    /// <summary>
    /// The array order defines the proxy index for unit changes, so index 2 selects "um".
    /// </summary>
    private readonly string[] defaultMeasurementUnits = { "mil", "in", "um", "mm" };

    /// <summary>
    /// The set of active or visible features may have changed, so EnableFeature is re-registered
    /// with a rebuilt state dictionary.
    /// </summary>
    private void OnFeatureSetChangedMessage(FeatureSetChangedMessage obj)
    {
        if (CommandProxy?.IsCommandRegistred(nameof(EnableFeature)) == true)
        {
            CommandProxy?.UnRegisterCommand(nameof(EnableFeature));
        }


        CommandProxy?.RegisterCommand(nameof(EnableFeature),
            new RelayCommand<int>(EnableFeature, CanEnableFeatureCommandState), GetFeaturesState());
    }

    /// <summary>
    /// Returns "names" with the unit designators and "activated" with one check per unit. The
    /// checks are evaluated when called, not when the dictionary is built.
    /// </summary>
    private Dictionary<string, object> GetChangeMeasurementUnitsState()
    {
        Dictionary<string, object> ret = new Dictionary<string, object>();
        List<string> namesList = new List<string>();
        List<Func<bool>> activatedFeatures = new List<Func<bool>>();
        foreach (string unit in defaultMeasurementUnits)
        {
            namesList.Add(unit);
            var state = new Func<bool>(() =>
            {
                // The foreach variable is fresh in each iteration, so each check compares against
                // its own unit. A check returns true only when the document's length unit id
                // equals the id of the unit with that designator.
                IDimUnit targetUnit = DimUnitRepository.UnitsByDimension[Dimension.Length].FirstOrDefault(x1 => x1.Designator == unit);
                // Uses a copy of the document's preferences, or as-is unit preferences when the
                // document has none.
                var dimPreferences = ((IStackupDocument)Document).DimPreferences != null
                    ? new DimPreferences(((IStackupDocument)Document).DimPreferences)
                    : DimPreferences.CreateAsIsUnitAutoPrecisionPreferences(null, null);
                var dimUnitPreferences = dimPreferences.UnitPreferences.Dictionary.GetOrDefault(Dimension.Length);
                if (dimUnitPreferences == null || targetUnit == null) return false;
                var curretnUnit = dimUnitPreferences.DimUnitId;
                var newUnit = targetUnit.Id;
                if (curretnUnit == null) return false;
                return curretnUnit == newUnit;
            });
            activatedFeatures.Add(state);
        }

        ret.Add("activated", activatedFeatures);
        ret.Add("names", namesList);
        return ret;
    }

    private bool ChangeMeasurementUnitsCommandState(int obj)
    {
        return true;
    }

    /// <summary>
    /// Expects an index within defaultMeasurementUnits; the matching state method accepts any
    /// index.
    /// </summary>
    private void ChangeMeasurementUnits(int index)
    {
        var newUnit = defaultMeasurementUnits[index];
        ChangeUnitSystem(newUnit);
    }

    /// <summary>
    /// Recomputed on each access: non-hidden features sorted by Ordering, or null without a feature
    /// manager. Names, state checks and EnableFeature all index this same ordering.
    /// </summary>
    public List<IFeatureState> VisibleFeatureStates =>
        FeatureSetManager?.Features?.Values
            .Where(fd => !fd.FeatureDescriptor.IsHidden)
            .OrderBy(fd => fd.FeatureDescriptor.Ordering)
            .ToList();

    /// <summary>
    /// Returns null without a feature manager. Otherwise each check reports whether its feature is
    /// in the active set at the time the check is called.
    /// </summary>
    private Dictionary<string, object> GetFeaturesState()
    {
        if (VisibleFeatureStates != null)
        {
            var ret = new Dictionary<string, object>();
            var namesList = new List<string>();
            var activatedFeatures = new List<Func<bool>>();

            foreach (var feature in VisibleFeatureStates)
            {
                namesList.Add(feature.FeatureDescriptor.DisplayName);

                 var state = new Func<bool>(() => FeatureSetManager.ActiveFeatureSet.ContainsKey(feature.FeatureDescriptor.Id));
                activatedFeatures.Add(state);
            }
            
            ret.Add("names", namesList);
            ret.Add("activated", activatedFeatures);

            return ret;
        }
        return null;
    }

    /// <summary>
    /// Allows an index within the visible features whose feature is available, and never for a PCB
    /// library.
    /// </summary>
    private bool CanEnableFeatureCommandState(int featureIndex)
    {
        return featureIndex < VisibleFeatureStates.Count && featureIndex >= 0
            && VisibleFeatureStates[featureIndex].IsAvailable
                && Document.DocumentDataProvider?.IsPcbLibrary != true;
    }

    private void EnableFeature(int featureIndex)
    {
        if (VisibleFeatureStates != null)
        {
            var feature = VisibleFeatureStates[featureIndex];
            // The action name is chosen from the state before toggling, so an active feature is
            // labelled as being disabled.
            string operationName = FeatureSetManager.ActiveFeatureSet.ContainsKey(feature.FeatureDescriptor.Id) ? "Disable feature " + feature.FeatureDescriptor.DisplayName :
                                                                                   "Enable feature " + feature.FeatureDescriptor.DisplayName;
            UpdateSource(operationName, () =>
            {
                FeatureSetManager.ToggleFeature(feature.FeatureDescriptor.Id);
            });
        }
    }

    /// <summary>
    /// Filters out the null group separators and returns a new list on every access.
    /// </summary>
    public List<AddLayerItem> AvailableAddLayers => AddLayerItems?.Where(x => x != null).ToList() ?? new List<AddLayerItem>();

    private Dictionary<string, object> GetLayerAddCommandState()
    {
        var ret = new Dictionary<string, object>();
        var namesList = new List<string>();
        foreach (var layer in AvailableAddLayers)
        {
            namesList.Add(layer?.LayerType?.ActualDisplayName);
        }
        ret.Add("names", namesList);
        return ret;
    }

    /// <summary>
    /// Maps the proxy index to a layer type and defers to AddLayerCommand, so the menu entry is
    /// enabled exactly when the layer editor accepts that type.
    /// </summary>
    private bool CanLayerAddCommandState(int layerIndex)
    {
        if (layerIndex < AvailableAddLayers.Count && layerIndex >= 0)
        {
            var layerType = AvailableAddLayers[layerIndex]?.LayerType;
            return layerType != null && AddLayerCommand.CanExecute(layerType.Id);
        }
        return false;
    }

    private void LayerAddCommand(int layerIndex)
    {
        if (layerIndex < AvailableAddLayers.Count && layerIndex >= 0)
        {
            var layerType = AvailableAddLayers[layerIndex]?.LayerType;
            if (layerType == null)
                return;
            AddLayerCommand.Execute(layerType.Id);
        }
    }


    /// <summary>
    /// Names follow the current order of StackupTemplates, which is the index space that
    /// OpenPresetCommand uses.
    /// </summary>
    public Dictionary<string, object> GetStackupTemplatesCommandState()
    {
        var ret = new Dictionary<string, object>();
        var namesList = new List<string>();
        foreach (var template in StackupTemplates)
        {
            namesList.Add(template.DisplayName);
        }
        ret.Add("names", namesList);
        return ret;
    }

    private bool CanOpenPresetCommandState(int templateIndex)
    {
        return templateIndex < StackupTemplates.Count && templateIndex >= 0 && LoadTemplateCommand.CanExecute(StackupTemplates[templateIndex]);
    }

    /// <summary>
    /// Loads the template at the given proxy index through LoadTemplateCommand, then resets the
    /// view.
    /// </summary>
    private void OpenPresetCommand(int templateIndex)
    {
        var template = StackupTemplates[templateIndex];
        LoadTemplateCommand.Execute(template);
        SetDefaultView();
    }

    /// <summary>
    /// Inverts the requested direction when ReverseMainLayers is set and the selected layer is a
    /// main-layout layer. Example: in that case, MoveLayerUp passes true, gets false, and calls
    /// IntelliMoveLayerDown.
    /// </summary>
    private bool CoerceMoveOperation(bool insertBefore)
    {
        if (ReverseMainLayers && SelectedLayer != null && Melnotro.LayerStackManager.LayerSchema.Extensions.IsLayoutMain(SelectedLayer))
        {
            return !insertBefore;
        }
        return insertBefore;
    }

    public ICommand SaveCopyToFileSilentCommand { get; private set; }
    /// <summary>
    /// Saves a copy to the given path without a dialog. A null, empty or non-string argument does
    /// nothing.
    /// </summary>
    private void SaveCopyToFileSilentExecuted(object path)
    {
        var pathStr = path as string;
        if (string.IsNullOrEmpty(pathStr))
        {
            return;
        }

        UIService.ExceptionBarrier(() =>
        {
            var ips = DocumentUIContainer.Resolve<IInteractiveProcessFactory>();
            // The file provider is created for the document's own file name and is used only for
            // this copy.
            LsmComponent.CreateStackupDocumentDataFileProvider(ips, false, false, Document.DocumentFileName)
                .SaveCopy(Document, pathStr);
       });
    }

    private bool SaveCopyToFileSilentCanExecute(object path)
    {
        return true;
    }

    public ICommand LoadTemplateCommand { get; private set; }
    /// <summary>
    /// Loads the template from its Uri as one named action and resets the view afterwards.
    /// </summary>
    private void LoadTemplateExecute(IStackupTemplate stackupTemplate)
    {
        UpdateSource(string.Format(Melnotro.LayerStackManager.UI.Properties.Resources.UIAction_LoadStackupTemplate, stackupTemplate.DisplayName), () =>
        {
            Document.DocumentEditor.LoadDocumentTemplate(stackupTemplate.Uri);
            SetDefaultView();
        });
    }

    private bool LoadTemplateCanExecute(IStackupTemplate stackupTemplate)
    {
        return stackupTemplate != null;
    }

    public ICommand LoadTemplateFromFileCommand { get; private set; }
    /// <summary>
    /// Asks the file provider for document data. When that returns null, nothing is loaded.
    /// </summary>
    private void LoadTemplateFromFileExecuted()
    {
        UpdateSource("Load Template", () =>
        {
            if (Document.DocumentDataProvider is IFileStackupDocumentDataProvider ddp)
            {
                var documentData = ddp.Load(null);
                if (documentData != null)
                {
                    Document.DocumentEditor.LoadDocumentTemplate(documentData);
                    SetDefaultView();
                }
            }
        });
    }

    private bool LoadTemplateFromFileCanExecute()
    {
        // Needs both an editor and a file-based data provider.
        return Document.DocumentEditor != null && Document.DocumentDataProvider is IFileStackupDocumentDataProvider;
    }

    public ICommand OpenSettingsCommand { get; private set; }
    /// <summary>
    /// Shows the column settings dialog at a fixed size. The dialog content is created with the
    /// settings path and the selected view id, using an empty string when nothing is selected, and
    /// is disposed when the dialog closes.
    /// </summary>
    private void OpenSettingsExecuted()
    {
        UIService.ExceptionBarrier(() =>
        {
            UIService.DialogService.ShowDialog("Select columns", null, DialogButtons.OKCancel, null,
                null, wnd =>
                {
                    wnd.Window.SizeToContent = SizeToContent.Manual;
                    wnd.Window.Width = 430;
                    wnd.Window.MinWidth = 430;
                    wnd.Window.Height = 600;
                    UIDimPreferences.SetDimPreferences(wnd.Window, Document.DimPreferences);
                    Melnotro.Controls.Wpf.Help.SetServerName(wnd.Window, "LayerStackManager");
                    Melnotro.Controls.Wpf.Help.SetName(wnd.Window, "DocumentSettings");
                    var windowUIService = wnd.WindowContainer.Resolve<IUIService>();
                    wnd.Content = windowUIService.ViewModelFactory.Create<DocumentSettingsDialogViewModel>(
                        new CtorParameterOverride("settingsBasePath", FullSettingsPath),
                        new CtorParameterOverride("selectedDocumentPartViewId", SelectedDocumentPartViewId ?? string.Empty));
                },
                wnd =>
                {
                    (wnd.Content as IDisposable)?.Dispose();
                });


        });

    }

    private bool OpenSettingsCanExecute()
    {
        return true;
    }

    public ICommand OpenMaterialLibraryCommand { get; private set; }
    /// <summary>
    /// Only when the material library dialog returns true are the layer schema and layer types
    /// rebuilt and the selected part re-announced to the integration services.
    /// </summary>
    private void OpenMaterialLibraryExecuted()
    {
        UIService.ExceptionBarrier(() =>
        {
            bool? result = Document?.MaterialLibrary?.ShowDialog();
            if (result == true)
            {
                Document?.RebuildLayerSchema();
                Document?.RebuildLayerTypes();
                (DocumentParts.Cast<IViewModel>().Where(s => s.ViewId == SelectedDocumentPartViewId).FirstOrDefault() as IIntegrationDataSource)
                    ?.NotifyIntegrationServices(SelectedDocumentPartViewId);
            }
        });
    }

    private bool CanOpenMaterialLibraryExecute()
    {
        // Disabled for PCB libraries and when the document has no material library.
        return Document?.MaterialLibrary != null &&
                Document.DocumentDataProvider?.IsPcbLibrary != true;
    }

    public ICommand ShowLayerStackVisualizationCommand { get; private set; }
    private void OpenVisualizationExecuted()
    {
        UIService.ExceptionBarrier(() =>
        {
            ThreeDVisualizationComponent?.ShowDialog(DocumentUIContainer);
        });

    }

    private bool CanOpenVisualizationExecute()
    {
        // Unavailable for printed stack-ups or when no visualization component is present.
        return ThreeDVisualizationComponent != null && !IsPrintedStackupType;
    }

    public ICommand AddLayerCommand { get; private set; }
    /// <summary>
    /// Adds the layer type to the selected stack, relative to the selected layer if there is one.
    /// It relies on AddLayerCanExecute having confirmed that both ids are present.
    /// </summary>
    private void AddLayerExecuted(Guid? layerTypeId)
    {
        UpdateSource("Add layer",
                () =>
                {
                    Document.DocumentEditor?.LayerEditor?.IntelliAddLayer(layerTypeId.Value, SelectedStackId.Value, SelectedLayerId?.Id);
                });
    }

    /// <summary>
    /// An exception during the check is routed to a handler that sets canExecute to false, so a
    /// failing editor query disables the command.
    /// </summary>
    private bool AddLayerCanExecute(Guid? layerTypeId)
    {
        bool canExecute = false;
        UIService.ExceptionBarrier(
            () =>
            {
                canExecute = layerTypeId != null
                && SelectedStackId != null
                && Document.DocumentEditor?.LayerEditor?.CanIntelliAddLayer(layerTypeId.Value, SelectedStackId.Value, SelectedLayerId?.Id) == true;
            }, nameof(AddLayerCanExecute), this, exception => { canExecute = false; });

        return canExecute;
    }

    public ICommand DeleteLayerCommand { get; private set; }
    /// <summary>
    /// Deletes the selected layer with transmission line correction forced.
    /// </summary>
    private void DeleteLayerExecuted()
    {
        UpdateSource("Delete layer",
        () =>
            {
                Document.DocumentEditor?.LayerEditor?.DeleteLayer(SelectedLayerId.Value, config => config.TransmissionLineEditorSettings.ForceCorrection = true);
            });
    }

    private bool DeleteLayerCanExecute()
    {
        bool canExecute = false;
        UIService.ExceptionBarrier(
            () =>
            {
                canExecute = SelectedLayerId != null
                &&
                Document.DocumentEditor?.LayerEditor?.CanDeleteLayer(SelectedLayerId.Value) == true;
            }, nameof(DeleteLayerCanExecute), this, exception => { canExecute = false; });

        return canExecute;
    }

    public ICommand MoveLayerUpCommand { get; private set; }
    private void MoveLayerUpExecuted()
    {
        // The direction is passed through CoerceMoveOperation so that the execute method and its
        // can-execute check always query the same editor operation.
        UpdateSource("Move Layer Up",
        () =>
            {
                if (CoerceMoveOperation(true))
                    Document.DocumentEditor?.LayerEditor?.IntelliMoveLayerUp(SelectedLayerId.Value);
                else
                    Document.DocumentEditor?.LayerEditor?.IntelliMoveLayerDown(SelectedLayerId.Value);
            });
    }

    private bool MoveLayerUpCanExecute()
    {
        bool canExecute = false;
        UIService.ExceptionBarrier(
            () =>
            {
                if (CoerceMoveOperation(true))
                {
                    canExecute = SelectedLayerId != null
                    && Document.DocumentEditor?.LayerEditor?.CanIntelliMoveLayerUp(SelectedLayerId.Value) == true;
                }
                else
                {
                    canExecute = SelectedLayerId != null
                    && Document.DocumentEditor?.LayerEditor?.CanIntelliMoveLayerDown(SelectedLayerId.Value) == true;
                }
            }, nameof(MoveLayerUpCanExecute), this, exception => { canExecute = false; });

        return canExecute;
    }

    public ICommand MoveLayerDownCommand { get; private set; }
    private void MoveLayerDownExecuted()
    {
        UpdateSource("Move Layer Down",
        () =>
            {
                if (CoerceMoveOperation(false))
                    Document.DocumentEditor?.LayerEditor?.IntelliMoveLayerUp(SelectedLayerId.Value);
                else
                    Document.DocumentEditor?.LayerEditor?.IntelliMoveLayerDown(SelectedLayerId.Value);
            });
    }

    /// <summary>
    /// Mirrors MoveLayerUpCanExecute with the direction reversed before coercion.
    /// </summary>
    private bool MoveLayerDownCanExecute()
    {
        bool canExecute = false;
        UIService.ExceptionBarrier(
            () =>
            {
                if (CoerceMoveOperation(false))
                {
                    canExecute = SelectedLayerId != null
                        &&
                        Document.DocumentEditor?.LayerEditor?.CanIntelliMoveLayerUp(SelectedLayerId.Value) == true;
                }
                else
                {
                    canExecute = SelectedLayerId != null
                        &&
                        Document.DocumentEditor?.LayerEditor?.CanIntelliMoveLayerDown(SelectedLayerId.Value) == true;
                }
            }, nameof(MoveLayerDownCanExecute), this, exception => { canExecute = false; });

        return canExecute;
    }

    public ICommand SaveCommand { get; private set; }
    /// <summary>
    /// Does nothing without changes. Otherwise it commits document and settings and then raises
    /// CloseEvent.
    /// </summary>
    private void SaveExecuted()
    {
        UIService.ExceptionBarrier(() =>
        {
            if (Document.HasChanges)
            {
                CommitChanges();
                OnCloseEvent();
            }
        });
    }

    private bool SaveCanExecute()
    {
        return Document.HasChanges;
    }

    public ICommand SaveCopyToFileCommand { get; private set; }
    /// <summary>
    /// Saves a copy only when the data provider is file based.
    /// </summary>
    private void SaveCopyToFileExecuted()
    {
        UIService.ExceptionBarrier(() =>
        {
            (Document.DocumentDataProvider as IFileStackupDocumentDataProvider)?.SaveCopy(Document);
        });
    }

    private bool SaveCopyToFileCanExecute()
    {
        return Document.DocumentDataProvider is IFileStackupDocumentDataProvider;
    }

    public ICommand SaveAsCommand { get; private set; }
    /// <summary>
    /// The cast is guarded by SaveAsCanExecute, which requires a file-based provider.
    /// </summary>
    private void SaveAsExecuted()
    {
        UIService.ExceptionBarrier(() =>
        {
            (Document.DocumentDataProvider as IFileStackupDocumentDataProvider).SaveAs(Document);
        });
    }

    private bool SaveAsCanExecute()
    {
        return Document.DocumentDataProvider is IFileStackupDocumentDataProvider;
    }

    public ICommand ExportCsvCommand { get; private set; }
    /// <summary>
    /// Prefills the file name from the document name with its extension replaced. Example:
    /// "Board.stackup" becomes "Board.csv". The export uses the document's dimension preferences.
    /// </summary>
    private void ExportCsvExecuted()
    {
        UIService.ExceptionBarrier(() =>
        {
            var dlg = new Microsoft.Win32.SaveFileDialog()
            {
                Filter = "CSV Files|*.csv",
                FileName = System.IO.Path.ChangeExtension(Document.DocumentName, ".csv")
            };

            if (dlg.ShowDialog() == true)
            {
                LsmComponent.ExportDocument(Document, dlg.FileName, DocumentExportFormat.Csv, Document.DimPreferences);
            }
        });
    }

    private bool ExportCsvCanExecute()
    {
        return true;
    }

    public ICommand ExportToSimbeorCommand { get; private set; }
    /// <summary>
    /// Same flow as the CSV export, using the .esx extension and the Simbeor format.
    /// </summary>
    private void ExportToSimbeorExecuted()
    {
        UIService.ExceptionBarrier(() =>
        {

            var dlg = new Microsoft.Win32.SaveFileDialog()
            {
                Filter = "Simbeor solution|*.esx",
                FileName = System.IO.Path.ChangeExtension(Document.DocumentName, ".esx")
            };

            if (dlg.ShowDialog() == true)
            {
                LsmComponent.ExportDocument(Document, dlg.FileName, DocumentExportFormat.Simbeor, Document.DimPreferences);
            }
        });
    }

    private bool ExportToSimbeorCanExecute()
    {
        return true;
    }

    /// <summary>
    /// Derived editors can override this to hide the stack-up toolbar.
    /// </summary>
    public virtual bool ShowStackupToolbar => true;

    public bool IsReadOnly => Document.IsReadOnly;

    #endregion

    }
}
