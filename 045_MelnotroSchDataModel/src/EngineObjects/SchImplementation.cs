/*
 * Wraps a schematic implementation data object and manages the model it points to: description,
 * name, type, a lock flag, vault GUIDs, a list of datafile links (entity, location, kind) and a
 * pin map that the implementation owns. Init finds or creates the map wrapper and links it back to
 * this object, so every map call later relies on Init having run and DestroyObject not yet having
 * run. State also comes in from parameter strings parsed into dictionaries (database, design
 * library and GUID forms), and model editing is handed to services resolved at run time. Around
 * saving, the parameters are moved into a temporary list and then moved back, and around the
 * eDesignerPcb file format the model flags and datafile links are converted. SchImplementationList
 * is a plain container of implementations that forwards the save calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.ImportExport;
using Melnotro.Sch.DataModel.Objects;

using RT_IntegratedLibrary;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;
using Rt_SignalIntegrity;
using Rt_SiSupport;

using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// One model attached to a component; most state lives in DataObject, while the map is a
    /// separate wrapped child held in implementationMap.
    /// </summary>
    public class SchImplementation : SchBasicContainer, ISch_Implementation, SCHInterfaces.IImplementation
    {
        #region Data

        public const int MaxV10Parameters = 8;
        public const int MatchingIndexOffset = 100;
        public const string ModelTypePCBLIB = "PCBLIB";
        /// <summary>
        /// Compared without regard to case, so "sim" or "Sim" also count as simulation models.
        /// </summary>
        private const string ModelTypeSIM = "SIM";

        /// <summary>
        /// Set in Init and cleared in DestroyObject; every map-related method dereferences it
        /// without a null check.
        /// </summary>
        private SchImplementationMap implementationMap;

        #endregion

        #region Properties

        /// <summary>
        /// Uses an "as" cast, so this is null if the base data object is of another type, and every
        /// accessor below would then throw.
        /// </summary>
        public SchDataImplementation DataObject => GetDataObject() as SchDataImplementation;

        #endregion

        #region Construction

        protected SchImplementation(SchDataImplementation dataObject) : base(dataObject)
        {
        }

        /// <summary>
        /// Construction and Init are split so that Init, which is virtual and reads DataObject,
        /// runs only after the base constructor has attached the data object; callers should use
        /// this factory rather than the constructor.
        /// </summary>
        public static SchImplementation Create(SchDataImplementation dataObject)
        {
            var schImplementation = new SchImplementation(dataObject);
            schImplementation.Init();
            return schImplementation;
        }

        /// <summary>
        /// When the object is new rather than built from loaded data, its fields are reset to empty
        /// strings and false; loaded data is left as read.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            if (!CreatedByDataObject)
            {
                DataObject.SetDescription(string.Empty);
                DataObject.SetUseComponentLibrary(false);

                DataObject.SetModelName(string.Empty);
                DataObject.SetModelType(string.Empty);

                DataObject.SetIsCurrent(false);

                DataObject.SetModelVaultGUID(string.Empty);
                DataObject.SetModelItemGUID(string.Empty);
                DataObject.SetModelRevisionGUID(string.Empty);
            }

            // Reuses the wrapper that already owns the data map if there is one, so building a
            // second implementation over the same data object does not create a second map
            // wrapper.
            implementationMap = DataObject.GetMap().GetOwner() as SchImplementationMap;
            if (implementationMap == null)
            {
                implementationMap = SchImplementationMap.Create((SchDataImplementationMap)DataObject.GetMap());
            }

            // Back-link from the map to its implementation; it is set on both paths so a reused
            // map points at the newest owner.
            implementationMap.Implementation = this;

            // Applies defaults in the global default unit system, passing CreatedByDataObject so
            // the base can tell loaded objects from new ones.
            SetState_Default(IoCProvider.Resolve<IGlobalSettings>().GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        /// <summary>
        /// The map goes first and the field is nulled, so any later call that uses the map
        /// (MapAsString, AddDefiner and so on) throws NullReferenceException.
        /// </summary>
        public override void DestroyObject()
        {
            implementationMap.DestroyObject();
            implementationMap = null;

            ClearAllDatafileLinks();

            base.DestroyObject();
        }

        #endregion

        #region State_Manipulation

        public void SetState_Description(string value)
        {
            DataObject.SetDescription(value);
        }

        public void SetState_ModelName(string value)
        {
            DataObject.SetModelName(value);
        }

        public void SetState_ModelType(string value)
        {
            DataObject.SetModelType(value);
        }

        public void SetState_IntegratedModel(bool value)
        {
            // This method does nothing since we use GetState_IntegratedModel for this instead.
        }

        public void SetState_DatabaseModel(bool value)
        {
            // This method does nothing since we use GetState_DatabaseModel for this instead.
        }

        /// <summary>
        /// Writes the same UseComponentLibrary flag as SetState_DatabaseDatalinksLocked and
        /// SetState_UseComponentLibrary, so all three setters change one value.
        /// </summary>
        public void SetState_DatalinksLocked(bool value)
        {
            DataObject.SetUseComponentLibrary(value);
        }

        public void SetState_DatabaseDatalinksLocked(bool value)
        {
            DataObject.SetUseComponentLibrary(value);
        }

        public void SetState_IsCurrent(bool value)
        {
            DataObject.SetIsCurrent(value);
        }

        public void SetState_MapAsString(string value)
        {
            implementationMap.SetState_MapFromString(value);
        }

        public string GetState_Description()
        {
            return DataObject.GetDescription();
        }

        public string GetState_ModelName()
        {
            return DataObject.GetModelName();
        }

        public string GetState_ModelType()
        {
            return DataObject.GetModelType();
        }

        /// <summary>
        /// Looks at the current container first and falls back to the original container; the
        /// result is false when neither one is a component, and otherwise it depends only on
        /// whether the component's source library name is known as an integrated library, so
        /// nothing stored on this object affects it.
        /// </summary>
        public bool GetState_IntegratedModel()
        {
            var component = GetState_Container() as ISchComponent ?? GetState_OriginalContainer() as ISchComponent;
            return component != null && IntegratedLibrary.GlobalVars.IsIntLibrary(component.GetState_SourceLibraryName());
        }

        /// <summary>
        /// Always the same value as GetState_IntegratedModel.
        /// </summary>
        public bool GetState_DatabaseModel()
        {
            return GetState_IntegratedModel();
        }

        public bool GetState_DatalinksLocked()
        {
            return DataObject.GetUseComponentLibrary();
        }

        public bool GetState_DatabaseDatalinksLocked()
        {
            return DataObject.GetUseComponentLibrary();
        }

        public bool GetState_IsCurrent()
        {
            return DataObject.GetIsCurrent();
        }

        /// <summary>
        /// Text form of the pin map as produced by the map wrapper; SetState_MapAsString and
        /// Map_Update_FromString take that form back in through different map methods.
        /// </summary>
        public string GetState_MapAsString()
        {
            return implementationMap.MapAsString();
        }

        public IMapDefiner GetState_DefinerByInterfaceDesignator(string s)
        {
            return implementationMap.GetState_DefinerByInterfaceDesignator(s);
        }

        public int GetState_DatafileLinkCount()
        {
            return DataObject.GetDatafileLinkList().GetCount();
        }

        public ISch_MapDefiner GetState_SchDefinerByInterfaceDesignator(string s)
        {
            return implementationMap.GetState_DefinerByInterfaceDesignator(s);
        }

        /// <summary>
        /// Valid indices run from 0 to GetState_DatafileLinkCount() - 1.
        /// </summary>
        public ISch_ModelDatafileLink GetState_SchDatafileLink(int i)
        {
            return DataObject.GetDatafileLinkList().GetItem(i);
        }

        #endregion

        #region Map_Functions

        public void Map_Update_FromString(string value)
        {
            implementationMap.Update_MapFromString(value);
        }

        #endregion

        #region Common_Functions

        /// <summary>
        /// Appends one link even if an identical entry already exists.
        /// </summary>
        public void AddDataFileLink(string entityName, string location, string fileKind)
        {
            var datafileLink = DataObject.GetDatafileLinkList().AddNew();
            datafileLink.SetState_EntityName(entityName);
            datafileLink.SetState_Location(location);
            datafileLink.SetState_FileKind(fileKind);
        }

        /// <summary>
        /// Replaces rather than merges: the existing links are cleared, then each source link is
        /// copied field by field into a new entry, taken through the source's count and indexed
        /// getter.
        /// </summary>
        public void CopyDatafileLinksFrom(IImplementation implementation)
        {
            ClearAllDatafileLinks();

            foreach (var datafileLinkInc in implementation.GetState_DatafileLinkCount().GetObjects(implementation.GetState_SchDatafileLink))
            {
                var datafileLink = DataObject.GetDatafileLinkList().AddNew();
                datafileLink.SetState_EntityName(datafileLinkInc.GetState_EntityName());
                datafileLink.SetState_Location(datafileLinkInc.GetState_Location());
                datafileLink.SetState_FileKind(datafileLinkInc.GetState_FileKind());
            }
        }

        public void ClearAllDatafileLinks()
        {
            DataObject.GetDatafileLinkList().Clear();
        }

        /// <summary>
        /// Only parameters directly inside each container are touched (LOOKUP_Simple), so nested
        /// objects are left alone. The target's parameters are removed and destroyed first, then a
        /// replica of each of this object's parameters is added, so afterwards the target holds
        /// copies and this object keeps its originals.
        /// </summary>
        public void CopyParametersTo(IImplementation implementation)
        {
            foreach (var parameter in SchIterator.GetObjects<ISchParameter>(implementation.GetSchDataContainer(), TLookupDepth.LOOKUP_Simple, TObjectId.eParameter))
            {
                implementation.RemoveContainedObject(parameter);
                parameter.DestroyObject();
            }

            foreach (var parameter in SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.LOOKUP_Simple, TObjectId.eParameter))
            {
                implementation.AddContainedObject(parameter.I_Replicate_ForgetOriginal());
            }
        }

        public void RemoveTrivialDefiners()
        {
            implementationMap.RemoveTrivialDefiners();
        }

        #endregion

        #region Map_Import_Functions

        /// <summary>
        /// Delegates to the data model helper; allowOneToMany is passed through unchanged.
        /// </summary>
        public bool Map_Import_FromUser(bool allowOneToMany)
        {
            return SchDataModel.Instance.Helper.Implementation_Map_Import_FromUser(this, allowOneToMany);
        }

        #endregion

        #region Lock_UnLock

        /// <summary>
        /// Locking blanks the location of every link but keeps the entity names and kinds, then
        /// sets the UseComponentLibrary flag. UnLockImplementation only clears the flag, so the
        /// blanked locations stay blank.
        /// </summary>
        public void LockImplementation()
        {
            var datafileLinkList = DataObject.GetDatafileLinkList();
            foreach (var location in datafileLinkList.GetCount().GetObjects(datafileLinkList.GetItem))
            {
                location.SetState_Location(string.Empty);
            }

            DataObject.SetUseComponentLibrary(true);
        }

        public void LockDatabaseImplementation()
        {
            LockImplementation();
        }

        public void UnLockImplementation()
        {
            DataObject.SetUseComponentLibrary(false);
        }

        public void UnLockDatabaseImplementation()
        {
            UnLockImplementation();
        }

        #endregion

        #region Database_Functions

        /// <summary>
        /// Five fixed simulation parameters are written or created on every call, even when a key
        /// is absent, in which case the decoder is given null and its result is stored. Parameters
        /// from "Simulation Parameters" follow, then description and port map, which are applied
        /// only when their keys are present. For any other model type the call does nothing.
        /// </summary>
        public void SetState_FromDatabaseParameters(ISchComponent component, string paramsString)
        {
            // Parameters are set only for Simulation implementations.
            if (string.Equals(DataObject.GetModelType(), ModelTypeSIM, StringComparison.OrdinalIgnoreCase))
            {
                // Parse the parameters.
                var parametersString = ParameterUtils.ParseParametersStateString(paramsString);

                SetState_FromDatabaseParameter(parametersString, "Simulation Kind", "Kind");
                SetState_FromDatabaseParameter(parametersString, "Simulation SubKind", "SubKind");
                SetState_FromDatabaseParameter(parametersString, "Simulation SpicePrefix", "Spice Prefix");
                SetState_FromDatabaseParameter(parametersString, "Simulation ExcludedParts", "Excluded Parts");
                SetState_FromDatabaseParameter(parametersString, "Simulation Netlist", "Netlist");

                SetState_ParametersFromDatabaseParameters(component, parametersString);

                // Set the description and map for the simulation implementation.
                string encodedString;
                if (parametersString.TryGetValue("Simulation Description", out encodedString))
                {
                    DataObject.SetDescription(ParameterUtils.DecodeParameterString(encodedString));
                }

                if (parametersString.TryGetValue("Simulation PortMap", out encodedString))
                {
                    SetState_MapAsString(ParameterUtils.DecodeParameterString(encodedString));
                }
            }
        }

        /// <summary>
        /// The value is decoded and then parsed again as a state string of its own. A key with a
        /// leading '!' is stored on the implementation only, with the '!' removed; any other key is
        /// stored on both the implementation and the component. For example "!MODEL" sets
        /// implementation parameter MODEL, while "R" sets R on both.
        /// </summary>
        private void SetState_ParametersFromDatabaseParameters(ISchComponent component, Dictionary<string, string> parameters)
        {
            string encodedString;
            if (parameters.TryGetValue("Simulation Parameters", out encodedString))
            {
                encodedString = ParameterUtils.DecodeParameterString(encodedString);

                // Parameters are separated by ' '.
                // The simulation model name begins with an '!'.
                // So find the parameters and the simulation model name.
                foreach (var textParameter in ParameterUtils.ParseParametersStateString(encodedString))
                {
                    // Key[0] assumes every parsed key has at least one character.
                    bool shouldSetComponentsParameter = textParameter.Key[0] != '!';
                    var parameterName = shouldSetComponentsParameter ? textParameter.Key : textParameter.Key.Substring(1);

                    // Updates the text of an existing parameter in place, so repeated imports do
                    // not add duplicates.
                    var parameter = GetState_ParameterByName(parameterName);
                    if (parameter == null)
                    {
                        AddParameter(TParameterType.PARAMETER, parameterName, textParameter.Value);
                    }
                    else
                    {
                        parameter.SetState_Text(textParameter.Value);
                    }

                    if (shouldSetComponentsParameter)
                    {
                        parameter = component.GetState_ParameterByName(parameterName);
                        if (parameter == null)
                        {
                            component.AddParameter(TParameterType.PARAMETER, parameterName, textParameter.Value);
                        }
                        else
                        {
                            parameter.SetState_Text(textParameter.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The TryGetValue result is ignored on purpose: a missing key leaves encodedValue null,
        /// and the parameter is still created or overwritten with the decoded result.
        /// </summary>
        private void SetState_FromDatabaseParameter(Dictionary<string, string> parameters, string databaseParameterName, string parameterName)
        {
            string encodedValue;
            parameters.TryGetValue(databaseParameterName, out encodedValue);
            var text = ParameterUtils.DecodeParameterString(encodedValue);

            var parameter = GetState_ParameterByName(parameterName);
            if (parameter == null)
            {
                AddParameter(TParameterType.PARAMETER, parameterName, text);
            }
            else
            {
                parameter.SetState_Text(text);
            }
        }

        /// <summary>
        /// Every key carries the model index as a suffix; for index 2 the keys are
        /// ModelDescription2, ModelMapAsString2, Model2_ParameterName0, Model2_ParameterValue0 and
        /// so on. The description is stored exactly as read, while parameter values are decoded.
        /// </summary>
        public void SetState_FromDesignLibraryParameters(ISchComponent component, string paramsString, int index)
        {
            var parameters = ParameterUtils.ParseParametersStateString(paramsString);
            var indexString = index.ToString();

            string encodedString;
            if (parameters.TryGetValue("ModelDescription" + indexString, out encodedString))
            {
                DataObject.SetDescription(encodedString);
            }

            // An empty map string is skipped, so it never clears a map that is already there.
            if (parameters.TryGetValue("ModelMapAsString" + indexString, out encodedString) && !string.IsNullOrEmpty(encodedString))
            {
                // The map needs to be asigned before parameters
                implementationMap.SetState_MapFromString(encodedString);
            }

            string modelParameterName = "Model" + indexString + "_ParameterName";
            string modelParameterValue = "Model" + indexString + "_ParameterValue";

            int parameterId = 0;
            string parameterIdString = parameterId.ToString();

            // Numbering starts at 0 and stops at the first missing name: with names 0, 1 and 3,
            // only 0 and 1 are read. A name without a value key gets an empty value.
            while (parameters.TryGetValue(modelParameterName + parameterIdString, out var parameterName))
            {
                if (!parameters.TryGetValue(modelParameterValue + parameterIdString, out encodedString))
                {
                    encodedString = string.Empty;
                }

                encodedString = ParameterUtils.DecodeParameterString(encodedString);

                // PinModel entries (any case) go to the component's pins instead of becoming
                // implementation parameters.
                if (parameterName.StartsWith("PinModel", StringComparison.OrdinalIgnoreCase))
                {
                    SetStatePin_FromSiPinModelParameter(component, encodedString);
                }
                else
                {
                    var parameter = GetState_ParameterByName(parameterName);
                    if (parameter == null)
                    {
                        AddParameter(TParameterType.PARAMETER, parameterName, encodedString);
                    }
                    else
                    {
                        parameter.SetState_Text(encodedString);
                    }
                }

                ++parameterId;
                parameterIdString = parameterId.ToString();
            }
        }

        /// <summary>
        /// Builds a signal-integrity pin model from the decoded text through the optional server
        /// module and copies its technology and models onto matching pins. It returns quietly when
        /// the module is not registered, when the model cannot be created, or when no pin matches
        /// the designator.
        /// </summary>
        private void SetStatePin_FromSiPinModelParameter(ISchComponent component, string parameters)
        {
            var serverModule = IoCProvider.ResolveOptional<ISiSupportServerModule>();
            var siPinModelCom = serverModule?.CreateSiPinModel(parameters);
            if (siPinModelCom == null)
                return;

            // The wrapper holds the COM pin model, with the server module passed as a second
            // argument, for the whole time its getters are being read.
            using (var siPinModelComWrapper = new ComWrapperExt<ISiPinModel>(siPinModelCom, serverModule, false))
            {
                // Call the method that gets a specific schematic container object for this pin model entity.
                int pinCount = component.GetState_PinsByDesignator_ForAllModes_Count(siPinModelCom.GetDesignator());
                if (pinCount == 0)
                    return;

                string technology = siPinModelCom.GetTechnology();
                string model = siPinModelCom.GetModel();
                string inputModel = siPinModelCom.GetInputModel();
                string outputModel = siPinModelCom.GetOutputModel();

                // The count call fills the list that GetState_Pins_Pin reads, so the pins
                // visited are those with the model's designator.
                for (int i = 0; i < pinCount; ++i)
                {
                    var schPin = component.GetState_Pins_Pin(i);
                    SetupPinParameter(schPin, "TECH", technology);
                    SetupPinParameter(schPin, "SI_MODEL", model);
                    SetupPinParameter(schPin, "SI_INPUT_MODEL", inputModel);
                    SetupPinParameter(schPin, "SI_OUTPUT_MODEL", outputModel);
                }
            }
        }

        /// <summary>
        /// Empty values and "Default" (any case) are skipped, so they neither create nor overwrite
        /// a pin parameter. A missing parameter is created hidden; an existing one keeps its
        /// visibility and only its text changes.
        /// </summary>
        private void SetupPinParameter(ISchPin pin, string paramName, string value)
        {
            if (string.IsNullOrEmpty(value) || string.Equals(value, "Default", StringComparison.OrdinalIgnoreCase))
                return;

            var parameter = pin.GetState_ParameterByName(paramName);
            if (parameter == null)
            {
                parameter = pin.AddParameter();
                parameter.SetState_Name(paramName);
                parameter.SetState_IsHidden(true);
            }
            parameter.SetState_Text(value);
        }

        /// <summary>
        /// Same index-suffix scheme as the design library form, e.g. ModelVaultGUID0 for index 0.
        /// Values are stored without decoding, and empty or absent values leave the current GUID
        /// unchanged.
        /// </summary>
        public void SetState_FromGUIDParameters(ISchComponent component, string paramsString, int index)
        {
            var parameters = ParameterUtils.ParseParametersStateString(paramsString);
            var indexString = index.ToString();

            string encodedString;
            if (parameters.TryGetValue("ModelVaultGUID" + indexString, out encodedString) && !string.IsNullOrEmpty(encodedString))
            {
                SetState_ModelVaultGUID(encodedString);
            }

            if (parameters.TryGetValue("ModelItemGUID" + indexString, out encodedString) && !string.IsNullOrEmpty(encodedString))
            {
                SetState_ModelItemGUID(encodedString);
            }

            if (parameters.TryGetValue("ModelRevisionGUID" + indexString, out encodedString) && !string.IsNullOrEmpty(encodedString))
            {
                SetState_ModelRevisionGUID(encodedString);
            }
        }

        #endregion

        #region Integrated_Library_Functions

        /// <summary>
        /// Returns false when the model type manager is not registered, the stored model type name
        /// is unknown, or the type has no editor; otherwise it returns the editor's
        /// SetDefaultModelState result. isCoordQueryPoints is true only when the owner document is
        /// a schematic library.
        /// </summary>
        public bool UpdateForChange()
        {
            var modelTypeManager = IoCProvider.ResolveOptional<IModelTypeManager>();
            if (modelTypeManager == null)
                return false;

            string modelTypeName = DataObject.GetModelType();
            IModelType modeltype = modelTypeManager.ModelTypeFromName(new System.Text.StringBuilder(modelTypeName));
            if (modeltype == null)
                return false;

            // The model type stays wrapped for the whole time its editor is in use, and the editor
            // wrapper is given the model type as its second argument.
            using (new ComWrapperExt<IModelType>(modeltype, modelTypeManager, false))
            {
                using (var modelEditor = new ComWrapperExt<IModelEditor>(modeltype.Editor(), modeltype, false))
                {
                    if (modelEditor.Value != null)
                    {
                        bool isCoordQueryPoints = GetOwnerDocumentExt() is ISchLib;
                        return modelEditor.Value.SetDefaultModelState(this, Container as ISch_Component, isCoordQueryPoints);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null when no model type manager is registered or the manager does not know the
        /// type; the name is passed as a StringBuilder because that is what ModelTypeFromName
        /// takes.
        /// </summary>
        public IModelType ModelTypeInfo()
        {
            var modelTypeManager = IoCProvider.ResolveOptional<IModelTypeManager>();
            if (modelTypeManager == null)
                return null;

            string kind = DataObject.GetModelType();
            return modelTypeManager.ModelTypeFromName(new System.Text.StringBuilder(kind));
        }

        /// <summary>
        /// Both the integrated library manager and the model type manager must be registered; if
        /// either is missing, or the model type is unknown, the result is null. The model type is
        /// wrapped only around the Editor call.
        /// </summary>
        public IModelEditor ModelEditor()
        {
            var imlManager = IoCProvider.ResolveOptional<IIntegratedLibraryManager>();
            if (imlManager == null)
                return null;

            using (var modelType = new ComWrapper<IModelType>(ModelTypeInfo()))
            {
                return modelType.Value?.Editor();
            }
        }

        /// <summary>
        /// Null both when there is no editor and when the editor does not support highlighting.
        /// </summary>
        public IHighlightedModelEditor HighlightedModelEditor()
        {
            return ModelEditor() as IHighlightedModelEditor;
        }

        /// <summary>
        /// Another setter for the same flag used by the DatalinksLocked setters.
        /// </summary>
        public void SetState_UseComponentLibrary(bool value)
        {
            DataObject.SetUseComponentLibrary(value);
        }

        public bool GetState_UseComponentLibrary()
        {
            return DataObject.GetUseComponentLibrary();
        }

        public void SetState_ModelVaultGUID(string value)
        {
            DataObject.SetModelVaultGUID(value);
        }

        public void SetState_ModelItemGUID(string value)
        {
            DataObject.SetModelItemGUID(value);
        }

        public void SetState_ModelRevisionGUID(string value)
        {
            DataObject.SetModelRevisionGUID(value);
        }

        public string GetState_ModelRevisionGUID()
        {
            return DataObject.GetModelRevisionGUID();
        }

        public string GetState_ModelItemGUID()
        {
            return DataObject.GetModelItemGUID();
        }

        public string GetState_ModelVaultGUID()
        {
            return DataObject.GetModelVaultGUID();
        }

        #endregion

        /// <summary>
        /// The definer is created without a data object of its own and maps one interface
        /// designator to exactly one implementation designator. Null is returned when the map
        /// refuses to add it, so callers must check before using the result.
        /// </summary>
        public IMapDefiner AddDefiner(string designator_Interface, string designator_Implementation)
        {
            var definer = SchMapDefiner.Create(null);
            definer.DataObject.SetDesignatorInterface(designator_Interface);
            definer.DataObject.GetImplementationDesignatorList().Add(designator_Implementation);

            return implementationMap.AddMapDefinerIfPossible(definer) ? definer : null;
        }

        /// <summary>
        /// Every definer whose interface designator matches, ignoring case, is a candidate; each
        /// one is destroyed only if the map agrees to remove it, and refused definers stay in
        /// place.
        /// </summary>
        public void RemoveAndFreeDefiner(string designator_Interface)
        {
            foreach (var mapDefiner in SchIterator.GetObjects<SchMapDefiner>(implementationMap.DataObject, TLookupDepth.LOOKUP_Simple, TObjectId.eMapDefiner)
                .Where(mapDefiner => string.Equals(designator_Interface, mapDefiner.GetState_Designator_Interface(), StringComparison.OrdinalIgnoreCase)))
            {
                if (implementationMap.RemoveMapDefinerIfPossible(mapDefiner))
                {
                    mapDefiner.DestroyObject();
                }
            }
        }

        /// <summary>
        /// For example, model type "PCBLIB" and model name "SOIC8" give "PCBLIB SOIC8".
        /// </summary>
        public override string GetState_Text()
        {
            return GetTextIdentifier();
        }

        #region Children

        /// <summary>
        /// The map is not a contained object, so it is reported here as a field child so that
        /// generic child traversal still reaches it.
        /// </summary>
        protected override void GetFieldObjects(ICollection<SchBasicContainer> list)
        {
            list.Add(implementationMap);
        }

        protected override bool HasFieldObjects()
        {
            return true;
        }

        #endregion

        #region Editor

        public override bool Import_FromUser()
        {
            return DoImport_FromUser(false);
        }

        public override bool Import_FromUser_ReadOnly()
        {
            return DoImport_FromUser(true);
        }

        /// <summary>
        /// The edit context follows the owner document: IsSchLib inside a schematic library, IsSch
        /// otherwise. A read-only request uses EditModel_ReadOnly only when the editor implements
        /// IModelEditor3; otherwise it falls through to the ordinary EditModel. The result is false
        /// when no editor is available.
        /// </summary>
        private bool DoImport_FromUser(bool readOnly)
        {
            var modelTypeManager = IoCProvider.ResolveOptional<IModelTypeManager>();
            using (var modelType = new ComWrapperExt<IModelType>(ModelTypeInfo(), modelTypeManager, false))
            {
                // ModelEditor() resolves the model type again on its own, so the type is looked up
                // twice in this method.
                using (var editor = new ComWrapperExt<IModelEditor>(ModelEditor(), modelType.Value, false))
                {
                    if (editor.Value == null)
                        return false;

                    var context = (GetOwnerDocumentExt() is ISchLib) ? TModelEditContext.IsSchLib : TModelEditContext.IsSch;
                    if (readOnly)
                    {
                        if (editor.Value is IModelEditor3 modelEditor3)
                        {
                            return modelEditor3.EditModel_ReadOnly(this, Container as ISch_Component, context);
                        }
                    }
                    
                    return editor.Value.EditModel(this, Container as ISch_Component, context);
                }
            }
        }

        #endregion

        #region ISchIdentifierString Members

        public override string GetState_IdentifierString()
        {
            return GetTextIdentifier();
        }

        #endregion

        #region ISchInterface Members

        /// <summary>
        /// The parameters are detached before the base call, so the base writes this object and its
        /// remaining children without them.
        /// </summary>
        public override void AddAllToListForSave(ISafeInterfaceList oldObjectsList, ISafeInterfaceList newObjectsList)
        {
            // All parameters should be added to a separate container in order to keep the same order of the objects in the file format.
            // This action reorganizes the object indices and the one container is replaced with two or more.
            var parametersContainer = SchParameterList.Create(null);

            // The better way is of course having a container that can store only these specific objects on export, but it's complicated.
            foreach (var parameter in SchIterator.GetObjects<ISchParameter>(DataObject, TLookupDepth.LOOKUP_Simple, TObjectId.eParameter))
            {
                parametersContainer.AddParameter(parameter);
                RemoveContainedObject(parameter);
            }

            // Taken before the base call, so it is the index where this implementation's own
            // entries start; the temporary parameter list is attached to that index.
            int firstObjectIndex = oldObjectsList.GetCount_ISafeInterfaceList();
            base.AddAllToListForSave(oldObjectsList, newObjectsList);

            parametersContainer.SetOwnerIndexForSave(firstObjectIndex);
            parametersContainer.AddAllForSave(oldObjectsList, newObjectsList);
            // The parameters are moved back in iteration order, so after saving this object holds
            // the same parameters as before, though now at the end of its contained objects.
            foreach (var parameter in SchIterator.GetObjects<ISchParameter>(parametersContainer.DataObject, TLookupDepth.LOOKUP_Simple, TObjectId.eParameter))
            {
                parametersContainer.RemoveParameter(parameter);
                AddContainedObject(parameter);
            }
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eImplementation;
        }
        #endregion

        /// <summary>
        /// Conversion runs only for the eDesignerPcb format; every other format keeps only the base
        /// handling.
        /// </summary>
        public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
        {
            base.HandleAfterImportEvent(fileFormatVersion);

            if (fileFormatVersion != TFileFormatVersion.eDesignerPcb)
                return;

            SetState_IntegratedModel(DataObject.GetIntegratedModel());
            SetState_DatabaseModel(DataObject.GetDatabaseModel());

            var dataFileLinkList = DataObject.GetDatafileLinkList();
            // A model-level location becomes one extra link built from the model name, the
            // path-adjusted location and the model type, and existing links are left as they are.
            if (!string.IsNullOrEmpty(DataObject.GetLocation()))
            {
                // A location is stored on the model itself, so a new entry is created to reflect this.
                var datafileLink = dataFileLinkList.AddNew();
                datafileLink.SetState_EntityName(DataObject.GetModelName());
                datafileLink.SetState_Location(SchDataImporterExporterUtils.ModelFilename_ReplaceModelPath(DataObject.GetLocation()));
                datafileLink.SetState_FileKind(DataObject.GetModelType());
            }
            else
            {
                // If file kind is not present, try to derive it from the document path.
                string kind = null;

                // Go through all the model datafile links to fill out the missing file kind information.
                foreach (var modelDatafileLink in dataFileLinkList.GetCount().GetObjects(dataFileLinkList.GetItem))
                {
                    if (string.IsNullOrEmpty(modelDatafileLink.GetState_FileKind()))
                    {
                        if (kind == null)
                        {
                            kind = ClientUtils.Instance.GetDocumentKindFromDocumentPath(DataObject.GetLocation());
                        }
                        modelDatafileLink.SetState_FileKind(kind);

                        // Use DataObject.GetModelType() when all else fails.
                        if (string.IsNullOrEmpty(modelDatafileLink.GetState_FileKind()))
                        {
                            modelDatafileLink.SetState_FileKind(DataObject.GetModelType());
                        }
                    }
                }
            }

            // In cases of unloaded link libraries, the model could be unavailable.
            // Nothing during import is adding a link location entry here so fill out the model name and the PCB type here and insert an entry.
            if (dataFileLinkList.GetCount() == 0 && string.Equals(DataObject.GetModelType(), ModelTypePCBLIB, StringComparison.OrdinalIgnoreCase))
            {
                var datafileLink = dataFileLinkList.AddNew();
                datafileLink.SetState_EntityName(DataObject.GetModelName());
                datafileLink.SetState_Location(string.Empty);
                datafileLink.SetState_FileKind("PCBLib");
            }
        }

        /// <summary>
        /// The reverse of import: for eDesignerPcb the integrated and database flags are worked out
        /// from the component's source library and written into the data object so the file format
        /// carries them.
        /// </summary>
        public override void HandleBeforeExportEvent(TFileFormatVersion fileFormatVersion)
        {
            base.HandleBeforeExportEvent(fileFormatVersion);

            if (fileFormatVersion != TFileFormatVersion.eDesignerPcb)
                return;

            DataObject.SetIntegratedModel(GetState_IntegratedModel());
            DataObject.SetDatabaseModel(GetState_DatabaseModel());
        }

        /// <summary>
        /// Writes one line per field, then three lines per datafile link numbered from 0, then the
        /// map's own dump.
        /// </summary>
        public override void ExportToDebug()
        {
            OutputDebug("   ModelName               " + DataObject.GetModelName());
            OutputDebug("   ModelType               " + DataObject.GetModelType());

            OutputDebug("   IsCurrent               " + DataObject.GetIsCurrent().ToString().FirstCharToUpper());
            OutputDebug("   DatalinksLocked         " + GetState_DatalinksLocked().ToString().FirstCharToUpper());
            OutputDebug("   DatabaseDatalinksLocked " + GetState_DatabaseDatalinksLocked().ToString().FirstCharToUpper());

            OutputDebug("   IntegratedModel         " + GetState_IntegratedModel().ToString().FirstCharToUpper());
            OutputDebug("   DatabaseModel           " + GetState_DatabaseModel().ToString().FirstCharToUpper());

            OutputDebug("   ModelVaultGUID          " + DataObject.GetModelVaultGUID());
            OutputDebug("   ModelItemGUID           " + DataObject.GetModelItemGUID());
            OutputDebug("   ModelRevisionGUID       " + DataObject.GetModelRevisionGUID());

            var index = 0;

            var datafileLinkList = DataObject.GetDatafileLinkList();
            // The count comes from GetState_DatafileLinkCount, which reads the same list, so it
            // matches datafileLinkList.
            foreach (var datfileLink in GetState_DatafileLinkCount().GetObjects(datafileLinkList.GetItem))
            {
                OutputDebug($"   ModelDatafileEntity  {index} {datfileLink.GetState_EntityName()}");
                OutputDebug($"   ModelDatafileLocation{index} {datfileLink.GetState_Location()}");
                OutputDebug($"   ModelDatafileKind    {index} {datfileLink.GetState_FileKind()}");

                ++index;
            }

            implementationMap.ExportToDebug();
        }

        #region Helpers

        /// <summary>
        /// Model type and name joined by one space; when both are empty the result is a single
        /// space.
        /// </summary>
        private string GetTextIdentifier()
        {
            return DataObject.GetModelType() + " " + DataObject.GetModelName();
        }

        #endregion
    }

    /// <summary>
    /// Container whose children are implementations; it adds nothing beyond the adding, removing
    /// and save forwarding below.
    /// </summary>
    public class SchImplementationList : SchGraphicalObject
    {
        protected SchImplementationList(SchDataImplementationList dataObject) : base(dataObject)
        {
        }

        public static SchImplementationList Create(SchDataImplementationList dataObject)
        {
            SchImplementationList schImplementationList = new SchImplementationList(dataObject);
            schImplementationList.Init();
            return schImplementationList;
        }

        #region ISchInterface Members

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eImplementationList;
        }

        #endregion

        #region ISchIdentifierString Members

        public override string GetState_Text()
        {
            return "Implementation List";
        }

        #endregion

        #region Integrated_Library_Functions

        /// <summary>
        /// Implementations are added as ordinary contained objects, so no checks specific to
        /// implementations are made.
        /// </summary>
        public void AddImplementation(IImplementation implementation)
        {
            AddContainedObject(implementation);
        }

        public void RemoveImplementation(IImplementation implementation)
        {
            RemoveContainedObject(implementation);
        }

        /// <summary>
        /// Public wrappers around the base owner-index accessors and AddAllToListForSave, letting
        /// other classes drive how this list is saved.
        /// </summary>
        public void SetOwnerIndexForSave(int index)
        {
            SetState_OwnerIndexForSave(index);
        }

        public int GetOwnerIndexForSave()
        {
			return GetState_OwnerIndexForSave();
        }

        /// <summary>
        /// Adds this list and its contents to the old and new save lists by calling the base save
        /// routine.
        /// </summary>
        public void AddAllForSave(ISafeInterfaceList oldList, ISafeInterfaceList newList)
        {
            AddAllToListForSave(oldList, newList);
        }

        #endregion
    }
}
