/*
 * Backs the stackup view of a layer stack document and keeps its layer selection in step with the
 * parent document view model. Document change messages for this document become Update
 * notifications to an integration service, each carrying a freshly built entity adapter. When
 * document validation errors target the selected stack or its layers, one summary error is added
 * to the validation result. Layer delete, material edit and insert commands all go through the
 * document's layer editor inside UpdateSource. Inserting takes two steps: StartAddingCommand
 * creates fresh InsertSettings and raises IsAddingInProgress, then AddLayersCommand inserts and
 * lowers the flag, which discards the settings.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Design.UI;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Utilities;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Commands;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Settings;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Melnotro.LayerStackManager.UI.ViewModels.Stackup;
using Melnotro.LayerStackManager.UI.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Melnotro.Controls.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// Passes itself as the data source argument to every IntegrationService call it makes, and
    /// reacts to the parent document view model's selection and stack state.
    /// </summary>
    public class StackupMainViewModel : DocumentViewChildViewModelBase, IIntegrationDataSource
    {
        #region Constants & Fields

        public const string CViewId = "Stackup";
        public const string CViewDisplayName = "Stackup";
        /// <summary>
        /// Chosen by ViewDisplayName instead of CViewDisplayName when IsPrintedType is true.
        /// </summary>
        public const string CViewPrintedElectronicsDisplayName = "Printed Electronics Stackup";
        public const string CGridSettingsKey = "StackupGrid";

        /// <summary>
        /// An entity id that, once set together with a selected stack, is turned into
        /// SelectedLayerId by OnSelectedEntityIdChanged.
        /// </summary>
        private Guid? selectedEntityId;
        private LayerId? selectedLayerId;
        /// <summary>
        /// Cache of the last service resolved from the document container; the IntegrationService
        /// getter overwrites it whenever the container has a registration and returns it unchanged
        /// otherwise.
        /// </summary>
        IIntegrationService integrationService;
        /// <summary>
        /// Non-null only between StartAddingLayers and the next time IsAddingInProgress is set to
        /// false; every CanInsert check returns false while it is null.
        /// </summary>
        private InsertLayersSettingsViewModel insertSettings;

        private ICommand removeSelectedItemCommand;
        private ICommand modifySelectedItemCommand;
        private ICommand startAddingCommand;
        private ICommand addLayersCommand;

        private bool isAddingInProgress;

        /// <summary>
        /// Signal and plane types; only these allow a dielectric to be added (CanInsertDielectric),
        /// and together with the isolation types they allow a layer count (CanSelectLayerCount).
        /// </summary>
        private InsertLayerTypes[] electricalLayerTypes = new[] { InsertLayerTypes.Signal, InsertLayerTypes.Plane };
        private InsertLayerTypes[] isolationLayerTypes = new[] { InsertLayerTypes.Core, InsertLayerTypes.Prepreg };

        #endregion Constants & Fields

        #region Constructor

        public StackupMainViewModel(DocumentViewModelBase documentViewModel) : base(documentViewModel)
        {
            // Assigned through the property rather than the field, so the change callback runs and
            // writes the value back to the document view model.
            SelectedLayerId = documentViewModel.SelectedLayerId;
        }

        protected override void OnAfterInitialized()
        {
            base.OnAfterInitialized();

            // The properties panel exists only in dialog mode; otherwise PropertiesPanelViewModels
            // stays null, which is why DisposeCore uses a null-conditional call.
            if (DocumentViewModel.IsDialogMode)
            {
                PropertiesPanelViewModels = new ViewModelsSource(Messenger, this, "PropertiesPanel");
                PropertiesPanelViewModels.UpdateCollection();
            }
        }

        protected override void DisposeCore()
        {
            PropertiesPanelViewModels?.Dispose();

            base.DisposeCore();
        }

        #endregion Constructor

        #region LayoutService

        protected override void OnLayoutServiceChanged()
        {
            base.OnLayoutServiceChanged();

            // Raised so that bindings read ViewDisplayName again; it switches between the plain
            // and printed-electronics names depending on IsPrintedType.
            OnPropertyChanged("ViewDisplayName");
        }

        public override string ViewId => CViewId;
        public override string ViewDisplayName => IsPrintedType
            ? CViewPrintedElectronicsDisplayName
            : CViewDisplayName;

        public string GridSettingsKey => CGridSettingsKey;

        /// <summary>
        /// The layout service settings for this view are expected to be StackupMainViewSettings;
        /// CreateDefaultSettings supplies a new empty instance when none are stored.
        /// </summary>
        protected override Type RequiredSettingsType => typeof (StackupMainViewSettings);

        protected override object CreateDefaultSettings()
        {
            return new StackupMainViewSettings();
        }

        #endregion LayoutService

        #region Public Properties

        public Guid? SelectedEntityId
        {
            get { return selectedEntityId; }
            // The callback turns a new entity id into a full LayerId for the selected stack.
            set { SetAndNotify(ref selectedEntityId, value, () => OnSelectedEntityIdChanged()); }
        }

        public LayerId? SelectedLayerId
        {
            get { return selectedLayerId; }
            // The change callback pushes the new selection up to
            // DocumentViewModel.SelectedLayerId, so both view models report the same layer.
            set { SetAndNotify(ref selectedLayerId, value, () => OnSelectedLayerIdChanged()); }
        }

        public ViewModelsSource PropertiesPanelViewModels { get; private set; }

        #endregion Public Properties

        #region Event handling

        /// <summary>
        /// Builds the layer id from the entity id plus the selected stack, for example entity G
        /// with stack S gives new LayerId(G, S). A null entity id or no selected stack leaves
        /// SelectedLayerId as it was.
        /// </summary>
        private void OnSelectedEntityIdChanged()
        {
            if (SelectedEntityId.HasValue)
            {
                if (DocumentViewModel.SelectedStackId != null)
                {
                    SelectedLayerId = new LayerId(SelectedEntityId.Value, DocumentViewModel.SelectedStackId.Value);
                }
            }
        }

        private void OnSelectedLayerIdChanged()
        {
            DocumentViewModel.SelectedLayerId = SelectedLayerId;
        }

        #endregion Event Handling

        #region Messenger

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            // Selection changes made elsewhere update this view; the five handlers registered
            // below all end in NotifyIntegrationServices.
            Messenger.Register<SelectedLayerChangedMessage>(this, OnSelectedLayerChangedMessage);

            //Notify integration services for re-rendering
            Messenger.Register<SelectedStackChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<FeatureSetChangedMessage>(this, OnNotifyIntegrationServicesRequired);

            //messages that need notification to integration service to create new data reference for entity
            Messenger.Register<LayerStackChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<StackupChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Register<LayerChangedMessage>(this, OnNotifyIntegrationServicesRequired);
        }

        /// <summary>
        /// Unregisters exactly the handlers that SubscribeMessenger registered, type for type.
        /// </summary>
        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<SelectedLayerChangedMessage>(this, OnSelectedLayerChangedMessage);

            Messenger.Unregister<SelectedStackChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<FeatureSetChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<LayerStackChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<StackupChangedMessage>(this, OnNotifyIntegrationServicesRequired);
            Messenger.Unregister<LayerChangedMessage>(this, OnNotifyIntegrationServicesRequired);
        }

        private void OnSelectedLayerChangedMessage(SelectedLayerChangedMessage message)
        {
            // The messenger is shared between documents, so selection messages for another
            // document are ignored.
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // Setting the property also writes the id back to the document view model before the
            // integration service is told about the change.
            SelectedLayerId = message.SelectedLayerId;
            NotifyIntegrationServices();
        }

        #endregion Messenger

        #region Integrations

        /// <summary>
        /// Re-resolves the service from the document container on each read while it is registered.
        /// Otherwise it returns the cached field, which is null if nothing was ever resolved, and
        /// callers guard against that with ?. operators.
        /// </summary>
        public IIntegrationService IntegrationService
        {
            get
            {
                var container = Document.GetDocumentContainer();

                if (container.IsRegistered(typeof (IIntegrationService)))
                {
                    integrationService = container.Resolve<IIntegrationService>();

                }

                return integrationService;
            }
        }

        /// <summary>
        /// One generic handler serves all five message types. Messages derived from
        /// DocumentMessageBase notify only when they belong to this document, and any other message
        /// type notifies unconditionally.
        /// </summary>
        private void OnNotifyIntegrationServicesRequired<T>(T obj)
        {
            var docMessage = obj as DocumentMessageBase;
            if (docMessage != null)
            {
                if (docMessage.DocumentId == Document.DocumentId)
                {
                    NotifyIntegrationServices();
                }
            }
            else
            {
                NotifyIntegrationServices();
            }
        }

        /// <summary>
        /// Read-only documents send nothing. A non-null viewId adds a view-specific notification
        /// first. After that, every call builds a StackupDocument entity adapter for the selected
        /// stack and sends it as an Update. With no integration service, no call is made.
        /// </summary>
        public void NotifyIntegrationServices(string viewId = null)
        {
            if (Document.IsReadOnly) return;

            if (viewId != null)
                IntegrationService?.Notify(this, Document.DocumentId, viewId);

            var entity = IntegrationService?.ConstructEntityAdapter(ObjectType.StackupDocument, Document, DocumentViewModel.SelectedStack, this);
            IntegrationService?.Notify(this, Document.DocumentId, NotificationType.Update, entity);


        }

        #endregion Integrations

        #region Validation

        protected override ValidationResult GetOverallValidationResult()
        {
            // Collected before the base result is built and appended to it as a single error whose
            // target is null, so the view shows one summary message instead of one entry per
            // affected layer.
            var affectedCurrentStackAnnotations = GetAffectedCurrentStackAnnotations();

            var result = base.GetOverallValidationResult();

            if (affectedCurrentStackAnnotations.Any())
            {
                var message = Helper.ConstructLayerErrorMessage(affectedCurrentStackAnnotations);

                result.Annotations.Add(new ValidationAnnotation(null, null, message, ValidationSeverity.Error));
            }

            return result;
        }

        /// <summary>
        /// Keeps document errors whose target is a layer in the selected stack or is the selected
        /// stack itself. The two type checks are independent, so a target that is both a layer and
        /// a stack would be added twice.
        /// </summary>
        private IList<ValidationAnnotation> GetAffectedCurrentStackAnnotations()
        {
            var result = new List<ValidationAnnotation>();

            foreach (var annotation in Document.ValidationResult.Errors)
            {
                var layer = annotation.Target as ILayer;
                if (layer != null)
                {
                    var id = layer.LayerId.StackId;
                    if (id == DocumentViewModel.SelectedStackId)
                    {
                        result.Add(annotation);
                    }
                }

                var stackup = annotation.Target as ILayerStack;
                if (stackup != null)
                {
                    var id = stackup.Id;
                    if (id == DocumentViewModel.SelectedStackId)
                    {
                        result.Add(annotation);
                    }
                }
            }

            return result;
        }

        #endregion Validation

        #region InsertSettings
        public InsertLayersSettingsViewModel InsertSettings
        {
            get { return insertSettings; }
            // The handler is detached from the old settings before the field is overwritten and
            // attached to the new ones, so only the current settings object raises CanInsert
            // notifications.
            set
            {
                if (insertSettings != null)
                {
                    InsertSettings.PropertyChanged -= OnInsertSettingsChanged;
                }

                SetAndNotify(ref insertSettings, value);

                if (insertSettings != null)
                {
                    InsertSettings.PropertyChanged += OnInsertSettingsChanged;
                }
            }
        }

        /// <summary>
        /// Any change in the insert settings can change which layer types are allowed, so each
        /// dependent property is re-raised for the bindings.
        /// </summary>
        private void OnInsertSettingsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(() => CanInsertPlating);
            NotifyPropertyChanged(() => CanInsertSurfaceFinish);
            NotifyPropertyChanged(() => CanInsertSignal);
            NotifyPropertyChanged(() => CanInsertPlane);
            NotifyPropertyChanged(() => CanInsertCore);
            NotifyPropertyChanged(() => CanInsertPrepreg);
            NotifyPropertyChanged(() => CanInsertCoverlay);
            NotifyPropertyChanged(() => CanInsertAdhesive);
            NotifyPropertyChanged(() => CanInsertStiffener);
            NotifyPropertyChanged(() => CanInsertMisc);
            NotifyPropertyChanged(() => CanInsertDielectric);
            NotifyPropertyChanged(() => CanSelectLayerCount);
        }
        #endregion

        #region Commands

        #region RemoveSelectedItemCommand

        public ICommand RemoveSelectedItemCommand
        {
            get
            {
                // Created on first access and reused after that, so bindings always see the same
                // command instance.
                return removeSelectedItemCommand ??
                       (removeSelectedItemCommand =
                           new SimpleCommand(RemoveSelectedItem, CanRemoveSelectedItem));
            }
        }

        private void RemoveSelectedItem()
        {
            // Runs inside UpdateSource under the "Delete layer" label and forces transmission line
            // correction during the delete. It relies on CanRemoveSelectedItem having ensured that
            // SelectedLayerId has a value.
            UpdateSource("Delete layer", () =>
            {
                Document.DocumentEditor?.LayerEditor?.DeleteLayer(SelectedLayerId.Value, config =>
                {
                    config.TransmissionLineEditorSettings.ForceCorrection = true;
                });
            });
        }

        private bool CanRemoveSelectedItem()
        {
            var canExecute = false;
            // If the check throws, the error callback sets canExecute to false, so a failed check
            // leaves the command disabled.
            UIService.ExceptionBarrier(() =>
            {
                // The comparison with true makes a missing editor or layer editor (a null result)
                // count as not deletable.
                canExecute = SelectedLayerId.HasValue &&
                             Document.DocumentEditor?.LayerEditor?.CanDeleteLayer(SelectedLayerId.Value) == true;
            }, "DeleteLayerCanExecute", this, ex =>
            {
                canExecute = false;
            });

            return canExecute;
        }

        #endregion RemoveSelectedItemCommand

        #region ModifySelectedItemCommand

        public ICommand ModifySelectedItemCommand
        {
            get
            {
                return modifySelectedItemCommand ??
                       (modifySelectedItemCommand =
                           new Infrastructure.Wpf.Commands.SimpleCommand(ModifySelectedItem, CanModifySelectedItem));
            }
        }

        private void ModifySelectedItem()
        {
            // Reads the name of the material reference property from the layer type's schema
            // extension and finds the matching default property. The library dialog opens only
            // when that property has an ExtensibleTypeId, and a null dialog result leaves the
            // layer unchanged.
            UpdateSource("Edit layer material", () =>
            {
                var stackup = Document.Stackup;
                var layer = stackup.GetLayer(SelectedLayerId.Value);
                // When the material library does not implement IEntityLibraryUIProvider this is
                // null, so no dialog opens and nothing is edited.
                var extUIProvider = Document.MaterialLibrary as IEntityLibraryUIProvider;
                var type = layer.Type;

                #region get data type for material property
                var materialPropName = layer.Type.GetSchemaExtension().MaterialRefPropertyName;
                var materialProp = type.DefaultProperties.GetByKey(materialPropName);
                #endregion

                if (materialProp.ExtensibleTypeId != null)
                {
                    var selectMaterialRef = extUIProvider?.SelectEntityDialog(materialProp.ExtensibleTypeId.Value, UIService);
                    if (selectMaterialRef != null)
                    {
                        Document.DocumentEditor?.LayerEditor?.EditLayerMaterialProperty(SelectedLayerId.Value,
                            selectMaterialRef.Value.Id);
                    }
                }
            });
        }

        private bool CanModifySelectedItem()
        {
            var canExecute = false;
            UIService.ExceptionBarrier(() =>
            {
                // The same guard as the delete check: no selection, or a missing editor, disables
                // the command.
                canExecute = SelectedLayerId.HasValue &&
                             Document.DocumentEditor?.LayerEditor?.CanEditLayerMaterialProperty(SelectedLayerId.Value) == true;
            }, "EditMaterialCanExecute", this, ex =>
            {
                canExecute = false;
            });

            return canExecute;
        }
        #endregion

        #region StartAddingCommand

        public ICommand StartAddingCommand
        {
            get
            {
                return startAddingCommand ??
                       (startAddingCommand = new SimpleCommand(StartAddingLayers));
            }
        }

        private void StartAddingLayers()
        {
            // A new settings object each time discards the previous choices; the setter also
            // attaches the change handler that refreshes the CanInsert properties.
            InsertSettings = new InsertLayersSettingsViewModel();
            IsAddingInProgress = true;
        }
        #endregion StartAddingCommand

        #region AddLayersCommand

        public ICommand AddLayersCommand
        {
            get
            {
                return addLayersCommand ??
                       (addLayersCommand =
                           new SimpleCommand(AddLayers, CanAddLayers));
            }
        }

        /// <summary>
        /// Checks the layer type currently chosen in InsertSettings; the individual CanInsert
        /// properties call CanAddLayersImpl with fixed types instead.
        /// </summary>
        private bool CanAddLayers()
        {
            if (InsertSettings is null) return false;
            return CanAddLayersImpl(InsertSettings.LayerType);
        }

        private bool CanAddLayersImpl(InsertLayerTypes layerType)
        {
            if (InsertSettings is null) return false;
            // In a blank section, signal and plane layers are allowed without any selected layer
            // because AddLayers creates a new stack there. Other types fall through and still need
            // a selected layer.
            if (DocumentViewModel.IsSelectedBlankSection)
            {
                if (layerType == InsertLayerTypes.Plane || layerType == InsertLayerTypes.Signal)
                    return true;
            }

            var layerTypeId = GetLayerTypeBySettings(layerType);

            if (!SelectedLayerId.HasValue)
                return false;
            var canAddLayers = false;

            UIService.ExceptionBarrier(() =>
            {
                // The position sent is Above XOR printed. Above on a printed stackup checks
                // insertion below (false), Below on a printed stackup checks above (true), and on
                // a normal stackup the position is passed unchanged.
                canAddLayers = Document.DocumentEditor?.LayerEditor?.CanInsertDefaultLayer(layerTypeId,
                    SelectedLayerId.Value.StackId, SelectedLayerId.Value.Id, (InsertSettings.InsertLayerPosition ==  InsertLayerPosition.Above) != IsPrintedType) == true;
            }, "InsertLayerAboveCanExecute", this, ex =>
            {
                canAddLayers = false;
            });

            return canAddLayers;
        }
        #endregion AddLayersCommand

        public bool CanInsertPlating => CanAddLayersImpl(InsertLayerTypes.Plating);
        public bool CanInsertSurfaceFinish => CanAddLayersImpl(InsertLayerTypes.SurfaceFinish);
        /// <summary>
        /// Unlike CanAddLayersImpl, this is true in a blank section even when InsertSettings is
        /// null.
        /// </summary>
        public bool CanInsertSignal =>  DocumentViewModel.IsSelectedBlankSection || CanAddLayersImpl(InsertLayerTypes.Signal);
        public bool CanInsertPlane =>  DocumentViewModel.IsSelectedBlankSection || CanAddLayersImpl(InsertLayerTypes.Plane);
        public bool CanInsertCore => CanAddLayersImpl(InsertLayerTypes.Core);
        public bool CanInsertPrepreg => CanAddLayersImpl(InsertLayerTypes.Prepreg);
        public bool CanInsertCoverlay => CanAddLayersImpl(InsertLayerTypes.Coverlay);
        public bool CanInsertAdhesive => CanAddLayersImpl(InsertLayerTypes.Adhesive);
        public bool CanInsertStiffener => CanAddLayersImpl(InsertLayerTypes.Stiffener);
        public bool CanInsertOverlay => CanAddLayersImpl(InsertLayerTypes.Overlay);
        public bool CanInsertSolderMask => CanAddLayersImpl(InsertLayerTypes.SolderMask);
        public bool CanInsertMarking => CanAddLayersImpl(InsertLayerTypes.Marking);
        public bool CanInsertCondactive => CanAddLayersImpl(InsertLayerTypes.Condactive);
        public bool CanInsertNonCondactive => CanAddLayersImpl(InsertLayerTypes.NonCondactive);
        public bool CanInsertMisc => CanAddLayersImpl(InsertLayerTypes.Misc);

        /// <summary>
        /// True only for signal and plane selections; it is false when no insert is in progress.
        /// </summary>
        public bool CanInsertDielectric       {
            get
            {
                return InsertSettings != null && electricalLayerTypes.Contains(InsertSettings.LayerType);
            }
        }
        /// <summary>
        /// Printed stackups never offer a layer count; otherwise it needs settings whose type is
        /// signal, plane, core or prepreg.
        /// </summary>
        public bool CanSelectLayerCount
        {
            get
            {
                return
                    (!IsPrintedType) &&
                        InsertSettings != null
                        &&
                (
                    electricalLayerTypes.Contains(InsertSettings.LayerType) ||
                    isolationLayerTypes.Contains(InsertSettings.LayerType)
                );
            }
        }

        /// <summary>
        /// Maps the insert choice to a layer schema type id. Any value without a case, Misc
        /// included, maps to MiscLayerTypeId.
        /// </summary>
        private Guid GetLayerTypeBySettings(InsertLayerTypes layerType)
        {
            switch (layerType)
            {
                case InsertLayerTypes.SurfaceFinish:
                    return StandardLayerSchemaTypes.SurfaceFinishLayerTypeId;

                case InsertLayerTypes.Signal:
                    return StandardLayerSchemaTypes.SignalLayerTypeId;

                case InsertLayerTypes.Plane:
                    return StandardLayerSchemaTypes.PlaneLayerTypeId;

                case InsertLayerTypes.Core:
                    return StandardLayerSchemaTypes.CoreLayerTypeId;

                case InsertLayerTypes.Prepreg:
                    return StandardLayerSchemaTypes.PrepregLayerTypeId;

                case InsertLayerTypes.Coverlay:
                    return BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId;

                case InsertLayerTypes.Adhesive:
                    return StandardLayerSchemaTypes.AdhesiveLayerTypeId;

                case InsertLayerTypes.Stiffener:
                    return StandardLayerSchemaTypes.StiffenerLayerTypeId;

                case InsertLayerTypes.Plating:
                    return StandardLayerSchemaTypes.PlatingLayerTypeId;

                case InsertLayerTypes.Condactive:
                    return PELayerSchemaTypes.PEConductiveLayerTypeId;

                case InsertLayerTypes.NonCondactive:
                    return PELayerSchemaTypes.PENonConductiveLayerTypeId;

                case InsertLayerTypes.Overlay:
                    return BaseLayerSchemaTypes.OverlayLayerTypeId;

                case InsertLayerTypes.SolderMask:
                    return BaseLayerSchemaTypes.SolderMaskLayerTypeId;
                case InsertLayerTypes.Marking:
                    return StandardLayerSchemaTypes.MarkingLayerTypeId;
                default:
                    return StandardLayerSchemaTypes.MiscLayerTypeId;
            }
        }

        private void AddLayers()
        {
            // The insert options take AddDielectric and LayersCount from the current settings.
            UpdateSource("Insert layer(s)", () =>
            {
                var layerType = GetLayerTypeBySettings(InsertSettings.LayerType);
                var options = new InsertOptions(InsertSettings.AddDielectric, InsertSettings.LayersCount);

                // A blank section gets a new stack containing the layers, and the returned stack
                // id becomes the selected stack. A missing editor would set it to null.
                if (DocumentViewModel.IsSelectedBlankSection)
                {
                    DocumentViewModel.SelectedStackId = Document.DocumentEditor?.LayerEditor
                        ?.InsertLayersWithStackToSection(layerType, DocumentViewModel.SelectedSectionId.Value, options);

                }
                else
                {
                    // Outside a blank section the insert is made next to the selected layer, which
                    // CanAddLayers has required to have a value.
                    var layerId = SelectedLayerId.Value.Id;
                    var stackId = SelectedLayerId.Value.StackId;
                    var isAbove = InsertSettings.InsertLayerPosition == InsertLayerPosition.Above;
                    // For printed stackups the chosen position is flipped before insertion, so
                    // "Above" in the settings inserts below the selected layer and the reverse;
                    // the can-insert check in CanAddLayersImpl tests the same flipped position.
                    if (IsPrintedType)
                        isAbove = !isAbove;

                    Document.DocumentEditor?.LayerEditor?.BatchInsertDefaultLayer(layerType, stackId,
                        layerId, isAbove, options);
                }
            });
            // The flag is cleared only after the UpdateSource call, because clearing it nulls
            // InsertSettings, which the insertion reads.
            IsAddingInProgress = false;
        }
        #endregion Commands

        #region StartAdding

        /// <summary>
        /// Setting this to false first drops InsertSettings, which detaches its handler, and then
        /// notifies the flag change. Setting it to true does not create settings; StartAddingLayers
        /// does that before raising it.
        /// </summary>
        public bool IsAddingInProgress
        {
            get { return isAddingInProgress; }
            set
            {
                if (!value)
                {
                    InsertSettings = null;
                }
                SetAndNotify(ref isAddingInProgress, value);
            }

        }


        #endregion StartAdding

    }
}
