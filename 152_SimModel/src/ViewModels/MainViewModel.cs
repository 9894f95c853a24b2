/*
 * Backs a dialog for choosing and editing a simulation model for a part, and serves as the data
 * source that the repository reads from and writes to. The constructor lets the repository fill
 * its state, builds the parameter filter groups and the list of model kinds, then resolves the
 * first model from the stored legacy kind or from the library. Selecting a model, changing
 * ModelKind or changing CurrentFormatType rebuilds ModelEditor through the repository. Each
 * ModelEditor assignment refills the parameter collections and Parts and picks CurrentPart, which
 * then loads its part info asynchronously. Model selection, format changes and dialog opening end
 * in ValidateModel, which sends the generated model text to a native verifier.
 */
namespace SimModel.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;

    using Melnotro.Controls.Wpf;
    using Melnotro.Controls.Wpf.Dialogs;
    using Melnotro.Edp.UI.Controls;

    using SimModel.DataModels.ImplementationFiles;
    using SimModel.Infrastructure;
    using SimModel.Models;
    using SimModel.Models.Editors;
    using SimModel.Models.Parameters;
    using SimModel.Models.Parts;
    using SimModel.Properties;
    using SimModel.Repositories;

    /// <summary>
    /// Passes itself to the repository's LoadData, SaveData, GenerateModelText, GetParameters and
    /// GetModelEditor calls, so the repository reads and writes its public state directly.
    /// </summary>
    public class MainViewModel : DialogModelBase, IImplementationDataSource
    {
        private readonly IRepository repository;

        private List<ModelFormatType> formatType;

        private string validation;

        private bool isModelValid;

        private bool initializing;

        private bool isModelLoading;

        private string modelName;

        private string modelSource;

        private string libraryIdentifier;

        private ICommand selectModelCommand;

        private ICommand nextPartCommand;

        private ICommand prevPartCommand;

        private int currentPartNumber;

        private int totalPartCount;

        private string modelFile;

        private string modelKind;

        private string modelCacheLocation;
        /// <summary>
        /// These two fields are only the fallback for LegacyModelKind and LegacyModelSubKind; once
        /// a ModelEditor exists, the getters report the editor's kind instead.
        /// </summary>
        private string legacyModelKind;
        private string legacyModelSubKind;

        private ModelFormatType currentFormatType;

        private ModelSource source = SimModel.Models.ModelSource.Local;

        private SchPartInfo currentPartInfo;

        private ISimImplementationEditor modelEditor;

        /// <summary>
        /// Only DoSelectModel assigns this, so until a model is selected the library editor lookups
        /// receive -1.
        /// </summary>
        private int modelType = -1;

        private ParameterModel currentParameter;

        private PartModel currentPart;

        /// <summary>
        /// While true, the ModelKind setter only stores its value; internal code sets it around
        /// ModelKind assignments so that they do not clear the model name and rebuild the editor.
        /// </summary>
        private bool suppressModelKind;

        /// <summary>
        /// While true, CurrentFormatType does not rebuild the editor; the Syntax setter raises it
        /// so that parsing a stored syntax string does not rebuild.
        /// </summary>
        private bool suppressFormatType;

        public ObservableCollectionEx<ModelSourceModel> Sources { get; } = new ObservableCollectionEx<ModelSourceModel>();

        public ObservableCollection<string> AvailableModelKind { get; private set; } = new ObservableCollection<string>();

        public ObservableCollectionEx<ParameterModel> ComponentParameters { get; } = new ObservableCollectionEx<ParameterModel>();

        public ObservableCollectionEx<ParameterModel> ModelParameters { get; } = new ObservableCollectionEx<ParameterModel>();


        /// <summary>
        /// Holds every parameter of the current editor; ModelParameters and ComponentParameters
        /// split the same instances by Type and are refilled together in UpdateParametersAndParts.
        /// </summary>
        public ObservableCollectionEx<ParameterModel> Parameters { get; } = new ObservableCollectionEx<ParameterModel>();

        /// <summary>
        /// Order matters: LoadData runs first so that whatever it assigns through this object is in
        /// place before InitModelOnOpenDialog reads LegacyModelKind, ModelName and Syntax.
        /// AvailableModelKind is filled before the model is initialised because UpdateModelFromLib
        /// falls back to its first entry.
        /// </summary>
        public MainViewModel(IRepository repository)
            : base(repository.GetDialogCaption())
        {
            this.repository = repository;

            this.repository.LoadData(this);
            
            this.InitParameterGroups();
            this.SetAvailableModelKinds();
            this.InitModelOnOpenDialog();
        }

        /// <summary>
        /// Builds a two-level filter tree: one "all parameters" root with a component group and a
        /// model group as its children.
        /// </summary>
        private void InitParameterGroups()
        {
            this.AllItemsFilter = new AllParametersGroupItem();

            this.ElementGroupFilter = new ParameterGroupItem(Resources.ParameterGroup_Component, true);
            this.ModelGroupFilter = new ParameterGroupItem(Resources.ParameterGroup_Model, true);

            this.AllItemsFilter.AddChild(this.ElementGroupFilter);
            this.AllItemsFilter.AddChild(this.ModelGroupFilter);
        }

        public AllParametersGroupItem AllItemsFilter { get; private set; }

        public ParameterGroupItem ElementGroupFilter { get; private set; }

        public ParameterGroupItem ModelGroupFilter { get; private set; }

        public ICommand SelectModelCommand
        {
            get
            {
                // Each command is created on first access and reused afterwards.
                return this.selectModelCommand ?? (this.selectModelCommand = new SimpleCommand(this.DoSelectModel));
            }
        }

        public ICommand NextPartCommand
        {
            get
            {
                return this.nextPartCommand ?? (this.nextPartCommand = new SimpleCommand(this.DoNextPart, this.CanDoNextPart));
            }
        }

        public ICommand PrevPartCommand
        {
            get
            {
                return this.prevPartCommand ?? (this.prevPartCommand = new SimpleCommand(this.DoPrevPart, this.CanDoPrevPart));
            }
        }

        /// <summary>
        /// Part numbers are 1-based, so going back is allowed only above part 1.
        /// </summary>
        private bool CanDoPrevPart()
        {
            return this.CurrentPartNumber > 1;
        }

        private void DoPrevPart()
        {
            // The number changes first, and the part is then looked up by its PartNumber rather
            // than by list index; if no part carries that number, CurrentPart becomes null.
            --this.CurrentPartNumber;
            this.CurrentPart = this.Parts.FirstOrDefault(x => x.PartNumber == this.CurrentPartNumber);
        }

        private bool CanDoNextPart()
        {
            // With TotalPartCount 3 and part 3 shown, 3 < 3 fails and Next is disabled.
            return this.CurrentPartNumber < this.TotalPartCount;
        }

        private void DoNextPart()
        {
            ++this.CurrentPartNumber;
            this.CurrentPart = this.Parts.FirstOrDefault(x => x.PartNumber == this.CurrentPartNumber);
        }

        /// <summary>
        /// Does nothing when the selection is cancelled or fails. The cache location and
        /// integrated-library flag are reset before the model file is loaded, because LoadModelFile
        /// passes UseIntegratedLibrary to the repository.
        /// </summary>
        private void DoSelectModel()
        {
            ModelSelectionResult result = this.repository.TrySelectModel(this.Source);

            if (!result.Success) return;

            this.ModelCacheLocation = string.Empty;
            this.UseIntegratedLibrary = false;
            this.ModelName = result.ModelName;
            this.modelType = result.ModelType;
            this.ModelSource = result.ModelPath;
            this.libraryIdentifier = result.LibraryIdentifier;

            // The field is tested rather than the ModelSource property, because the property never
            // returns an empty value. A result with no path but with an implementation file gets a
            // generic editor built from the file's kind; anything else is loaded from the library,
            // with parameter values reset.
            if (string.IsNullOrEmpty(this.modelSource) && result.ImplementationFile != null)
            {
                this.UpdateModelFromImplementationFile(result.ImplementationFile);
            }
            else
            {
                this.UpdateModelFromLib(true);
            }

            // This runs after the editor is rebuilt, because setting ModelEditor replaces
            // Parameters; copying the values earlier would lose them.
            if (result.ImplementationFile != null)
            {
                this.UpdateParametersFromImplementationFile(result.ImplementationFile);
            }

            this.ValidateModel();
        }

        private void UpdateModelFromImplementationFile(SimImplementationFile implementationFile)
        {
            var legacyModelKind = implementationFile.Kind;
            var legacyModelSubKind = implementationFile.SubKind;

            // Maps the file's legacy kind and subkind to one of the current model kinds, then
            // builds a generic editor for it.
            var modelKind = ModelKindsHandler.GetModelKindByLegacyKind(legacyModelKind, legacyModelSubKind);

            this.InitModelByKind(modelKind);
        }

        /// <summary>
        /// Copies values only onto parameters already present in Parameters, matching names without
        /// regard to case; names in the file with no match are ignored, and when several parameters
        /// share a name only the first receives the value.
        /// </summary>
        private void UpdateParametersFromImplementationFile(SimImplementationFile implementationFile)
        {
            var parametarCount = implementationFile.ParameterCount;
            for (int i = 0; i < parametarCount; i++)
            {
                var parameter = implementationFile.GetParameterByIndex(i);
                var param = this.Parameters.FirstOrDefault(x => string.Equals(x.Name, parameter.Name, StringComparison.OrdinalIgnoreCase));
                if (param != null)
                {
                    param.Value = parameter.Value;
                }
            }
        }

        public ModelSource Source
        {
            get
            {
                return this.source;
            }
            set
            {
                this.Set(ref this.source, value);
            }
        }

        public string ModelName
        {
            get
            {
                return this.modelName;
            }
            set
            {
                this.Set(ref this.modelName, value);
            }
        }

        public string ModelSource
        {
            get
            {
                // An empty path reads back as the "model not selected" message, so code that needs
                // to know whether a path is set reads the modelSource field instead.
                return !string.IsNullOrEmpty(this.modelSource) ? this.modelSource : Resources.Message_ModelNotSelected;
            }
            set
            {
                this.Set(ref this.modelSource, value);
            }
        }

        public string ModelFile
        {
            get
            {
                return this.modelFile;
            }
            set
            {
                this.Set(ref this.modelFile, value);
            }
        }

        /// <summary>
        /// Built lazily the first time it is read, as a list of every ModelFormatType value.
        /// </summary>
        public List<ModelFormatType> FormatType => this.formatType ?? (this.formatType = EnumUtils<ModelFormatType>.GetValues().ToList());

        public ModelFormatType CurrentFormatType
        {
            get
            {
                return this.currentFormatType;
            }
            set
            {
                this.Set(ref this.currentFormatType, value);
                // A format change from the UI rebuilds the editor and revalidates; the Syntax
                // setter suppresses this step.
                if (!this.suppressFormatType)
                {
                    this.OnFormatTypeChanged();
                }
            }
        }

        private void OnFormatTypeChanged()
        {
            // A generic model is recognised by ModelSource holding the generic-model message; it
            // is rebuilt by kind, and any other model is rebuilt from the library. Neither path
            // resets parameter values.
            if (string.Equals(this.ModelSource, Resources.Message_ModelGeneric, StringComparison.OrdinalIgnoreCase))
            {
                this.UpdateModelEditorByKind(false);
            }
            else
            {
                this.UpdateModelEditorFromLib(false);
            }

            this.ValidateModel();
        }

        public string Syntax
        {
            get
            {
                // Undefined maps to an empty string; every other value maps to its enum name.
                return this.CurrentFormatType != ModelFormatType.Undefined ? this.CurrentFormatType.ToString() : string.Empty;
            }
            set
            {
                // Parses case-insensitively, with suppression on so that the editor is not
                // rebuilt. Any text that does not parse, including an empty string, becomes
                // Undefined, and the getter then returns an empty string.
                this.suppressFormatType = true;
                ModelFormatType parsed;
                this.CurrentFormatType = Enum.TryParse(value, true, out parsed) ? parsed : ModelFormatType.Undefined;
                this.suppressFormatType = false;
            }
        }

        public string ModelCacheLocation
        {
            get
            {
                return this.modelCacheLocation;
            }
            set
            {
                this.Set(ref this.modelCacheLocation, value);
            }
        }

        public string ValidationMessage
        {
            get
            {
                return this.validation;
            }
            set
            {
                // Also raises a change for ShowValidationMessage, because that property is
                // computed from this one.
                this.SetAndRun(ref this.validation, value, () => this.OnPropertyChanged(nameof(this.ShowValidationMessage)), nameof(this.ValidationMessage));
            }
        }

        public bool ShowValidationMessage
        {
            get
            {
                return !string.IsNullOrEmpty(this.ValidationMessage);
            }
        }

        public bool IsModelValid
        {
            get
            {
                return this.isModelValid;
            }
            set
            {
                this.Set(ref this.isModelValid, value);
            }
        }

        public int CurrentPartNumber
        {
            get
            {
                return this.currentPartNumber;
            }
            set
            {
                this.Set(ref this.currentPartNumber, value);
            }
        }

        public int TotalPartCount
        {
            get
            {
                return this.totalPartCount;
            }
            set
            {
                // Also raises a change for CanExcludePartFromSimulation, which depends on the part
                // count.
                this.SetAndRun(ref this.totalPartCount, value, () => this.OnPropertyChanged(nameof(this.CanExcludePartFromSimulation)), nameof(TotalPartCount));
            }
        }

        /// <summary>
        /// Has no backing field: the repository stores exclusion per part, so both accessors act on
        /// whatever CurrentPart is at the time. OnCurrentPartChanged raises the change notification
        /// after the part switches.
        /// </summary>
        public bool ExcludePartFromSimulation
        {
            get
            {
                return this.repository.IsPartExcluded(this.CurrentPart);
            }
            set
            {
                this.repository.ExcludePart(this.CurrentPart, value);
            }
        }

        public bool CanExcludePartFromSimulation
        {
            // Exclusion is offered only when there is more than one part.
            get { return this.TotalPartCount > 1; }
        }

        public string ModelKind
        {
            get
            {
                return this.modelKind;
            }
            set
            {
                // The value is stored first. Unless suppressed, a kind change then turns the model
                // into a generic one: it clears the name, sets the source to the generic message
                // and rebuilds the editor by kind with parameter values reset.
                this.Set(ref this.modelKind, value);

                if (this.suppressModelKind)
                {
                    return;
                }

                this.ModelName = string.Empty;
                this.ModelSource = Resources.Message_ModelGeneric;
                this.UpdateModelByKind(true);
            }
        }

        private void SetAvailableModelKinds()
        {
            this.AvailableModelKind = new ObservableCollection<string>(ModelKindsHandler.GetAvailableModelKinds());
        }

        public string LegacyModelKind
        {
            get
            {
                // Once an editor exists, it reports the editor's kind, so values stored before the
                // editor was built are no longer visible here.
                return this.ModelEditor != null ? this.ModelEditor.ModelKind : this.legacyModelKind;
            }
            set
            {
                this.Set(ref this.legacyModelKind, value);
            }
        }

        public string LegacyModelSubKind
        {
            get
            {
                return this.ModelEditor != null ? this.ModelEditor.ModelSubKind : this.legacyModelSubKind;
            }
            set
            {
                this.Set(ref this.legacyModelSubKind, value);
            }
        }

        public bool UseIntegratedLibrary { get; set; }

        public ISimImplementationEditor ModelEditor
        {
            get
            {
                return this.modelEditor;
            }
            private set
            {
                // UpdateParametersAndParts runs on every assignment, whatever Set returns, so
                // assigning the editor always refills the parameter collections and Parts.
                this.Set(ref this.modelEditor, value);
                this.UpdateParametersAndParts();
            }
        }

        public ParameterModel CurrentParameter
        {
            get
            {
                return this.currentParameter;
            }
            set
            {
                this.Set(ref this.currentParameter, value);
            }
        }

        /// <summary>
        /// Only the first error is shown. With no errors, FirstOrDefault gives null and
        /// ShowValidationMessage becomes false. IsModelValid is not changed here.
        /// </summary>
        public void ValidateModel()
        {
            string modelText = this.repository.GenerateModelText(this);
            List<string> modelErrors = this.GetModelErrors(modelText);

            this.ValidationMessage = modelErrors.FirstOrDefault();
        }

        /// <summary>
        /// The native call returns a pointer to an array of count pointers, each to an ANSI string.
        /// The pointer array is copied into a managed IntPtr[] and each entry is converted to a
        /// string. A count of zero yields an empty list without touching the pointer.
        /// </summary>
        private List<string> GetModelErrors(string modelText)
        {
            IntPtr pGetModelErrorsArray;
            uint nGetModelErrorsArrayCount;
            SimDataEngineImports.VerifyModel(modelText, out pGetModelErrorsArray, out nGetModelErrorsArrayCount);

            var errors = new List<string>();

            if (nGetModelErrorsArrayCount != 0)
            {
                var pGetModelErrors = new IntPtr[nGetModelErrorsArrayCount];
                System.Runtime.InteropServices.Marshal.Copy(pGetModelErrorsArray, pGetModelErrors, 0, pGetModelErrors.Length);

                for (int i = 0; i < pGetModelErrors.Length; ++i)
                {
                    string err = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pGetModelErrors[i]);

                    errors.Add(err);
                }
            }
            return errors;
        }

        public PartModel CurrentPart
        {
            get
            {
                return this.currentPart;
            }
            set
            {
                // The loading flag is raised before the part changes; the CurrentPartInfo setter
                // clears it once the info arrives.
                this.IsModelLoading = true;
                this.SetAndRun(ref this.currentPart, value, this.OnCurrentPartChanged, nameof(this.CurrentPart));
            }
        }

        /// <summary>
        /// Runs as a fire-and-forget async handler. The part is read from the field before the
        /// await, and ExcludePartFromSimulation is raised only after the info returns, so the UI
        /// rereads the repository's exclusion state for the new part.
        /// </summary>
        private async void OnCurrentPartChanged()
        {
            this.CurrentPartInfo = await this.repository.GetCurrentPartInfo(this.currentPart);
            this.OnPropertyChanged(nameof(this.ExcludePartFromSimulation));
        }

        public bool IsModelLoading
        {
            get
            {
                return this.isModelLoading;
            }
            set
            {
                this.Set(ref this.isModelLoading, value);
            }
        }

        public ObservableCollection<PartModel> Parts { get; private set; }

        public SchPartInfo CurrentPartInfo
        {
            get
            {
                return this.currentPartInfo;
            }
            set
            {
                // Assigning part info ends the loading state begun by the CurrentPart setter.
                if (this.IsModelLoading)
                {
                    this.IsModelLoading = false;
                }

                this.Set(ref this.currentPartInfo, value);
            }
        }

        public void AcceptChanges()
        {
            this.repository.SaveData(this);
        }

        /// <summary>
        /// Between BeginInitialize and EndInitialize, every Set call stores its value without
        /// raising a change notification.
        /// </summary>
        public void BeginInitialize()
        {
            this.initializing = true;
        }

        public void EndInitialize()
        {
            this.initializing = false;
            // Instead of separate per-property notifications, a single change named
            // "EndInitialize" is raised at the end of initialisation.
            this.OnPropertyChanged("EndInitialize");
        }

        protected override bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Reports true, as if the value had changed, even when it is the same, and raises no
            // notification.
            if (this.initializing)
            {
                field = value;
                return true;
            }

            return base.Set(ref field, value, propertyName);
        }

        /// <summary>
        /// If the stored legacy kind maps to a model kind, the model file is loaded and a library
        /// editor is built from it. That editor is used if its kind is in the same group as the
        /// stored kind. If a source path exists but the loaded kind cannot be resolved, the dialog
        /// opens in the not-found state. Otherwise a generic editor for the stored kind is built
        /// and the library editor is discarded. With no stored kind, the model is loaded from the
        /// library. Every path ends in validation.
        /// </summary>
        private void InitModelOnOpenDialog()
        {
            var modelKind = ModelKindsHandler.GetModelKindByLegacyKind(this.LegacyModelKind, this.LegacyModelSubKind);
            if (!string.IsNullOrEmpty(modelKind))
            {
                this.LoadModelFile();

                string modelText = this.repository.IsModelFileNotEmpty() ? this.repository.GetModelFileContent() : string.Empty;
                var modelEditor = this.repository.GetModelEditor(this, this.ModelName, this.modelType, modelText, this.Syntax, false);

                var loadedModelKind = ModelKindsHandler.GetModelKindByLegacyKind(modelEditor.ModelKind, modelEditor.ModelSubKind);
                if (ModelKindsHandler.InSameGroup(loadedModelKind, modelKind))
                {
                    this.InitModelFromFile(loadedModelKind, modelEditor);
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.modelSource) && loadedModelKind == null)
                    {
                        this.InitModelNotFound(modelKind);
                    }
                    else
                    {
                        this.InitModelByKind(modelKind);
                    }
                }
            }
            else
            {
                this.UpdateModelFromLib(false);
            }

            this.ValidateModel();
        }

        private void InitModelFromFile(string loadedModelKind, ISimImplementationEditor loadedModelEditor)
        {
            // The kind is set under suppression so that the setter does not clear the name and
            // replace the editor that is assigned next.
            this.suppressModelKind = true;
            this.ModelKind = loadedModelKind;
            this.suppressModelKind = false;

            this.ModelEditor = loadedModelEditor;
            this.UpdateModelFileText();
        }

        private void InitModelNotFound(string storedModelkind)
        {
            this.suppressModelKind = true;
            this.ModelKind = storedModelkind;
            this.suppressModelKind = false;

            // Builds a generic editor for the stored kind and then empties all three parameter
            // lists, so the editor's Parts remain while no parameters are shown. ModelSource keeps
            // the stored path, unlike InitModelByKind, so the file text shows the not-found
            // message unless the repository still reports file content.
            this.UpdateModelByKind(false);

            this.Parameters.Clear();
            this.ModelParameters.Clear();
            this.ComponentParameters.Clear();
        }

        private void InitModelByKind(string storedModelkind)
        {
            this.suppressModelKind = true;
            this.ModelKind = storedModelkind;
            this.suppressModelKind = false;

            // Setting the generic message here is what later makes OnFormatTypeChanged and
            // UpdateModelFileText treat the model as generic.
            this.ModelSource = Resources.Message_ModelGeneric;

            this.UpdateModelByKind(false);
        }

        private void UpdateModelFromLib(bool resetParameterValues)
        {
            // The file is loaded before the editor is built, because the editor is created from
            // the file content. The kind is derived from the resulting editor, which therefore
            // must not be null. An unresolved kind falls back to the first available kind, or to
            // null when none is available.
            this.LoadModelFile();

            this.UpdateModelEditorFromLib(resetParameterValues);
            this.UpdateModelFileText();

            var modelKind = ModelKindsHandler.GetModelKindByLegacyKind(this.ModelEditor.ModelKind, this.ModelEditor.ModelSubKind);
            this.suppressModelKind = true;
            this.ModelKind = modelKind ?? this.AvailableModelKind.FirstOrDefault();
            this.suppressModelKind = false;
        }

        private void UpdateModelByKind(bool resetParameterValues)
        {
            // The model file is cleared first, so that UpdateModelFileText shows a message rather
            // than text from a previously loaded library model.
            this.ClearModelFile();

            this.UpdateModelEditorByKind(resetParameterValues);
            this.UpdateModelFileText();
        }

        private void UpdateModelFileText()
        {
            if (this.repository.IsModelFileNotEmpty())
            {
                this.ModelFile = this.repository.GetModelFileContent();
                return;
            }

            // Without file content, a generic source shows "not required" and any other source
            // shows "not found".
            this.ModelFile = this.ModelSource.Equals(Resources.Message_ModelGeneric) ? Resources.Message_ModelNotRequired : Resources.Message_ModelNotFound;
        }

        private void LoadModelFile()
        {
            // Does nothing without a model name. Otherwise ModelSource is replaced by the path
            // where the repository reports finding the model.
            if (!string.IsNullOrEmpty(this.ModelName))
            {
                this.repository.LoadModelFile(this.UseIntegratedLibrary, this.libraryIdentifier, this.ModelName, this.modelSource);
                this.ModelSource = this.repository.GetModelFoundInPath(this.ModelName);
            }
        }
        
        private void ClearModelFile()
        {
            this.repository.ClearModelFile();
        }

        private void UpdateModelEditorByKind(bool resetParameterValues)
        {
            this.ModelEditor = this.repository.GetModelEditor(this, this.ModelKind, this.Syntax, resetParameterValues);
        }

        private void UpdateModelEditorFromLib(bool resetParameterValues)
        {
            string modelText = this.repository.IsModelFileNotEmpty() ? this.repository.GetModelFileContent() : string.Empty;
            this.ModelEditor = this.repository.GetModelEditor(this, this.ModelName, this.modelType, modelText, this.Syntax, resetParameterValues);
        }

        private void UpdateParametersAndParts()
        {
            this.Parameters.Clear();
            this.ModelParameters.Clear();
            this.ComponentParameters.Clear();

            // Any parameter whose Type is not Model counts as a component parameter.
            this.Parameters.AddRange(this.repository.GetParameters(this));
            foreach (var param in this.Parameters)
            {
                if (param.Type == ParameterModelType.Model)
                {
                    this.ModelParameters.Add(param);
                }
                else
                {
                    this.ComponentParameters.Add(param);
                }
            }

            // The current position is kept when the new part list is long enough. For example,
            // with part 3 shown and a new editor that has two parts, index 2 is out of range, so
            // the first part is chosen and CurrentPartNumber takes that part's number. The
            // starting number 0 gives index -1 and also picks the first part. An empty list leaves
            // CurrentPart null and the number unchanged.
            int currentPartIndex = this.CurrentPartNumber - 1;
            this.Parts = new ObservableCollectionEx<PartModel>(this.repository.GetParts(this.ModelEditor));
            bool keepsCurrentPart = 0 <= currentPartIndex && currentPartIndex < this.Parts.Count;
            this.CurrentPart = keepsCurrentPart
                                   ? this.Parts[currentPartIndex]
                                   : this.Parts.FirstOrDefault();
            if (this.CurrentPart != null && !keepsCurrentPart)
            {
                this.CurrentPartNumber = this.CurrentPart.PartNumber;
            }
        }
    }
}
