/*
 * Moves simulation model settings between a stored ImplementationData and an
 * IImplementationDataSource, builds model editors and part and pin lists, and generates the SPICE
 * text for a component. LoadData copies stored values into the data source and lists the model
 * sources. SaveData writes edits back: it pushes parameter edits into the model editor first, then
 * into ImplementationData, then persists. GenerateModelText expands the derived netlist template,
 * appends model definitions taken from the model file and global .param lines, wraps the result in
 * a .syntax block when a syntax is set, and puts a "*" line first. GetParts and GetPins pair each
 * schematic pin with its mapped model pin and hook a callback that writes a changed choice back
 * into the editor's port mapping.
 */
using Pcb_Schematic;
using SimModel.DataModels.ImplementationsData;
using SimModel.Infrastructure;
using SimModel.Models;
using SimModel.Models.Editors;
using SimModel.Models.Parameters;
using SimModel.Models.Parts;
using SimModel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Melnotro.Edp.UI.Contracts;
using Melnotro.Edp.UI.Controls;
using Melnotro.Edp.UI.Wrappers.SCH;
using IntegratedLibrary;
using RT_IntegratedLibrary;
using Rt_Schematic;
using SimModel.Models.Properties;
using System.Runtime.InteropServices;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes;

namespace SimModel.Repositories
{
    /// <summary>
    /// Shared IRepository implementation over one ImplementationData; the virtual members return
    /// empty defaults until a derived repository overrides them, and derived classes can set the
    /// protected Context.
    /// </summary>
    public class BaseRepository : IRepository
    {
        /// <summary>
        /// LoadModelFile passes true for isSchDocPrimaryImpl only when Context is one of these two
        /// contexts.
        /// </summary>
        private readonly TModelEditContext[] libraryContext;
        /// <summary>
        /// Compared against the upper-cased document kind in IsPCBLibrary; libraries of these kinds
        /// are skipped by GetLibraryPath.
        /// </summary>
        private readonly string[] excludedLib;

        protected ImplementationData ImplementationData { get; }

        /// <summary>
        /// Null means no edit context is known, and LoadModelFile then treats the implementation as
        /// not being edited in a library.
        /// </summary>
        protected TModelEditContext? Context { get; set; }

        public BaseRepository(ImplementationData implementationData)
        {
            ImplementationData = implementationData;
            // Contexts of library documents, and the document kinds of PCB libraries.
            libraryContext = new[] { TModelEditContext.eModelEditContext_Library, TModelEditContext.eModelEditContext_MelnotroLibrary };
            excludedLib = new[] { "PCBLIB", "PCB3DLIB" };
        }

        #region IRepository Interface

        public virtual string GetDialogCaption() { return Resources.DialogTitle; }

        /// <summary>
        /// The base version selects nothing and returns ModelSelectionResult.EmptyResult;
        /// repositories that can pick a model from a source override it.
        /// </summary>
        public virtual ModelSelectionResult TrySelectModel(ModelSource source) { return ModelSelectionResult.EmptyResult; }

        public virtual void CleanUp() { }

        /// <summary>
        /// The base version returns null; overrides supply the info, for example through the
        /// protected overload that takes an ISch_Component.
        /// </summary>
        public virtual Task<SchPartInfo> GetCurrentPartInfo(PartModel part) { return null; }

        /// <summary>
        /// Exclusion is stored per part number, so every PartModel with the same PartNumber shares
        /// one flag.
        /// </summary>
        public bool IsPartExcluded(PartModel part) { return ImplementationData.GetIsPartExcluded(part.PartNumber); }

        public void ExcludePart(PartModel part, bool value) { ImplementationData.SetIsPartExcluded(part.PartNumber, value); }

        /// <summary>
        /// Reads dataSource.ModelEditor without a null check, so an editor must already be
        /// attached.
        /// </summary>
        public virtual void SaveData(IImplementationDataSource dataSource)
        {
            ImplementationData.ModelKind = dataSource.LegacyModelKind;
            ImplementationData.ModelSubKind = dataSource.LegacyModelSubKind;
            ImplementationData.ModelName = dataSource.ModelName;
            // Goes through the virtual GetModelSource so a derived repository can change what is
            // stored as the model location.
            ImplementationData.ModelLocation = GetModelSource(dataSource);
            ImplementationData.ModelPrefix = dataSource.ModelEditor.SpicePrefix;
            // Stores the template derived by GetNetlistTemplate, which may have a generated or
            // default .MODEL line appended, not the editor's raw template.
            ImplementationData.ModelNetlist = GetNetlistTemplate(dataSource);
            ImplementationData.ModelMap = dataSource.ModelEditor.PortMapping.GetPortMapAsString();
            ImplementationData.ModelUseComponentLibrary = dataSource.UseIntegratedLibrary;
            ImplementationData.Syntax = dataSource.Syntax;
            ImplementationData.ModelCacheLocation = dataSource.ModelCacheLocation;

            // Order matters: the UI parameter values are first copied into the editor's
            // dictionary, and that dictionary is then handed to ImplementationData. Swapping these
            // two calls would save the values the editor held before the edits.
            UpdateParameters(dataSource.ModelEditor, dataSource.Parameters);
            ImplementationData.UpdateParameters(dataSource.ModelEditor.Parameters);
            ImplementationData.SaveImplementationData();
        }

        public virtual void LoadData(IImplementationDataSource dataSource)
        {
            // Every assignment is made between BeginInitialize and EndInitialize; the finally
            // block ensures EndInitialize still runs when a setter or FillAvailableSources throws.
            dataSource.BeginInitialize();
            try
            {
                dataSource.CurrentPartNumber = ImplementationData.ComponentCurrentPart;
                dataSource.TotalPartCount = ImplementationData.ComponentPartCount;

                dataSource.UseIntegratedLibrary = ImplementationData.ModelUseComponentLibrary;

                dataSource.ModelSource = ImplementationData.ModelLocation;
                dataSource.ModelName = ImplementationData.ModelName;
                dataSource.LegacyModelKind = ImplementationData.ModelKind;
                dataSource.LegacyModelSubKind = ImplementationData.ModelSubKind;
                dataSource.Syntax = ImplementationData.Syntax;
                dataSource.ModelCacheLocation = ImplementationData.ModelCacheLocation;

                // FillAvailableSources only adds entries and never clears the collection first.
                FillAvailableSources(dataSource.Sources);
            }
            finally
            {
                dataSource.EndInitialize();
            }
        }
        /// <summary>
        /// Adds the four model sources in a fixed order while the collection's change events are
        /// suppressed by the declared block.
        /// </summary>
        private void FillAvailableSources(ObservableCollectionEx<ModelSourceModel> sources)
        {
            using (sources.DeclareSuppressChangeEventsBlock())
            {
                sources.Add(new ModelSourceModel(ModelSource.Server, Resources.SourceType_Server));
                sources.Add(new ModelSourceModel(ModelSource.Local, Resources.SourceType_Local));
                sources.Add(new ModelSourceModel(ModelSource.Generic, Resources.SourceType_Generic));
                sources.Add(new ModelSourceModel(ModelSource.Octopart, Resources.SourceType_Octopart));
            }
        }

        /// <summary>
        /// If the data source already has an editor, pending UI parameter values are first pushed
        /// into it and its dictionary is reused, so edits carry into the new editor. Otherwise the
        /// editor starts from a copy of the stored parameters.
        /// </summary>
        public ISimImplementationEditor GetModelEditor(IImplementationDataSource dataSource, string modelName, int modelType, string modelText, string syntax, bool resetParameterValues)
        {
            Dictionary<string, ParameterData> parameters;
            if (dataSource.ModelEditor != null)
            {
                UpdateParameters(dataSource.ModelEditor, dataSource.Parameters);
                parameters = dataSource.ModelEditor.Parameters;
            }
            else
            {
                parameters = ImplementationData.GetParametersCopy();
            }
            return new SimImplementationEditor(ImplementationData, parameters, modelName, modelType, modelText, syntax, resetParameterValues);
        }

        /// <summary>
        /// Same parameter hand-over as the other overload; only the way the model is described
        /// differs, here by kind instead of by name, type and text.
        /// </summary>
        public ISimImplementationEditor GetModelEditor(IImplementationDataSource dataSource, string modelKind, string syntax, bool resetParameterValues)
        {
            Dictionary<string, ParameterData> parameters;
            if (dataSource.ModelEditor != null)
            {
                UpdateParameters(dataSource.ModelEditor, dataSource.Parameters);
                parameters = dataSource.ModelEditor.Parameters;
            }
            else
            {
                parameters = ImplementationData.GetParametersCopy();
            }
            return new SimImplementationEditor(ImplementationData, parameters, modelKind, syntax, resetParameterValues);
        }

        /// <summary>
        /// modelName is not used; the result is the FoundIn value of the loaded model file, or an
        /// empty string when no file is loaded.
        /// </summary>
        public virtual string GetModelFoundInPath(string modelName)
        {
            if (ImplementationData.ModelFile == null)
            {
                return string.Empty;
            }
            return ImplementationData.ModelFile.FoundIn;
        }

        public void LoadModelFile(bool useIntegratedLibrary, string libraryIdentifier, string modelName, string modelSource)
        {
            // True only when Context is set and is one of the library edit contexts.
            var isSchDocPrimaryImpl = Context != null && libraryContext.Contains(Context.Value);

            ImplementationData.LoadModelFile(useIntegratedLibrary, libraryIdentifier, modelName, modelSource, isSchDocPrimaryImpl);
        }

        public void ClearModelFile()
        {
            ImplementationData.ClearModelFile();
        }

        public virtual bool IsModelFileNotEmpty()
        {
            // The null-conditional makes this return false when no model file is loaded, as well
            // as when its text is null or empty.
            return !String.IsNullOrEmpty(ImplementationData.ModelFile?.ModelFileText);
        }

        public virtual string GetModelFileContent()
        {
            // Has no null check, unlike IsModelFileNotEmpty, so call it only after a model file
            // has been loaded.
            return ImplementationData.ModelFile.ModelFileText;
        }

        /// <summary>
        /// A null data source or editor gives an empty list. Element parameters come first, then
        /// model parameters, each tagged with its ParameterModelType. SuppressValidate is held true
        /// while the fields are assigned and is set back to false once all of them are set.
        /// </summary>
        public IList<ParameterModel> GetParameters(IImplementationDataSource dataSource)
        {
            var editor = dataSource?.ModelEditor;
            if (editor == null) { return new List<ParameterModel>(); }

            var rtn = new List<ParameterModel>();
            foreach (var param in editor.ElementParameters.Values)
            {
                var newParam = new ParameterModel(dataSource);
                newParam.SuppressValidate = true;
                newParam.Name = param.Name;
                newParam.Value = param.Value;
                newParam.InitialValue = param.InitialValue;
                newParam.ShowInComponent = param.IsComponentParameter;
                newParam.Type = ParameterModelType.Element;
                newParam.SuppressValidate = false;
                rtn.Add(newParam);
            }
            foreach (var param in editor.ModelParameters.Values)
            {
                var newParam = new ParameterModel(dataSource);
                newParam.SuppressValidate = true;
                newParam.Name = param.Name;
                newParam.Value = param.Value;
                newParam.InitialValue = param.InitialValue;
                newParam.ShowInComponent = param.IsComponentParameter;
                newParam.Type = ParameterModelType.Model;
                newParam.SuppressValidate = false;
                rtn.Add(newParam);
            }
            return rtn;
        }

        /// <summary>
        /// Parts are numbered from 1 up to ComponentPartCount, so a count of 2 gives PartModel(1)
        /// and PartModel(2), and a count of 0 gives an empty list.
        /// </summary>
        public IList<PartModel> GetParts(ISimImplementationEditor editor)
        {
            var parts = new List<PartModel>();
            for (int i = 1; i <= ImplementationData.ComponentPartCount; i++)
            {
                // Create model to hold selected and available part pins.
                var part = new PartModel(i);

                // Get component's pins for the selected part from the model attachment.
                var pins = GetPins(editor, part);
                foreach (var pin in pins)
                    part.Pins.Add(pin);

                // Add part to return object.
                parts.Add(part);
            }
            return parts;
        }

        /// <summary>
        /// Returns an empty string when the derived template is empty. Otherwise the pieces are
        /// joined in this order: the expanded template, the model file definitions, then the global
        /// parameters. The syntax wrapper is added next, and the "*" line is added last, so it sits
        /// ahead of any .syntax line.
        /// </summary>
        public string GenerateModelText(IImplementationDataSource dataSource)
        {
            var netlistTemplate = GetNetlistTemplate(dataSource);
            if (string.IsNullOrEmpty(netlistTemplate)) { return string.Empty; }

            string modelTextFromNetlist = GenerateTextByTemplate(dataSource, netlistTemplate);

            // Passes the derived template, not the expanded text, because GetTotalModelText looks
            // for a literal @MODEL that GenerateTextByTemplate has already replaced.
            var totalModelText = GetTotalModelText(dataSource, netlistTemplate);
            var globalParametersText = GetGlobalParametersText();

            string modelText = string.Empty;
            modelText += modelTextFromNetlist;
            modelText += totalModelText;
            modelText += globalParametersText;

            AddSyntaxToModelText(ref modelText, dataSource.Syntax);
            AddFirstLineToModelText(ref modelText);

            return modelText;
        }

        #endregion

        #region protected

        /// <summary>
        /// The base version stores the data source's ModelSource unchanged.
        /// </summary>
        protected virtual string GetModelSource(IImplementationDataSource dataSource) { return dataSource.ModelSource; }

        /// <summary>
        /// Part names count from zero although PartIndex keeps the part number, so part 1 becomes
        /// "Part 0". The painter info comes from the first symbol of the fetched component details.
        /// When the details are null or have no symbols, an empty PainterInfo is set instead.
        /// </summary>
        protected virtual async Task<SchPartInfo> GetCurrentPartInfo(PartModel part, ISch_Component component)
        {
            var schCoreInterface = GetComponentData(component);
            int partId = part.PartNumber;

            var componentModel = await GetComponentPreviewModel(schCoreInterface);
            var info = new SchPartInfo();
            info.PartIndex = partId;
            info.PartName = string.Format("Part {0}", partId - 1);
            var componentDetails = componentModel.ComponentDetails;
            var currentSymbol = componentDetails?.Symbols.FirstOrDefault();
            if (currentSymbol != null)
            {
                // After ConfigureAwait(false) the remaining code only fills local objects and does
                // not rely on the original synchronization context.
                var filePath = await currentSymbol.FilePath.Value.ConfigureAwait(false);
                var pattern = await currentSymbol.Pattern.Value.ConfigureAwait(false);
                var paniterInfo = new Melnotro.Edp.UI.Classes.PainterInfo() { FilePath = filePath, Pattern = pattern };
                info.PainterInfo = paniterInfo;
            }
            else 
            { 
                info.PainterInfo = new Melnotro.Edp.UI.Classes.PainterInfo();
            }
            return info;

        }
        /// <summary>
        /// Identifies the component by vault and revision GUID when both are non-empty; otherwise
        /// it uses the source library name, table name and design item id. Any exception from the
        /// service is caught and returned as a model with null details and the exception message,
        /// so the caller does not see the exception.
        /// </summary>
        private async Task<ComponentPreviewModel> GetComponentPreviewModel(ISchComponentData componentData)
        {
            Melnotro.Edp.Interfaces.ComponentService.Data.SpecificationComponent componentIdentification;
            if (!string.IsNullOrEmpty(componentData.VaultGUID) && !string.IsNullOrEmpty(componentData.RevisionGUID))
            {
                componentIdentification = new Melnotro.Edp.Interfaces.ComponentService.Data.SpecificationVaultComponent(componentData.VaultGUID, componentData.RevisionGUID);
            }
            else
            {
                componentIdentification = new Melnotro.Edp.Interfaces.ComponentService.Data.SpecificationLibraryId(componentData.SourceLibraryName, componentData.DatabaseTableName, componentData.DesignItemId, true);
            }
            var cService = new Melnotro.Edp.Classes.ComponentService.ComponentService();
            try
            {
                var componentDetails = await cService.GetComponentDetailAsync(componentIdentification);
                return new ComponentPreviewModel(componentDetails, string.Empty);
            }
            catch (System.Exception ex)
            {
                return new ComponentPreviewModel(null, ex.Message);
            }
        }


        /// <summary>
        /// Takes a snapshot of the component's library and vault identification, which
        /// GetComponentPreviewModel uses to look the component up.
        /// </summary>
        private ISchComponentData GetComponentData(ISch_Component component)
        {
            return new ComponentData()
            {
                LibraryIdentifier = component.GetState_LibraryIdentifier(),
                LibraryPath = component.GetState_LibraryPath(),
                SourceLibraryName = component.GetState_SourceLibraryName(),
                DatabaseTableName = component.GetState_DatabaseTableName(),
                DesignItemId = component.GetState_DesignItemId(),
                RevisionGUID = component.GetState_RevisionGUID(),
                VaultGUID = component.GetState_VaultGUID()
            };
        }
        /// <summary>
        /// Walks every library known to the integrated library server. It skips PCB-kind documents
        /// and integrated libraries, and it expands a database library into one entry per
        /// sub-library. It returns the path of the first entry whose LibraryIdentifier matches, or
        /// null if none does.
        /// </summary>
        private string GetLibraryPath(string libraryIdentifier)
        {
            var reader = GlobalVars.IntegratedLibraryServer.GetDataReader();
            var libraryModels = new List<LibraryModel>();
            for (int i = 0; i < reader.Count(); i++)
            {
                var rData = reader.GetMetadata(i);
                if (IsPCBLibrary(rData.FilePath())) { continue; }
                var lib = reader.Get(i);
                if (lib.Kind() == TLibraryType.TLibraryType_Integrated) { continue; }
                if (lib.Kind() != TLibraryType.TLibraryType_Database)
                {
                    libraryModels.Add(new LibraryModel(lib.Name(), lib.FilePath(), lib.Kind(), null));
                }
                else
                {
                    foreach (var subLib in lib.SubLibraryList().GetEnumerable<ISubLibraryData>())
                    {
                        libraryModels.Add(new LibraryModel(lib.Name(), lib.FilePath(), lib.Kind(), subLib.Name()));
                    }
                }
            }

            // string.Equals here is ordinal and case-sensitive, so identifiers that differ only in
            // letter case do not match.
            return libraryModels.FirstOrDefault(x => string.Equals(x.LibraryIdentifier, libraryIdentifier))?.Path;
        }

        private bool IsPCBLibrary(string filePath)
        {
            // A null kind stays null after ?.ToUpper(), the Contains check then fails, and the
            // file is not treated as a PCB library.
            string sKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(filePath);
            if (excludedLib.Contains(sKind?.ToUpper()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null editor gives an empty list. Model pin names become 1-based display names, for
        /// example ["IN","OUT"] becomes "1 (IN)" and "2 (OUT)". For each schematic pin, the port
        /// mapping gives an index into that list; index 1 picks "2 (OUT)". Each pin's choices start
        /// with the not-connected entry, followed by every model pin.
        /// </summary>
        private IList<PinModel> GetPins(ISimImplementationEditor editor, PartModel part)
        {
            List<string> pinNamesList = new List<string>();
            List<string> pinIDs = new List<string>();
            List<KeyValuePair<SchPin, string>> pinNames = new List<KeyValuePair<SchPin, string>>();
            if (editor != null)
            {
                var models = new List<PinModel>();

                // Get available model pin names.
                pinNamesList = editor.PinNames.ToList();
                ConvertPinNamesToDisplayNames(pinNamesList);

                // Get schematic pin numbers for currently selected part, and corresponding names.
                GetPinIDsForPart(part.PartNumber, pinIDs, ImplementationData.ExcludedParts);
                GetPinNamesForPart(part.PartNumber, pinNames, ImplementationData.ExcludedParts);

                // Populate return object with available and mapped pins.
                for (int i = 0, max = pinIDs.Count; i < max; i++)
                {
                    var modelPinId = pinIDs[i];
                    string modelPinName;
                    // Any index that is negative or at least the list count is shown as not
                    // connected.
                    int mappedPinIndex = editor.PortMapping.GetModelPinId(modelPinId);

                    if (0 <= mappedPinIndex && mappedPinIndex < pinNamesList.Count)
                        modelPinName = pinNamesList[mappedPinIndex];
                    else
                        modelPinName = Resources.Model_PinNotConnected;

                    // pinNames[i] belongs to the same pin as pinIDs[i], because both lists are
                    // built by the same filter in the same order over ComponentPinList.
                    string schPinName = pinNames[i].Value;
                    var pinModel = new PinModel(schPinName, modelPinName);
                    SetModelPinChangedEvent(pinModel, editor);
                    pinModel.AvailablePinNames.Add(Resources.Model_PinNotConnected);
                    foreach (var pinName in pinNamesList)
                        pinModel.AvailablePinNames.Add(pinName);

                    models.Add(pinModel);
                }

                return models;
            }
            return new List<PinModel>();
        }

        /// <summary>
        /// Keeps pins that belong to partId or have OwnerPartId 0. Pins of other parts are kept
        /// only if their part number, written as a decimal string, is among the entries
        /// ExtractStrings takes from excludedParts. For example, with partId 1 and entries "2" and
        /// "3", pins of parts 0, 1, 2 and 3 are kept and pins of part 4 are skipped.
        /// </summary>
        private void GetPinIDsForPart(int partId, List<string> pinIDs, string excludedParts)
        {
            pinIDs.Clear();
            var excludedPartsList = new List<string>();
            StringUtils.ExtractStrings(new[] { ',' }, new[] { ' ' }, excludedParts, excludedPartsList);
            for (int i = 0; i <= ImplementationData.ComponentPinList.Count - 1; i++)
            {
                var schPin = ImplementationData.ComponentPinList[i];
                if ((schPin.OwnerPartId != partId) && (schPin.OwnerPartId != 0))
                {
                    if (excludedPartsList.IndexOf(schPin.OwnerPartId.ToString()) < 0)
                        continue;
                }

                pinIDs.Add(schPin.Designator);
            }
        }

        /// <summary>
        /// Must apply exactly the same filter as GetPinIDsForPart so the two lists stay
        /// index-aligned in GetPins. Each value has the form "designator (name)", such as "5
        /// (VCC)".
        /// </summary>
        private void GetPinNamesForPart(int partId, List<KeyValuePair<SchPin, string>> pinNames, string excludedParts)
        {
            pinNames.Clear();
            var excludedPartsList = new List<string>();
            StringUtils.ExtractStrings(new[] { ',' }, new[] { ' ' }, excludedParts, excludedPartsList);
            for (int i = 0; i <= ImplementationData.ComponentPinList.Count - 1; i++)
            {
                var schPin = ImplementationData.ComponentPinList[i];
                if ((schPin.OwnerPartId != partId) && (schPin.OwnerPartId != 0))
                {
                    if (excludedPartsList.IndexOf(schPin.OwnerPartId.ToString()) < 0)
                        continue;
                }

                pinNames.Add(new KeyValuePair<SchPin, string>(schPin, schPin.Designator + " (" + schPin.Name + ")"));
            }
        }

        /// <summary>
        /// Replaces each name in place with its 1-based position in front, so index 0 "IN" becomes
        /// "1 (IN)". GetPinNumFromName later takes the text before the first space, which turns it
        /// back into "1".
        /// </summary>
        private void ConvertPinNamesToDisplayNames(List<string> pinNamesList)
        {
            for (int index = 0; index <= (pinNamesList.Count - 1); index++)
            {
                pinNamesList[index] = (index + 1) + " (" + pinNamesList[index] + ")";
            }
        }

        /// <summary>
        /// When the chosen model pin changes, the callback writes a mapping from the schematic pin
        /// number to the model pin number, both reduced from display text by GetPinNumFromName.
        /// </summary>
        private void SetModelPinChangedEvent(PinModel pinModel, ISimImplementationEditor editor)
        {
            pinModel.ModelPinChanged = () =>
            {
                editor.PortMapping.SetMap(GetPinNumFromName(pinModel.SchPin), GetPinNumFromName(pinModel.ModelPin));
            };
        }

        /// <summary>
        /// Returns the not-connected text unchanged. Otherwise it returns the text before the first
        /// space, so "5 (VCC)" becomes "5". Every other display string built in this class contains
        /// " (", so a space is always present.
        /// </summary>
        private string GetPinNumFromName(string pinName)
        {
            if (pinName == Resources.Model_PinNotConnected) { return pinName; }
            return pinName.Substring(0, pinName.IndexOf(' '));
        }

        /// <summary>
        /// Updates Value and IsComponentParameter only for names already in the editor's
        /// Parameters; parameters with unknown names are ignored.
        /// </summary>
        private void UpdateParameters(ISimImplementationEditor dataSourceModelEditor, IList<ParameterModel> parameters)
        {
            foreach (var param in parameters)
            {
                var paramToUpdate = ImplementationDataUtils.GetByName(dataSourceModelEditor.Parameters, param.Name);
                if (paramToUpdate != null)
                {
                    paramToUpdate.Value = param.Value;
                    paramToUpdate.IsComponentParameter = param.ShowInComponent;
                }
            }
        }

        private string GetNetlistTemplate(IImplementationDataSource dataSource)
        {
            var modelEditor = dataSource.ModelEditor;

            var netlistTemplate = modelEditor.NetlistTemplate;
            if (modelEditor.ModelParameters.Any() != true) { return netlistTemplate; }

            bool needModel = false;
            foreach (var param in dataSource.Parameters)
            {
                if (modelEditor.ModelParameters.ContainsKey(param.Name)
                    && param.Value.Trim() != modelEditor.ModelParameters[param.Name].InitialValue)
                {
                    needModel = true; break;
                }
            }
            var typeName = modelEditor.ModelTypeName;
            var found = "@MODEL";
            var replace = "GENERATED_MODEL_@DESIGNATOR";
            var deafultModelName = typeName + "_DEFAULT_MODEL";
            var rnchar = "\r\n";
            if (!needModel)
            {
                if (!string.IsNullOrEmpty(dataSource.ModelName)) { return netlistTemplate; }
                // string.Replace is case-sensitive, so only an exact "@MODEL" is replaced here.
                netlistTemplate = netlistTemplate.Replace(found, deafultModelName);
                netlistTemplate += rnchar + @".MODEL " + deafultModelName + " " + typeName + @"()";
                return netlistTemplate;
            }

            string modelParamStr = string.Empty;
            foreach (var param in dataSource.Parameters)
            {
                if (string.IsNullOrEmpty(param.Value)) { continue; }
                if (!modelEditor.ModelParameters.ContainsKey(param.Name)) { continue; }
                if (param.Value.Trim() == modelEditor.ModelParameters[param.Name].DefaultValue) { continue; }
                modelParamStr += " " + param.Name.ToUpper() + "=@" + param.Name.ToUpper();
            }
            // If every changed value equals its DefaultValue, no .MODEL line is generated and the
            // template is returned unchanged.
            if (string.IsNullOrEmpty(modelParamStr)) { return netlistTemplate; }

            netlistTemplate = netlistTemplate.Replace(found, replace);
            netlistTemplate += rnchar + @".MODEL " + replace + " " + typeName + @"(" + modelParamStr + @" )";
            return netlistTemplate;
        }

        private string GenerateTextByTemplate(IImplementationDataSource dataSource, string netlistTemplate)
        {
            // Add new line character to template to make sure there is an extra 'new line' at
            // the end of the modelText.
            netlistTemplate += Environment.NewLine;

            // replace conditional expression params specifying actual value from corresponding component params
            Match match = null;
            do
            {
                // Group 1 is "?name|a|b", group 2 the name, groups 3 and 4 the two branches. Group
                // 1 becomes branch a when the named parameter has a value, branch b when its value
                // is empty, and nothing when no such parameter exists. The closing ? or \r is not
                // part of group 1, so it stays in the text. The loop ends when no conditional is
                // left.
                match = Regex.Match(netlistTemplate, @"(\?(.*?)\|(.*?)\|(.*?))[\?\r]", (RegexOptions.IgnoreCase));
                if (match.Success)
                {
                    string paramName = match.Groups[2].Value.Trim('\"');
                    var param = dataSource.Parameters.FirstOrDefault(x => string.Equals(x.Name, paramName, StringComparison.OrdinalIgnoreCase));
                    if (param != null)
                    {
                        if (!string.IsNullOrEmpty(param.Value))
                        {
                            netlistTemplate = netlistTemplate.Replace(match.Groups[1].Value, match.Groups[3].Value);
                        }
                        else
                        {
                            netlistTemplate = netlistTemplate.Replace(match.Groups[1].Value, match.Groups[4].Value);
                        }
                    }
                    else
                    {
                        netlistTemplate = netlistTemplate.Replace(match.Groups[1].Value, string.Empty);
                    }
                }
            } while (match.Success);

            // replace expression params specifing value by 'anything' with actual value from corresponding component params or with empty string
            do
            {
                // The quoted form @"name" or &"name" is tried first; group 1 leaves out the
                // trailing whitespace that the match consumes.
                match = Regex.Match(netlistTemplate, "([@&]\"(.*?)\")\\s*", (RegexOptions.IgnoreCase));
                if (!match.Success)
                {
                    // The bare form @name or &name runs lazily up to the first word boundary.
                    // Names that begin with DESIGNATOR or MODEL, in any case, are left for the
                    // fixed replacements below.
                    match = Regex.Match(netlistTemplate, "([@&](?!DESIGNATOR|MODEL)(.+?))\\b", (RegexOptions.IgnoreCase));
                }
                if (match.Success)
                {
                    string paramName = match.Groups[2].Value;
                    var param = dataSource.Parameters.FirstOrDefault(x => string.Equals(x.Name, paramName, StringComparison.OrdinalIgnoreCase));
                    if (param != null)
                    {
                        // Every occurrence of the matched text is replaced with the parameter's
                        // value, or removed when no such parameter exists; the loop repeats until
                        // no placeholder is left.
                        netlistTemplate = netlistTemplate.Replace(match.Groups[1].Value, param.Value);
                    }
                    else
                    {
                        netlistTemplate = netlistTemplate.Replace(match.Groups[1].Value, string.Empty);
                    }
                }
            } while (match.Success);

            // The designator used in the netlist is the SPICE prefix followed by the component
            // designator, so prefix "X" and designator "U1" give "XU1".
            var setDesignator = (dataSource.ModelEditor?.SpicePrefix ?? string.Empty) + ImplementationData.ComponentDesignator;
            netlistTemplate = Regex.Replace(netlistTemplate, "GENERATED_MODEL_@DESIGNATOR", "GENERATED_MODEL_" + setDesignator, (RegexOptions.IgnoreCase));
            netlistTemplate = Regex.Replace(netlistTemplate, "@DESIGNATOR", setDesignator, (RegexOptions.IgnoreCase));
            netlistTemplate = Regex.Replace(netlistTemplate, "@MODEL", dataSource.ModelName, (RegexOptions.IgnoreCase));
            // Replaces each "%" plus one digit with "0", so "%1" becomes "0".
            netlistTemplate = Regex.Replace(netlistTemplate, "%\\d", "0", (RegexOptions.IgnoreCase));
            netlistTemplate = Regex.Replace(netlistTemplate, @"#\| PARAMS:\|", " PARAMS:", (RegexOptions.IgnoreCase));

            return netlistTemplate;
        }

        private string GetTotalModelText(IImplementationDataSource dataSource, string netlistTemplate)
        {
            string totalModelText = string.Empty;
            // Only a template that still holds a literal @MODEL after position 0 pulls in model
            // file text. A template where GetNetlistTemplate swapped @MODEL for a generated or
            // default name gets none.
            if (netlistTemplate.IndexOf("@MODEL", System.StringComparison.OrdinalIgnoreCase) > 0)
            {
                string modelFileText = ImplementationData.ModelFile?.ModelFileText ?? string.Empty;
                // Only the "X" prefix, compared ignoring case, makes the lookup follow referenced
                // models and subcircuits.
                bool isSubckt = string.Equals(dataSource.ModelEditor?.SpicePrefix, "X", StringComparison.OrdinalIgnoreCase);
                GetTotalModelTextRecursively(modelFileText, dataSource.ModelName, ref totalModelText, isSubckt);
            }
            return totalModelText;
        }

        private void GetTotalModelTextRecursively(string modelFileText, string name, ref string totalModelText, bool isSubckt)
        {
            // The native call returns the top-level text of the named model as an ANSI string; an
            // empty result ends this branch.
            string tmpText = Marshal.PtrToStringAnsi(SimDataEngineImports.TopLevelModelText(modelFileText, name, -1));
            if (string.IsNullOrEmpty(tmpText))
            {
                return;
            }
            totalModelText += tmpText + Environment.NewLine;
            if (isSubckt)
            {
                List<string> modelNames, undefSubModels;
                // Referenced model names are added without further expansion, while unresolved
                // subcircuit names are expanded again as subcircuits.
                SimModelCacheImports.FindUnknownModels(tmpText, out modelNames, out undefSubModels);
                foreach (string modelName in modelNames)
                {
                    GetTotalModelTextRecursively(modelFileText, modelName, ref totalModelText, false);
                }
                foreach (string subName in undefSubModels)
                {
                    GetTotalModelTextRecursively(modelFileText, subName, ref totalModelText, true);
                }
            }
        }

        /// <summary>
        /// Emits one line per global parameter pair, so ("VCC","5") becomes ".param VCC=5"; a null
        /// list gives an empty string.
        /// </summary>
        private string GetGlobalParametersText()
        {
            var globalParameters = DocumentViewsImports.GetGlobalParameterList();
            if (globalParameters == null)
            {
                return string.Empty;
            }
            var globalParametersText = string.Empty;
            foreach (var paramPair in globalParameters)
            {
                globalParametersText += ".param " + paramPair.Item1 + "=" + paramPair.Item2 + Environment.NewLine;
            }
            return globalParametersText;
        }

        /// <summary>
        /// Wraps the trimmed text as ".syntax &lt;syntax&gt;", newline, body, newline,
        /// ".endsyntax", with no newline after .endsyntax; an empty syntax leaves the text
        /// unchanged.
        /// </summary>
        private void AddSyntaxToModelText(ref string modelText, string syntax)
        {
            if (!string.IsNullOrEmpty(syntax))
            {
                modelText = ".syntax " + syntax + Environment.NewLine + modelText.Trim() + Environment.NewLine + ".endsyntax";
            }
        }

        private void AddFirstLineToModelText(ref string modelText)
        {
            // A lone "*" line, a SPICE comment line, is put in front of all the other text,
            // including any .syntax wrapper.
            modelText = "*" + Environment.NewLine + modelText;
        }
        #endregion
    }
}
