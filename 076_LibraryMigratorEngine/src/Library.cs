// using Melnotro.Dxp.Contracts; -- declared nowhere here; none of its types is used
using Melnotro.Dxp.Interfaces;
using Melnotro.SupplyChain.Views.Detectors;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.CategoryRecognizer;
using LibraryMigrator.Engine.ComponentTemplateManager;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.ModelManager;
using LibraryMigrator.Engine.ModelManager.Types;
using LibraryMigrator.Engine.Violations;
using Rt_ComponentLibrary;
using RT_IntegratedLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace LibraryMigrator.Engine
{
    /// <summary>
    /// Library class
    /// </summary>
    public class Library : ILibrary, ILibraryConfiguration, ILibraryMigratorEntity, INotificationSettingsChanged
    {
        /// <summary>
        /// Library type integrated
        /// </summary>
        private const string LibraryTypeIntegrated = "IntLib";

        /// <summary>
        /// Library type symbol
        /// </summary>
        private const string LibraryTypeSymbol = "SchLib";

        /// <summary>
        /// Library type footprint
        /// </summary>
        private const string LibraryTypeFootprint = "PcbLib";

        /// <summary>
        /// Library type database
        /// </summary>
        private const string LibraryTypeDatabase = "DBLib";

        /// <summary>
        /// Library type SVN database
        /// </summary>
        private const string LibraryTypeSVNDatabase = "SVNDBLib";

        /// <summary>
        /// Library type undefined
        /// </summary>
        private const string LibraryTypeUndefined = "Undefined";

        /// <summary>
        /// Server data provider
        /// </summary>
        private readonly IServerDataProvider serverDataProvider;

        /// <summary>
        /// Model manager
        /// </summary>
        private readonly LibraryModelManager modelManager;

        /// <summary>
        /// Component template manager
        /// </summary>
        private readonly LibraryComponentTemplateManager componentTemplateManager;

        /// <summary>
        /// Category recognizer registry
        /// </summary>
        private readonly CategoryRecognizerRegistry categoryRecognizerRegistry;

        /// <summary>
        /// Parameter value convertor
        /// </summary>
        private readonly ParameterValueConvertor parameterValueConvertor;

        /// <summary>
        /// Parameter factory
        /// </summary>
        private readonly ServerParameterFactory parameterFactory;

        /// <summary>
        /// Name parameter deciding strings
        /// </summary>
        private readonly string[] commentFieldList = { "Comment", "Comments", "Information", "Info", "Description", "Name" };

        /// <summary>
        /// Description parameter deciding strings
        /// </summary>
        private readonly string[] descriptionFieldList = { "Desc", "Description", "Descriptions", "Information", "Info", "Comment", "Name" };

        /// <summary>
        /// Parameter names are loaded flag
        /// </summary>
        private bool isParameterNamesLoaded;

        /// <summary>
        /// Component data is loaded flag
        /// </summary>
        private bool isComponentsDataLoaded;

        /// <summary>
        /// Models are loaded flag
        /// </summary>
        private bool isModelsLoaded;

        /// <summary>
        /// Content is prepared flag
        /// </summary>
        private bool isContentPrepared;

        /// <summary>
        /// Cancel flag
        /// </summary>
        private bool isCanceled;

        /// <summary>
        /// Component data list
        /// </summary>
        private List<ComponentData> componentDataList;

        /// <summary>
        /// Use category as component type flag
        /// </summary>
        private bool useCategoryAsComponentType;

        #region events

        /// <summary>
        /// Settings restored event
        /// </summary>
        public event EventHandler<EventArgs> SettingsRestoredEvent;

        /// <summary>
        /// Component type changed event
        /// </summary>
        public event EventHandler<EventArgs> ComponentTypeChangedEvent;

        /// <summary>
        /// Component template changed event
        /// </summary>
        public event EventHandler<EventArgs> ComponentTemplateChangedEvent;

        /// <summary>
        /// Component parameters changed event
        /// </summary>
        public event EventHandler<EventArgs> ComponentParametersChangedEvent;

        /// <summary>
        /// Component part choices changed event
        /// </summary>
        public event EventHandler<EventArgs> ComponentPartChoicesChangedEvent;

        /// <summary>
        /// Entity included changed event
        /// </summary>
        public event EventHandler<EventArgs> EntityIncludedChangedEvent;

        /// <summary>
        /// Entity folder path changed event
        /// </summary>
        public event EventHandler<EventArgs> EntityFolderPathChangedEvent;

        /// <summary>
        /// Include datasheet changed event
        /// </summary>
        public event EventHandler<EventArgs> IncludeDatasheetChangedEvent;

        #endregion

        /// <summary>
        /// Initializes an instance of the LibraryMigrator.Engine.Library class.
        /// </summary>
        /// <param name="libraryData">Library data</param>
        /// <param name="subLibraryData">Sub library data</param>
        /// <param name="serverDataProvider">Server data provider</param>
        /// <param name="directoryService">Directory service</param>
        /// <param name="modelManager">Model manager</param>
        /// <param name="componentTemplateManager">Component template manager</param>
        /// <param name="parameterValueConvertor">Parameter value convertor</param>
        /// <param name="parameterFactory">Parameter factory</param>
        /// <param name="folderPath">Folder path</param>
        /// <param name="groupParameterName">Group parameter name</param>
        /// <param name="category">Category name</param>
        /// <param name="useCategoryAsComponentType">Use category as component type</param>
        /// The <paramref name="componentDataList"/> can be not null only for splitted libraries.
        /// The <paramref name="isModelsLoaded"/> can be true only for splitted libraries.
        public Library(ILibraryData libraryData, ISubLibraryData subLibraryData, IServerDataProvider serverDataProvider, IMigrationDirectoryService directoryService,
            LibraryModelManager modelManager, LibraryComponentTemplateManager componentTemplateManager, ParameterValueConvertor parameterValueConvertor, ServerParameterFactory parameterFactory,
            string folderPath, string groupParameterName, string category = null, bool useCategoryAsComponentType = false, List<ComponentData> componentDataList = null, bool isModelsLoaded = false)
        {
            // A non-null SubLibraryData makes this library read its components and field names
            // from that sub-library instead of the whole library (see LoadComponentDataList,
            // LoadParameterNameList and GetSortedParamNameList).
            LibraryData = libraryData;
            SubLibraryData = subLibraryData;

            this.serverDataProvider = serverDataProvider;
            MigrationDirectoryService = directoryService;
            this.modelManager = modelManager;
            this.componentTemplateManager = componentTemplateManager;
            this.parameterValueConvertor = parameterValueConvertor;
            this.parameterFactory = parameterFactory;

            // Kept so IsParameterCanBeMapped can keep the grouping parameter out of the mappings;
            // Split passes a name here only when parameter grouping is switched on, and null
            // otherwise.
            GroupParameterName = groupParameterName;

            // A non-null Category marks a child library built by Split; it drives component type
            // recognition, the "Value" rules for Resistors and Capacitors in parameter typing and
            // mapping, and the name suffixes below.
            Category = category;
            this.useCategoryAsComponentType = useCategoryAsComponentType;

            // Joins library, sub-library and category names; e.g. library "Parts.DbLib",
            // sub-library "Caps" and category "Capacitors" give "Parts.DbLib - Caps.Capacitors",
            // while a root library without sub-library keeps just "Parts.DbLib".
            Name = (subLibraryData == null) ? libraryData.Name() : libraryData.Name() + " - " + subLibraryData.Name();
            Name = string.IsNullOrEmpty(category) ? Name : Name + "." + Category;
            // The extension is dropped, so "Parts.DbLib" becomes "Parts".
            NativeName = Path.GetFileNameWithoutExtension(libraryData.Name());
            // Built like Name but from NativeName, so the example above gives "Parts -
            // Caps.Capacitors"; this is the name other libraries use to point at this one as their
            // component template source.
            ReadableName = (subLibraryData == null) ? NativeName : NativeName + " - " + subLibraryData.Name();
            ReadableName = string.IsNullOrEmpty(category) ? ReadableName : ReadableName + "." + Category;

            // Kind is ModelLibrary for every PcbLib and for all libraries in a models-only
            // migration, otherwise Component; most later branches (mappings, components versus
            // models, templates, included flags) depend on it.
            Type = libraryData.Kind();
            Kind = Utils.ModelsOnlyMigration || Type == TLibraryType.ePcbLib ? TLibraryKind.ModelLibrary : TLibraryKind.Component;

            FilePath = libraryData.FilePath();
            // For database libraries the sub-library is a table, so its name becomes TableName,
            // which UpdateComponentType tries before ReadableName when recognizing a component
            // type.
            if (subLibraryData != null && Type == TLibraryType.eDatabaseLib)
            {
                TableName = subLibraryData.Name();
            }

            // Model flags start false and are recomputed by UpdateHasModelFlags once component
            // data and their models are known.
            HasSymbolModel = false;
            HasFootprintModel = false;
            HasSimulationModel = false;
            HasDatasheet = false;

            // The passed items are added to a new list, so a later Clear here empties only this
            // library's own list; a child from Split receives its data already filled, counts as
            // loaded and gets its model flags at once.
            this.componentDataList = new List<ComponentData>();
            if (componentDataList != null)
            {
                this.componentDataList.AddRange(componentDataList);
                isComponentsDataLoaded = true;
                UpdateHasModelFlags();
            }

            // Split passes true, so LoadModels returns at once for a child library.
            this.isModelsLoaded = isModelsLoaded;

            // The registry works over the same server data provider; Split uses it to recognize
            // categories and UpdateComponentType uses it for category-based types.
            categoryRecognizerRegistry = new CategoryRecognizerRegistry(serverDataProvider);

            // These lists start empty; PrepareContent fills ComponentList or ModelList depending
            // on Kind, and LoadParameterNameList fills the two name lists.
            ChildLibraryList = new List<ILibrary>();
            ComponentList = new List<ServerComponent>();
            ModelList = new List<ServerModel>();
            DatasheetList = new List<LibraryDatasheet>();
            KeyParameterNameList = new List<string>();
            ParameterNameList = new List<string>();

            // Settings start from Kind, Type and the folder path together with the server's
            // lifecycle, revision naming and feature data; UpdateSettings later fills component
            // type, template and all mappings.
            Settings = new LibrarySettings(Kind, Type, folderPath, serverDataProvider.GetLifeCycleDefinitionManager(), serverDataProvider.GetRevisionNamingSchemeManager(), serverDataProvider.GetFeatureAllowance());
            ViolationList = new List<ViolationLibraryBase>();
        }

        #region parameter mapping observer methods

        /// <summary>
        /// Processes parameter mapping added event
        /// </summary>
        /// <param name="serverParameter">Server parameter</param>
        /// <param name="sourceParameter">Source parameter</param>
        /// <param name="type">Type</param>
        public void ParameterMappingAdded(string serverParameter, string sourceParameter, string type)
        {
            // Every mapping edit first marks the settings Custom, which is what lets
            // ResetToDefault run later.
            MarkSettingsAsCustom();

            // A mapping whose source is "<Skip>" brings no value into components, so nothing else
            // needs rebuilding.
            if (Utils.IsSameText(sourceParameter, "<Skip>"))
            {
                return;
            }

            // Each component re-reads this server parameter through the current mappings;
            // templates are rebuilt because their parameter list comes from the mappings, and the
            // unique field is re-chosen only if it is still empty.
            ComponentList.ForEach(i => UpdateComponentParameter(i, serverParameter));
            RecreateComponentTemplates();
            RecreateComponentUniqueField();
            // Raised last, after components, templates and unique field agree with the new
            // mapping.
            DoComponentParametersChanged();
        }

        /// <summary>
        /// Processes parameter mapping removed event
        /// </summary>
        /// <param name="serverParameter">Server parameter</param>
        public void ParameterMappingRemoved(string serverParameter)
        {
            MarkSettingsAsCustom();

            // UpdateComponentParameter removes a parameter that the mappings no longer resolve, so
            // components drop the removed one here.
            ComponentList.ForEach(i => UpdateComponentParameter(i, serverParameter));
            RecreateComponentTemplates();
            // Passing the removed name lets the unique field move away from it when it was the
            // current unique field.
            RecreateComponentUniqueField(serverParameter);
            DoComponentParametersChanged();
        }

        /// <summary>
        /// Processes parameter mapping server parameter changed event
        /// </summary>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        public void ParameterMappingServerParameterChanged(string oldValue, string newValue)
        {
            MarkSettingsAsCustom();

            // Both names are refreshed: the old one so components drop or update it, the new one
            // so they pick it up.
            ComponentList.ForEach(i =>
            {
                UpdateComponentParameter(i, oldValue);
                UpdateComponentParameter(i, newValue);
            });
            RecreateComponentTemplates();
            // If the unique field was the old server parameter it follows the rename when the new
            // name is among the available unique fields; otherwise UpdateComponentUniqueField
            // falls back to "Name" or the first available field.
            RecreateComponentUniqueField(oldValue, newValue);
            DoComponentParametersChanged();
        }

        /// <summary>
        /// Processes parameter mapping source parameter added event
        /// </summary>
        /// <param name="serverParameter">Server parameter</param>
        /// <param name="type">Type</param>
        /// <param name="oldSourceParameter">Old source parameter</param>
        /// <param name="newSourceParameter">New source parameter</param>
        public void ParameterMappingSourceParameterChanged(string serverParameter, string type, string oldSourceParameter, string newSourceParameter)
        {
            MarkSettingsAsCustom();

            // Component values are re-read for the changed source in every case.
            ComponentList.ForEach(i => UpdateComponentParameter(i, serverParameter));

            // Template parameters leave out mappings whose source is "<Skip>", so a change between
            // two real sources keeps the template parameter list; templates and unique field are
            // rebuilt only when the change turns "<Skip>" on or off.
            if (Utils.IsSameText(oldSourceParameter, "<Skip>") || Utils.IsSameText(newSourceParameter, "<Skip>"))
            {
                RecreateComponentTemplates();
                RecreateComponentUniqueField(serverParameter);
            }

            DoComponentParametersChanged();
        }

        /// <summary>
        /// Processes parameter mapping type changed event
        /// </summary>
        /// <param name="serverParameter">Server parameter</param>
        /// <param name="sourceParameter">Source parameter</param>
        /// <param name="type">Type</param>
        public void ParameterMappingTypeChanged(string serverParameter, string sourceParameter, string type)
        {
            MarkSettingsAsCustom();

            if (Utils.IsSameText(sourceParameter, "<Skip>"))
            {
                return;
            }

            // The type name is turned into its GUID once; only a component parameter whose server
            // name and source name both match gets it, and components without such a parameter are
            // left alone.
            var typeGuid = Utils.GetParameterTypeGuidByName(type);

            foreach (var component in ComponentList)
            {
                var parameter = component.Parameters.FirstOrDefault(i => Utils.IsSameText(i.Name, serverParameter) && Utils.IsSameText(i.SourceName, sourceParameter));
                parameter?.SetTypeGuid(typeGuid);
            }

            // Templates carry parameter types, so they are rebuilt; the unique field does not
            // depend on types and is left as it is.
            RecreateComponentTemplates();
            DoComponentParametersChanged();
        }

        #endregion

        #region map part choice field observer methods

        /// <summary>
        /// Processes part choice mapping added event
        /// </summary>
        /// <param name="nameFieldName">Name field name</param>
        /// <param name="partNumberFieldName">Part number field name</param>
        public void PartChoiceMappingAdded(string nameFieldName, string partNumberFieldName)
        {
            MarkSettingsAsCustom();

            // A mapping with an empty name field or part-number field yields no part choices, so
            // components need no refresh.
            if (string.IsNullOrEmpty(nameFieldName) || string.IsNullOrEmpty(partNumberFieldName))
            {
                return;
            }

            UpdateComponentsPartChoices();
            DoComponentPartChoicesChanged();
        }

        /// <summary>
        /// Processes part choice mapping changed event
        /// </summary>
        /// <param name="oldNameFieldName">Old name field</param>
        /// <param name="oldPartNumberFieldName">Old part number field name</param>
        /// <param name="newNameFieldName">New name field name</param>
        /// <param name="newPartNumberFieldName">New part number field name</param>
        public void PartChoiceMappingChanged(string oldNameFieldName, string oldPartNumberFieldName, string newNameFieldName, string newPartNumberFieldName)
        {
            MarkSettingsAsCustom();

            // Returns only when neither the old nor the new mapping had both fields; if either
            // side was complete, some components' part choices may change, so all are rebuilt.
            if ((string.IsNullOrEmpty(oldNameFieldName) || string.IsNullOrEmpty(oldPartNumberFieldName)) &&
                (string.IsNullOrEmpty(newNameFieldName) || string.IsNullOrEmpty(newPartNumberFieldName)))
            {
                return;
            }

            UpdateComponentsPartChoices();
            DoComponentPartChoicesChanged();
        }

        /// <summary>
        /// Processes part choice mapping removed event
        /// </summary>
        /// <param name="nameFieldName">Name field name</param>
        /// <param name="partNumberFieldName">Part number field name</param>
        public void PartChoiceMappingRemoved(string nameFieldName, string partNumberFieldName)
        {
            MarkSettingsAsCustom();

            // Removing an incomplete mapping took nothing away from components, so only the Custom
            // mark is kept.
            if (string.IsNullOrEmpty(nameFieldName) || string.IsNullOrEmpty(partNumberFieldName))
            {
                return;
            }

            UpdateComponentsPartChoices();
            DoComponentPartChoicesChanged();
        }

        #endregion

        #region violation config observer methods

        /// <summary>
        /// Processes violation level changed event
        /// </summary>
        /// <param name="kind">violation kind</param>
        /// <param name="level">Level</param>
        public void ViolationLevelChanged(ViolationKind kind, ViolationLevel level)
        {
            // Violation levels live only in settings; the change marks them Custom and nothing
            // else is rebuilt here.
            MarkSettingsAsCustom();
        }

        #endregion

        #region settings observer methods

        /// <summary>
        /// Restores default settings
        /// </summary>
        public void ResetToDefault()
        {
            // Nothing happens unless some edit has marked the settings Custom.
            if (!CanResetToDefault())
            {
                return;
            }

            // Restoring the backup replaces mappings and choices, so content is rebuilt through
            // UpdateContent before listeners hear about it.
            Settings.RestoreBackup();
            UpdateContent();
            DoSettingsRestored();
        }

        /// <summary>
        /// Checks whether it is possible restore default settings
        /// </summary>
        /// <returns>Possibility</returns>
        public bool CanResetToDefault()
        {
            // Every setter and observer in this class that changes a setting calls
            // MarkSettingsAsCustom, which is what makes this true.
            return Settings.Kind == SettingsKind.Custom;
        }

        #endregion

        #region ILibrary interface methods

        /// <summary>
        /// Loads models
        /// </summary>
        public async Task LoadModels()
        {
            // Runs once per instance until Clear resets isModelsLoaded; cancellation is checked
            // between steps, and since nothing in this class clears isCanceled, later calls after
            // a cancel return at once.
            if (isCanceled || isModelsLoaded)
            {
                return;
            }

            // Order matters: LoadModelsFromModelLibraries reads componentData.Models, which this
            // step loads, and UpdateComponentsParametersFromModels needs the library models
            // created by the second step.
            await LoadComponentModels();

            if (isCanceled)
            {
                return;
            }

            await LoadModelsFromModelLibraries();

            if (isCanceled)
            {
                return;
            }

            UpdateComponentsParametersFromModels();

            if (isCanceled)
            {
                return;
            }

            // Set only after all three steps finished without a cancel, so an interrupted load is
            // not marked done.
            isModelsLoaded = true;
        }

        /// <summary>
        /// Clears maded changes
        /// </summary>
        public void Clear()
        {
            // Children are cleared first; the child list itself stays, only Merge empties it.
            foreach (var childLibrary in ChildLibraryList)
            {
                childLibrary.Clear();
            }

            // After clearing, the loaded and prepared flags are reset so LoadComponentDataList,
            // LoadModels and PrepareContent do their work again on the next call; parameter names,
            // settings and the Has*Model flags are kept.
            ComponentList.Clear();
            ModelList.Clear();

            isContentPrepared = false;

            componentDataList.Clear();
            isComponentsDataLoaded = false;
            isModelsLoaded = false;

            DatasheetList.Clear();

            ClearViolations();
        }

        /// <summary>
        /// Clears violations
        /// </summary>
        public void ClearViolations()
        {
            // Clears violations at library level and on each component.
            ViolationList.Clear();
            ComponentList.ForEach(i => i.ViolationList.Clear());
        }

        /// <summary>
        /// Refreshes component template
        /// </summary>
        public void RefreshComponentTemplate()
        {
            // Only a library using a global template is checked against the server.
            if (Settings.ComponentTemplate.Action != ComponentTemplateAction.AssignGlobalComponentTemplate)
            {
                return;
            }

            // The template is looked up by item GUID; when the item is no longer found, the
            // library falls back to component-type-based templates, drops template-sourced
            // settings and rebuilds its templates.
            ComponentTemplateInfo componentTemplateInfo = serverDataProvider.GetComponentTemplateInfoByItemGuid(Settings.ComponentTemplate.ItemGuid, out var _);
            if (componentTemplateInfo == null)
            {
                Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate, string.Empty, string.Empty, string.Empty, string.Empty);
                DiscardComponentTemplate();
                RecreateComponentTemplates();
                return;
            }

            // When the stored revision is still the current one nothing changes; otherwise the new
            // current revision is applied.
            if (!Utils.IsSameText(componentTemplateInfo.RevisionGuid, Settings.ComponentTemplate.RevisionGuid))
            {
                if (ApplyComponentTemplate(componentTemplateInfo.RevisionGuid))
                {
                    // The stored setting is rebuilt from the server info so item and revision
                    // GUIDs match the applied revision; components are then refreshed because the
                    // template can change type, folder and parameter mappings.
                    Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.AssignGlobalComponentTemplate, string.Empty, componentTemplateInfo.Name, componentTemplateInfo.ItemGuid, componentTemplateInfo.RevisionGuid);
                    UpdateComponentsByComponentTemplate();
                    DoComponentTemplateChanged();
                }
                else
                {
                    // Applying fails on an empty revision GUID or a revision the server cannot
                    // find; the library then falls back to component-type-based templates.
                    Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate, string.Empty, string.Empty, string.Empty, string.Empty);
                    DiscardComponentTemplate();
                }

                // Templates are rebuilt in both branches to match whatever the setting now says.
                RecreateComponentTemplates();
            }
        }

        /// <summary>
        /// Refreshes revision naming scheme
        /// </summary>
        public void RefreshRevisionNamingScheme()
        {
            var data = serverDataProvider.GetRevisionNamingSchemeManager();

            foreach (var entityTypeSetting in Settings.EntityTypeSettingList)
            {
                // An unset scheme gets the first one for the entity's content type; a set one is
                // looked up again by its GUID so the setting holds what the manager returns for it
                // now.
                entityTypeSetting.RevisionNamingScheme.Value = (entityTypeSetting.RevisionNamingScheme.Value == null) ? data.FindFirstRevisionNamingScheme(entityTypeSetting.EntityContentTypeGuid) : data.FindRevisionNamingScheme(entityTypeSetting.EntityContentTypeGuid, entityTypeSetting.RevisionNamingScheme.Value.Guid);
            }
        }

        /// <summary>
        /// Refreshes lifecycle definition
        /// </summary>
        public void RefreshLifeCycleDefinition()
        {
            var data = serverDataProvider.GetLifeCycleDefinitionManager();

            foreach (var entityTypeSetting in Settings.EntityTypeSettingList)
            {
                // Same as RefreshRevisionNamingScheme, for lifecycle definitions: unset values get
                // the first definition, set ones are looked up again by GUID.
                entityTypeSetting.LifeCycleDefinition.Value = (entityTypeSetting.LifeCycleDefinition.Value == null) ? data.FindFirstLifeCycleDefinition(entityTypeSetting.EntityContentTypeGuid) : data.FindLifeCycleDefinition(entityTypeSetting.EntityContentTypeGuid, entityTypeSetting.LifeCycleDefinition.Value.Guid);
            }
        }

        /// <summary>
        /// Gets search component template data
        /// </summary>
        /// <param name="libraryList">Related library list</param>
        /// <param name="componentTemplateList">Component template list</param>
        /// <param name="action">Component template action</param>
        /// <returns>Availability</returns>
        public bool GetSearchComponentTemplateData(List<ILibrary> libraryList, out List<ComponentTemplate> componentTemplateList, out ComponentTemplateAction action)
        {
            // The search starts at this library; the private overload follows libraries that take
            // their template from another library.
            return GetSearchComponentTemplateData(this, libraryList, out componentTemplateList, out action);
        }

        /// <summary>
        /// Prepares content
        /// </summary>
        public void PrepareContent()
        {
            // Prepared content is kept until Clear or UpdateContent resets the flag; a cancel
            // stops before the flag is set, so an interrupted preparation is not marked done.
            if (isCanceled || isContentPrepared)
            {
                return;
            }

            // Components must exist before templates, because type-based templates group
            // ComponentList by type name and count datasheets per group.
            RecreateModelsAndComponents();

            if (isCanceled)
            {
                return;
            }

            RecreateComponentTemplates();

            if (isCanceled)
            {
                return;
            }

            isContentPrepared = true;
        }

        /// <summary>
        /// Prepares component footprint for content
        /// </summary>
        /// <param name="component">Component</param>
        /// <param name="footprintName">Footprint name</param>
        /// <param name="footprintFilePath">Footprint file path</param>
        public bool PrepareContentComponentFootprint(ServerComponent component, string footprintName, string footprintFilePath)
        {
            // A null component or an empty footprint name or path returns false without touching
            // anything.
            if (component == null || string.IsNullOrEmpty(footprintName) || string.IsNullOrEmpty(footprintFilePath))
            {
                return false;
            }

            // The footprint is found by name and then linked by hash, and is marked required when
            // this library includes footprints; only a found model is attached to the component.
            if (!FindAndUpdateLibraryModel(ModelType.Footprint, footprintName, footprintFilePath, FootprintIncluded, true, out LibraryModel originalModel, out LibraryModel linkedModel))
            {
                return false;
            }

            component.AddModel(originalModel, linkedModel);
            return true;
        }

        /// <summary>
        /// Cancels processing
        /// </summary>
        public void CancelProcessing()
        {
            // The flag is read between steps and inside the loading and preparing loops; nothing
            // in this class clears it again.
            isCanceled = true;
        }

        /// <summary>
        /// Checks whether an entity type is used
        /// </summary>
        /// <param name="entityType">Entity type</param>
        public bool IsUsedEntityType(EntityType entityType)
        {
            // For model entity types, a models-only migration also needs the entity to be
            // included; in a normal migration it is enough that some component data has such a
            // model.
            switch (entityType)
            {
                case EntityType.Component:
                    // A component library counts as using components only when it has at least one
                    // component data.
                    return Kind == TLibraryKind.Component && componentDataList.Any();
                case EntityType.ComponentTemplate:
                    // Whether templates are needed is decided by
                    // CommonHelper.IsNeedCreateTemplates for this library.
                    return Kind == TLibraryKind.Component && CommonHelper.IsNeedCreateTemplates(this);
                case EntityType.Symbol:
                    return (!Utils.ModelsOnlyMigration || SymbolIncluded) && componentDataList.Any(i => i.HasSchModel);
                case EntityType.Footprint:
                    return (!Utils.ModelsOnlyMigration || FootprintIncluded) && componentDataList.Any(i => i.HasPcbModel);
                case EntityType.Simulation:
                    return (!Utils.ModelsOnlyMigration || SimulationIncluded) && componentDataList.Any(i => i.HasSimModel);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Marks that a model is required for components and is replaced
        /// </summary>
        public void MarkRequiredAndReplacedModels()
        {
            // In component libraries the non-skipped components decide which of their models are
            // required; in model libraries each loaded model whose type is included is marked
            // required.
            if (Kind == TLibraryKind.Component)
            {
                var componentList = ComponentList.Where(i => !i.IsSkipped);
                foreach (var component in componentList)
                {
                    component.MarkRequiredAndReplacedModels();
                }
            }
            else
            {
                // The included flags are read once, before the loop.
                bool isSymbols = SymbolIncluded;
                bool isFootprints = FootprintIncluded;
                bool isSimulations = SimulationIncluded;

                foreach (var serverModel in ModelList)
                {
                    if ((isSymbols && serverModel.Model.Type == ModelType.Symbol) || (isFootprints && serverModel.Model.Type == ModelType.Footprint) || (isSimulations && serverModel.Model.Type == ModelType.Simulation))
                    {
                        serverModel.Model.IsRequired = true;
                    }
                }
            }
        }

        /// <summary>
        /// Updates models requirement when entity is included changed
        /// </summary>
        /// <param name="modelType">Model type</param>
        /// <param name="isRequired">Is required</param>
        public void UpdateModelsRequirement(ModelType modelType, bool isRequired)
        {
            // Component libraries report every model type as included, so only model libraries
            // react to include changes.
            if (Kind == TLibraryKind.Component)
            {
                return;
            }

            var modelLibraryType = GetModelLibraryTypeByModelType(modelType);
            // Only models that list this library among their sources are touched.
            var libraryModelList = modelManager.GetModelList(modelLibraryType).Where(i => i.SourceLibraryList.Contains(this)).ToList();
            if (isRequired)
            {
                // Including a type makes all its models from this library required.
                libraryModelList.ForEach(i => i.IsRequired = true);
            }
            else
            {
                // Excluding: a model sourced only from this library stops being required, while a
                // shared one stays required if any other source library includes that model type;
                // e.g. a footprint used by libraries A and B stays required after A excludes
                // footprints as long as B includes them.
                foreach (var libraryModel in libraryModelList)
                {
                    if (libraryModel.SourceLibraryList.Count == 1)
                    {
                        libraryModel.IsRequired = false;
                    }
                    else
                    {
                        libraryModel.IsRequired = libraryModel.SourceLibraryList.Any(i => i != this && i.ModelIncluded(modelType));
                    }
                }
            }
        }

        /// <summary>
        /// Marks that entities must be released
        /// </summary>
        public void MarkMustBeReleasedEntities()
        {
            // Datasheet flags are reset first so that only datasheets of releasable components end
            // up marked.
            DatasheetList.ForEach(i =>
            {
                i.IsMustBeReleased = false;
                i.IsMigrated = false;
            });
            if (Kind == TLibraryKind.Component)
            {
                // Migration flags of all components are reset before this release pass.
                ComponentList.ForEach(i => i.IsMigrated = false);

                // Only components whose CanBeReleased is true pull their template, models and
                // datasheets into the release.
                var serverComponentList = ComponentList.Where(i => i.CanBeReleased);
                foreach (var serverComponent in serverComponentList)
                {
                    if (serverComponent.Template != null)
                    {
                        serverComponent.Template.IsMustBeReleased = true;
                    }

                    foreach (var model in serverComponent.Models)
                    {
                        model.IsMustBeReleased = true;
                    }

                    serverComponent.Datasheets.ForEach(i => i.IsMustBeReleased = true);
                }
            }
            else
            {
                // Model libraries mark each model of an included type as one that must be
                // released.
                bool isSymbols = SymbolIncluded;
                bool isFootprints = FootprintIncluded;
                bool isSimulations = SimulationIncluded;

                foreach (var serverModel in ModelList)
                {
                    if ((isSymbols && serverModel.Model.Type == ModelType.Symbol) || (isFootprints && serverModel.Model.Type == ModelType.Footprint) || (isSimulations && serverModel.Model.Type == ModelType.Simulation))
                    {
                        serverModel.Model.IsMustBeReleased = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fixes settings according to features allowance
        /// </summary>
        public void FixSettingsAccordingToFeaturesAllowance()
        {
            // Settings are cut down to what the server allows; the allowance is read once for the
            // whole method.
            var featureAllowance = serverDataProvider.GetFeatureAllowance();

            if (!featureAllowance.ComponentTemplates)
            {
                // Without component templates only the global-template and folder-based actions
                // remain; the setter used here marks settings Custom, rebuilds templates and
                // raises the template-changed event.
                if (ComponentTemplate.Action != ComponentTemplateAction.AssignGlobalComponentTemplate && ComponentTemplate.Action != ComponentTemplateAction.SelectFolderForComponentType)
                {
                    ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.SelectFolderForComponentType, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                // Every mapping, not only template ones, gets the default type name;
                // template-sourced mappings become plain copies that are no longer required.
                var parameterType = Utils.GetDefaultParameterTypeInfo().Name;

                ParameterMappingList.ForEach(i =>
                {
                    i.Type = parameterType;

                    if (i.Source == DataSource.Template)
                    {
                        i.Source = DataSource.Copy;
                        i.IsRequired = false;
                    }
                });
            }

            foreach (var entityTypeSetting in Settings.EntityTypeSettingList)
            {
                // Without the lifecycle feature only an unset lifecycle definition is filled with
                // the first one for the content type; a set value is kept.
                if (!featureAllowance.Lifecycle)
                {
                    if (entityTypeSetting.LifeCycleDefinition.Value == null)
                    {
                        entityTypeSetting.LifeCycleDefinition.Value = serverDataProvider.GetLifeCycleDefinitionManager().FindFirstLifeCycleDefinition(entityTypeSetting.EntityContentTypeGuid);
                    }
                }

                // Without revision naming schemes, an unset scheme gets the one picked by
                // SelectDefaultRevisionNamingSchemeIfFeatureIsNotAllowed.
                if (!featureAllowance.RevisionNamingSchemes)
                {
                    if (entityTypeSetting.RevisionNamingScheme.Value == null)
                    {
                        SelectDefaultRevisionNamingSchemeIfFeatureIsNotAllowed(entityTypeSetting);
                    }
                }
            }
        }

        /// <summary>
        /// Splits library into child libraries by component category
        /// </summary>
        public void Split()
        {
            // Only component libraries are split, and only once until Merge clears IsSplitted.
            if (Kind != TLibraryKind.Component || Settings.IsSplitted)
            {
                return;
            }

            // Keys compare ignoring case, so "Resistors" and "RESISTORS" go into one child
            // library; the tuple holds that category's component data and whether its name is a
            // component type.
            var categoryDataMap = new Dictionary<string, Tuple<List<ComponentData>, bool>>(StringComparer.OrdinalIgnoreCase);
            // Custom designator mappings are parsed once for all components.
            var designatorToComponentTypeMapList = CreateDesignatorToComponentTypeMapList(Settings.Splitting.CustomDesignatorMappingList);

            foreach (var componentData in componentDataList)
            {
                // Each component is recognized by group parameter value, then custom designator
                // mapping, then the recognizer registry.
                var categoryName = RecognizeComponentCategory(componentData, designatorToComponentTypeMapList, out bool isComponentType);
                // The flag stored for a category comes from its first component; later components
                // only add their data.
                if (categoryDataMap.ContainsKey(categoryName))
                {
                    categoryDataMap[categoryName].Item1.Add(componentData);
                }
                else
                {
                    var categoryData = new Tuple<List<ComponentData>, bool>(new List<ComponentData> { componentData }, isComponentType);
                    categoryDataMap.Add(categoryName, categoryData);
                }
            }

            foreach (var categoryName in categoryDataMap.Keys)
            {
                var categoryData = categoryDataMap[categoryName];
                // Each child shares the services and folder path, gets its category, that
                // category's component data and isModelsLoaded true; the group parameter name goes
                // along only when grouping by parameter.
                var childLibrary = new Library(LibraryData, SubLibraryData, serverDataProvider, MigrationDirectoryService, modelManager, componentTemplateManager, parameterValueConvertor, parameterFactory,
                    Settings.FolderPath, Settings.Splitting.IsParameterGrouping ? Settings.Splitting.GroupParameterName : null, categoryName, categoryData.Item2, categoryData.Item1, true);
                // Order matters: UpdateSettings builds mappings, datasheet and part choice
                // mappings from ParameterNameList, so names must be loaded first.
                childLibrary.LoadParameterNameList();
                childLibrary.UpdateSettings();
                ChildLibraryList.Add(childLibrary);
            }

            // Marked split and Custom, so a second Split returns at once and ResetToDefault
            // becomes possible.
            Settings.IsSplitted = true;
            MarkSettingsAsCustom();
        }

        /// <summary>
        /// Merges child libraries
        /// </summary>
        public void Merge()
        {
            // Split never moves component data out of the parent, so the parent's data is still
            // complete after the children are dropped.
            ChildLibraryList.Clear();
            Settings.IsSplitted = false;
        }

        /// <summary>
        /// Loads component data list
        /// </summary>
        public void LoadComponentDataList()
        {
            // Loads once; Clear resets the flag.
            if (isComponentsDataLoaded)
            {
                return;
            }

            // A sub-library (a table for database libraries) is read on its own; otherwise the
            // whole library is read.
            if (SubLibraryData != null)
            {
                LoadComponentDataListFromSubLibraryData(SubLibraryData);
            }
            else
            {
                LoadComponentDataListFromLibraryData(LibraryData);
            }

            isComponentsDataLoaded = true;
        }

        /// <summary>
        /// Updates settings
        /// </summary>
        public void UpdateSettings()
        {
            // A cancelled library keeps its current settings.
            if (isCanceled)
            {
                return;
            }

            // Component type comes first, because the template choice depends on whether the type
            // was recognized.
            UpdateComponentType(out bool isRecognizedComponentType);
            UpdateComponentTemplate(isRecognizedComponentType);

            // Library parameter definitions come from ParameterNameList, so LoadParameterNameList
            // must have run; no template list is passed here, so mappings come from library
            // parameters only.
            var libraryParameterMappingDefinitionList = GetLibraryParameterMappingDefinitionList();
            CreateParameterMappingList(libraryParameterMappingDefinitionList, null);
            CreateDatasheetMappingList();
            CreatePartChoiceFieldMapList();
            UpdateEntityTypeSettingList();

            // A template the directory service associates with the component type can be global;
            // applying it can replace component type, mappings and entity settings with template
            // values.
            if (Settings.ComponentTemplate.Action == ComponentTemplateAction.AssignGlobalComponentTemplate)
            {
                ApplyComponentTemplate(Settings.ComponentTemplate.RevisionGuid);
            }

            // Chosen last, because the available unique fields come from the settings built above.
            UpdateComponentUniqueField();
        }

        /// <summary>
        /// Gets sorted key parameter name list
        /// </summary>
        /// <returns>List</returns>
        public List<string> GetSortedKeyParamNameList()
        {
            // Duplicates are removed ignoring case, keeping the first spelling, and the rest is
            // sorted with the default string comparer.
            var keyParameterNameList = KeyParameterNameList.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            keyParameterNameList.Sort();
            return keyParameterNameList;
        }

        /// <summary>
        /// Gets component type parameter name list
        /// </summary>
        /// <returns>List</returns>
        public List<string> GetComponentTypeParameterNameList()
        {
            // Keeps only names that Utils.IsComponentTypeParameter accepts, in ParameterNameList
            // order.
            return ParameterNameList.Where(i => Utils.IsComponentTypeParameter(i)).ToList();
        }

        /// <summary>
        /// Gets designator list
        /// </summary>
        /// <returns>List</returns>
        public List<string> GetDesignatorList()
        {
            // Distinct designators ignoring case, first spelling kept; e.g. "R?", "r?", "C?" give
            // "R?" and "C?".
            return componentDataList.Select(i => i.Designator).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// Gets visible server parameter name list
        /// </summary>
        /// <returns>List</returns>
        public List<string> GetVisibleServerParameterNameList()
        {
            var result = new List<string>();

            // Visible columns arrive as one '|'-separated string; each column is turned into the
            // server parameters it feeds, leaving out ID, and results of different columns are not
            // de-duplicated against each other.
            var visibleColumns = LibraryData.GetVisibleColumns();
            if (!string.IsNullOrEmpty(visibleColumns))
            {
                foreach (var column in visibleColumns.Split('|').ToList())
                {
                    var serverParameterNameList = FindMappedServerParameterNameList(column, false);
                    result.AddRange(serverParameterNameList);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds server parameter names mapped to a local parameter
        /// </summary>
        /// <param name="localParameter">Local parameter</param>
        /// <param name="includeIdParameter">Whether the ID parameter is included</param>
        /// <returns>List</returns>
        public List<string> FindMappedServerParameterNameList(string localParameter, bool includeIdParameter)
        {
            var result = new List<string>();

            foreach (var parameterMapping in Settings.ParameterMappingList)
            {
                // Only imported mappings whose source parameter matches the local name count.
                if (!parameterMapping.IsImported || string.IsNullOrEmpty(parameterMapping.SourceParameter) || !Utils.IsSameText(parameterMapping.SourceParameter, localParameter))
                {
                    continue;
                }

                var serverParameter = parameterMapping.ServerParameter;
                // Server "ID" is reported as "HRID" only when asked for, and "Name" as "Comment";
                // e.g. a local "Part Number" mapped to ID and to "MPN" gives ["HRID", "MPN"] with
                // includeIdParameter true and ["MPN"] without.
                if (Utils.IsSameText(serverParameter, "ID"))
                {
                    if (!includeIdParameter)
                    {
                        continue;
                    }

                    serverParameter = "HRID";
                }
                else if (Utils.IsSameText(serverParameter, "Name"))
                {
                    serverParameter = "Comment";
                }

                // A server name already in the result, ignoring case, is not added again.
                if (!result.Contains(serverParameter, StringComparer.OrdinalIgnoreCase))
                {
                    result.Add(serverParameter);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks whether models of the type are included
        /// </summary>
        /// <param name="modelType">Model type</param>
        /// <returns>Inclusion</returns>
        public bool ModelIncluded(ModelType modelType)
        {
            // A skipped library contributes no models of any type.
            if (Settings.IsSkipped)
            {
                return false;
            }

            // Component libraries need all their models.
            if (Kind == TLibraryKind.Component)
            {
                return true;
            }

            return (modelType == ModelType.Symbol && SymbolIncluded) || (modelType == ModelType.Footprint && FootprintIncluded) || (modelType == ModelType.Simulation && SimulationIncluded);
        }

        /// <summary>
        /// Loads parameter name list
        /// </summary>
        public void LoadParameterNameList()
        {
            // Loads once per instance; Clear does not reset this flag, so names survive a Clear.
            if (isCanceled)
            {
                return;
            }

            if (isParameterNamesLoaded)
            {
                return;
            }

            if (SubLibraryData != null)
            {
                LoadKeyParameterNameListFromSubLibraryData(SubLibraryData);
            }
            else
            {
                LoadKeyParameterNameListFromLibraryData(LibraryData);
            }

            // Key names come first, then the others, each part sorted; AddParameterNameToList
            // keeps key names out of the second part so none is listed twice. For libraries
            // without sub-library the second part is read from component data, so
            // LoadComponentDataList must run first.
            ParameterNameList.AddRange(GetSortedKeyParamNameList());
            ParameterNameList.AddRange(GetSortedParamNameList());

            isParameterNamesLoaded = true;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Gets search component template data
        /// </summary>
        /// <param name="library">Library</param>
        /// <param name="libraryList">Related library list</param>
        /// <param name="componentTemplateList">Component template list</param>
        /// <param name="action">Component template action</param>
        /// <returns>Availability</returns>
        private bool GetSearchComponentTemplateData(ILibrary library, List<ILibrary> libraryList, out List<ComponentTemplate> componentTemplateList, out ComponentTemplateAction action)
        {
            // The outs are set before the switch so every return path has a value.
            componentTemplateList = null;
            action = default(ComponentTemplateAction);

            var settings = library.Settings.ComponentTemplate;

            switch (settings.Action)
            {
                // Both the type-based and the global action search this library's included
                // templates in the template manager.
                case ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate:
                case ComponentTemplateAction.AssignGlobalComponentTemplate:
                    {
                        componentTemplateList = componentTemplateManager.GetIncludedSourceLibraryTemplateList(library as Library);
                        action = settings.Action;
                        return true;
                    }

                case ComponentTemplateAction.SetComponentTemplateFromSourceLibrary:
                    {
                        // A library whose template comes from another library follows that
                        // library's setting, recursively. A missing library throws. Libraries
                        // pointing at each other in a loop throw as well.
                        var relatedLibrary = libraryList.FirstOrDefault(i => !string.IsNullOrEmpty(i.ReadableName) && Utils.IsSameText(i.ReadableName, settings.LibraryName));
                        if (relatedLibrary == null)
                        {
                            throw new Exception("Related component template library '" + settings.LibraryName + "' is not found");
                        }

                        // The loop check runs before the recursive call, so a cycle ends in an
                        // exception rather than unbounded recursion.
                        if (IsComponentTemplateSourceLoop(library, libraryList))
                        {
                            throw new Exception("Related component template library '" + settings.LibraryName + "' refers back to library '" + library.ReadableName + "'");
                        }

                        // Recursion stops at the first library with a type-based or global action
                        // (true) or with any other action (false).
                        return GetSearchComponentTemplateData(relatedLibrary, libraryList, out componentTemplateList, out action);
                    }
            }

            return false;
        }

        /// <summary>
        /// Checks whether the chain of component template source libraries loops
        /// </summary>
        /// <param name="library">Library</param>
        /// <param name="libraryList">Related library list</param>
        /// <returns>Whether the chain loops</returns>
        private static bool IsComponentTemplateSourceLoop(ILibrary library, List<ILibrary> libraryList)
        {
            // Walks the chain from the given library while each step takes its template from
            // another library; reaching a library twice means a loop. E.g. A→B→A returns true, A→B
            // with B global returns false, and A→B→C→B returns true even though A is not
            // revisited.
            var visited = new HashSet<ILibrary>();
            var current = library;
            while (current != null && current.Settings.ComponentTemplate.Action == ComponentTemplateAction.SetComponentTemplateFromSourceLibrary)
            {
                if (!visited.Add(current))
                {
                    return true;
                }

                var name = current.Settings.ComponentTemplate.LibraryName;
                // A name with no matching library ends the walk with false.
                current = libraryList.FirstOrDefault(i => !string.IsNullOrEmpty(i.ReadableName) && Utils.IsSameText(i.ReadableName, name));
            }

            return false;
        }

        /// <summary>
        /// Gets readable type
        /// </summary>
        /// <returns>Readable type</returns>
        private string GetReadableType()
        {
            // The extension is compared in upper case, so ".IntLib" and ".INTLIB" both give
            // "IntLib"; a null or extensionless FilePath gives "Undefined".
            switch (Path.GetExtension(FilePath)?.ToUpper())
            {
                case ".INTLIB":
                    return LibraryTypeIntegrated;
                case ".SCHLIB":
                    return LibraryTypeSymbol;
                case ".PCBLIB":
                    return LibraryTypeFootprint;
                case ".DBLIB":
                    return LibraryTypeDatabase;
                case ".SVNDBLIB":
                    return LibraryTypeSVNDatabase;
                default:
                    return LibraryTypeUndefined;
            }
        }

        /// <summary>
        /// Loads models from model libraries
        /// </summary>
        private async Task LoadModelsFromModelLibraries()
        {
            if (isCanceled)
            {
                return;
            }

            // Models are grouped by file path ignoring case, so each model library file is handled
            // once with every name it must provide.
            var modelListToLoad = new Dictionary<string, List<ComponentModel>>(StringComparer.OrdinalIgnoreCase);
            foreach (var componentData in componentDataList)
            {
                if (isCanceled)
                {
                    return;
                }

                foreach (var model in componentData.Models)
                {
                    if (isCanceled)
                    {
                        return;
                    }

                    // Models without name or file cannot be looked up.
                    if (string.IsNullOrEmpty(model.Name) || string.IsNullOrEmpty(model.FilePath))
                    {
                        continue;
                    }

                    // Only symbol and footprint models come from model library files here;
                    // simulation models are handled by ProcessSimulationModel.
                    if (model.Type != ModelType.Symbol && model.Type != ModelType.Footprint)
                    {
                        continue;
                    }

                    List<ComponentModel> modelList;
                    if (modelListToLoad.ContainsKey(model.FilePath))
                    {
                        modelList = modelListToLoad[model.FilePath];
                    }
                    else
                    {
                        modelList = new List<ComponentModel>();
                        modelListToLoad.Add(model.FilePath, modelList);
                    }

                    modelList.Add(model);
                }
            }

            if (isCanceled)
            {
                return;
            }

            // Files are handled in batches of 10, each run through
            // DispatchHelper.RunPostponedToUpdateUI and awaited before the next; e.g. 23 files
            // make batches of 10, 10 and 3, and cancel is checked at the start of each batch.
            foreach (var filePaths in IEnumerableExtensions.Chunk(modelListToLoad.Keys, 10))
            {
                await DispatchHelper.RunPostponedToUpdateUI(() =>
                {
                    if (isCanceled)
                    {
                        return;
                    }

                    foreach (var filePath in filePaths)
                    {
                        // Names are de-duplicated with the default comparer before the manager
                        // creates the models of this file.
                        var modelNameList = modelListToLoad[filePath].Select(i => i.Name).Distinct().ToList();
                        if (modelNameList.Any())
                        {
                            modelManager.CreateModelList(filePath, modelNameList);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Updates components parameters from models
        /// </summary>
        private void UpdateComponentsParametersFromModels()
        {
            // Symbol data from the model library fills the designator and missing Comment and
            // Description of each component data; components without a symbol, or whose symbol was
            // not loaded, are skipped.
            foreach (var componentData in componentDataList)
            {
                if (isCanceled)
                {
                    return;
                }

                var symbolModel = componentData.Models.FirstOrDefault(i => i.Type == ModelType.Symbol);
                if (symbolModel == null || string.IsNullOrEmpty(symbolModel.FilePath) || string.IsNullOrEmpty(symbolModel.Name))
                {
                    continue;
                }

                var libraryModel = modelManager.FindModelByName(symbolModel.FilePath, symbolModel.Name);
                if (libraryModel == null)
                {
                    continue;
                }

                // The designator is taken from the loaded symbol unconditionally; Split later
                // reads it for custom designator mappings.
                componentData.Designator = libraryModel.Designator;

                // Comment and Description only fill gaps, so an existing non-empty source value is
                // kept.
                if (!string.IsNullOrEmpty(libraryModel.Comment))
                {
                    UpdateComponentDataParameterIfNeeded(componentData, "Comment", libraryModel.Comment);
                }

                if (!string.IsNullOrEmpty(libraryModel.OriginalDescription))
                {
                    UpdateComponentDataParameterIfNeeded(componentData, "Description", libraryModel.OriginalDescription);
                }
            }
        }

        /// <summary>
        /// Adds a component data parameter or fills its empty value
        /// </summary>
        /// <param name="componentData">Component data</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="parameterValue">Parameter value</param>
        private void UpdateComponentDataParameterIfNeeded(ComponentData componentData, string parameterName, string parameterValue)
        {
            // A missing parameter is added with the model value; an existing one is filled only
            // when its value is empty.
            if (!componentData.Parameters.TryGetValue(parameterName, out Parameter parameter))
            {
                componentData.AddParameter(parameterName, parameterValue, false);
                return;
            }

            if (string.IsNullOrEmpty(parameter.Value))
            {
                parameter.Value = parameterValue;
            }
        }

        /// <summary>
        /// Loads component models
        /// </summary>
        private async Task LoadComponentModels()
        {
            if (isCanceled)
            {
                return;
            }

            // Component data is handled in batches of 50, each awaited before the next; e.g. 120
            // components make batches of 50, 50 and 20, and cancel is checked at the start of each
            // batch.
            foreach (var components in IEnumerableExtensions.Chunk(componentDataList, 50))
            {
                await DispatchHelper.RunPostponedToUpdateUI(() =>
                {
                    if (isCanceled)
                    {
                        return;
                    }

                    foreach (var componentData in components)
                    {
                        componentData.LoadModels();
                    }
                });
            }

            // Flags are computed after all batches, from the component data whose models have been
            // loaded.
            UpdateHasModelFlags();
        }

        /// <summary>
        /// Gets model library type by model type
        /// </summary>
        /// <param name="modelType">Model type</param>
        /// <returns>Model library type</returns>
        private ModelLibraryType GetModelLibraryTypeByModelType(ModelType modelType)
        {
            // The Included setters pass only these three model types; any other value throws.
            switch (modelType)
            {
                case ModelType.Symbol:
                    return ModelLibraryType.Sch;
                case ModelType.Footprint:
                    return ModelLibraryType.Pcb;
                case ModelType.Simulation:
                    return ModelLibraryType.Simulation;
                default:
                    throw new Exception("Unknown model type");
            }
        }

        /// <summary>
        /// Gets sorted parameter name list
        /// </summary>
        /// <returns>List</returns>
        private List<string> GetSortedParamNameList()
        {
            // The set ignores case, so "Value" and "VALUE" count once, first spelling kept.
            HashSet<string> parameterNameSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // For a sub-library the names are its fields; otherwise they are the parameter names
            // actually found on components.
            if (SubLibraryData != null)
            {
                for (int i = 0; i < SubLibraryData.FieldCount(); i++)
                {
                    AddParameterNameToList(parameterNameSet, SubLibraryData.GetField(i));
                }
            }
            else
            {
                foreach (var componentData in componentDataList)
                {
                    foreach (var parameter in componentData.Parameters)
                    {
                        AddParameterNameToList(parameterNameSet, parameter.Value.Name);
                    }
                }
            }

            var parameterNameList = parameterNameSet.ToList();
            parameterNameList.Sort();
            return parameterNameList;
        }

        /// <summary>
        /// Adds parameter name to list
        /// </summary>
        /// <param name="list">Parameter name list</param>
        /// <param name="parameterName">Parameter name</param>
        private void AddParameterNameToList(HashSet<string> list, string parameterName)
        {
            // Empty, already seen, service and key names are left out, so the second part of
            // ParameterNameList never repeats a key name.
            if (string.IsNullOrEmpty(parameterName))
            {
                return;
            }

            if (list.Contains(parameterName))
            {
                return;
            }

            if (IsServiceParameter(parameterName))
            {
                return;
            }

            if (IsKeyParameter(parameterName))
            {
                return;
            }

            list.Add(parameterName);
        }

        /// <summary>
        /// Loads component data list from library data
        /// </summary>
        /// <param name="libraryData">Library data</param>
        private void LoadComponentDataListFromLibraryData(ILibraryData libraryData)
        {
            if (isCanceled)
            {
                return;
            }

            // Reads through the First/Next cursor until it returns null; each record becomes a
            // ComponentData with its parameters loaded.
            ILibraryComponentData libraryComponentData = libraryData.First();
            while (libraryComponentData != null)
            {
                if (isCanceled)
                {
                    return;
                }

                ComponentData componentData = CreateComponentData(libraryComponentData, libraryData, null);
                componentDataList.Add(componentData);

                libraryComponentData = libraryData.Next();
            }
        }

        /// <summary>
        /// Loads key parameter name list from library data
        /// </summary>
        /// <param name="libraryData">Library data</param>
        private void LoadKeyParameterNameListFromLibraryData(ILibraryData libraryData)
        {
            // Empty key field names are skipped; duplicates are kept here and removed in
            // GetSortedKeyParamNameList.
            for (int i = 0; i < libraryData.KeyFieldCount(); i++)
            {
                var keyParameterName = libraryData.GetKeyField(i);

                if (string.IsNullOrEmpty(keyParameterName))
                {
                    continue;
                }

                KeyParameterNameList.Add(keyParameterName);
            }
        }

        /// <summary>
        /// Loads component data list from sub library data
        /// </summary>
        /// <param name="subLibraryData">Sub library data</param>
        private void LoadComponentDataListFromSubLibraryData(ISubLibraryData subLibraryData)
        {
            if (isCanceled)
            {
                return;
            }

            // Same cursor walk as LoadComponentDataListFromLibraryData, over the sub-library's
            // records only.
            ILibraryComponentData libraryComponentData = subLibraryData.First();
            while (libraryComponentData != null)
            {
                if (isCanceled)
                {
                    return;
                }

                ComponentData componentData = CreateComponentData(libraryComponentData, null, subLibraryData);
                componentDataList.Add(componentData);

                libraryComponentData = subLibraryData.Next();
            }
        }

        /// <summary>
        /// Loads key parameter name list from sub library data
        /// </summary>
        /// <param name="subLibraryData">Sub library data</param>
        private void LoadKeyParameterNameListFromSubLibraryData(ISubLibraryData subLibraryData)
        {
            // Same as LoadKeyParameterNameListFromLibraryData, reading the sub-library's key
            // fields.
            for (int i = 0; i < subLibraryData.KeyFieldCount(); i++)
            {
                var keyParameterName = subLibraryData.GetKeyField(i);

                if (string.IsNullOrEmpty(keyParameterName))
                {
                    continue;
                }

                KeyParameterNameList.Add(keyParameterName);
            }
        }

        /// <summary>
        /// Creates a component data
        /// </summary>
        /// <param name="libraryComponentData">Library component data</param>
        /// <param name="libraryData">Library data</param>
        /// <param name="subLibraryData">Sub library data</param>
        /// <returns>Component data</returns>
        private ComponentData CreateComponentData(ILibraryComponentData libraryComponentData, ILibraryData libraryData, ISubLibraryData subLibraryData)
        {
            // Parameters are loaded at creation; models are loaded later in LoadComponentModels.
            var componentData = new ComponentData(libraryComponentData, Kind, libraryData, subLibraryData);
            componentData.LoadParameters();

            return componentData;
        }

        /// <summary>
        /// Checks whether the parameter name is key parameter
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <returns>Availability</returns>
        private bool IsKeyParameter(string parameterName)
        {
            // Compared ignoring case against the loaded key names.
            return KeyParameterNameList.Contains(parameterName, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks whether the parameter name is service
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <returns>Availability</returns>
        private bool IsServiceParameter(string parameterName)
        {
            // Service parameters are library references, table name, footprint references,
            // component kind and simulation fields; AddParameterNameToList keeps them out of
            // ParameterNameList, so they never get a mapping.
            if (string.IsNullOrEmpty(parameterName))
            {
                return false;
            }

            if (Utils.IsSameText(parameterName, "LIBRARY PATH") ||
                Utils.IsSameText(parameterName, "LIBRARY REF") ||
                Utils.IsSameText(parameterName, "LIBRARY REFERENCE") ||
                Utils.IsSameText(parameterName, "TABLENAME"))
            {
                return true;
            }

            // The regex matches "FOOTPRINT" plus exactly one digit, e.g. "FOOTPRINT3" but not
            // "FOOTPRINT12".
            if (Utils.IsSameText(parameterName, "FOOTPRINT") ||
                Utils.IsStartsWithText(parameterName, "FOOTPRINT PATH") ||
                Utils.IsStartsWithText(parameterName, "FOOTPRINT REF") ||
                new Regex(@"^FOOTPRINT\d$", RegexOptions.IgnoreCase).IsMatch(parameterName))
            {
                return true;
            }

            if (Utils.IsSameText(parameterName, "COMPONENTKIND") ||
                Utils.IsSameText(parameterName, "COMPONENT KIND"))
            {
                return true;
            }

            if (Utils.IsSameText(parameterName, "Simulation Kind") ||
                Utils.IsSameText(parameterName, "Simulation SubKind") ||
                Utils.IsSameText(parameterName, "Simulation SpicePrefix") ||
                Utils.IsSameText(parameterName, "Simulation ExcludedParts") ||
                Utils.IsSameText(parameterName, "Simulation Netlist") ||
                Utils.IsSameText(parameterName, "Simulation Description") ||
                Utils.IsSameText(parameterName, "Simulation PortMap") ||
                Utils.IsSameText(parameterName, "Simulation Parameters") ||
                Utils.IsSimulationParameter(parameterName))
                return true;

            return false;
        }

        /// <summary>
        /// Checks whether the parameter name exists in the library
        /// </summary>
        /// <param name="value">Parameter name</param>
        /// <returns>Existence</returns>
        private bool IsParameterNameExists(string value)
        {
            // Used by DiscardComponentTemplate to decide whether a former template parameter is
            // one this library has itself.
            return ParameterNameList.Any(i => Utils.IsSameText(i, value));
        }

        /// <summary>
        /// Adds library parameter mapping definition to list
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="list">List</param>
        private void AddLibraryParameterMappingDefinitionToList(string parameterName, List<ParameterMappingDefinition> list)
        {
            // Library parameters start as Standard and not required, with a type guessed from the
            // name.
            var definition = new ParameterMappingDefinition
            {
                Name = parameterName,
                TypeGuid = RecognizeParameterType(parameterName),
                Source = DataSource.Standard,
                IsRequired = false
            };

            list.Add(definition);
        }

        /// <summary>
        /// Recognizes parameter type
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <returns>Parameter type guid</returns>
        private string RecognizeParameterType(string parameterName)
        {
            // Without the parameter types feature every parameter is Text.
            string parameterType = "Text";
            if (!serverDataProvider.GetFeatureAllowance().ParameterTypes)
            {
                return Utils.GetParameterTypeGuidByType(parameterType);
            }

            // The first matching rule wins in the order below; e.g. "Voltage Tolerance" becomes
            // Voltage, not Percent, and "Max Supply Voltage" matches ^Max.* Volt.*$. These
            // Regex.IsMatch calls do not pass IgnoreCase.
            if (Utils.IsStartsWithText(parameterName, "Voltage") || Utils.IsSameText(parameterName, "Rel Vol") || Utils.IsStartsWithText(parameterName, "Related Vol") || Utils.IsSameText(parameterName, "Coil Voltage") ||
                Utils.IsStartsWithText(parameterName, "Max_Volt") || Utils.IsStartsWithText(parameterName, "Min_Volt") || Regex.IsMatch(parameterName, @"^Max.* Volt.*$") || Regex.IsMatch(parameterName, @"^Min.* Volt.*$"))
            {
                parameterType = "Voltage";
            }
            else if (Utils.IsStartsWithText(parameterName, "Tolerance") || Utils.IsSameText(parameterName, "Tol") || Utils.IsSameText(parameterName, "Toleranz") || Utils.IsSameText(parameterName, "Tollerance"))
            {
                parameterType = "Percent";
            }
            else if ((Utils.IsSameText(parameterName, "Value") && Utils.IsSameText(Category, "Resistors")) || Utils.IsSameText(parameterName, "Res") ||
                Utils.IsStartsWithText(parameterName, "Resistance") || Utils.IsStartsWithText(parameterName, "ESR") || Utils.IsSameText(parameterName, "Equivalent Series Resistance"))
            {
                parameterType = "Resistance";
            }
            else if (Utils.IsSameText(parameterName, "Power"))
            {
                parameterType = "Power";
            }
            else if (Utils.IsSameText(parameterName, "Current"))
            {
                parameterType = "Current";
            }
            else if ((Utils.IsSameText(parameterName, "Value") && Utils.IsSameText(Category, "Capacitors")) || Utils.IsSameText(parameterName, "Capacitance") || Utils.IsSameText(parameterName, "Cap") || Utils.IsSameText(parameterName, "Load Capacitance"))
            {
                parameterType = "Capacitance";
            }
            else if (Utils.IsSameText(parameterName, "Freq") || Utils.IsStartsWithText(parameterName, "Frequency") || Utils.IsContainsText(parameterName, " Freq"))
            {
                parameterType = "Frequency";
            }
            else if (Utils.IsStartsWithText(parameterName, "Temperature") || Utils.IsSameText(parameterName, "Temp"))
            {
                parameterType = "Temperature";
            }

            // Names matched by no rule keep "Text".
            return Utils.GetParameterTypeGuidByType(parameterType);
        }

        /// <summary>
        /// Gets library parameter mapping definition list
        /// </summary>
        /// <returns>List</returns>
        private List<ParameterMappingDefinition> GetLibraryParameterMappingDefinitionList()
        {
            var libraryParameterMappingDefinitionList = new List<ParameterMappingDefinition>();

            // Names rejected by IsParameterCanBeMapped get no definition; ID, Name and Description
            // are added as system mappings by CreateParameterMappingList instead.
            foreach (var parameterName in ParameterNameList)
            {
                if (!IsParameterCanBeMapped(parameterName))
                {
                    continue;
                }

                AddLibraryParameterMappingDefinitionToList(parameterName, libraryParameterMappingDefinitionList);
            }

            return libraryParameterMappingDefinitionList;
        }

        /// <summary>
        /// Creates parameter mapping list
        /// </summary>
        /// <param name="libraryParameterMappingDefinitionList">Library parameter mapping definition list</param>
        /// <param name="templateParameterMappingDefinitionList">Template parameter mapping definition list</param>
        private void CreateParameterMappingList(List<ParameterMappingDefinition> libraryParameterMappingDefinitionList, List<ParameterMappingDefinition> templateParameterMappingDefinitionList)
        {
            // Feature and default type are read once for the whole rebuild.
            bool isParameterTypesAvailable = serverDataProvider.GetFeatureAllowance().ParameterTypes;
            var defaultParameterTypeGuid = Utils.GetDefaultParameterTypeInfo().Guid;

            // The list is rebuilt from scratch on each call; model libraries end up with no
            // mappings.
            Settings.ParameterMappingList.Clear();

            if (Kind == TLibraryKind.ModelLibrary)
            {
                return;
            }

            // Three system mappings come first: ID with "<Auto>", Name from the best comment-like
            // field and Description from the best description-like field.
            Settings.AddParameterMapping(DataSource.System, true, "ID", "<Auto>", defaultParameterTypeGuid);
            // For Name, key parameters are tried before the comment candidates; Description passes
            // no key list.
            Settings.AddParameterMapping(DataSource.System, true, "Name", GetSuitableParameter(commentFieldList, KeyParameterNameList, ParameterNameList), defaultParameterTypeGuid);
            Settings.AddParameterMapping(DataSource.System, true, "Description", GetSuitableParameter(descriptionFieldList, null, ParameterNameList), defaultParameterTypeGuid);

            List<ParametersMappingInfo> parametersMappingInfoList = null;

            // With a template (passed by ApplyComponentTemplate) each template parameter gets one
            // row, filled by the first library parameter assigned to it; later library parameters
            // matched to the same template parameter are added further down as ordinary rows.
            if (templateParameterMappingDefinitionList != null)
            {
                parametersMappingInfoList = new List<ParametersMappingInfo>();

                parametersMappingInfoList.AddRange(templateParameterMappingDefinitionList.Select(i => new ParametersMappingInfo(i, null)));
                foreach (ParameterMappingDefinition libraryParameterMappingDefinition in libraryParameterMappingDefinitionList)
                {
                    ParameterMappingDefinition templateParameterMappingDefinition = TryToMapLibraryParameterToTemplateParameter(libraryParameterMappingDefinition, templateParameterMappingDefinitionList);
                    if (templateParameterMappingDefinition != null)
                    {
                        // First finds the info by reference, and each template definition was
                        // given its own info above.
                        ParametersMappingInfo parametersMappingInfo = parametersMappingInfoList.First(i => i.TemplateParameter == templateParameterMappingDefinition);
                        if (parametersMappingInfo.LibraryParameter == null)
                        {
                            parametersMappingInfo.LibraryParameter = libraryParameterMappingDefinition;
                        }
                    }
                }

                foreach (ParametersMappingInfo parametersMappingInfo in parametersMappingInfoList)
                {
                    var sourceParameter = string.Empty;
                    if (parametersMappingInfo.LibraryParameter != null)
                    {
                        sourceParameter = parametersMappingInfo.LibraryParameter.Name;
                    }
                    else
                    {
                        // A template parameter with no library source gets an empty source when
                        // required and "<Skip>" when optional.
                        if (!parametersMappingInfo.TemplateParameter.IsRequired)
                        {
                            sourceParameter = "<Skip>";
                        }
                    }

                    // Template rows keep the template's source, required flag and type; without
                    // the feature the default type is used.
                    Settings.AddParameterMapping(parametersMappingInfo.TemplateParameter.Source, parametersMappingInfo.TemplateParameter.IsRequired, parametersMappingInfo.TemplateParameter.Name, sourceParameter,
                        isParameterTypesAvailable ? parametersMappingInfo.TemplateParameter.TypeGuid : defaultParameterTypeGuid);
                }
            }

            foreach (var libraryParameterMappingDefinition in libraryParameterMappingDefinitionList)
            {
                // Without a template list every library definition gets a row here.
                if (parametersMappingInfoList == null || !parametersMappingInfoList.Exists(i => i.LibraryParameter == libraryParameterMappingDefinition))
                {
                    // Supplier parameters default to "<Skip>", all others to themselves; this flag
                    // chooses the source only, while the row's IsRequired stays the definition's
                    // value, which is false.
                    bool isRequired = !Utils.IsSupplierParameter(libraryParameterMappingDefinition.Name);

                    var typeGuid = defaultParameterTypeGuid;
                    // The guessed type is used only when the feature is on and
                    // parameterValueConvertor.Validate accepts it for the component data;
                    // otherwise the row gets the default type.
                    if (isParameterTypesAvailable && parameterValueConvertor.Validate(libraryParameterMappingDefinition.Name, libraryParameterMappingDefinition.TypeGuid, componentDataList))
                    {
                        typeGuid = libraryParameterMappingDefinition.TypeGuid;
                    }

                    Settings.AddParameterMapping(libraryParameterMappingDefinition.Source, libraryParameterMappingDefinition.IsRequired, libraryParameterMappingDefinition.Name, isRequired ? libraryParameterMappingDefinition.Name : "<Skip>", typeGuid);
                }
            }

            // Makes sure a "Symbol Name" row exists, added as skipped when no mapping has a
            // symbol-name server parameter.
            if (!Settings.ParameterMappingList.Exists(i => Utils.IsSymbolNameParameter(i.ServerParameter)))
            {
                Settings.AddParameterMapping(DataSource.Standard, false, "Symbol Name", "<Skip>", defaultParameterTypeGuid);
            }
        }

        /// <summary>
        /// Tries to map library parameter to template parameter
        /// </summary>
        /// <param name="libraryParameterMappingDefinition">Library parameter mapping definition</param>
        /// <param name="templateParameterMappingDefinitionList">Template parameter mapping definition</param>
        /// <returns>Template parameter mapping definition</returns>
        private ParameterMappingDefinition TryToMapLibraryParameterToTemplateParameter(ParameterMappingDefinition libraryParameterMappingDefinition, List<ParameterMappingDefinition> templateParameterMappingDefinitionList)
        {
            // isRecognized marks names that have a special rule; the first matching branch
            // decides, even when its lookup finds no template parameter.
            ParameterMappingDefinition result = null;
            bool isRecognized = true;

            // For "Value" in a Capacitors library a template "Value" with this fixed type GUID is
            // preferred, then any template parameter with that GUID.
            if (Utils.IsSameText(libraryParameterMappingDefinition.Name, "Value") && Utils.IsSameText(Category, "Capacitors"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.Name, "Value") && Utils.IsSameText(i.TypeGuid, "0629FA77-BB3E-4045-91F0-CC1164D3D0AA"));
                if (result == null)
                {
                    result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.TypeGuid, "0629FA77-BB3E-4045-91F0-CC1164D3D0AA"));
                }
            }
            else if (Utils.IsSameText(libraryParameterMappingDefinition.Name, "Value") && Utils.IsSameText(Category, "Resistors"))
            {
                // The Resistors case works the same way with its own fixed type GUID.
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.Name, "Value") && Utils.IsSameText(i.TypeGuid, "B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50"));
                if (result == null)
                {
                    result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.TypeGuid, "B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50"));
                }
            }
            else if (Utils.IsSameText(libraryParameterMappingDefinition.Name, "Capacitance"))
            {
                // Uses the same fixed GUID as the Capacitors "Value" branch.
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.TypeGuid, "0629FA77-BB3E-4045-91F0-CC1164D3D0AA"));
            }
            else if (Utils.IsSameText(libraryParameterMappingDefinition.Name, "Resistance"))
            {
                // Uses the same fixed GUID as the Resistors "Value" branch.
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.TypeGuid, "B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50"));
            }
            else if (Utils.IsStartsWithText(libraryParameterMappingDefinition.Name, "Tolerance") || Utils.IsSameText(libraryParameterMappingDefinition.Name, "Tol") || Utils.IsSameText(libraryParameterMappingDefinition.Name, "Toleranz") || Utils.IsSameText(libraryParameterMappingDefinition.Name, "Tollerance"))
            {
                // All tolerance spellings go to a template parameter named "Tolerance".
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.Name, "Tolerance"));
            }
            else if (Utils.IsStartsWithText(libraryParameterMappingDefinition.Name, "Max_Volt") || Regex.IsMatch(libraryParameterMappingDefinition.Name, @"^Max.* Volt.*$"))
            {
                // Max voltage names go to "Max Supply Voltage", min voltage names below to "Min
                // Supply Voltage".
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.Name, "Max Supply Voltage"));
            }
            else if (Utils.IsStartsWithText(libraryParameterMappingDefinition.Name, "Min_Volt") || Regex.IsMatch(libraryParameterMappingDefinition.Name, @"^Min.* Volt.*$"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.Name, "Min Supply Voltage"));
            }
            else if (Utils.IsStartsWithText(libraryParameterMappingDefinition.Name, "Case") || Utils.IsStartsWithText(libraryParameterMappingDefinition.Name, "Package") || Utils.IsStartsWithText(libraryParameterMappingDefinition.Name, "Pkg") || Utils.IsSameText(libraryParameterMappingDefinition.Name, "Case/Package"))
            {
                // Case and package names go to "Case/Package".
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.Name, "Case/Package"));
            }
            else if (Utils.IsStartsWithText(libraryParameterMappingDefinition.Name, "Pin ") || Utils.IsSameText(libraryParameterMappingDefinition.Name, "Number of Pins"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.Name, "Pins"));
            }
            else
            {
                isRecognized = false;
            }

            // For recognized names without a hit, any template parameter with the same type GUID
            // is tried, except when the library type is this one fixed GUID.
            if (result == null && isRecognized && !Utils.IsSameText(libraryParameterMappingDefinition.TypeGuid, "4884412E-AAD1-4E69-922A-23C1C75250B1"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.TypeGuid, libraryParameterMappingDefinition.TypeGuid));
            }

            // Last resort for every name: a template parameter with the same name; e.g. "Tol" with
            // no "Tolerance" in the template tries type, then a template "Tol".
            if (result == null)
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => Utils.IsSameText(i.Name, libraryParameterMappingDefinition.Name));
            }

            return result;
        }

        /// <summary>
        /// Defines whether a library parameter can be manually mapped
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <returns>Possibility</returns>
        private bool IsParameterCanBeMapped(string parameterName)
        {
            // ID, Name, Comment and Description are handled as system mappings; empty names are
            // not mappable either.
            if (string.IsNullOrEmpty(parameterName))
            {
                return false;
            }

            if (Utils.IsSameText(parameterName, "ID"))
            {
                return false;
            }

            if (Utils.IsSameText(parameterName, "Name"))
            {
                return false;
            }

            if (Utils.IsSameText(parameterName, "Comment"))
            {
                return false;
            }

            if (Utils.IsSameText(parameterName, "Description"))
            {
                return false;
            }

            // The group parameter is excluded only when it is also a component-type parameter; a
            // plain group parameter stays mappable.
            if (Utils.IsComponentTypeParameter(parameterName) && Utils.IsSameText(parameterName, GroupParameterName))
            {
                return false;
            }

            // Component link parameters are left out of the parameter mappings.
            if (Utils.IsComponentLinkParameter(parameterName))
            {
                return false;
            }

            return true;
        }

        private void CreateDatasheetMappingList()
        {
            // Rebuilt on each call; model libraries get no datasheet mappings.
            Settings.DatasheetMappingList.Clear();

            if (Kind == TLibraryKind.ModelLibrary)
            {
                return;
            }

            // Pairs are numbered from 1 and the scan stops at the first missing description or
            // URL; e.g. links 1, 2 and 4 give two mappings, and 4 is never reached.
            int i = 1;
            while (true)
            {
                string descriptionParameterName = string.Format("ComponentLink{0}Description", i);
                if (!ParameterNameList.Any(item => Utils.IsSameText(item, descriptionParameterName)))
                {
                    break;
                }

                string urlParameterName = string.Format("ComponentLink{0}URL", i);
                if (!ParameterNameList.Any(item => Utils.IsSameText(item, urlParameterName)))
                {
                    break;
                }

                Settings.AddDatasheetMapping(descriptionParameterName, urlParameterName);

                i++;
            }
        }

        /// <summary>
        /// Creates part choice field map list
        /// </summary>
        private void CreatePartChoiceFieldMapList()
        {
            // Rebuilt on each call from parameter names; model libraries get none.
            Settings.PartChoiceMappingList.Clear();

            if (Kind == TLibraryKind.ModelLibrary)
            {
                return;
            }

            // Detection works on ParameterNameList only, not on parameter values.
            var autoMappedPartChoiceMappingList = GetAutoMappedPartChoiceMappingList(ParameterNameList);
            if (autoMappedPartChoiceMappingList != null && autoMappedPartChoiceMappingList.Any())
            {
                Settings.PartChoiceMappingList.AddRange(autoMappedPartChoiceMappingList);
            }
        }

        /// <summary>
        /// Updates component type
        /// </summary>
        /// <param name="isRecognized">Whether the value was recognized</param>
        public void UpdateComponentType(out bool isRecognized)
        {
            // Reset first; it is set only when the category itself is used as component type.
            NativeComponentTypeName = null;

            string value = string.Empty;
            if (!string.IsNullOrEmpty(Category))
            {
                // "Uncategorized" maps to "None", which counts as not recognized.
                if (Utils.IsSameText(Category, "Uncategorized"))
                {
                    value = "None";
                }
                else if (useCategoryAsComponentType)
                {
                    // With useCategoryAsComponentType the category is tried as a server type and
                    // through the keyword rules, and otherwise used as typed; e.g. "Resistors"
                    // with no server match stays "Resistors" and counts as recognized.
                    NativeComponentTypeName = Category;
                    value = TryRecognizeComponentTypeByCustomValue(Category);
                    if (string.IsNullOrEmpty(value))
                    {
                        value = Category;
                    }
                }
                else
                {
                    // Otherwise the category goes through the server lookup and then the
                    // recognizer registry.
                    value = TryRecognizeComponentTypeByCategory(Category);
                }
            }
            else
            {
                // A root library tries its table name, or its readable name when there is none;
                // e.g. "Lib_Res" hits the resistor rule through the "res" token.
                value = TryRecognizeComponentTypeByCustomValue(!string.IsNullOrEmpty(TableName) ? TableName : ReadableName);
            }

            if (string.IsNullOrEmpty(value))
            {
                isRecognized = false;
                // Nothing found: a root library gets the placeholder "[TableName]" for database
                // libraries or "[LibraryName]" otherwise, and a child gets its category.
                value = string.IsNullOrEmpty(Category) ? ((Type == TLibraryType.eDatabaseLib) ? "[TableName]" : "[LibraryName]") : Category;
            }
            else
            {
                isRecognized = !Utils.IsSameText(value, "None");
            }

            Settings.ComponentType = new ValueSettingsString(value);
        }

        /// <summary>
        /// Updates component template
        /// </summary>
        /// <param name="isRecognizedComponentType">Whether the component type was recognized</param>
        private void UpdateComponentTemplate(bool isRecognizedComponentType)
        {
            // Libraries that are not component libraries use a folder per component type.
            if (Kind != TLibraryKind.Component)
            {
                Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.SelectFolderForComponentType, string.Empty, string.Empty, string.Empty, string.Empty);
                return;
            }

            bool isComponentTemplatesAvailable = serverDataProvider.GetFeatureAllowance().ComponentTemplates;

            if (!string.IsNullOrEmpty(Settings.ComponentType.Value))
            {
                if (isRecognizedComponentType)
                {
                    // A recognized type uses the template the directory service associates with
                    // it, as a clone, or else a type-based template search.
                    if (MigrationDirectoryService.GetAssociatedComponentTemplate(Settings.ComponentType.Value, out ValueSettingsComponentTemplate componentTemplateSetting, out bool _))
                    {
                        Settings.ComponentTemplate = componentTemplateSetting.Clone() as ValueSettingsComponentTemplate;
                    }
                    else
                    {
                        Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                }
                else
                {
                    // Unrecognized "None" uses a folder; a placeholder or category name uses the
                    // type-based search.
                    if (Utils.IsSameText(Settings.ComponentType.Value, "None"))
                    {
                        Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.SelectFolderForComponentType, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                    else
                    {
                        Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                }
            }
            else
            {
                Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.SelectFolderForComponentType, string.Empty, string.Empty, string.Empty, string.Empty);
            }

            // Without the component templates feature every action except global falls back to
            // folder-based.
            if (!isComponentTemplatesAvailable && (Settings.ComponentTemplate == null || Settings.ComponentTemplate.Action != ComponentTemplateAction.AssignGlobalComponentTemplate))
            {
                Settings.ComponentTemplate = new ValueSettingsComponentTemplate(ComponentTemplateAction.SelectFolderForComponentType, string.Empty, string.Empty, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Updates entity type setting list
        /// </summary>
        private void UpdateEntityTypeSettingList()
        {
            var featureAllowance = serverDataProvider.GetFeatureAllowance();
            foreach (var entityTypeSetting in Settings.EntityTypeSettingList)
            {
                // Lifecycle is reset to the first definition for the content type whatever it was
                // before.
                entityTypeSetting.LifeCycleDefinition.Value = serverDataProvider.GetLifeCycleDefinitionManager().FindFirstLifeCycleDefinition(entityTypeSetting.EntityContentTypeGuid);

                // Revision naming is reset to the first scheme when the feature is on, otherwise
                // to the default pick.
                if (featureAllowance.RevisionNamingSchemes)
                {
                    entityTypeSetting.RevisionNamingScheme.Value = serverDataProvider.GetRevisionNamingSchemeManager().FindFirstRevisionNamingScheme(entityTypeSetting.EntityContentTypeGuid);
                }
                else
                {
                    SelectDefaultRevisionNamingSchemeIfFeatureIsNotAllowed(entityTypeSetting);
                }
            }
        }

        /// <summary>
        /// Selects default revision naming scheme if feature is not allowed
        /// </summary>
        /// <param name="entityTypeSetting">Entity type setting</param>
        private void SelectDefaultRevisionNamingSchemeIfFeatureIsNotAllowed(EntityTypeSetting entityTypeSetting)
        {
            // Schemes with per-content-type control come first, then fewer levels; e.g. (per type,
            // 2 levels), (not per type, 1 level), (per type, 1 level) sort to (per type, 1), (per
            // type, 2), (not per type, 1). List.Sort gives ties no fixed order.
            var revisionNamingSchemeList = serverDataProvider.GetRevisionNamingSchemeManager().FindRevisionNamingSchemeList(entityTypeSetting.EntityContentTypeGuid).ToList();
            revisionNamingSchemeList.Sort((x, y) =>
            {
                if (x.Inner.GetControlPerContentType() && !y.Inner.GetControlPerContentType())
                {
                    return -1;
                }

                if (!x.Inner.GetControlPerContentType() && y.Inner.GetControlPerContentType())
                {
                    return 1;
                }

                int xLevelCount = x.Inner.GetLevelCount();
                int yLevelCount = y.Inner.GetLevelCount();

                if (xLevelCount != yLevelCount)
                {
                    return xLevelCount.CompareTo(yLevelCount);
                }

                return 0;
            });

            // Null when the content type has no schemes.
            entityTypeSetting.RevisionNamingScheme.Value = revisionNamingSchemeList.FirstOrDefault();
        }

        /// <summary>
        /// Updates component unique field
        /// </summary>
        /// <param name="oldUniqueField">Old unique field</param>
        /// <param name="newUniqueField">New unique field</param>
        private void UpdateComponentUniqueField(string oldUniqueField = "", string newUniqueField = "")
        {
            // Prefers the old field, then the new one, then "Name", then the first available; e.g.
            // old "MPN" present gives "MPN", old missing and new "PartNo" present gives "PartNo".
            // An empty list leaves the value null.
            var uniqueFieldList = Settings.GetAvailableUniqueFieldList();
            var value = string.Empty;

            if (!string.IsNullOrEmpty(oldUniqueField))
            {
                value = uniqueFieldList.FirstOrDefault(i => Utils.IsSameText(i, oldUniqueField));
            }

            if (string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(newUniqueField))
            {
                value = uniqueFieldList.FirstOrDefault(i => Utils.IsSameText(i, newUniqueField));
            }

            if (string.IsNullOrEmpty(value))
            {
                value = uniqueFieldList.Contains("Name") ? "Name" : uniqueFieldList.FirstOrDefault();
            }

            Settings.ComponentUniqueField = new ValueSettingsString(value);
        }

        /// <summary>
        /// Gets auto mapped part choice mapping list
        /// </summary>
        public List<PartChoiceMapping> GetAutoMappedPartChoiceMappingList(List<string> parameterNameList)
        {
            var result = new List<PartChoiceMapping>();

            // Both detectors run over the names and their grouped results are flattened; supplier
            // detections come first with the first constructor flag true, manufacturer ones follow
            // with it false.
            var supplierPartChoiceList = new PartChoiceFieldsDetectorSupplier().Do(parameterNameList).SelectMany(i => i).ToList();
            result.AddRange(supplierPartChoiceList.Select(item => new PartChoiceMapping(true, false, item.Name, item.PartNumber)).ToList());

            var manufacturerPartChoiceList = new PartChoiceFieldsDetectorManufacturer().Do(parameterNameList).SelectMany(i => i).ToList();
            result.AddRange(manufacturerPartChoiceList.Select(item => new PartChoiceMapping(false, false, item.Name, item.PartNumber)).ToList());

            return result;
        }

        /// <summary>
        /// Gets suitable parameter
        /// </summary>
        /// <param name="suitableParameterNameList">Suitable list of parameter names</param>
        /// <param name="keyParameterNameList">Key parameter name list</param>
        /// <param name="parameterNameList">Parameter name list</param>
        /// <returns>Suitable parameter name</returns>
        private string GetSuitableParameter(string[] suitableParameterNameList, List<string> keyParameterNameList, List<string> parameterNameList)
        {
            // No parameter names gives an empty string; otherwise key parameters in their order,
            // then the candidates in array order, then simply the first name. E.g. names ["Value",
            // "Voltage"] with no candidate present give "Value"; for Description "Desc" is tried
            // before "Description".
            if (!parameterNameList.Any())
            {
                return string.Empty;
            }

            if (keyParameterNameList != null)
            {
                foreach (var keyParameterName in keyParameterNameList)
                {
                    string parameterName = parameterNameList.FirstOrDefault(i => Utils.IsSameText(i, keyParameterName));
                    if (!string.IsNullOrEmpty(parameterName))
                    {
                        return parameterName;
                    }
                }
            }

            foreach (var suitableParameterName in suitableParameterNameList)
            {
                string parameterName = parameterNameList.FirstOrDefault(i => Utils.IsSameText(i, suitableParameterName));
                if (!string.IsNullOrEmpty(parameterName))
                {
                    return parameterName;
                }
            }

            return parameterNameList[0];
        }

        /// <summary>
        /// Tries to recognize a component type by value
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Component type</returns>
        private string TryRecognizeComponentTypeByCustomValue(string value)
        {
            // Empty input gives an empty string without asking the server.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // An exact server type wins; otherwise the keyword rules run in order and the first
            // match decides, e.g. "Power Resistors" gets the resistor type before "power" is
            // tested.
            var componentType = serverDataProvider.FindFullComponentTypeStrict(value);
            if (!string.IsNullOrEmpty(componentType))
            {
                return componentType;
            }

            // "res" must be a whole token between separators or string ends, e.g. "Lib_Res" or
            // "RES-SMD" but not "Fresh".
            if (value.IndexOf("resistor", StringComparison.OrdinalIgnoreCase) >= 0 || IsComponentTypeExists("res", value))
            {
                // Singular is tried before plural; when neither exists on the server the result is
                // null, which callers treat like an empty string.
                return serverDataProvider.FindFullComponentTypeStrict("Resistor") ?? serverDataProvider.FindFullComponentTypeStrict("Resistors");
            }

            // "cap" and "caps" count as whole tokens only, like "res" above.
            if (value.IndexOf("capacitor", StringComparison.OrdinalIgnoreCase) >= 0 || IsComponentTypeExists("cap", value) || IsComponentTypeExists("caps", value))
            {
                return serverDataProvider.FindFullComponentTypeStrict("Capacitor") ?? serverDataProvider.FindFullComponentTypeStrict("Capacitors");
            }

            if (value.IndexOf("fuse", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Fuse") ?? serverDataProvider.FindFullComponentTypeStrict("Fuses");
            }

            if (value.IndexOf("diode", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Diode") ?? serverDataProvider.FindFullComponentTypeStrict("Diodes");
            }

            if (value.IndexOf("inductor", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Inductor") ?? serverDataProvider.FindFullComponentTypeStrict("Inductors");
            }

            if (value.IndexOf("transformer", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Transformer") ?? serverDataProvider.FindFullComponentTypeStrict("Transformers");
            }

            // "tran" and "trans" count as whole tokens only.
            if (value.IndexOf("transistor", StringComparison.OrdinalIgnoreCase) >= 0 || IsComponentTypeExists("tran", value) || IsComponentTypeExists("trans", value))
            {
                return serverDataProvider.FindFullComponentTypeStrict("Transistor") ?? serverDataProvider.FindFullComponentTypeStrict("Transistors");
            }

            if (value.IndexOf("connector", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Connector") ?? serverDataProvider.FindFullComponentTypeStrict("Connectors");
            }

            // Four spellings of the crystal and oscillator type are tried in order.
            if (value.IndexOf("crystal", StringComparison.OrdinalIgnoreCase) >= 0 || value.IndexOf("oscillator", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Crystal & Oscillator") ?? serverDataProvider.FindFullComponentTypeStrict("Crystal and Oscillator") ??
                       serverDataProvider.FindFullComponentTypeStrict("Crystals & Oscillators") ?? serverDataProvider.FindFullComponentTypeStrict("Crystals and Oscillators");
            }

            if (value.IndexOf("switch", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Switch") ?? serverDataProvider.FindFullComponentTypeStrict("Switches");
            }

            if (value.IndexOf("led", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("LED") ?? serverDataProvider.FindFullComponentTypeStrict("LEDs");
            }

            if (value.IndexOf("sensor", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Sensor") ?? serverDataProvider.FindFullComponentTypeStrict("Sensors");
            }

            if (value.IndexOf("amplifier", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Amplifier") ?? serverDataProvider.FindFullComponentTypeStrict("Amplifiers");
            }

            if (value.IndexOf("memory", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Memory") ?? serverDataProvider.FindFullComponentTypeStrict("Memories");
            }

            if (value.IndexOf("processor", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Processor") ?? serverDataProvider.FindFullComponentTypeStrict("Processors");
            }

            if (value.IndexOf("interface", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Interface") ?? serverDataProvider.FindFullComponentTypeStrict("Interfaces");
            }

            // Only the exact type "Power Supply" is tried here.
            if (value.IndexOf("power", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Power Supply");
            }

            if (value.IndexOf("battery", StringComparison.OrdinalIgnoreCase) >= 0 || value.IndexOf("batteries", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return serverDataProvider.FindFullComponentTypeStrict("Battery") ?? serverDataProvider.FindFullComponentTypeStrict("Batteries");
            }

            // Empty when no rule matched, so UpdateComponentType falls back to placeholders.
            return string.Empty;
        }

        /// <summary>
        /// Tries ro recognize a component type by category
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Component type</returns>
        private string TryRecognizeComponentTypeByCategory(string value)
        {
            // An exact server type wins; otherwise the recognizer registry decides.
            var componentType = serverDataProvider.FindFullComponentTypeStrict(value);
            if (!string.IsNullOrEmpty(componentType))
            {
                return componentType;
            }

            return categoryRecognizerRegistry.TryRecognizeComponentType(value);
        }

        /// <summary>
        /// Checks whether the component type exists
        /// </summary>
        /// <param name="componentType">Component type</param>
        /// <param name="input">Input</param>
        /// <returns>Existence</returns>
        private bool IsComponentTypeExists(string componentType, string input)
        {
            // The token must be bounded by one of _ : ; space . , + - or the string ends; e.g.
            // "caps" matches "SMD Caps" but not "Capsule". The token is inserted unescaped, and
            // callers pass plain letters.
            var pattern = $@"[_:; .,+-]{componentType}[_:; .,+-]|[_:; .,+-]{componentType}$|^{componentType}[_:; .,+-]|^{componentType}$";
            return Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Creates/Updates/Removes component template according to current settings
        /// </summary>
        private void RecreateComponentTemplates()
        {
            // The library's templates are removed first so each rebuild starts empty; model
            // libraries end with none.
            componentTemplateManager.RemoveLibraryTemplates(this);

            if (Kind == TLibraryKind.ModelLibrary)
            {
                return;
            }

            // A global template becomes one existing template given by item and revision.
            if (Settings.ComponentTemplate.Action == ComponentTemplateAction.AssignGlobalComponentTemplate)
            {
                componentTemplateManager.CreateExistingTemplate(this, Settings.ComponentTemplate.ItemGuid, Settings.ComponentTemplate.RevisionGuid);
                return;
            }

            if (Settings.ComponentTemplate.Action == ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate)
            {
                // Type-based: components are grouped by type name, empty names are skipped, and
                // "None" is searched as an empty type.
                var componentTemplateParameterList = CreateComponentTemplateParameterList();

                var dataGrouping = ComponentList.GroupBy(i => i.ComponentTypeName);
                foreach (var data in dataGrouping)
                {
                    string componentType = data.Key;
                    if (string.IsNullOrEmpty(componentType))
                    {
                        continue;
                    }

                    if (Utils.IsSameText(componentType, "None"))
                    {
                        componentType = string.Empty;
                    }

                    // The largest datasheet count in the group is passed on; e.g. components with
                    // 0, 2 and 1 datasheets give 2.
                    int maxDatasheetsCount = data.Max(i => i.Datasheets.Count);

                    // An existing template is reused when the manager finds one, otherwise a new
                    // one is created; other actions create no templates.
                    bool isExists = componentTemplateManager.TryToUseExistentTemplate(this, componentType, componentTemplateParameterList, maxDatasheetsCount);
                    if (!isExists)
                    {
                        componentTemplateManager.CreateNewTemplate(this, componentType, componentTemplateParameterList, maxDatasheetsCount);
                    }
                }
            }
        }

        /// <summary>
        /// Recreates unique field in connection with changes of component template or parameters
        /// </summary>
        /// <param name="oldServerParameter">Old server parameter</param>
        /// <param name="newServerParameter">New server parameter</param>
        private void RecreateComponentUniqueField(string oldServerParameter = "", string newServerParameter = "")
        {
            // Only component libraries have a unique field.
            if (Kind != TLibraryKind.Component)
            {
                return;
            }

            // Recomputed only when the field is empty or was the old server parameter, so a field
            // the user chose on another parameter survives.
            if (string.IsNullOrEmpty(Settings.ComponentUniqueField.Value) || Utils.IsSameText(Settings.ComponentUniqueField.Value, oldServerParameter))
            {
                UpdateComponentUniqueField(oldServerParameter, newServerParameter);
            }
        }

        /// <summary>
        /// Creates component template parameter list
        /// </summary>
        /// <returns>List</returns>
        /// This method returns mapped parameters separated by source.
        private List<ComponentTemplateParameter> CreateComponentTemplateParameterList()
        {
            // The first mapping per server name wins; ID, Name, Description and mappings with
            // empty or "<Skip>" source are left out.
            var result = new List<ComponentTemplateParameter>();

            foreach (var parameterMapping in Settings.ParameterMappingList)
            {
                if (string.IsNullOrEmpty(parameterMapping.ServerParameter) ||
                    Utils.IsSameText(parameterMapping.ServerParameter, "ID") ||
                    Utils.IsSameText(parameterMapping.ServerParameter, "Name") ||
                    Utils.IsSameText(parameterMapping.ServerParameter, "Description") ||
                    string.IsNullOrEmpty(parameterMapping.SourceParameter) ||
                    Utils.IsSameText(parameterMapping.SourceParameter, "<Skip>"))
                {
                    continue;
                }

                if (result.FirstOrDefault(i => Utils.IsSameText(i.Name, parameterMapping.ServerParameter)) != null)
                {
                    continue;
                }

                var typeGuid = Utils.GetParameterTypeGuidByName(parameterMapping.Type);
                result.Add(new ComponentTemplateParameter(parameterMapping.ServerParameter, typeGuid));
            }

            return result;
        }

        /// <summary>
        /// Gets component server parameter list
        /// </summary>
        /// <returns>List</returns>
        private List<string> GetRequiredComponentParameterNameList()
        {
            // Only imported, non-system mappings with a source, other than ID, Name and
            // Description, and only the first per server name, become component parameters.
            var result = new List<string>();

            foreach (var parameterMapping in Settings.ParameterMappingList)
            {
                if (!parameterMapping.IsImported)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(parameterMapping.SourceParameter))
                {
                    continue;
                }

                if (parameterMapping.Source == DataSource.System)
                {
                    continue;
                }

                if (Utils.IsSameText(parameterMapping.ServerParameter, "ID"))
                {
                    continue;
                }

                if (Utils.IsSameText(parameterMapping.ServerParameter, "Name"))
                {
                    continue;
                }

                if (Utils.IsSameText(parameterMapping.ServerParameter, "Description"))
                {
                    continue;
                }

                if (result.Exists(i => Utils.IsSameText(i, parameterMapping.ServerParameter)))
                {
                    continue;
                }

                result.Add(parameterMapping.ServerParameter);
            }

            return result;
        }

        /// <summary>
        /// Creates/Updates models and components according to current settings
        /// </summary>
        private void RecreateModelsAndComponents()
        {
            // The library is removed from the model manager and its lists are cleared, so repeated
            // preparation does not add duplicates.
            modelManager.RemoveSourceLibrary(this);
            DatasheetList.Clear();
            ComponentList.Clear();
            ModelList.Clear();

            if (Kind == TLibraryKind.Component)
            {
                // At the beginning of preparing content for this library the method ResetServerFolderPathCache() must be called. Preparing content for different libraries can be volatile.
                // After changing component type, server folder path is changed, but server folder path cache does not clear. This causes crash of migration.

                CommonHelper.ResetServerFolderPathCache();

                // Type name, folder path and required names are computed once, since all
                // components share the library's type at this point.
                var componentTypeName = CommonHelper.GetComponentTypeName(this);
                var componentPath = CommonHelper.PrepareComponentPath(this, componentTypeName, serverDataProvider);
                var requiredParameterNames = GetRequiredComponentParameterNameList();

                // Reset here and set again by datasheet processing below.
                HasDatasheet = false;

                foreach (var componentData in componentDataList)
                {
                    if (isCanceled)
                    {
                        return;
                    }

                    var component = new ServerComponent(this, componentData)
                    {
                        ComponentTypeName = componentTypeName,
                        FolderPath = componentPath
                    };

                    // Parameters, datasheets and part choices are set before models; models that
                    // are not found are skipped.
                    ProcessComponentParameterMappingList(component, componentData, requiredParameterNames);
                    ProcessComponentDatasheetMappingList(component, componentData);
                    ProcessComponentPartChoiceMappingList(component, componentData);

                    foreach (var model in componentData.Models)
                    {
                        // Component libraries search by hash so equal models from different files
                        // are linked to one; model libraries pass false, so each model stands
                        // alone.
                        if (ProcessModel(componentData, model, true, out LibraryModel originalModel, out LibraryModel linkedModel))
                        {
                            component.AddModel(originalModel, linkedModel);
                        }
                    }

                    ComponentList.Add(component);
                }
            }
            else
            {
                foreach (var componentData in componentDataList)
                {
                    if (isCanceled)
                    {
                        return;
                    }

                    foreach (var model in componentData.Models)
                    {
                        if (ProcessModel(componentData, model, false, out LibraryModel originalModel, out LibraryModel linkedModel))
                        {
                            // The wrapped model is the linked one, which is the original when no
                            // hash search is made.
                            var serverModel = new ServerModel(linkedModel);
                            ModelList.Add(serverModel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes component parameter mapping list
        /// </summary>
        /// <param name="component">Server component</param>
        /// <param name="componentData">Component data</param>
        /// <param name="requiredParameterNames">Required parameter names</param>
        private void ProcessComponentParameterMappingList(ServerComponent component, ComponentData componentData, List<string> requiredParameterNames)
        {
            // ID is cleared first and filled from the mapping only when it is not generated
            // automatically.
            component.ID = string.Empty;
            if (!component.IsAutoID)
            {
                component.ID = CommonHelper.GetParameterValueByName("ID", Settings.ParameterMappingList, componentData.Parameters);
            }

            // Name and Description come through the mappings, not straight from source parameters.
            component.Name = CommonHelper.GetParameterValueByName("Name", Settings.ParameterMappingList, component.ComponentData.Parameters);
            component.Description = CommonHelper.GetParameterValueByName("Description", Settings.ParameterMappingList, component.ComponentData.Parameters);

            // The visibility of the source "Comment" is kept for the system parameter.
            if (componentData.Parameters.TryGetValue("Comment", out Parameter parameter))
            {
                var systemParameterVisibilityInfo = new SystemParameterInfo
                {
                    Name = "Comment",
                    IsVisible = parameter.IsVisible
                };

                component.SystemParameterVisibilityInfoList.Add(systemParameterVisibilityInfo);
            }

            foreach (string requiredParameterName in requiredParameterNames)
            {
                // Only names that resolve through the mappings become server parameters, built by
                // parameterFactory.
                if (CommonHelper.GetParameterInfoByName(requiredParameterName, Settings.ParameterMappingList, component.ComponentData.Parameters, out string serverParameterName, out string value, out string typeName, out bool isVisible, out bool isRequired))
                {
                    var serverParameter = parameterFactory.Create(requiredParameterName, serverParameterName, value, Utils.GetParameterTypeGuidByName(typeName), isVisible, isRequired);
                    component.Parameters.Add(serverParameter);
                }
            }
        }

        /// <summary>
        /// Processes component datasheet mapping list
        /// </summary>
        /// <param name="component">Server component</param>
        /// <param name="componentData">Component data</param>
        private void ProcessComponentDatasheetMappingList(ServerComponent component, ComponentData componentData)
        {
            foreach (var datasheetMapping in Settings.DatasheetMappingList)
            {
                // Both description and URL must exist and be non-empty.
                if (componentData.Parameters.TryGetValue(datasheetMapping.DescriptionParameter, out Parameter descriptionParameter) && !string.IsNullOrEmpty(descriptionParameter.Value) && componentData.Parameters.TryGetValue(datasheetMapping.URLParameter, out Parameter urlParameter) && !string.IsNullOrEmpty(urlParameter.Value))
                {
                    // A datasheet with the same description and URL is reused.
                    var datasheet = DatasheetList.FirstOrDefault(i => Utils.IsSameText(i.Description, descriptionParameter.Value) && Utils.IsSameText(i.URL, urlParameter.Value));
                    if (datasheet == null)
                    {
                        bool isFile = Path.IsPathRooted(urlParameter.Value) && !urlParameter.Value.StartsWith("\\");

                        bool isAbsent = false;
                        string caption = string.Empty;
                        string fileHash = string.Empty;
                        string hash = string.Empty;
                        if (isFile)
                        {
                            // HasDatasheet reports local datasheet files even when
                            // IncludeDatasheets is off; in that case this mapping is skipped
                            // without creating a datasheet.
                            HasDatasheet = true;

                            if (!Settings.IncludeDatasheets.Value)
                            {
                                continue;
                            }

                            // A missing file is recorded as absent with empty caption and hashes.
                            isAbsent = !File.Exists(urlParameter.Value);
                            if (!isAbsent)
                            {
                                caption = Path.GetFileName(urlParameter.Value);
                                fileHash = DXP.Utils.GetFileMD5Hash(urlParameter.Value);
                                // The hash joins description, file name and content MD5, so an
                                // existing file datasheet with the same hash is reused even under
                                // another path.
                                hash = DXP.Utils.GetStringMD5Hash($"{descriptionParameter.Value}-{caption}-{fileHash}");
                                datasheet = DatasheetList.FirstOrDefault(i => i.IsFile && !string.IsNullOrEmpty(i.Hash) && i.Hash.Equals(hash, StringComparison.OrdinalIgnoreCase));
                            }
                        }

                        if (datasheet == null)
                        {
                            datasheet = new LibraryDatasheet
                            {
                                Description = descriptionParameter.Value,
                                URL = urlParameter.Value,
                                Hash = hash,
                                IsAbsent = isAbsent,
                                IsFile = isFile,
                                Caption = caption,
                                FileName = caption,
                                FileSize = (isFile && !isAbsent) ? DXP.Utils.GetRedableFileSize(urlParameter.Value) : string.Empty,
                                FileHash = fileHash
                            };

                            DatasheetList.Add(datasheet);
                        }
                    }

                    // Reused file datasheets set the flag as well.
                    if (datasheet.IsFile)
                    {
                        HasDatasheet = true;
                    }

                    // Link datasheets are always attached; file datasheets only when
                    // IncludeDatasheets is on.
                    if (Settings.IncludeDatasheets.Value || !datasheet.IsFile)
                    {
                        component.Datasheets.Add(datasheet);
                    }
                }
            }
        }

        /// <summary>
        /// Processes component part choice mapping list
        /// </summary>
        /// <param name="serverComponent">Server component</param>
        /// <param name="componentData">Component data</param>
        private void ProcessComponentPartChoiceMappingList(ServerComponent serverComponent, ComponentData componentData)
        {
            // Mappings with an empty field name, or components with an empty value in either
            // field, add nothing.
            foreach (var partChoiceMapping in Settings.PartChoiceMappingList)
            {
                if (string.IsNullOrEmpty(partChoiceMapping.NameFieldName) || string.IsNullOrEmpty(partChoiceMapping.PartNumberFieldName))
                {
                    continue;
                }

                if (!componentData.Parameters.TryGetValue(partChoiceMapping.NameFieldName, out Parameter nameParameter) || string.IsNullOrEmpty(nameParameter.Value))
                {
                    continue;
                }

                if (!componentData.Parameters.TryGetValue(partChoiceMapping.PartNumberFieldName, out Parameter partNumberParameter) || string.IsNullOrEmpty(partNumberParameter.Value))
                {
                    continue;
                }

                var partChoiceSource = new PartChoiceSourceInfo(nameParameter.Value, partNumberParameter.Value);

                // Supplier and manufacturer choices go to separate lists, and a pair already in
                // its list is not added twice.
                var sourceList = partChoiceMapping.IsSupplierData ? serverComponent.PartChoiceLists.SupplierPartChoiceList : serverComponent.PartChoiceLists.ManufacturerPartChoiceList;
                if (!sourceList.Exists(i => Utils.IsSameText(i.Name, partChoiceSource.Name) && Utils.IsSameText(i.PartNumber, partChoiceSource.PartNumber)))
                {
                    sourceList.Add(partChoiceSource);
                }
            }
        }

        /// <summary>
        /// Processes model
        /// </summary>
        /// <param name="componentData">Component data</param>
        /// <param name="model">Model</param>
        /// <param name="isFindByHash">Whether search should be by hash</param>
        /// <param name="originalModel">Original model</param>
        /// <param name="linkedModel">Linked model</param>
        /// <returns>Existence</returns>
        private bool ProcessModel(ComponentData componentData, ComponentModel model, bool isFindByHash, out LibraryModel originalModel, out LibraryModel linkedModel)
        {
            originalModel = null;
            linkedModel = null;

            // Simulation models use the same object as original and linked model; other model
            // types return false.
            switch (model.Type)
            {
                case ModelType.Symbol:
                    {
                        return ProcessSymbolModel(model, isFindByHash, out originalModel, out linkedModel);
                    }

                case ModelType.Footprint:
                    {
                        return ProcessFootprintModel(model, isFindByHash, out originalModel, out linkedModel);
                    }

                case ModelType.Simulation:
                    {
                        bool result = ProcessSimulationModel(componentData, model, out originalModel);
                        linkedModel = originalModel;
                        return result;
                    }
            }

            return false;
        }

        /// <summary>
        /// Finds and updates library model
        /// </summary>
        /// <param name="modelType">Model type</param>
        /// <param name="modelName">Model name</param>
        /// <param name="modelFilePath">Model file pathe</param>
        /// <param name="isRequiredByLibrary">Whether the model is required by library</param>
        /// <param name="isFindByHash">Whether search should be by hash</param>
        /// <param name="originalModel">Original model</param>
        /// <param name="linkedModel">Linked model</param>
        /// <returns>Existence</returns>
        private bool FindAndUpdateLibraryModel(ModelType modelType, string modelName, string modelFilePath, bool isRequiredByLibrary, bool isFindByHash, out LibraryModel originalModel, out LibraryModel linkedModel)
        {
            originalModel = null;
            linkedModel = null;
            // An empty file path returns false with both outs null.
            if (string.IsNullOrEmpty(modelFilePath))
            {
                return false;
            }

            // Find library model by name

            originalModel = modelManager.FindModelByName(modelFilePath, modelName);
            // A model not found by name returns false, leaving linkedModel null.
            if (originalModel == null)
            {
                return false;
            }

            // Find library model by hash

            linkedModel = isFindByHash ? (modelManager.FindModelByHash(modelFilePath, originalModel.Hash) ?? originalModel) : originalModel;
            // A different model with the same hash becomes the linked one; the original is marked
            // replaced, keeps this library as a source and is listed once among the linked model's
            // equal models.
            if (!ReferenceEquals(linkedModel, originalModel))
            {
                originalModel.IsReplaced = true;
                originalModel.AddSourceLibrary(this);

                if (!linkedModel.EqualModelList.Contains(originalModel))
                {
                    linkedModel.EqualModelList.Add(originalModel);
                }
            }

            // Required when this library needs it or another source library includes that model
            // type.
            linkedModel.AddSourceLibrary(this);
            linkedModel.IsRequired = isRequiredByLibrary || linkedModel.SourceLibraryList.Any(i => i != this && i.ModelIncluded(modelType));
            return true;
        }

        /// <summary>
        /// Processes symbol model
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="isFindByHash">Whether search should be by hash</param>
        /// <param name="originalModel">Original model</param>
        /// <param name="linkedModel">Linked model</param>
        /// <returns>Existence</returns>
        private bool ProcessSymbolModel(ComponentModel model, bool isFindByHash, out LibraryModel originalModel, out LibraryModel linkedModel)
        {
            // Required by this library when it includes symbols, which component libraries always
            // report.
            return FindAndUpdateLibraryModel(model.Type, model.Name, model.FilePath, SymbolIncluded, isFindByHash, out originalModel, out linkedModel);
        }

        /// <summary>
        /// Processes footprint model
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="isFindByHash">Whether search should be by hash</param>
        /// <param name="originalModel">Original model</param>
        /// <param name="linkedModel">Linked model</param>
        /// <returns>Existence</returns>
        private bool ProcessFootprintModel(ComponentModel model, bool isFindByHash, out LibraryModel originalModel, out LibraryModel linkedModel)
        {
            // Required by this library when it includes footprints, which component libraries
            // always report.
            return FindAndUpdateLibraryModel(model.Type, model.Name, model.FilePath, FootprintIncluded, isFindByHash, out originalModel, out linkedModel);
        }

        /// <summary>
        /// Processes simulation model
        /// </summary>
        /// <param name="componentData">Component data</param>
        /// <param name="model">Model</param>
        /// <param name="originalModel">Original model</param>
        /// <returns>Existence</returns>
        private bool ProcessSimulationModel(ComponentData componentData, ComponentModel model, out LibraryModel originalModel)
        {
            originalModel = null;

            // A non-VFS file path that is given must exist, otherwise the model is skipped; an
            // empty path passes this check.
            if (!model.IsVFSFile && !string.IsNullOrEmpty(model.FilePath) && !File.Exists(model.FilePath))
            {
                return false;
            }

            // Extended data already on the model is used as is.
            object modelData = model.ExtendedData;
            if (modelData == null)
            {
                // If model data is not loaded (if simulation file is inside component library) - read it from model library

                var symbolModel = componentData.Models.FirstOrDefault(i => i.Type == ModelType.Symbol);
                if (symbolModel != null)
                {
                    var componentModel = modelManager.FindModelByName(symbolModel.FilePath, symbolModel.Name);
                    if (componentModel != null)
                    {
                        // Otherwise the symbol's implementation with the same name and type "SIM"
                        // is used; its data is cloned and its file path set to this model's path.
                        var modelImplementation = componentModel.ImplementationList.FirstOrDefault(i => Utils.IsSameText(i.Name, model.Name) && Utils.IsSameText(i.Type, "SIM"));
                        if (modelImplementation?.Data is SimulationModelData simulationModelData)
                        {
                            var newSimulationModelData = simulationModelData.Clone() as SimulationModelData;
                            newSimulationModelData.FilePath = model.FilePath;

                            modelData = newSimulationModelData;
                        }
                    }
                }
            }

            if (modelData == null)
            {
                // A simulation model with no data at all stops preparation with an exception.
                throw new Exception("Simulation model data for model '" + model.Name + "' not created");
            }

            var collection = modelManager.GetCollection("SimulationModelLibrary.SimModel");
            // Added to the simulation model collection and marked required like symbols and
            // footprints.
            originalModel = collection.AddModel(model.Name, modelData);
            originalModel.AddSourceLibrary(this);
            originalModel.IsRequired = SimulationIncluded || originalModel.SourceLibraryList.Any(i => i != this && i.ModelIncluded(ModelType.Simulation));
            return true;
        }

        /// <summary>
        /// Updates component component type name
        /// </summary>
        private void UpdateComponentsComponentTypeName()
        {
            // All components get the library's current type name.
            var componentTypeName = CommonHelper.GetComponentTypeName(this);
            ComponentList.ForEach(i => i.ComponentTypeName = componentTypeName);
        }

        /// <summary>
        /// Updates components folder path
        /// </summary>
        private void UpdateComponentsFolderPath()
        {
            // At the beginning of preparing content for this library the method ResetServerFolderPathCache() must be called. Preparing content for different libraries can be volatile.
            // After changing component type, server folder path is changed, but server folder path cache does not clear. This causes crash of migration.

            CommonHelper.ResetServerFolderPathCache();
            // Each component's folder is computed from its own type name.
            ComponentList.ForEach(i => i.FolderPath = CommonHelper.PrepareComponentPath(this, i.ComponentTypeName, serverDataProvider));
        }

        /// <summary>
        /// Updates components when component template changed
        /// </summary>
        private void UpdateComponentsByComponentTemplate()
        {
            // At the beginning of preparing content for this library the method ResetServerFolderPathCache() must be called. Preparing content for different libraries can be volatile.
            // After changing component type, server folder path is changed, but server folder path cache does not clear. This causes crash of migration.

            CommonHelper.ResetServerFolderPathCache();

            var componentTypeName = CommonHelper.GetComponentTypeName(this);
            var componentPath = CommonHelper.PrepareComponentPath(this, componentTypeName, serverDataProvider);
            var requiredParameterNames = GetRequiredComponentParameterNameList();

            foreach (var component in ComponentList)
            {
                // After a template change IDs become automatic, type and folder are reset, and
                // system visibility and parameters are rebuilt from the new mappings.
                component.IsAutoID = true;
                component.ComponentTypeName = componentTypeName;
                component.FolderPath = componentPath;

                component.SystemParameterVisibilityInfoList.Clear();
                component.Parameters.Clear();

                ProcessComponentParameterMappingList(component, component.ComponentData, requiredParameterNames);
            }
        }

        /// <summary>
        /// Applies component template
        /// </summary>
        /// <param name="revisionGuid">Revision guid</param>
        /// <returns>Success</returns>
        private bool ApplyComponentTemplate(string revisionGuid)
        {
            // Returns false on an empty GUID or a revision the server does not return; otherwise
            // true, even without the templates feature, where only the default folder is applied.
            if (string.IsNullOrEmpty(revisionGuid))
            {
                return false;
            }

            var revision = serverDataProvider.FindOrLoadComponentTemplate(revisionGuid);
            if (revision == null)
            {
                return false;
            }

            var isComponentTemplatesAvailable = serverDataProvider.GetFeatureAllowance().ComponentTemplates;
            if (isComponentTemplatesAvailable)
            {
                bool isComponentTypeApplied = false;
                var componentTypeList = revision.GetComponentTypes();
                for (int i = 0; i < componentTypeList.GetCount(); i++)
                {
                    IComponentTemplateComponentType item = componentTypeList.Get(i);
                    // The component type comes from the entry whose name and data type are both
                    // "ComponentType"; its default value is a tag GUID resolved on the server, and
                    // the first resolvable one wins.
                    if (!Utils.IsSameText(item.GetDataType(), "ComponentType") || !Utils.IsSameText(item.GetName(), "ComponentType"))
                    {
                        continue;
                    }

                    var value = serverDataProvider.FindFullComponentTypeByTagGuid(item.GetDefaultValue());
                    if (string.IsNullOrEmpty(value))
                    {
                        continue;
                    }

                    // Marked as coming from the template and read-only as the template says.
                    Settings.ComponentType = new ValueSettingsString(value)
                    {
                        Source = DataSource.Template,
                        IsReadOnly = item.GetIsReadOnly()
                    };
                    isComponentTypeApplied = true;
                    break;
                }

                if (!isComponentTypeApplied)
                {
                    // A template with no usable component type sets "None".
                    Settings.ComponentType = new ValueSettingsString("None");
                }

                // Mappings are rebuilt so template parameters come first and library parameters
                // are matched to them.
                var templateParameterMappingDefinitionList = GetComponentTemplateParameterMappingDefinitionList(revision);
                var libraryParameterMappingDefinitionList = GetLibraryParameterMappingDefinitionList();
                CreateParameterMappingList(libraryParameterMappingDefinitionList, templateParameterMappingDefinitionList);
            }

            var entityTypeSetting = Settings.EntityTypeSettingList.FirstOrDefault(i => i.EntityType == EntityType.Component);
            if (entityTypeSetting != null)
            {
                // The template's default folder is applied; it is read-only unless the template
                // allows override, and never read-only without the feature.
                Rt_ComponentLibrary.IComponentTemplateDefaultFolder defaultFolder = revision.GetDefaultFolder();
                if (defaultFolder != null)
                {
                    entityTypeSetting.FolderPath = new ValueSettingsString(serverDataProvider.GetFolderFullPath(defaultFolder.GetDefaultFolderGUID()));
                    entityTypeSetting.FolderPath.Source = DataSource.Template;
                    entityTypeSetting.FolderPath.IsReadOnly = isComponentTemplatesAvailable ? !defaultFolder.GetAllowOverride() : false;
                }

                if (isComponentTemplatesAvailable)
                {
                    // Naming, lifecycle and revision naming come from the template only with the
                    // feature, each marked template-sourced and not user-modified.
                    Rt_ComponentLibrary.IComponentTemplateItemNamingTemplate itemNamingTemplate = revision.GetItemNamingTemplate();
                    if (itemNamingTemplate != null)
                    {
                        entityTypeSetting.NamingScheme = new ValueSettingsString(itemNamingTemplate.GetItemNamingTemplate());
                        entityTypeSetting.NamingScheme.Source = DataSource.Template;
                        entityTypeSetting.NamingScheme.IsReadOnly = !itemNamingTemplate.GetAllowOverride();
                    }

                    Rt_ComponentLibrary.IComponentTemplateLifecyleDefinition lifecycleDefinition = revision.GetLifecycleDefinition();
                    if (lifecycleDefinition != null)
                    {
                        entityTypeSetting.LifeCycleDefinition.Value = serverDataProvider.GetLifeCycleDefinitionManager().FindLifeCycleDefinition(entityTypeSetting.EntityContentTypeGuid, lifecycleDefinition.GetLifecycleDefinitionGUID());
                        entityTypeSetting.LifeCycleDefinition.Source = DataSource.Template;
                        entityTypeSetting.LifeCycleDefinition.IsReadOnly = !lifecycleDefinition.GetAllowOverride();
                        entityTypeSetting.LifeCycleDefinition.IsModifiedByUser = false;
                    }

                    Rt_ComponentLibrary.IComponentTemplateRevisionNamingScheme revisionNamingScheme = revision.GetRevisionNamingScheme();
                    if (revisionNamingScheme != null)
                    {
                        entityTypeSetting.RevisionNamingScheme.Value = serverDataProvider.GetRevisionNamingSchemeManager().FindRevisionNamingScheme(entityTypeSetting.EntityContentTypeGuid, revisionNamingScheme.GetRevisionNamingSchemeGUID());
                        entityTypeSetting.RevisionNamingScheme.Source = DataSource.Template;
                        entityTypeSetting.RevisionNamingScheme.IsReadOnly = !revisionNamingScheme.GetAllowOverride();
                        entityTypeSetting.RevisionNamingScheme.IsModifiedByUser = false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Discards component template
        /// </summary>
        private void DiscardComponentTemplate()
        {
            // Template-sourced values become user-editable copies; only sources and read-only
            // flags change, values are kept.
            Settings.ComponentType.Source = DataSource.Copy;
            Settings.ComponentType.IsReadOnly = false;

            foreach (var parameterMapping in Settings.ParameterMappingList.Where(i => i.Source == DataSource.Template))
            {
                // A mapping whose server name is one of this library's parameters becomes
                // Standard, others Copy, and none stays required.
                parameterMapping.Source = IsParameterNameExists(parameterMapping.ServerParameter) ? DataSource.Standard : DataSource.Copy;
                parameterMapping.IsRequired = false;
            }

            var entityTypeSetting = Settings.EntityTypeSettingList.FirstOrDefault(i => i.EntityType == EntityType.Component);
            if (entityTypeSetting != null)
            {
                // The component entity's naming, folder, lifecycle and revision settings are
                // released the same way.
                entityTypeSetting.NamingScheme.Source = DataSource.Copy;
                entityTypeSetting.NamingScheme.IsReadOnly = false;

                entityTypeSetting.FolderPath.Source = DataSource.Copy;
                entityTypeSetting.FolderPath.IsReadOnly = false;

                entityTypeSetting.LifeCycleDefinition.Source = DataSource.Copy;
                entityTypeSetting.LifeCycleDefinition.IsReadOnly = false;

                entityTypeSetting.RevisionNamingScheme.Source = DataSource.Copy;
                entityTypeSetting.RevisionNamingScheme.IsReadOnly = false;
            }
        }

        /// <summary>
        /// Gets component template parameter mapping definition list
        /// </summary>
        /// <param name="componentTemplate">Component template</param>
        /// <returns>List</returns>
        private List<ParameterMappingDefinition> GetComponentTemplateParameterMappingDefinitionList(IComponentTemplate componentTemplate)
        {
            var result = new List<ParameterMappingDefinition>();

            // Only mappable template parameters are taken, with type GUID and required flag from
            // the template.
            var parameterList = componentTemplate.GetParameters();
            for (int i = 0; i < parameterList.GetCount(); i++)
            {
                var templateParameter = parameterList.Get(i);

                if (templateParameter == null || !IsParameterCanBeMapped(templateParameter.GetName()))
                {
                    continue;
                }

                var definition = new ParameterMappingDefinition
                {
                    Name = templateParameter.GetName(),
                    TypeGuid = templateParameter.GetParamType(),
                    Source = DataSource.Template,
                    IsRequired = templateParameter.GetIsRequired()
                };

                result.Add(definition);
            }

            return result;
        }

        /// <summary>
        /// Updates component parameter
        /// </summary>
        /// <param name="component">Server component</param>
        /// <param name="parameterName">Parameter name</param>
        private void UpdateComponentParameter(ServerComponent component, string parameterName)
        {
            // Relies on the ID row that CreateParameterMappingList adds for component libraries;
            // "<Auto>" makes the ID automatic and empty.
            if (Utils.IsSameText(parameterName, "ID"))
            {
                var mapping = Settings.ParameterMappingList.First(i => Utils.IsSameText(i.ServerParameter, "ID"));
                component.IsAutoID = Utils.IsSameText(mapping.SourceParameter, "<Auto>");
                // Otherwise the ID is read straight from the mapped source parameter.
                component.ID = component.IsAutoID ? string.Empty : CommonHelper.GetParameterValueByName(mapping.SourceParameter, component.ComponentData.Parameters);
                return;
            }

            if (Utils.IsSameText(parameterName, "Name"))
            {
                component.Name = CommonHelper.GetParameterValueByName("Name", Settings.ParameterMappingList, component.ComponentData.Parameters);
                return;
            }

            if (Utils.IsSameText(parameterName, "Description"))
            {
                component.Description = CommonHelper.GetParameterValueByName("Description", Settings.ParameterMappingList, component.ComponentData.Parameters);
                return;
            }

            // Other parameters are updated, added or removed to match the mappings.
            var componentParameter = component.Parameters.FirstOrDefault(i => Utils.IsSameText(i.Name, parameterName));

            if (!CommonHelper.GetParameterInfoByName(parameterName, Settings.ParameterMappingList, component.ComponentData.Parameters, out var serverParameterName, out var serverParameterValue, out var serverParameterType, out var serverParameterIsVisible, out var serverParameterIsRequired))
            {
                // If parameter is not exists or has empty source name in mapping
                if (componentParameter != null)
                {
                    component.Parameters.Remove(componentParameter);
                }
            }
            else
            {
                // If parameter is exists in mapping and has not empty source name
                if (componentParameter != null)
                {
                    componentParameter.SetValueWithTypeGuid(serverParameterValue, Utils.GetParameterTypeGuidByName(serverParameterType), serverParameterName);
                    componentParameter.IsVisible = serverParameterIsVisible;
                    componentParameter.IsRequired = serverParameterIsRequired;
                }
                else
                {
                    componentParameter = parameterFactory.Create(parameterName, serverParameterName, serverParameterValue, Utils.GetParameterTypeGuidByName(serverParameterType), serverParameterIsVisible, serverParameterIsRequired);
                    component.Parameters.Add(componentParameter);
                }
            }
        }

        /// <summary>
        /// Updates components part choices
        /// </summary>
        private void UpdateComponentsPartChoices()
        {
            // Both part choice lists are rebuilt from scratch for each component.
            foreach (var component in ComponentList)
            {
                component.PartChoiceLists.SupplierPartChoiceList.Clear();
                component.PartChoiceLists.ManufacturerPartChoiceList.Clear();

                ProcessComponentPartChoiceMappingList(component, component.ComponentData);
            }
        }

        /// <summary>
        /// Updates component datasheets
        /// </summary>
        private void UpdateComponentsDatasheets()
        {
            // DatasheetList is not cleared, so existing datasheets are reused by description and
            // URL while HasDatasheet is recomputed.
            HasDatasheet = false;
            foreach (var component in ComponentList)
            {
                component.Datasheets.Clear();
                ProcessComponentDatasheetMappingList(component, component.ComponentData);
            }
        }

        /// <summary>
        /// Recognizes component category
        /// </summary>
        /// <param name="componentData">Component data</param>
        /// <param name="designatorToComponentTypeMapList">Designator to component type map list</param>
        /// <param name="isComponentType">Whether recognized element is a component type</param>
        /// <returns>Category name</returns>
        private string RecognizeComponentCategory(ComponentData componentData, List<Tuple<string, string, string>> designatorToComponentTypeMapList, out bool isComponentType)
        {
            // A non-empty group parameter value takes precedence; e.g. group "Category" with value
            // "Diodes" gives category "Diodes", flagged as a component type.
            if (Settings.Splitting.IsParameterGrouping && !string.IsNullOrEmpty(Settings.Splitting.GroupParameterName))
            {
                if (componentData.Parameters.TryGetValue(Settings.Splitting.GroupParameterName, out var parameter) && !string.IsNullOrEmpty(parameter.Value))
                {
                    isComponentType = true;
                    return parameter.Value;
                }
            }

            if (Settings.Splitting.IsCustomDesignatorMapping)
            {
                if (!string.IsNullOrEmpty(componentData.Designator))
                {
                    // A designator matches by prefix on the '?' form or exactly; e.g. with mapping
                    // "R", designator "R?" matches by prefix, "R" exactly, and "RN?" not at all.
                    var designatorMap =  designatorToComponentTypeMapList.FirstOrDefault(i => (!string.IsNullOrEmpty(i.Item2) && Utils.IsStartsWithText(componentData.Designator, i.Item2)) || Utils.IsSameText(componentData.Designator, i.Item1));
                    if (designatorMap != null)
                    {
                        isComponentType = true;
                        return designatorMap.Item3;
                    }
                }
            }

            isComponentType = false;
            // The registry's result is a category, not a component type.
            return categoryRecognizerRegistry.Recognize(componentData);
        }

        /// <summary>
        /// Creates designator to component type map list
        /// </summary>
        /// <param name="designatorMapList">Designator map list</param>
        /// <returns>List of tuples: designator, designator with '?', component type</returns>
        private List<Tuple<string, string, string>> CreateDesignatorToComponentTypeMapList(List<CustomDesignatorMapping> designatorMapList)
        {
            var result = new List<Tuple<string, string, string>>();

            // Entries with empty type or designators are skipped; designators are split on commas,
            // trimmed and de-duplicated, and the first entry owning a designator wins.
            foreach (var designatorMap in designatorMapList)
            {
                var componentType = designatorMap.ComponentType?.Trim();
                var designators = designatorMap.Designators?.Trim();

                if (string.IsNullOrEmpty(componentType) || string.IsNullOrEmpty(designators))
                {
                    continue;
                }

                var designatorList = designators.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Trim()).Where(i => !string.IsNullOrEmpty(i)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                foreach (var designator in designatorList)
                {
                    if (result.Exists(i => Utils.IsSameText(i.Item1, designator)))
                    {
                        continue;
                    }

                    // The second item is the designator plus '?' unless it already ends in '?',
                    // then null; e.g. "R, C?" gives ("R", "R?", type) and ("C?", null, type).
                    string designatorWithQuestionSign = designator.Last() == '?' ? null : (designator + '?');
                    var designators2 = new Tuple<string, string, string>(designator, designatorWithQuestionSign, componentType);
                    result.Add(designators2);
                }
            }

            return result;
        }

        /// <summary>
        /// Marks settings as custom
        /// </summary>
        private void MarkSettingsAsCustom()
        {
            // The single place in this class that sets Custom.
            Settings.Kind = SettingsKind.Custom;
        }

        /// <summary>
        /// Updates files and settings
        /// </summary>
        private void UpdateContent()
        {
            // Resetting the flag forces PrepareContent to rebuild, unless the library is
            // cancelled.
            isContentPrepared = false;
            PrepareContent();
        }

        /// <summary>
        /// Updates has model flags
        /// </summary>
        private void UpdateHasModelFlags()
        {
            // Computed from component data, so they reflect loaded models only after
            // LoadComponentModels.
            HasSymbolModel = componentDataList.Any(i => i.HasSchModel);
            HasFootprintModel = componentDataList.Any(i => i.HasPcbModel);
            HasSimulationModel = componentDataList.Any(i => i.HasSimModel);
        }

        #endregion

        #region event DoXXX methods

        /// <summary>
        /// Raises settings restored event
        /// </summary>
        private void DoSettingsRestored()
        {
            // With no subscribers nothing is raised; the other Do methods work the same way.
            SettingsRestoredEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises component type changed event
        /// </summary>
        private void DoComponentTypeChanged()
        {
            ComponentTypeChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises component template changed event
        /// </summary>
        private void DoComponentTemplateChanged()
        {
            ComponentTemplateChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises component parameters changed event
        /// </summary>
        private void DoComponentParametersChanged()
        {
            ComponentParametersChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises component part choices changed event
        /// </summary>
        private void DoComponentPartChoicesChanged()
        {
            ComponentPartChoicesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises entity included changed event
        /// </summary>
        private void DoEntityIncludedChanged()
        {
            EntityIncludedChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises entity folder path changed event
        /// </summary>
        private void DoEntityFolderPathChanged()
        {
            EntityFolderPathChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises entity include datasheet changed event
        /// </summary>
        private void DoIncludeDatasheetChanged()
        {
            IncludeDatasheetChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region public properties

        /// <summary>
        /// Library object id
        /// </summary>
        public LibraryMigratorEntityId ObjectId => LibraryMigratorEntityId.Library;

        /// <summary>
        /// Migration directory service
        /// </summary>
        public IMigrationDirectoryService MigrationDirectoryService { get; }

        /// <summary>
        /// Library data
        /// </summary>
        public ILibraryData LibraryData { get; }

        /// <summary>
        /// Sub library data
        /// </summary>
        public ISubLibraryData SubLibraryData { get; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Native name
        /// </summary>
        public string NativeName { get; }

        /// <summary>
        /// Readable name
        /// </summary>
        public string ReadableName { get; }

        /// <summary>
        /// Table name
        /// </summary>
        public string TableName { get; }

        /// <summary>
        /// Library type
        /// </summary>
        public TLibraryType Type { get; }

        /// <summary>
        /// Readable library type
        /// </summary>
        public string ReadableType
        {
            // Computed from FilePath on each read.
            get { return GetReadableType(); }
        }

        /// <summary>
        /// Group parameter name
        /// </summary>
        public string GroupParameterName { get; }

        /// <summary>
        /// Native component type name
        /// </summary>
        public string NativeComponentTypeName { get; private set; }

        /// <summary>
        /// Kind
        /// </summary>
        public TLibraryKind Kind { get; set; }

        /// <summary>
        /// File path
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Category name
        /// </summary>
        /// When the value of this property is null - this is root library.
        /// When the value of this property is not null - this is child library.
        public string Category { get; }

        /// <summary>
        /// Child library list
        /// </summary>
        public List<ILibrary> ChildLibraryList { get; }

        /// <summary>
        /// Violation list
        /// </summary>
        public List<ViolationLibraryBase> ViolationList { get; }

        /// <summary>
        /// Component data count
        /// </summary>
        public int ComponentDataCount
        {
            get
            {
                // Zero until component data is loaded and again after Clear.
                return componentDataList.Count;
            }
        }

        /// <summary>
        /// Component list
        /// </summary>
        public List<ServerComponent> ComponentList { get; }

        /// <summary>
        /// ComponentModel list
        /// </summary>
        public List<ServerModel> ModelList { get; }

        /// <summary>
        /// Settings
        /// </summary>
        public LibrarySettings Settings { get; set; }

        /// <summary>
        /// Datasheet list
        /// </summary>
        public List<LibraryDatasheet> DatasheetList { get; }

        /// <summary>
        /// Key parameter name list
        /// </summary>
        public List<string> KeyParameterNameList { get; }

        /// <summary>
        /// Parameter name list
        /// </summary>
        public List<string> ParameterNameList { get; }

        /// <summary>
        /// Component type
        /// </summary>
        public ValueSettingsString ComponentType
        {
            get { return Settings.ComponentType; }
            set
            {
                // Null is ignored.
                if (value == null)
                {
                    return;
                }

                var newValue = value;

                // An empty value becomes "None", keeping the flags of the given value.
                if (string.IsNullOrEmpty(newValue.Value))
                {
                    newValue = new ValueSettingsString("None") { IsModifiedByUser = value.IsModifiedByUser, IsReadOnly = value.IsReadOnly, Source = value.Source };
                }

                // An equal value changes nothing and raises no event.
                if (newValue.Equals(Settings.ComponentType))
                {
                    return;
                }

                // "None" skips the character check; other names with forbidden characters throw.
                if (!CommonHelper.IsAvailableComponentTypeName(newValue.Value) && !Utils.IsSameText(newValue.Value, "None"))
                {
                    throw new Exception("The following characters are not permitted: */?><\"|");
                }

                Settings.ComponentType = newValue;
                MarkSettingsAsCustom();

                // Components get the new type name, type-based templates are rebuilt, and folders
                // are recomputed only when the component folder path refers to the component type.
                UpdateComponentsComponentTypeName();
                if (Settings.ComponentTemplate.Action == ComponentTemplateAction.AssignComponentTypeBasedSuitableComponentTemplate)
                {
                    RecreateComponentTemplates();
                }

                var entityTypeSetting = Settings.GetEntityTypeSetting(EntityType.Component);
                if (entityTypeSetting != null && CommonHelper.IsRelatedPathToComponentType(entityTypeSetting.FolderPath.Value))
                {
                    UpdateComponentsFolderPath();
                }

                DoComponentTypeChanged();
            }
        }

        /// <summary>
        /// Component template
        /// </summary>
        public ValueSettingsComponentTemplate ComponentTemplate
        {
            get
            {
                return Settings.ComponentTemplate;
            }
            set
            {
                // Null or an equal value is ignored.
                if (value == null || value.Equals(Settings.ComponentTemplate))
                {
                    return;
                }

                // Read before the overwrite: whether the previous template was global.
                bool isComponentTemplateChanged = Settings.ComponentTemplate != null && Settings.ComponentTemplate.Action == ComponentTemplateAction.AssignGlobalComponentTemplate;
                Settings.ComponentTemplate = value;
                MarkSettingsAsCustom();
                RecreateComponentTemplates();

                if (value.Action == ComponentTemplateAction.AssignGlobalComponentTemplate)
                {
                    // Components are refreshed only if the template could be applied.
                    if (ApplyComponentTemplate(value.RevisionGuid))
                    {
                        UpdateComponentsByComponentTemplate();
                    }
                }
                else
                {
                    // Leaving a global template releases the template-sourced settings.
                    if (isComponentTemplateChanged)
                    {
                        DiscardComponentTemplate();
                    }
                }

                DoComponentTemplateChanged();
            }
        }

        /// <summary>
        /// Parameter mapping list
        /// </summary>
        public List<ParameterMapping> ParameterMappingList
        {
            get { return Settings.ParameterMappingList; }
        }

        /// <summary>
        /// Component naming scheme
        /// </summary>
        public ValueSettingsString ComponentNamingScheme
        {
            get { return GetEntityNamingScheme(EntityType.Component); }
            set { SetEntityNamingScheme(EntityType.Component, value); }
        }

        /// <summary>
        /// Component folder path
        /// </summary>
        public ValueSettingsString ComponentFolderPath
        {
            get { return GetEntityFolderPath(EntityType.Component); }
            set
            {
                // A changed component folder path recomputes each component's folder.
                if (SetEntityFolderPath(LibraryMigrator.Contracts.EntityType.Component, value))
                {
                    UpdateComponentsFolderPath();
                    DoEntityFolderPathChanged();
                }
            }
        }

        /// <summary>
        /// Component revision naming scheme
        /// </summary>
        public RevisionNamingScheme ComponentRevisionNamingScheme
        {
            get { return GetEntityRevisionNamingScheme(EntityType.Component); }
            set { SetEntityRevisionNamingScheme(EntityType.Component, value); }
        }

        /// <summary>
        /// Component lifecycle definition
        /// </summary>
        public LifeCycleDefinition ComponentLifeCycleDefinition
        {
            get { return GetEntityLifeCycleDefinition(EntityType.Component); }
            set { SetEntityLifeCycleDefinition(EntityType.Component, value); }
        }

        /// <summary>
        /// Component unique field
        /// </summary>
        public ValueSettingsString ComponentUniqueField
        {
            get { return Settings.ComponentUniqueField; }
            set
            {
                // A new unique field is marked as modified by the user.
                if (value == null || value.Equals(Settings.ComponentUniqueField))
                {
                    return;
                }

                Settings.ComponentUniqueField = value;
                Settings.ComponentUniqueField.IsModifiedByUser = true;
                MarkSettingsAsCustom();
            }
        }

        /// <summary>
        /// Component template naming scheme
        /// </summary>
        public ValueSettingsString ComponentTemplateNamingScheme
        {
            get { return GetEntityNamingScheme(EntityType.ComponentTemplate); }
            set { SetEntityNamingScheme(EntityType.ComponentTemplate, value); }
        }

        /// <summary>
        /// ComponentTemplate folder path
        /// </summary>
        public ValueSettingsString ComponentTemplateFolderPath
        {
            get { return GetEntityFolderPath(EntityType.ComponentTemplate); }
            set
            {
                if (SetEntityFolderPath(EntityType.ComponentTemplate, value))
                {
                    DoEntityFolderPathChanged();
                }
            }
        }

        /// <summary>
        /// ComponentTemplate revision naming scheme
        /// </summary>
        public RevisionNamingScheme ComponentTemplateRevisionNamingScheme
        {
            get { return GetEntityRevisionNamingScheme(EntityType.ComponentTemplate); }
            set { SetEntityRevisionNamingScheme(EntityType.ComponentTemplate, value); }
        }

        /// <summary>
        /// ComponentTemplate lifecycle definition
        /// </summary>
        public LifeCycleDefinition ComponentTemplateLifeCycleDefinition
        {
            get { return GetEntityLifeCycleDefinition(EntityType.ComponentTemplate); }
            set { SetEntityLifeCycleDefinition(EntityType.ComponentTemplate, value); }
        }

        /// <summary>
        /// Symbol included
        /// </summary>
        public bool SymbolIncluded
        {
            // Component libraries report every model type as included, whatever the settings say.
            get { return Kind == TLibraryKind.Component || GetEntityIncluded(EntityType.Symbol); }
            set
            {
                if (SetEntityIncluded(EntityType.Symbol, value))
                {
                    // Requirements are updated only when the value really changed.
                    UpdateModelsRequirement(ModelType.Symbol, value);
                    DoEntityIncludedChanged();
                }
            }
        }

        /// <summary>
        /// Symbol naming scheme
        /// </summary>
        public ValueSettingsString SymbolNamingScheme
        {
            get { return GetEntityNamingScheme(LibraryMigrator.Contracts.EntityType.Symbol); }
            set { SetEntityNamingScheme(LibraryMigrator.Contracts.EntityType.Symbol, value); }
        }

        /// <summary>
        /// Symbol folder path
        /// </summary>
        public ValueSettingsString SymbolFolderPath
        {
            get { return GetEntityFolderPath(EntityType.Symbol); }
            set
            {
                if (SetEntityFolderPath(EntityType.Symbol, value))
                {
                    DoEntityFolderPathChanged();
                }
            }
        }

        /// <summary>
        /// Symbol revision naming scheme
        /// </summary>
        public RevisionNamingScheme SymbolRevisionNamingScheme
        {
            get { return GetEntityRevisionNamingScheme(EntityType.Symbol); }
            set { SetEntityRevisionNamingScheme(EntityType.Symbol, value); }
        }

        /// <summary>
        /// Symbol lifecycle definition
        /// </summary>
        public LifeCycleDefinition SymbolLifeCycleDefinition
        {
            get { return GetEntityLifeCycleDefinition(EntityType.Symbol); }
            set { SetEntityLifeCycleDefinition(EntityType.Symbol, value); }
        }

        /// <summary>
        /// Footprint included
        /// </summary>
        public bool FootprintIncluded
        {
            get { return Kind == TLibraryKind.Component || GetEntityIncluded(EntityType.Footprint); }
            set
            {
                if (SetEntityIncluded(EntityType.Footprint, value))
                {
                    UpdateModelsRequirement(ModelType.Footprint, value);
                    DoEntityIncludedChanged();
                }
            }
        }

        /// <summary>
        /// Footprint naming scheme
        /// </summary>
        public ValueSettingsString FootprintNamingScheme
        {
            get { return GetEntityNamingScheme(EntityType.Footprint); }
            set { SetEntityNamingScheme(EntityType.Footprint, value); }
        }

        /// <summary>
        /// Footprint folder path
        /// </summary>
        public ValueSettingsString FootprintFolderPath
        {
            get { return GetEntityFolderPath(EntityType.Footprint); }
            set
            {
                if (SetEntityFolderPath(EntityType.Footprint, value))
                {
                    DoEntityFolderPathChanged();
                }
            }
        }

        /// <summary>
        /// Footprint revision naming scheme
        /// </summary>
        public RevisionNamingScheme FootprintRevisionNamingScheme
        {
            get { return GetEntityRevisionNamingScheme(EntityType.Footprint); }
            set { SetEntityRevisionNamingScheme(EntityType.Footprint, value); }
        }

        /// <summary>
        /// Footprint lifecycle definition
        /// </summary>
        public LifeCycleDefinition FootprintLifeCycleDefinition
        {
            get { return GetEntityLifeCycleDefinition(EntityType.Footprint); }
            set { SetEntityLifeCycleDefinition(EntityType.Footprint, value); }
        }

        /// <summary>
        /// Simulation included
        /// </summary>
        public bool SimulationIncluded
        {
            get { return Kind == TLibraryKind.Component || GetEntityIncluded(EntityType.Simulation); }
            set
            {
                if (SetEntityIncluded(EntityType.Simulation, value))
                {
                    UpdateModelsRequirement(ModelType.Simulation, value);
                    DoEntityIncludedChanged();
                }
            }
        }

        /// <summary>
        /// Simulation naming scheme
        /// </summary>
        public ValueSettingsString SimulationNamingScheme
        {
            get { return GetEntityNamingScheme(EntityType.Simulation); }
            set { SetEntityNamingScheme(EntityType.Simulation, value); }
        }

        /// <summary>
        /// Simulation folder path
        /// </summary>
        public ValueSettingsString SimulationFolderPath
        {
            get { return GetEntityFolderPath(EntityType.Simulation); }
            set
            {
                if (SetEntityFolderPath(EntityType.Simulation, value))
                {
                    DoEntityFolderPathChanged();
                }
            }
        }

        /// <summary>
        /// Simulation revision naming scheme
        /// </summary>
        public RevisionNamingScheme SimulationRevisionNamingScheme
        {
            get { return GetEntityRevisionNamingScheme(EntityType.Simulation); }
            set { SetEntityRevisionNamingScheme(EntityType.Simulation, value); }
        }

        /// <summary>
        /// Simulation lifecycle definition
        /// </summary>
        public LifeCycleDefinition SimulationLifeCycleDefinition
        {
            get { return GetEntityLifeCycleDefinition(EntityType.Simulation); }
            set { SetEntityLifeCycleDefinition(EntityType.Simulation, value); }
        }

        /// <summary>
        /// Has symbol model
        /// </summary>
        public bool HasSymbolModel { get; private set; }

        /// <summary>
        /// Has footprint model
        /// </summary>
        public bool HasFootprintModel { get; private set; }

        /// <summary>
        /// Has simulation model
        /// </summary>
        public bool HasSimulationModel { get; private set; }

        /// <summary>
        /// Include datasheets
        /// </summary>
        public bool IncludeDatasheets
        {
            get { return Settings.IncludeDatasheets.Value; }
            set
            {
                // An unchanged value does nothing; otherwise datasheets are rebuilt and the value
                // is marked as modified by the user.
                if (value == Settings.IncludeDatasheets.Value)
                {
                    return;
                }

                Settings.IncludeDatasheets = new ValueSettingsBool(value);
                Settings.IncludeDatasheets.IsModifiedByUser = true;
                MarkSettingsAsCustom();
                UpdateComponentsDatasheets();
                DoIncludeDatasheetChanged();
            }
        }

        /// <summary>
        /// Has datasheet files
        /// </summary>
        public bool HasDatasheet { get; private set; }

        /// <summary>
        /// Part choice field map list
        /// </summary>
        public List<PartChoiceMapping> PartChoiceMappingList
        {
            get { return Settings.PartChoiceMappingList; }
        }

        /// <summary>
        /// Can be released
        /// </summary>
        public bool CanBeReleased
        {
            get
            {
                // Only library-level Error or Critical violations block release here.
                return !ViolationList.Any(i => i.Level == ViolationLevel.Error || i.Level == ViolationLevel.Critical);
            }
        }

        /// <summary>
        /// Violation configurations
        /// </summary>
        public List<ViolationSettingsBase> ViolationConfigList
        {
            get
            {
                return Settings.ViolationList;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Gets entity fields and features
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns>Entity fields and features</returns>
        private bool GetEntityIncluded(EntityType entityType)
        {
            // No setting for the entity type means not included.
            var typeSettings = Settings.GetEntityTypeSetting(entityType);

            if (typeSettings == null)
            {
                return false;
            }

            return typeSettings.IsIncluded.Value;
        }

        /// <summary>
        /// Sets entity included
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <param name="value">Value</param>
        /// <returns>Changed</returns>
        private bool SetEntityIncluded(EntityType entityType, bool value)
        {
            var typeSettings = Settings.GetEntityTypeSetting(entityType);

            // Returns whether the value changed, so callers only update on a real change.
            if (typeSettings == null || value == typeSettings.IsIncluded.Value)
            {
                return false;
            }

            typeSettings.IsIncluded = new ValueSettingsBool(value);
            typeSettings.IsIncluded.IsModifiedByUser = true;
            MarkSettingsAsCustom();

            return true;
        }

        /// <summary>
        /// Gets entity fields and features
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns>Entity fields and features</returns>
        private ValueSettingsString GetEntityFolderPath(EntityType entityType)
        {
            return Settings.GetEntityTypeSetting(entityType)?.FolderPath;
        }

        /// <summary>
        /// Sets entity folder path
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <param name="value">Value</param>
        /// <returns>Changed</returns>
        private bool SetEntityFolderPath(EntityType entityType, ValueSettingsString value)
        {
            if (value == null)
            {
                return false;
            }

            // Whitespace-only values throw, and so do values that
            // CommonHelper.IsAvailableFolderPath rejects; null and equal values return false.
            if (string.IsNullOrEmpty(value.Value?.Trim()))
            {
                throw new Exception("Value cannot be empty");
            }

            if (!CommonHelper.IsAvailableFolderPath(value.Value, true))
            {
                throw new Exception("The following characters are not permitted: */?><\"|");
            }

            var typeSettings = Settings.GetEntityTypeSetting(entityType);

            if (typeSettings == null || value.Equals(typeSettings.FolderPath))
            {
                return false;
            }

            typeSettings.FolderPath = value;
            typeSettings.FolderPath.IsModifiedByUser = true;
            MarkSettingsAsCustom();

            return true;
        }

        /// <summary>
        /// Gets entity naming scheme
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns>Entity naming scheme</returns>
        private ValueSettingsString GetEntityNamingScheme(EntityType entityType)
        {
            return Settings.GetEntityTypeSetting(entityType)?.NamingScheme;
        }

        /// <summary>
        /// Sets entity naming scheme
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <param name="value">Value</param>
        /// <returns>Changed</returns>
        private bool SetEntityNamingScheme(EntityType entityType, ValueSettingsString value)
        {
            if (value == null)
            {
                return false;
            }

            // Empty values throw; no character check is made for naming schemes.
            if (string.IsNullOrEmpty(value.Value?.Trim()))
            {
                throw new Exception("Value cannot be empty");
            }

            var typeSettings = Settings.GetEntityTypeSetting(entityType);

            if (typeSettings == null || value.Equals(typeSettings.NamingScheme))
            {
                return false;
            }

            typeSettings.NamingScheme = value;
            typeSettings.NamingScheme.IsModifiedByUser = true;
            MarkSettingsAsCustom();

            return true;
        }

        /// <summary>
        /// Gets entity revision naming scheme
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns>Entity revision naming scheme</returns>
        private RevisionNamingScheme GetEntityRevisionNamingScheme(EntityType entityType)
        {
            return Settings.GetEntityTypeSetting(entityType)?.RevisionNamingScheme.Value;
        }

        /// <summary>
        /// Sets entity revision naming scheme
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <param name="value">Value</param>
        /// <returns>Changed</returns>
        private bool SetEntityRevisionNamingScheme(EntityType entityType, RevisionNamingScheme value)
        {
            if (value == null)
            {
                return false;
            }

            var typeSettings = Settings.GetEntityTypeSetting(entityType);

            // Compared with ==, so an equal value returns false and changes nothing.
            if (typeSettings == null || value == typeSettings.RevisionNamingScheme.Value)
            {
                return false;
            }

            typeSettings.RevisionNamingScheme.Value = value;
            typeSettings.RevisionNamingScheme.IsModifiedByUser = true;
            MarkSettingsAsCustom();

            return true;
        }

        /// <summary>
        /// Gets entity lifecycle definition
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <returns>Entity lifecycle definition</returns>
        private LifeCycleDefinition GetEntityLifeCycleDefinition(EntityType entityType)
        {
            return Settings.GetEntityTypeSetting(entityType)?.LifeCycleDefinition.Value;
        }

        /// <summary>
        /// Sets entity lifecycle definition
        /// </summary>
        /// <param name="entityType">Entity type</param>
        /// <param name="value">Value</param>
        /// <returns>Changed</returns>
        private bool SetEntityLifeCycleDefinition(EntityType entityType, LifeCycleDefinition value)
        {
            if (value == null)
            {
                return false;
            }

            var typeSettings = Settings.GetEntityTypeSetting(entityType);

            // Compared with ==, like the revision naming scheme setter.
            if (typeSettings == null || value == typeSettings.LifeCycleDefinition.Value)
            {
                return false;
            }

            typeSettings.LifeCycleDefinition.Value = value;
            typeSettings.LifeCycleDefinition.IsModifiedByUser = true;
            MarkSettingsAsCustom();

            return true;
        }

        #endregion

        /// <summary>
        /// Parameters mapping info
        /// </summary>
        private class ParametersMappingInfo
        {
            /// <summary>
            /// Template parameter mapping definition
            /// </summary>
            public ParameterMappingDefinition TemplateParameter { get; }

            /// <summary>
            /// Library parameter mapping definition
            /// </summary>
            public ParameterMappingDefinition LibraryParameter { get; set; }

            /// <summary>
            /// Initializes an instance of the LibraryMigrator.Engine.Library.ParametersMappingInfo class
            /// </summary>
            /// <param name="templateParameter">Template parameter mapping definition</param>
            /// <param name="libraryParameter">Library parameter mapping definition</param>
            public ParametersMappingInfo(ParameterMappingDefinition templateParameter, ParameterMappingDefinition libraryParameter)
            {
                // Pairs a template definition with at most one library definition, which
                // CreateParameterMappingList fills in later.
                TemplateParameter = templateParameter;
                LibraryParameter = libraryParameter;
            }
        }
    }
}
