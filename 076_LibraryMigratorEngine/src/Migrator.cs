/*
 * Migrates component libraries into a server vault in one run driven by RunAsync. It first
 * rewrites in-memory model data and computes template hashes, then finds what already exists on
 * the server and reserves Item IDs and GUIDs for everything still to be released. It then creates
 * folders and component types, and finally releases component templates, models, datasheets and
 * components in batches. Later steps read the GUIDs, HRIDs and folder GUIDs that earlier steps
 * write onto the shared library, model, template and datasheet objects, so the steps must keep
 * their order. Progress and report rows leave through the five handlers given to the constructor,
 * Stop raises StopException at CheckStopped points, and per-library component release failures
 * only set hasErrors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Interfaces;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using static Basic.DotNetHelpers;
using DXP;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.ComponentTemplateManager;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.ModelManager;
using LibraryMigrator.Engine.ModelManager.Types;
using LibraryMigrator.Engine.Report;
using PartCatalog.Contracts;
using PartCatalog.Contracts.Data;
// using Rt_U2BCommon; -- a host namespace declared nowhere here; none of its types is used
using ManufacturerPart = Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart;
using Utils = LibraryMigrator.Contracts.Utils;

namespace LibraryMigrator.Engine
{
    public partial class Migrator
    {
        #region ReseachMetric

        /// <summary>
        /// Feature names passed to the CommonHelper tracking calls at the end of the class. The
        /// attempt name is logged when a run starts, and one of the Canceled, Failure or Success
        /// names is logged when it ends. MigrationDuration names the timer that is started with the
        /// attempt, then stopped on normal completion or cancelled when an exception escapes.
        /// </summary>
        private const string FeatureNameMigrationDuration = "MigrationDuration";
        private const string FeatureNameMigrationLibraryAttempt = "Migration.Library.Attempt";
        private const string FeatureNameMigrationLibraryCanceled = "Migration.Library.Canceled";
        private const string FeatureNameMigrationLibraryFailure = "Migration.Library.Failure";
        private const string FeatureNameMigrationLibrarySuccess = "Migration.Library.Success";

        #endregion

        #region Private data

        /// <summary>
        /// Folder parameter names written by SetFolderAttributes. The three Template* names tie a
        /// component folder to the released template of its components. Only CTemplateRevisionGUID
        /// is checked to decide whether the set is already present, because all three are added
        /// together.
        /// </summary>
        private const string CTemplateVaultGUID = "TemplateVaultGUID";
        private const string CTemplateItemGUID = "TemplateItemGUID";
        private const string CTemplateRevisionGUID = "TemplateRevisionGUID";
        /// <summary>
        /// Folder parameter holding the component naming scheme. SetFolderAttributes adds it when
        /// it is missing and fills its default value when that value is empty.
        /// </summary>
        private const string CNamingScheme = "$$!NAMING_SCHEME!$$";
        /// <summary>
        /// CConfigureVisibilityOnAdd is set to True on folders whose components have visible
        /// parameters. CFmtParameterVisibility is formatted with each such parameter name, so a
        /// visible parameter named Value yields ParameterVisibility_Value.
        /// </summary>
        private const string CConfigureVisibilityOnAdd = "ConfigureVisibilityOnAdd";
        private const string CFmtParameterVisibility = "ParameterVisibility_{0}";
        /// <summary>
        /// Prefix for column visibility folder parameters. A folder that already has any parameter
        /// starting with it is treated as configured and gets no new column entries.
        /// </summary>
        private const string FolderParamColumnVisibility = "ColumnVisibility_";
        /// <summary>
        /// Subfolder name combined with a component folder path to hold datasheet items, so a
        /// component in Parts\Caps puts its datasheets under Parts\Caps\Datasheets.
        /// </summary>
        private const string FolderNameDatasheets = "Datasheets";
        /// <summary>
        /// Both names are appended to the column visibility list of component folders. Comment is
        /// also the only hidden schematic parameter that UpdateSchComponentParameters keeps, and it
        /// is the first parameter of every template built by CreateComponentTemplate.
        /// </summary>
        private const string ComponentParamLifeCycle = "LifeCycle";
        private const string ComponentParamComment = "Comment";

        /// <summary>
        /// Vault read once from the server data provider. Every folder, item, revision, link and
        /// release call in this class goes through it.
        /// </summary>
        private Rt_EDMS.IEDMS_Vault vault;
        private IServerDataProvider serverDataProvider;
        /// <summary>
        /// Design data server used to give each new revision its initial revision ID before the
        /// revision HRID is built from that ID.
        /// </summary>
        private Rt_EDesignData.IEDesignDataInterface designData;
        /// <summary>
        /// Running counter behind ReportData.Id. CreateReportData increments it before use, so the
        /// first entry of a Migrator instance gets 1.
        /// </summary>
        private int reportDataId;
        /// <summary>
        /// Set by Stop and read only by CheckStopped. Nothing in this class resets it, so after
        /// Stop every later checkpoint throws.
        /// </summary>
        private bool isStopped = false;
        /// <summary>
        /// Holds libraries of every kind. Steps filter by Kind: some skip tlkTarget libraries,
        /// while others keep only tlkSource libraries.
        /// </summary>
        private List<ILibrary> libraryList;
        private LibraryModelManager modelManager;
        private LibraryComponentTemplateManager componentTemplateManager;
        private IPartProvider partProvider;
        /// <summary>
        /// Set when a source library fails during component release. RunAsync clears it at the
        /// start and turns it into the 'Released with errors' end message. Methods that declare
        /// their own local hasErrors do not touch this field.
        /// </summary>
        private bool hasErrors;

        /// <summary>
        /// Callbacks supplied by the caller. Each Throw* method checks its handler for null, so any
        /// of them may be left out.
        /// </summary>
        private EventHandler<UpdateReportEventArgs> handleUpdateReport;
        private EventHandler<EntityMigrationProgressEventArgs> handleEntityMigrationProgress;
        private EventHandler<BeginMigrationEventArgs> handleBeginMigration;
        private EventHandler<EndMigrationEventArgs> handleEndMigration;
        private EventHandler<UpdateMigrationProgressEventArgs> handleUpdateMigrationProgress;
        /// <summary>
        /// Progress state. FireNextProgressEvent advances the index, the description follows the
        /// latest general report entry, and InitProgressHandler computes the total once before the
        /// begin event sends it.
        /// </summary>
        private int currentProgressItemIndex;
        private string currentProgressItemDescription;
        private int totalProgressItemCount;

        #endregion Private data

        #region Public data
        #endregion Public data

        #region Constructors

        /// <summary>
        /// Stores the collaborators and callbacks without checking them. The design data server is
        /// fetched here and the vault is read from serverDataProvider, so serverDataProvider must
        /// not be null.
        /// </summary>
        public Migrator(List<ILibrary> libraryList, LibraryModelManager modelManager, LibraryComponentTemplateManager componentTemplateManager, IServerDataProvider serverDataProvider, IPartProvider partProvider,
            EventHandler<UpdateReportEventArgs> handleUpdateReport,
            EventHandler<EntityMigrationProgressEventArgs> handleEntityMigrationProgress,
            EventHandler<BeginMigrationEventArgs> handleBeginMigration,
            EventHandler<EndMigrationEventArgs> handleEndMigration,
            EventHandler<UpdateMigrationProgressEventArgs> handleUpdateMigrationProgress)
        {
            this.libraryList = libraryList;
            this.modelManager = modelManager;
            this.componentTemplateManager = componentTemplateManager;
            this.serverDataProvider = serverDataProvider;
            this.partProvider = partProvider;
            this.handleUpdateReport = handleUpdateReport;
            this.handleEntityMigrationProgress = handleEntityMigrationProgress;
            this.handleBeginMigration = handleBeginMigration;
            this.handleEndMigration = handleEndMigration;
            this.handleUpdateMigrationProgress = handleUpdateMigrationProgress;
            this.designData = ServerHelper.GetEDesignDataServer();
            this.vault = serverDataProvider.Vault;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Runs the whole migration once and reports the outcome through the end event. It returns
        /// false only when an exception escapes, including the StopException raised after Stop.
        /// Component release failures inside a library only set hasErrors, so the method still
        /// returns true while the end event carries 'Released with errors'.
        /// </summary>
        public async Task<bool> RunAsync()
        {
            hasErrors = false;

            // The progress total must be computed before the begin event, because
            // ThrowBeginMigrationEvent sends totalProgressItemCount to the caller.
            InitProgressHandler();

            ThrowBeginMigrationEvent();

            try
            {
                // Logs the attempt and starts the duration timer. Exactly one of the two
                // TrackFeatureMigrationEnd overloads closes the timer, depending on whether the
                // steps below throw.
                TrackFeatureMigrationBegin();

                try
                {
                    // Step order matters. Template hashes and model entities are prepared first,
                    // then Item IDs and GUIDs are reserved, and then template folders are created.
                    // Templates and models must exist before components are released, because
                    // components link to their revision GUIDs.
                    PrepareDataToProcessing(libraryList, modelManager, componentTemplateManager);

                    await GenerateItemsHrids(libraryList, modelManager, componentTemplateManager);
                    await CreateGeneralFolderStructure(libraryList);
                    await CreateComponentTypesAndTemplates(libraryList);

                    // Models are released before components because ReleaseComponents only adds
                    // revision links for models whose IsReleased flag is set.
                    await ReleaseModelList(modelManager);
                    await ReleaseComponentList(libraryList);

                    TrackFeatureMigrationEnd(hasErrors);
                }
                catch (Exception e)
                {
                    // The inner catch only records the cancel or failure metric and rethrows. The
                    // outer catch then turns the exception message into a failed end event.
                    TrackFeatureMigrationEnd(e);
                    throw;
                }

                // Sent only when every step finished without an exception, even if hasErrors was
                // set along the way.
                SendCompletedNotification();

                // hasErrors true gives isSucceed false with the log hint as the message. Otherwise
                // isSucceed is true and the message is empty.
                var errorMessage = hasErrors ? "Released with errors. See details in Log." : string.Empty;
                ThrowEndMigrationEvent(!hasErrors, errorMessage);
                return true;
            }
            catch (Exception e)
            {
                ThrowEndMigrationEvent(false, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Requests cancellation only. Work stops at the next CheckStopped call, so a server batch
        /// that is already executing runs to completion first.
        /// </summary>
        public void Stop()
        {
            this.isStopped = true;
        }

        #endregion Public methods

        #region Private methods

        #region Progress

        /// <summary>
        /// Estimates the number of progress units the run will report. Example: one source library
        /// with datasheets on, components typed A, A and B, and one pending datasheet, plus two
        /// models and one template to release, gives 2 + 2 distinct types + 3 components + 1
        /// datasheet + 2 + 1 = 11.
        /// </summary>
        private void InitProgressHandler()
        {
            currentProgressItemIndex = 0;
            totalProgressItemCount = 2;

            var srcLibraryList = libraryList.Where(i => i.Kind == TLibraryKind.tlkSource);
            foreach (var library in srcLibraryList)
            {
                // Empty type names are left out of the type count. Every component counts once,
                // whether or not it can be released.
                totalProgressItemCount += library.ComponentList.Select(i => i.ComponentTypeName).Where(j => !string.IsNullOrEmpty(j)).Distinct().Count();
                totalProgressItemCount += library.ComponentList.Count;
                if (library.Settings.IncludeDatasheets.Value)
                {
                    // Datasheets count only when the library includes datasheets, and only those
                    // that must be released and are not yet released.
                    totalProgressItemCount += library.DatasheetList.Where(i => i.IsMustBeReleased && !i.IsReleased).Count();
                }
            }

            // This uses the same Undefined model list that FillModelListToGenerateHrids and
            // ThrowEndMigrationEvent read, counting only models flagged IsMustBeReleased.
            totalProgressItemCount += modelManager.GetModelList(ModelLibraryType.Undefined).Where(i => i.IsMustBeReleased).Count();
            totalProgressItemCount += componentTemplateManager.TemplateList.Where(i => i.IsMustBeReleased).Count();
        }

        /// <summary>
        /// Advances the progress index by count and reports it. Batch steps pass the batch size, so
        /// a batch of 200 components moves the index by 200 in one event.
        /// </summary>
        private void FireNextProgressEvent(int count = 1)
        {
            currentProgressItemIndex += count;
            ThrowUpdateMigrationProgressEvent();
        }

        #endregion

        // Component template hash with parameters
        private string GetComponentTemplateHash(string vaultGuid, string componentTypeName, List<ComponentTemplateParameter> parameterList, int datasheetCount,
            string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid, string componentNamingTemplate)
        {
            // Builds a fingerprint of a template from the same values CreateComponentTemplate
            // writes: vault, type, life cycle, revision naming, naming template, version, the
            // Comment and Description parameters, each parameter, and the datasheet link pairs.
            // Released templates are later found on the server by this hash, so the two methods
            // must change together.
            var dataItemList = new List<string>
            {
                $"VaultGuid={vaultGuid}",
                $"ComponentTypeName={componentTypeName}",
                $"LifeCycleDefinitionGuid={lifeCycleDefinitionGuid}",
                $"RevisionNamingSchemeGuid={revisionNamingSchemeGuid}",
                $"ItemNamingTemplate={componentNamingTemplate}",
                "Version=2.0.2",
                "Comment=",
                "Description=",
            };

            // Values stay empty because templates carry no default values. Only parameter names
            // and type GUIDs affect the hash, written as Name(TypeGuid)=.
            foreach (var parameter in parameterList)
            {
                dataItemList.Add($"{parameter.Name}({parameter.TypeGuid})=");
            }

            // A datasheetCount of 2 adds ComponentLink1Description, ComponentLink1URL,
            // ComponentLink2Description and ComponentLink2URL.
            for (var i = 1; i <= datasheetCount; i++)
            {
                dataItemList.Add($"ComponentLink{i}Description=");
                dataItemList.Add($"ComponentLink{i}URL=");
            }

            // Sorting makes the result independent of parameter order, so the same parameters
            // listed in a different order produce the same hash.
            dataItemList.Sort();
            // The sorted entries are joined with '|' and hashed with DXP.Utils.GetStringMD5Hash.
            return DXP.Utils.GetStringMD5Hash(string.Join("|", dataItemList));
        }

        #region Data prepare

        /// <summary>
        /// Must run before any server lookup. Template hashes have to be set before
        /// GenerateItemsHrids searches for released templates by hash. Symbol and footprint
        /// entities are rewritten here so that the release uses the updated data.
        /// </summary>
        private void PrepareDataToProcessing(List<ILibrary> libraryList, LibraryModelManager libraryModelManager,
            LibraryComponentTemplateManager componentTemplateManager)
        {
            CalculateComponentTemplatesHash(libraryList, componentTemplateManager);
            UpdateSchModelParameters(libraryModelManager);
            UpdatePcbModelParameters(libraryModelManager);
        }

        /// <summary>
        /// Hashes only templates that are new (not IsExistent) and must be released. Each uses the
        /// settings of the library whose priority source list it came from.
        /// </summary>
        private void CalculateComponentTemplatesHash(List<ILibrary> libraryList, LibraryComponentTemplateManager componentTemplateManager)
        {
            foreach (var library in libraryList)
            {
                var componentTemplates = componentTemplateManager.GetPrioritySourceLibraryTemplateList(library as Library).Where(i => !i.IsExistent && i.IsMustBeReleased).ToList();
                if (componentTemplates.Any())
                {
                    // The component entity type setting is required. FirstOrDefault gives null
                    // when it is missing, and the next line then throws.
                    var setting = library.Settings.EntityTypeSettingList.FirstOrDefault(i => i.EntityType == EntityType.ceComponent);

                    // A missing life cycle definition or revision naming scheme gives a null GUID,
                    // which interpolates as an empty value in the hash string.
                    var lifeCycleDefinitionGuid = setting.LifeCycleDefinition.Value?.Guid;
                    var revisionNamingSchemeGuid = setting.RevisionNamingScheme.Value?.Guid;

                    var componentNamingTemplate = CommonHelper.GetComponentNamingScheme(library);

                    foreach (var componentTemplate in componentTemplates)
                    {
                        componentTemplate.Hash = GetComponentTemplateHash(vault.GetVaultGUID(), componentTemplate.ComponentTypeName, componentTemplate.ParameterList, componentTemplate.DatasheetCount, lifeCycleDefinitionGuid, revisionNamingSchemeGuid, componentNamingTemplate);
                    }
                }
            }
        }

        /// <summary>
        /// Applies UpdateSchComponentParameters to every schematic model that must be released.
        /// Models whose EntityData is not an ISch_Component are left as they are.
        /// </summary>
        private void UpdateSchModelParameters(LibraryModelManager libraryModelManager)
        {
            var schModels = libraryModelManager.GetModelList(ModelLibraryType.Sch).Where(i => i.IsMustBeReleased).ToList();
            foreach (var schModel in schModels)
            {
                if (schModel.EntityData is Rt_Schematic.ISch_Component component)
                {
                    UpdateSchComponentParameters(schModel, component);
                }
            }
        }

        /// <summary>
        /// Applies UpdatePcbComponentParameters to every footprint model that must be released.
        /// Models whose EntityData is not an IPCB_LibComponent are left as they are.
        /// </summary>
        private void UpdatePcbModelParameters(LibraryModelManager libraryModelManager)
        {
            var pcbModels = libraryModelManager.GetModelList(ModelLibraryType.Pcb).Where(i => i.IsMustBeReleased).ToList();
            foreach (var pcbModel in pcbModels)
            {
                if (pcbModel.EntityData is RT_PCB.IPCB_LibComponent component)
                {
                    UpdatePcbComponentParameters(pcbModel, component);
                }
            }
        }

        /// <summary>
        /// Prepares a symbol for release. The library reference and description are set from the
        /// model, and hidden parameters other than Comment are removed. Every remaining parameter,
        /// including a hidden Comment, keeps its name but loses its text.
        /// </summary>
        private void UpdateSchComponentParameters(LibraryModel model, Rt_Schematic.ISch_Component component)
        {
            component.SetState_LibReference(model.Name);
            component.SetState_ComponentDescription(model.Description);

            var deleteItemList = new List<Rt_Schematic.ISch_Parameter>();

            // The iterator is filtered to parameter objects only. It is destroyed in finally, even
            // when a parameter call throws.
            var iterator = component.SchIterator_Create();
            try
            {
                var objectSet = new Rt_Schematic.TObjectSet(Rt_Schematic.TObjectId.eParameter);
                iterator.AddFilter_ObjectSet(ref objectSet);

                var parameter = iterator.FirstSchObject() as Rt_Schematic.ISch_Parameter;
                while (parameter != null)
                {
                    // Hidden parameters are only collected here. They are removed after the
                    // iterator is destroyed, so the walk never changes the set it is walking
                    // through.
                    if (parameter.GetState_IsHidden() && !Utils.IsSameText(parameter.GetState_Name(), ComponentParamComment))
                    {
                        deleteItemList.Add(parameter);
                    }
                    else
                    {
                        parameter.SetState_Text(string.Empty); // include "Comment" hidden
                    }
                    parameter = iterator.NextSchObject() as Rt_Schematic.ISch_Parameter;
                }
            }
            finally
            {
                component.SchIterator_Destroy(ref iterator);
            }

            foreach (var item in deleteItemList)
            {
                component.RemoveSchObject(item);
            }
        }

        /// <summary>
        /// Footprints only get their pattern name and description from the model. Their parameters
        /// are not touched.
        /// </summary>
        private void UpdatePcbComponentParameters(LibraryModel model, RT_PCB.IPCB_LibComponent component)
        {
            component.SetState_Pattern(model.Name);
            component.SetState_Description(model.Description);
        }

        #endregion

        #region ComponentType and ComponentTemplate release

        /// <summary>
        /// For each library that is not a target, first creates the component type tags its
        /// components use. Then, when CommonHelper.IsNeedCreateTemplates allows, it releases that
        /// library's templates. Types come first so that CreateComponentTemplate can find a type
        /// tag by name.
        /// </summary>
        private async Task CreateComponentTypesAndTemplates(List<ILibrary> libraryList)
        {
            CheckStopped();

            foreach (var library in libraryList)
            {
                CheckStopped();

                if (library.Kind == TLibraryKind.tlkTarget)
                    continue;

                CreateComponentTypes(library.ComponentList, library.ReadableName);

                if (CommonHelper.IsNeedCreateTemplates(library))
                {
                    CheckStopped();

                    var componentTemplates = componentTemplateManager.GetPrioritySourceLibraryTemplateList(library as Library);
                    if (componentTemplates.Any())
                    {
                        await ReleaseComponentTemplates(library, componentTemplates, library.ReadableName);
                    }
                }
            }
        }

        #endregion ComponentType release

        #region Item Hrids generate

        /// <summary>
        /// Creates or reuses the folder at folderPath and returns its GUID. A null folder is turned
        /// into an exception whose text starts with infoMessage. The report entry shows success for
        /// a new folder and 'Already created' for an existing one.
        /// </summary>
        private async Task<string> CreateGeneralFolder(string folderPath, string targetFolderType, string rootFolderType, string infoMessage)
        {
            var reportData = CreateReportData(infoMessage, folderPath, string.Empty, string.Empty, type: ReportMessageType.rmkDetails);

            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);
                // The tuple's second value is false when a folder at that path already existed and
                // was reused rather than created.
                var (folder, isCreated) = await ServerHelper.CreateFolderWithType(vault, folderPath, targetFolderType, rootFolderType);
                if (folder == null)
                    throw new Exception($"{infoMessage} error");

                if (isCreated)
                {
                    reportData.SetStateSuccess();
                }
                else
                {
                    reportData.SetStateCustom("Already created. Used existing.");
                }

                return folder.GetGUID();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Reserves identities for everything that will be released. The Fill methods first drop
        /// items already on the server and group the rest by resolved naming scheme. The Generate
        /// methods then request one batch of Item IDs per scheme and assign new uppercase GUIDs.
        /// Any failure, such as getting too few IDs, ends the whole migration.
        /// </summary>
        private async Task GenerateItemsHrids(List<ILibrary> libraryList, LibraryModelManager libraryModelManager, LibraryComponentTemplateManager componentTemplateManager)
        {
            CheckStopped();

            var reportData = CreateReportData("Generate Item ID list", type: ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                // Groups are keyed case-insensitively, so schemes that differ only in letter case
                // share one ID request.
                var componentAutoHridGroupList = new Dictionary<string, List<ServerComponent>>(StringComparer.OrdinalIgnoreCase);
                // Components with user-given IDs keep their ID and only receive new item and
                // revision GUIDs.
                var componentUserHridList = new List<ServerComponent>();
                var componentTemplateHridGroupList = new Dictionary<string, List<ComponentTemplate>>(StringComparer.OrdinalIgnoreCase);
                var datasheetHridList = new Dictionary<string, List<LibraryDatasheet>>(StringComparer.OrdinalIgnoreCase);
                var modelHridGroupList = new Dictionary<string, List<LibraryModel>>(StringComparer.OrdinalIgnoreCase);

                FillComponentListToGenerateHrids(libraryList, componentAutoHridGroupList, componentUserHridList);
                await FillComponentTemplateListToGenerateHrids(libraryList, componentTemplateManager, componentTemplateHridGroupList);
                await FillDatasheetListToGenerateHrids(libraryList, datasheetHridList);
                await FillModelListToGenerateHrids(libraryModelManager, modelHridGroupList);

                GenerateComponentHridList(componentAutoHridGroupList, componentUserHridList);
                GenerateComponentTemplateHridList(componentTemplateHridGroupList);
                GenerateDatasheetHridList(datasheetHridList, libraryList);
                GenerateModelHridList(modelHridGroupList);

                // The whole step counts as a single progress unit, however many items received
                // IDs.
                reportData.SetStateSuccess();
                FireNextProgressEvent();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Takes releasable components of every library that is not a target. Auto-ID components
        /// are grouped under their resolved naming scheme, and the rest go to the user list.
        /// Example: three auto-ID components whose schemes resolve to the same string form one
        /// group of three, which later costs one server request.
        /// </summary>
        private void FillComponentListToGenerateHrids(List<ILibrary> libraryList, Dictionary<string, List<ServerComponent>> autoHridGroupList, List<ServerComponent> userHridList)
        {
            var srcLibraryList = libraryList.Where(i => i.Kind != TLibraryKind.tlkTarget);
            foreach (var library in srcLibraryList)
            {
                var componentList = library.ComponentList.Where(i => i.CanBeReleased).ToList();
                foreach (var component in componentList)
                {
                    if (component.IsAutoID)
                    {
                        var namingScheme = CommonHelper.GetResolvedComponentNamingScheme(library, component, serverDataProvider);

                        List<ServerComponent> itemList;
                        if (!autoHridGroupList.TryGetValue(namingScheme, out itemList))
                        {
                            itemList = new List<ServerComponent>();
                            autoHridGroupList.Add(namingScheme, itemList);
                        }

                        itemList.Add(component);
                    }
                    else
                    {
                        userHridList.Add(component);
                    }
                }
            }
        }

        /// <summary>
        /// Collects new templates that must be released, marks those already on the server using
        /// their hash, and groups only the still unreleased ones by resolved naming scheme.
        /// </summary>
        private async Task FillComponentTemplateListToGenerateHrids(List<ILibrary> libraryList, LibraryComponentTemplateManager componentTemplateManager, Dictionary<string, List<ComponentTemplate>> hridGroupList)
        {
            foreach (var library in libraryList)
            {
                var templateList = componentTemplateManager.GetPrioritySourceLibraryTemplateList(library as Library).Where(i => !i.IsExistent && i.IsMustBeReleased).ToList();
                if (templateList.Any())
                {
                    // Must run before the IsReleased filter below. It fills the item GUID,
                    // revision GUID and HRID of templates already on the server, so those
                    // templates get no new ID.
                    await FindReleasedComponentTemplates(templateList);

                    var releasingTemplateList = templateList.Where(i => !i.IsReleased).ToList();
                    foreach (var template in releasingTemplateList)
                    {
                        var namingScheme = CommonHelper.GetResolvedComponentTemplateNamingScheme(library, template, serverDataProvider);

                        List<ComponentTemplate> itemList;
                        if (!hridGroupList.ContainsKey(namingScheme))
                        {
                            itemList = new List<ComponentTemplate>();
                            hridGroupList.Add(namingScheme, itemList);
                        }
                        else
                        {
                            itemList = hridGroupList[namingScheme];
                        }

                        itemList.Add(template);
                    }
                }
            }
        }

        /// <summary>
        /// Only source libraries that include datasheets take part. Within each, datasheets found
        /// on the server by hash are excluded from ID generation.
        /// </summary>
        private async Task FillDatasheetListToGenerateHrids(List<ILibrary> libraryList, Dictionary<string, List<LibraryDatasheet>> hridGroupList)
        {
            var srcLibraryList = libraryList.Where(i => i.Kind == TLibraryKind.tlkSource);
            foreach (var library in srcLibraryList)
            {
                if (library.Settings.IncludeDatasheets.Value == false)
                    continue;

                await FindReleasedDatasheets(library.DatasheetList);

                // Only datasheets that are files and are not marked absent need an item. Link
                // datasheets instead become ComponentLink parameters of the component in
                // ReleaseComponents.
                var datasheetList = library.DatasheetList.Where(datasheet => !datasheet.IsAbsent && datasheet.IsFile && !datasheet.IsReleased).ToList();
                if (datasheetList.Any())
                {
                    // All datasheets of one library share a naming scheme. Libraries whose schemes
                    // resolve to the same string are merged into one group.
                    var namingScheme = CommonHelper.GetResolvedDatasheetNamingScheme(library);

                    if (!hridGroupList.ContainsKey(namingScheme))
                    {
                        // The filtered list itself becomes the group, so a later library with the
                        // same scheme appends directly into it.
                        hridGroupList.Add(namingScheme, datasheetList);
                    }
                    else
                    {
                        hridGroupList[namingScheme].AddRange(datasheetList);
                    }
                }
            }
        }

        /// <summary>
        /// Marks models already on the server using their hash. Then, for each model still to
        /// release, it resolves the naming scheme by model type and copies the life cycle and
        /// revision naming settings from the model's priority source library.
        /// </summary>
        private async Task FillModelListToGenerateHrids(LibraryModelManager libraryModelManager, Dictionary<string, List<LibraryModel>> hridGroupList)
        {
            var modelList = libraryModelManager.GetModelList(ModelLibraryType.Undefined);
            modelList = modelList.Where(i => i.IsMustBeReleased).ToList();

            await FindReleasedModels(modelList);

            modelList = modelList.Where(i => !i.IsReleased).ToList();

            foreach (var model in modelList)
            {
                var library = model.PrioritySourceLibrary;
                string namingScheme;

                switch (model.Type)
                {
                    case ModelType.Symbol:
                        namingScheme = CommonHelper.GetResolvedSymbolNamingScheme(library, model, serverDataProvider);
                        // ConfigureModel must run here because the release methods later read
                        // model.LifeCycleDefinition.Guid and model.RevisionNamingScheme.Guid.
                        ConfigureModel(library, EntityType.ceSchematicSymbol, model);
                        break;

                    case ModelType.Footprint:
                        namingScheme = CommonHelper.GetResolvedFootprintNamingScheme(library, model, serverDataProvider);
                        ConfigureModel(library, EntityType.cePcbComponent, model);
                        break;

                    case ModelType.Simulation:
                        namingScheme = CommonHelper.GetResolvedSimulationNamingScheme(library, model, serverDataProvider);
                        ConfigureModel(library, EntityType.ceSimulationModel, model);
                        break;

                    default:
                        // Models of any other type get no naming scheme and no ID, and are left
                        // out of the groups.
                        continue;
                }

                List<LibraryModel> itemList;
                if (!hridGroupList.ContainsKey(namingScheme))
                {
                    itemList = new List<LibraryModel>();
                    hridGroupList.Add(namingScheme, itemList);
                }
                else
                {
                    itemList = hridGroupList[namingScheme];
                }

                itemList.Add(model);
            }
        }

        /// <summary>
        /// Copies the entity type's life cycle definition and revision naming scheme onto the
        /// model. When the library has no setting for that entity type, the model keeps its
        /// previous values.
        /// </summary>
        private void ConfigureModel(ILibrary library, EntityType entityType, LibraryModel model)
        {
            var setting = library.Settings.EntityTypeSettingList.FirstOrDefault(e => e.EntityType == entityType);
            if (setting != null)
            {
                model.LifeCycleDefinition = setting.LifeCycleDefinition.Value;
                model.RevisionNamingScheme = setting.RevisionNamingScheme.Value;
            }
        }

        /// <summary>
        /// Finds released templates in two steps: hash to revision GUID through
        /// FindRevisionGuidsByHash, then revision GUID to item data through
        /// FindRevisionInfosByHash. A template counts as released only when both item and revision
        /// GUIDs come back non-empty. Hashes must be distinct, since Dictionary.Add throws on a
        /// repeated key.
        /// </summary>
        private async Task FindReleasedComponentTemplates(List<ComponentTemplate> componentTemplateList)
        {
            var hashDictionary = new Dictionary<string, ComponentTemplate>();
            componentTemplateList.Where(i => !i.IsExistent).ToList().ForEach(i => hashDictionary.Add(i.Hash, i));
            // When there is nothing to look up, no server call is made.
            if (!hashDictionary.Any())
                return;
            var hashList = hashDictionary.Keys.ToList();

            var hashRevisionGuidMap = await FindRevisionGuidsByHash(hashList);
            var revisionHashGuidMapList = new List<Tuple<string, string>>();
            foreach (var item in hashRevisionGuidMap)
            {
                // Converts the map into (hash, revision GUID) pairs, the form
                // FindRevisionInfosByHash expects.
                revisionHashGuidMapList.Add(new Tuple<string, string>((string)item.Key, (string)item.Value));
            }

            var hashRevisionInfoMap = FindRevisionInfosByHash(revisionHashGuidMapList);
            foreach (var kv in hashRevisionInfoMap)
            {
                if (hashDictionary.ContainsKey(kv.Key))
                {
                    var template = hashDictionary[kv.Key];
                    template.ItemGuid = kv.Value.ItemGuid;
                    template.ItemHrid = kv.Value.ItemHrid;
                    template.RevisionGuid = kv.Value.RevisionGuid;
                    template.IsReleased = !string.IsNullOrEmpty(template.ItemGuid) && !string.IsNullOrEmpty(template.RevisionGuid);
                }
            }
        }

        /// <summary>
        /// Matches models to server revisions by ServerHash, uppercased before grouping. Several
        /// models may share one hash, and each of them receives the same revision GUID and
        /// IsReleased. Only the revision GUID is taken here, not the item GUID or HRID.
        /// </summary>
        private async Task FindReleasedModels(List<LibraryModel> libraryModelList)
        {
            var hashDictionary = new Dictionary<string, List<LibraryModel>>();
            foreach (var model in libraryModelList)
            {
                var md5Hash = model.ServerHash;
                // Models without a ServerHash cannot be matched, so they stay unreleased and get
                // new IDs later.
                if (!string.IsNullOrEmpty(md5Hash))
                {
                    var md5HashValue = md5Hash.ToUpper();

                    List<LibraryModel> itemList = null;
                    if (hashDictionary.ContainsKey(md5HashValue))
                    {
                        itemList = hashDictionary[md5HashValue];
                    }
                    else
                    {
                        itemList = new List<LibraryModel>();
                        hashDictionary.Add(md5HashValue, itemList);
                    }
                    itemList.Add(model);
                }
            }

            if (!hashDictionary.Any())
                return;
            var hashList = hashDictionary.Keys.ToList();

            var hashRevisionGuidMap = await FindRevisionGuidsByHash(hashList);
            foreach (var item in hashRevisionGuidMap)
            {
                if (hashDictionary.ContainsKey(item.Key))
                {
                    foreach (var model in hashDictionary[item.Key])
                    {
                        model.RevisionGuid = item.Value;
                        model.IsReleased = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same two-step lookup as for templates, applied to datasheets that must be released.
        /// Datasheets are keyed by Hash, so two datasheets with the same hash in one list make Add
        /// throw.
        /// </summary>
        private async Task FindReleasedDatasheets(List<LibraryDatasheet> datasheetList)
        {
            var hashDictionary = new Dictionary<string, LibraryDatasheet>();
            foreach (var item in datasheetList.Where(i => i.IsMustBeReleased))
            {
                hashDictionary.Add(item.Hash, item);
            }
            if (!hashDictionary.Any())
                return;
            var hashList = hashDictionary.Keys.ToList();

            var hashRevisionGuidMap = await FindRevisionGuidsByHash(hashList);
            var revisionHashGuidMapList = new List<Tuple<string, string>>();
            foreach (var item in hashRevisionGuidMap)
            {
                revisionHashGuidMapList.Add(new Tuple<string, string>((string)item.Key, (string)item.Value));
            }

            var hashRevisionInfoMap = FindRevisionInfosByHash(revisionHashGuidMapList);
            foreach (var kv in hashRevisionInfoMap)
            {
                if (hashDictionary.ContainsKey(kv.Key))
                {
                    var datasheet = hashDictionary[kv.Key];
                    datasheet.ItemGuid = kv.Value.ItemGuid;
                    datasheet.ItemHrid = kv.Value.ItemHrid;
                    datasheet.RevisionGuid = kv.Value.RevisionGuid;
                    datasheet.IsReleased = !string.IsNullOrEmpty(datasheet.ItemGuid) && !string.IsNullOrEmpty(datasheet.RevisionGuid);
                }
            }
        }

        /// <summary>
        /// Resolves revision GUIDs to item GUID, item HRID and revision GUID, in requests of at
        /// most 100 GUIDs joined by '|'. Example: 250 pairs produce requests after the 100th, 200th
        /// and 250th entries. Results map back to their hash by a case-insensitive GUID match. The
        /// first hash per revision wins, and a failed request simply leaves its hashes out of the
        /// result.
        /// </summary>
        private Dictionary<string, ReleasedRevisionInfo> FindRevisionInfosByHash(List<Tuple<string, string>> revisionHashGuidMapList)
        {
            var hashRevisionMap = new Dictionary<string, ReleasedRevisionInfo>();

            var revisionQueryBuilder = new StringBuilder();
            for (int i = 0; i < revisionHashGuidMapList.Count; i++)
            {
                var item = revisionHashGuidMapList[i];
                if (revisionQueryBuilder.Length > 0)
                    revisionQueryBuilder.Append("|");
                revisionQueryBuilder.Append(item.Item2);

                var rowCounter = i + 1;
                // rowCounter is 1-based, so the modulo test fires after every hundredth GUID and
                // the count test sends the last partial group.
                if (rowCounter % 100 == 0 || rowCounter == revisionHashGuidMapList.Count)
                {
                    var revisionResult = vault.GetItemRevisionsByGUID(revisionQueryBuilder.ToString(), new Rt_EDMS.TEDMS_VaultFlags(Rt_EDMS.TEDMS_VaultFlag.vfCompleteBrowse), null, null);
                    if (revisionResult.GetResult().GetSuccess())
                    {
                        var revisionList = revisionResult.GetItemRevisions().GetEnumerable<Rt_EDMS.IULB_ItemRevision>();
                        foreach (var revision in revisionList)
                        {
                            if (revision != null && !string.IsNullOrEmpty(revision.GetGUID()))
                            {
                                // Each returned revision is matched by a linear search over all
                                // pairs, ignoring case.
                                var hashRevisionGuidMap = revisionHashGuidMapList.FirstOrDefault(map => string.Equals(map.Item2, revision.GetGUID(), StringComparison.OrdinalIgnoreCase));
                                if (hashRevisionGuidMap != null && !hashRevisionMap.ContainsKey(hashRevisionGuidMap.Item1))
                                {
                                    var revisionInfo = new ReleasedRevisionInfo
                                    {
                                        ItemGuid = revision.GetItemGUID(),
                                        ItemHrid = revision.GetItemHRID(),
                                        RevisionGuid = revision.GetGUID(),
                                    };

                                    hashRevisionMap.Add(hashRevisionGuidMap.Item1, revisionInfo);
                                }
                            }
                        }
                    }

                    // A fresh builder starts the next group of up to 100 GUIDs.
                    revisionQueryBuilder = new StringBuilder();
                }
            }

            return hashRevisionMap;
        }

        /// <summary>
        /// For each naming scheme, requests as many Item IDs as the group has templates and assigns
        /// them in list order with fresh uppercase item and revision GUIDs. If the server returns
        /// fewer IDs than requested, or an empty one, the first template left without an ID throws.
        /// Example: a group of 3 with 2 IDs returned fails on the third template.
        /// </summary>
        private void GenerateComponentTemplateHridList(Dictionary<string, List<ComponentTemplate>> hridGroupList)
        {
            foreach (var namingScheme in hridGroupList.Keys)
            {
                var itemList = hridGroupList[namingScheme];
                var hridStrings = ServerHelper.GetItemHrids(vault, namingScheme, itemList.Count);

                for (var i = 0; i < itemList.Count; i++)
                {
                    var hrid = string.Empty;
                    if (i < hridStrings.GetCount())
                    {
                        hrid = hridStrings.GetItem(i);
                    }

                    var template = itemList[i];
                    if (string.IsNullOrEmpty(hrid))
                        throw new Exception($"Generate {template.Name} ({template.PrioritySourceLibrary.ReadableName}) component template Item ID error. Check the naming template settings.");

                    template.ItemHrid = hrid; // ItemHrid = hrid
                    template.ItemGuid = Guid.NewGuid().ToString().ToUpper();
                    template.RevisionGuid = Guid.NewGuid().ToString().ToUpper();
                }
            }
        }

        /// <summary>
        /// Works like the template version, but the Item ID goes into component.ID. Components with
        /// user IDs only get new item and revision GUIDs, so their release uses their own ID as the
        /// HRID.
        /// </summary>
        private void GenerateComponentHridList(Dictionary<string, List<ServerComponent>> autoHridGroupList, List<ServerComponent> userHridList)
        {
            foreach (var namingScheme in autoHridGroupList.Keys)
            {
                var itemList = autoHridGroupList[namingScheme];
                var hridStrings = ServerHelper.GetItemHrids(vault, namingScheme, itemList.Count);

                for (var i = 0; i < itemList.Count; i++)
                {
                    var hrid = string.Empty;
                    if (i < hridStrings.GetCount())
                        hrid = hridStrings.GetItem(i);

                    var component = itemList[i];
                    if (string.IsNullOrEmpty(hrid))
                        throw new Exception($"Generate {component.Name} ({component.Library.ReadableName}) component Item ID error. Check the naming template settings.");

                    component.ID = hrid; // ID = hrid
                    component.ItemGuid = Guid.NewGuid().ToString().ToUpper();
                    component.RevisionGuid = Guid.NewGuid().ToString().ToUpper();
                }
            }

            foreach (var component in userHridList)
            {
                component.ItemGuid = Guid.NewGuid().ToString().ToUpper();
                component.RevisionGuid = Guid.NewGuid().ToString().ToUpper();
            }
        }

        /// <summary>
        /// Models receive an Item ID and a new revision GUID only; no item GUID is set here. The
        /// release entity data built later uses only the revision GUID and HRID.
        /// </summary>
        private void GenerateModelHridList(Dictionary<string, List<LibraryModel>> hridGroupList)
        {
            foreach (var namingScheme in hridGroupList.Keys)
            {
                var itemList = hridGroupList[namingScheme];
                var hridStrings = ServerHelper.GetItemHrids(vault, namingScheme, itemList.Count);

                for (var i = 0; i < itemList.Count; i++)
                {
                    var hrid = string.Empty;
                    if (i < hridStrings.GetCount())
                        hrid = hridStrings.GetItem(i);

                    var model = itemList[i];

                    if (string.IsNullOrEmpty(hrid))
                        throw new Exception($"Generate {model.Name} ({model.PrioritySourceLibrary.ReadableName}) model Item ID error. Check the naming template settings.");

                    model.ItemHrid = hrid; // ItemHrid = hrid
                    model.RevisionGuid = Guid.NewGuid().ToString().ToUpper();
                }
            }
        }

        /// <summary>
        /// Works like the template version. The owning library is searched only to name it in the
        /// error message, matching the datasheet by reference within each DatasheetList.
        /// </summary>
        private void GenerateDatasheetHridList(Dictionary<string, List<LibraryDatasheet>> hridGroupList, List<ILibrary> libraryList)
        {
            foreach (var namingScheme in hridGroupList.Keys)
            {
                var itemList = hridGroupList[namingScheme];
                var hridStrings = ServerHelper.GetItemHrids(vault, namingScheme, itemList.Count);

                for (var i = 0; i < itemList.Count; i++)
                {
                    var hrid = string.Empty;
                    if (i < hridStrings.GetCount())
                        hrid = hridStrings.GetItem(i);

                    var datasheet = itemList[i];
                    if (string.IsNullOrEmpty(hrid))
                    {
                        var library = libraryList.FirstOrDefault(l => l.DatasheetList.Exists(d => d == datasheet));
                        throw new Exception($"Generate {datasheet.Description} ({library.ReadableName}) datasheet Item ID error. Check the naming template settings.");
                    }

                    datasheet.ItemHrid = hrid; // ItemHrid = hrid
                    datasheet.ItemGuid = Guid.NewGuid().ToString().ToUpper();
                    datasheet.RevisionGuid = Guid.NewGuid().ToString().ToUpper();
                }
            }
        }

        #endregion Item Hrids generate

        #region Folder creation

        /// <summary>
        /// Creates one folder per distinct template FolderPath for each library that needs
        /// templates, and stores its GUID on every template under that path.
        /// ReleaseComponentTemplates later sets FolderGUID from it. Any template with an empty path
        /// aborts the run. The two local constants are passed as the target and root folder types.
        /// </summary>
        private async Task CreateGeneralFolderStructure(List<ILibrary> libraryList)
        {
            const string CPortFoldersFooprint = "CB449B31-5EA7-460D-BA8D-03E27DE04F84";
            const string CPortFolders = "28E8A24F-56A4-4384-93B1-BEC0FB2687AD";

            var reportData = CreateReportData("Create general folder structure", type: ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                foreach (var library in libraryList)
                {
                    if (CommonHelper.IsNeedCreateTemplates(library))
                    {
                        var componentTemplates = componentTemplateManager.GetPrioritySourceLibraryTemplateList(library as Library);

                        // GroupBy compares paths case-sensitively, so paths that differ only in
                        // letter case each get their own folder call.
                        var group = componentTemplates.GroupBy(i => i.FolderPath);
                        foreach (var templateGroup in group)
                        {
                            var folderPath = templateGroup.Key;
                            if (string.IsNullOrEmpty(folderPath))
                                throw new Exception("Component template path is empty");

                            var folderGuid = await CreateGeneralFolder(folderPath, CPortFoldersFooprint, CPortFolders, $"Create component templates folder for {library.ReadableName} library");
                            foreach (var componentTemplate in templateGroup)
                            {
                                componentTemplate.FolderGuid = folderGuid;
                            }
                        }
                    }
                }

                reportData.SetStateSuccess();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        #endregion Folder creation

        #region ComponentType release

        /// <summary>
        /// Creates the type tag tree for a library and writes the leaf tag GUID onto each matching
        /// component. Names are backslash paths: for 'Passive\Resistor', tag Passive is found or
        /// added at the root (empty parent GUID), then Resistor under it, and the Resistor GUID
        /// goes on the components. Names that are empty or equal to 'None' get no type.
        /// </summary>
        private void CreateComponentTypes(List<ServerComponent> componentList, string libraryName)
        {
            var reportData = CreateReportData($"Create component types ({libraryName})", type: ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var componentTypeableList = componentList.Where(i => !string.IsNullOrEmpty(i.ComponentTypeName) && !Utils.IsSameText(i.ComponentTypeName, "None")).ToList();
                // Each distinct name is handled once and gets its own detail entry in the report.
                var componentTypes = componentTypeableList.Select(i => i.ComponentTypeName).Distinct().ToList();
                foreach (var componentType in componentTypes)
                {
                    var rptChildData = CreateReportData("Create component type", componentType, componentType, type: ReportMessageType.rmkDetails);
                    try
                    {
                        rptChildData.SetStateInProgress();
                        UpdateReport(rptChildData);

                        var isNew = false;
                        // Trim removes only outer whitespace. Empty segments from leading or
                        // doubled backslashes are skipped, so '\Passive\\Resistor' gives the same
                        // two levels.
                        var pathItemList = componentType.Trim().Split('\\');
                        Rt_EDMS.IULB_Tag folderTag = null;
                        Rt_EDMS.IULB_Tag parentFolderTag = null;
                        foreach (var pathItem in pathItemList)
                        {
                            if (!string.IsNullOrEmpty(pathItem))
                            {
                                var parentTagGuid = parentFolderTag?.GetGUID() ?? string.Empty;
                                folderTag = serverDataProvider.FindComponentTypeTag(pathItem, parentTagGuid); // find the specific type guid if it already exists
                                if (folderTag == null)
                                {
                                    folderTag = serverDataProvider.AddComponentTypeTag(pathItem, parentTagGuid);
                                    // isNew becomes true when any level had to be created, so the
                                    // entry reports success instead of 'Already created'.
                                    isNew = true;
                                }

                                parentFolderTag = folderTag;
                            }
                        }

                        // folderTag stays null only when every segment was empty, and then no
                        // component receives a type GUID.
                        if (folderTag != null)
                        {
                            foreach (var component in componentTypeableList)
                            {
                                if (Utils.IsSameText(component.ComponentTypeName, componentType))
                                {
                                    component.ComponentTypeGuid = folderTag.GetGUID();
                                }
                            }
                        }

                        if (isNew)
                        {
                            rptChildData.SetStateSuccess();
                        }
                        else
                        {
                            rptChildData.SetStateCustom("Already created. Used existing.");
                        }
                    }
                    catch (Exception exception)
                    {
                        rptChildData.SetStateError(exception.Message);
                        UpdateReport(rptChildData);
                        throw;
                    }
                }

                reportData.SetStateSuccess();
                // Each library adds one progress unit for the whole type step, however many types
                // it has.
                FireNextProgressEvent();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        #endregion ComponentType release

        #region Model release

        /// <summary>
        /// Releases schematic symbols, then footprints, then simulation models. Each kind finishes
        /// before the next one starts.
        /// </summary>
        private async Task ReleaseModelList(LibraryModelManager libraryModelManager)
        {
            await ReleaseModelListByType(libraryModelManager, ModelLibraryType.Sch);
            await ReleaseModelListByType(libraryModelManager, ModelLibraryType.Pcb);
            await ReleaseModelListByType(libraryModelManager, ModelLibraryType.Simulation);
        }

        /// <summary>
        /// Folders are created first because the release entity data reads each model's FolderGuid.
        /// </summary>
        private async Task ReleaseModelListByType(LibraryModelManager libraryModelManager, ModelLibraryType type)
        {
            CheckStopped();

            var modelList = libraryModelManager.GetModelList(type).Where(i => i.IsMustBeReleased).ToList();
            if (modelList.Any())
            {
                await CreateModelsFolderStructure(modelList); // create folders and fill folder guids in model list
                ReleaseModels(modelList, GetLibraryModelTypeByModelLibraryType(type));
            }
        }

        /// <summary>
        /// Maps the model library kind to a model type. Undefined, or any other value, throws.
        /// </summary>
        private ModelType GetLibraryModelTypeByModelLibraryType(ModelLibraryType type)
        {
            switch (type)
            {
                case ModelLibraryType.Sch:
                    return ModelType.Symbol;

                case ModelLibraryType.Pcb:
                    return ModelType.Footprint;

                case ModelLibraryType.Simulation:
                    return ModelType.Simulation;

                default:
                    throw new Exception("Unknown model library type");
            }
        }

        #endregion Model release

        #region Component release

        /// <summary>
        /// Releases each source library's releasable components in its own report block. A failure
        /// inside one library is reported, sets hasErrors, and the loop moves on to the next
        /// library. Only StopException is rethrown, which ends the run.
        /// </summary>
        private async Task ReleaseComponentList(List<ILibrary> libraryList)
        {
            CheckStopped();

            var srcLibraryList = libraryList.Where(i => i.Kind == TLibraryKind.tlkSource).ToList();
            foreach (var srcLibrary in srcLibraryList)
            {
                CheckStopped();

                var reportData = CreateReportData($"Migrate {srcLibrary.ReadableName} library", type: ReportMessageType.rmkGeneral);

                try
                {
                    reportData.SetStateInProgress();
                    UpdateReport(reportData);

                    // Components that cannot be released are reported together with their
                    // violations and counted as progress, but they are never released.
                    var skipedComponentList = srcLibrary.ComponentList.Where(i => !i.CanBeReleased).ToList();
                    if (skipedComponentList.Any())
                    {
                        SendDataToReport("Select component list to skip", string.Empty, string.Empty, $"Component count: {skipedComponentList.Count}");
                        ReportSkippedComponentList(skipedComponentList);
                    }

                    var componentList = srcLibrary.ComponentList.Where(i => i.CanBeReleased).ToList();

                    // This count is reported even when it is zero; in that case
                    // ReleaseComponentLibrary is not called.
                    SendDataToReport("Select component list to migrate", string.Empty, string.Empty, $"Component count: {componentList.Count}");

                    if (componentList.Any())
                    {
                        await ReleaseComponentLibrary(srcLibrary, componentList);
                    }

                    reportData.SetStateSuccess();
                }
                catch (Exception e)
                {
                    reportData.SetStateError(e.Message);
                    UpdateReport(reportData);

                    // A stop request must still end the whole run, so it is rethrown. Any other
                    // error only marks the run as having errors.
                    if (e is StopException)
                        throw;

                    hasErrors = true;
                }
            }
        }

        /// <summary>
        /// Writes one warning per skipped component whose details list its error and critical
        /// violations joined by '; '. It then advances progress by the number of skipped
        /// components, because they are part of the total.
        /// </summary>
        private void ReportSkippedComponentList(List<ServerComponent> componentList)
        {
            foreach (var component in componentList)
            {
                CheckStopped();

                // Only vlError and vlCritical violations are listed; warnings and lower levels are
                // left out of the details.
                var violationsDescription = component.ViolationList.Where(i => i.Level == ViolationLevel.vlError || i.Level == ViolationLevel.vlCritical).Select(i => i.Description).ToArray();
                var eventDetails = string.Join("; ", violationsDescription);
                SendDataToReport("Component skipped", component.Name, string.Empty, eventDetails, ReportDataKind.rdkWarning);
            }

            FireNextProgressEvent(componentList.Count);
        }

        /// <summary>
        /// Groups the models still to release by FolderPath, ignoring letter case. It creates or
        /// reuses one folder per path and stores its GUID on each model of that group. Models
        /// without a FolderPath get no folder GUID. The folder type comes from the first model of a
        /// group, and groups of any other model type are skipped.
        /// </summary>
        private async Task CreateModelsFolderStructure(List<LibraryModel> modelList)
        {
            CheckStopped();

            var releasingModelList = modelList.Where(i => !i.IsReleased && i.IsMustBeReleased).ToList();
            if (!releasingModelList.Any())
                return;

            var reportData = CreateReportData("Create models folder structure", type: ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var folderPathInfoList = new Dictionary<string, List<LibraryModel>>(StringComparer.OrdinalIgnoreCase);
                foreach (var model in releasingModelList)
                {
                    var folderPath = model.FolderPath;
                    if (!string.IsNullOrEmpty(folderPath))
                    {
                        List<LibraryModel> itemList = null;
                        if (folderPathInfoList.ContainsKey(folderPath))
                        {
                            itemList = folderPathInfoList[folderPath];
                        }
                        else
                        {
                            itemList = new List<LibraryModel>();
                            folderPathInfoList.Add(folderPath, itemList);
                        }
                        itemList.Add(model);
                    }
                }

                foreach (var folderPath in folderPathInfoList.Keys)
                {
                    var folderModelList = folderPathInfoList[folderPath];
                    var firstFolderModel = folderModelList[0];
                    var folderTypeGuid = string.Empty;
                    if (firstFolderModel.Type == ModelType.Symbol)
                    {
                        folderTypeGuid = "CA9FB298-E317-11DF-B822-12313F0024A2"; // default Melnotro model folder type (sch models)
                    }
                    else if (firstFolderModel.Type == ModelType.Footprint)
                    {
                        folderTypeGuid = "CA868FAC-E317-11DF-B822-12313F0024A2"; // default Melnotro model folder type (pcb models)
                    }
                    else if (firstFolderModel.Type == ModelType.Simulation)
                    {
                        folderTypeGuid = "6F88FE8D-EA44-4A12-AA14-209931C6EBA9"; // default Melnotro model folder type (sim models)
                    }
                    else
                    {
                        continue;
                    }

                    var reportDataExt = CreateReportData("Create models folder", folderPath, string.Empty, string.Empty, type: ReportMessageType.rmkDetails);
                    try
                    {
                        reportDataExt.SetStateInProgress();
                        UpdateReport(reportDataExt);
                        // The root type GUID here is the same value that
                        // CreateGeneralFolderStructure passes as its root folder type.
                        var (folder, isCreated) = await ServerHelper.CreateFolderWithType(vault, folderPath, folderTypeGuid, "28E8A24F-56A4-4384-93B1-BEC0FB2687AD");
                        if (folder != null)
                        {
                            foreach (var m in folderModelList)
                            {
                                m.FolderGuid = folder.GetGUID();
                            }
                        }

                        if (isCreated)
                        {
                            reportDataExt.SetStateSuccess();
                        }
                        else
                        {
                            reportDataExt.SetStateCustom("Already created. Used existing.");
                        }
                    }
                    catch (Exception exception)
                    {
                        reportDataExt.SetStateError(exception.Message);
                        UpdateReport(reportDataExt);
                        throw;
                    }
                }

                reportData.SetStateSuccess();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Creates the folders of the components being released and, for source libraries, the
        /// Datasheets folders for datasheets still to release. It stores the resulting GUIDs on the
        /// components and datasheets before ReleaseDatasheets and ReleaseComponents read them.
        /// </summary>
        private async Task CreateLibraryFolderStructure(ILibrary library, List<ServerComponent> componentList)
        {
            var reportData = CreateReportData("Create library folder structure");

            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                Dictionary<string, List<LibraryDatasheet>> datasheetFolderPathInfoList = null;
                if (library.Kind == TLibraryKind.tlkSource)
                {
                    datasheetFolderPathInfoList = new Dictionary<string, List<LibraryDatasheet>>();
                    // Each datasheet is placed next to the first releasable component that
                    // references it. First throws when there is no such component, so every
                    // datasheet to release must be linked from a releasable component.
                    foreach (var datasheet in library.DatasheetList.Where(datasheet => !datasheet.IsReleased && datasheet.IsMustBeReleased))
                    {
                        var component = library.ComponentList.First(i => i.CanBeReleased && i.Datasheets.Exists(d => d == datasheet));
                        // Example: a component folder Parts\Caps gives the datasheet folder
                        // Parts\Caps\Datasheets.
                        var folderPath = Path.Combine(component.FolderPath, FolderNameDatasheets);
                        List<LibraryDatasheet> itemList = null;
                        if (datasheetFolderPathInfoList.ContainsKey(folderPath))
                        {
                            itemList = datasheetFolderPathInfoList[folderPath];
                        }
                        else
                        {
                            itemList = new List<LibraryDatasheet>();
                            datasheetFolderPathInfoList.Add(folderPath, itemList);
                        }

                        itemList.Add(datasheet);
                    }
                }

                if (componentList != null)
                {
                    // Paths are deduplicated by exact string comparison, and folder GUIDs are
                    // assigned with the same comparison below.
                    var componentFolderPathList = componentList.Select(i => i.FolderPath).Where(i => !string.IsNullOrEmpty(i)).Distinct().ToList();
                    foreach (var folderPath in componentFolderPathList)
                    {
                        CheckStopped();

                        var reportDataExt = CreateReportData("Create components folder", folderPath, string.Empty, string.Empty, type: ReportMessageType.rmkDetails);
                        try
                        {
                            reportDataExt.SetStateInProgress();
                            UpdateReport(reportDataExt);
                            // The same GUID is passed as both folder type and root type.
                            // SetFolderAttributes later recognises component folders by this type
                            // GUID.
                            var (folder, isCreated) = await ServerHelper.CreateFolderWithType(vault, folderPath, "89B6B381-D64E-456E-BF2A-E08CBB186A84", "89B6B381-D64E-456E-BF2A-E08CBB186A84");
                            if (folder != null)
                            {
                                foreach (var component in componentList.Where(i => i.FolderPath.Equals(folderPath)).ToList())
                                {
                                    component.FolderGuid = folder.GetGUID();
                                }
                            }

                            if (isCreated)
                            {
                                reportDataExt.SetStateSuccess();
                            }
                            else
                            {
                                reportDataExt.SetStateCustom("Already created. Used existing.");
                            }
                        }
                        catch (Exception exception)
                        {
                            reportDataExt.SetStateError(exception.Message);
                            UpdateReport(reportDataExt);
                            throw;
                        }
                    }
                }

                if (datasheetFolderPathInfoList != null)
                {
                    foreach (var folderPath in datasheetFolderPathInfoList.Keys)
                    {
                        var datasheetList = datasheetFolderPathInfoList[folderPath];

                        var reportDataExt = CreateReportData("Create datasheets folder", folderPath, string.Empty, string.Empty, type: ReportMessageType.rmkDetails);
                        try
                        {
                            reportDataExt.SetStateInProgress();
                            UpdateReport(reportDataExt);
                            // Datasheet folders are created with shared access and engineering
                            // team permissions, under the same root type as model folders.
                            var (folder, isCreated) = await ServerHelper.CreateFolderWithTypeAndAttributes(vault, folderPath, "3893BDB4-A89C-477A-B5BB-D4D52E424DF1", (int)Rt_EDMS.TEDMS_FolderAccessMode.eamSharedAccess, "28E8A24F-56A4-4384-93B1-BEC0FB2687AD", (int)Rt_EDMS.TEDMS_FolderPermissions.efpEngineeringTeam);
                            if (folder != null)
                            {
                                datasheetList.ForEach(i => i.FolderGuid = folder.GetGUID());
                            }

                            if (isCreated)
                            {
                                reportDataExt.SetStateSuccess();
                            }
                            else
                            {
                                reportDataExt.SetStateCustom("Already created. Used existing.");
                            }
                        }
                        catch (Exception exception)
                        {
                            reportDataExt.SetStateError(exception.Message);
                            UpdateReport(reportDataExt);
                            throw;
                        }
                    }
                }

                reportData.SetStateSuccess();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Scans the folder's parameters and returns the first one whose HRID equals parameterName,
        /// ignoring case, or null when there is none.
        /// </summary>
        private Rt_EDMS.IULB_FolderParameter FindFolderParameter(Rt_EDMS.IULB_Folder folder, string parameterName)
        {
            for (var i = 0; i < folder.GetParameterCount(); i++)
            {
                var prm = folder.GetParameter(i);
                if (prm != null && string.Equals(prm.GetHRID(), parameterName, StringComparison.OrdinalIgnoreCase))
                {
                    return prm;
                }
            }

            return null;
        }

        private bool IsFolderParameterExists(Rt_EDMS.IULB_Folder folder, string parameterName)
        {
            return FindFolderParameter(folder, parameterName) != null;
        }

        /// <summary>
        /// True when any folder parameter HRID starts with ColumnVisibility_, ignoring case. Null
        /// and empty HRIDs are skipped.
        /// </summary>
        private bool IsFolderColumnVisibilityParameterExists(Rt_EDMS.IULB_Folder folder)
        {
            for (var i = 0; i < folder.GetParameterCount(); i++)
            {
                var prm = folder.GetParameter(i);
                if (prm != null && !string.IsNullOrEmpty(prm.GetHRID()) && prm.GetHRID().StartsWith(FolderParamColumnVisibility, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds the parameter to the in-memory folder only. Nothing reaches the server until
        /// SetFolderAttributes sends the changed folders through UpdateFolders.
        /// </summary>
        private void AddFolderParameter(Rt_EDMS.IULB_Folder folder, string name, string value)
        {
            var prm = vault.CreateFolderParameter();
            prm.SetFolderGUID(folder.GetGUID());
            prm.SetHRID(name);
            prm.SetDefaultValue(value);
            folder.AddFolderParameter(prm);
        }

        /// <summary>
        /// Writes folder parameters in two passes. First, per folder GUID, it merges the first
        /// component template found with the union of visible parameter names. Then it reads the
        /// folders from the vault in packs of 200, adds any missing template, column, naming scheme
        /// and visibility parameters, and sends back only the folders that changed.
        /// </summary>
        private void SetFolderAttributes(ILibrary library, List<ServerComponent> componentList)
        {
            var reportData = CreateReportData("Set folder attributes");
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var folderGuidDictionary = new Dictionary<string, FolderAttributes>();
                foreach (var component in componentList)
                {
                    if (!string.IsNullOrEmpty(component.FolderGuid))
                    {
                        var folderGuid = component.FolderGuid;
                        FolderAttributes folder = null;
                        if (!folderGuidDictionary.ContainsKey(folderGuid))
                        {
                            folder = new FolderAttributes();
                            folderGuidDictionary.Add(folderGuid, folder);
                        }
                        else
                        {
                            folder = folderGuidDictionary[folderGuid];
                        }

                        // The first component with a template decides which template its folder
                        // points to. Later components in the same folder do not change it.
                        if (folder.ComponentTemplate == null && component.Template != null)
                        {
                            folder.ComponentTemplate = component.Template;
                        }

                        // Visible user parameters and visible system parameters are merged into
                        // one list, with duplicates removed by exact name.
                        foreach (var parameterName in component.Parameters.Where(i => i.IsVisible).Select(j => j.Name).ToList())
                        {
                            if (!folder.VisibleParameterList.Contains(parameterName))
                            {
                                folder.VisibleParameterList.Add(parameterName);
                            }
                        }

                        foreach (var parameter in component.SystemParameterVisibilityInfoList.Where(i => i.IsVisible).Select(j => j.Name).ToList())
                        {
                            if (!folder.VisibleParameterList.Contains(parameter))
                            {
                                folder.VisibleParameterList.Add(parameter);
                            }
                        }
                    }
                }

                var vaultGuid = vault.GetVaultGUID();
                var folderList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
                var packIndex = 0;
                var maximumPackCount = 200;
                // Example: 450 folders are handled in packs of 200, 200 and 50. The next Skip(600)
                // returns nothing, which ends the loop.
                var folderGuidList = folderGuidDictionary.Take(maximumPackCount).ToList();
                while (folderGuidList.Count > 0)
                {
                    folderList.Clear();

                    var folderGuids = string.Join("|", folderGuidList.Select(i => i.Key).ToArray());
                    var result = vault.GetFoldersByGUID(folderGuids, false, new Rt_EDMS.TEDMS_VaultFlags(Rt_EDMS.TEDMS_VaultFlag.vfCompleteBrowse), null, null);
                    // A failed folder read aborts the whole step with the server's message.
                    if (!result.GetResult().GetSuccess())
                        throw new Exception(result.GetResult().GetMessage());

                    foreach (var item in folderGuidList)
                    {
                        Rt_EDMS.IULB_FolderParameter param = null;
                        var folderChangedStatus = false;
                        Rt_EDMS.IULB_Folder folder = result.GetFolderByGUID(item.Key);
                        if (folder != null)
                        {
                            // Template parameters are added only for source libraries, only when
                            // the folder has a template, and only when the revision parameter is
                            // missing. All three are then added together.
                            if (library.Kind == TLibraryKind.tlkSource && item.Value.ComponentTemplate != null && !IsFolderParameterExists(folder, CTemplateRevisionGUID))
                            {
                                AddFolderParameter(folder, CTemplateVaultGUID, vaultGuid);
                                AddFolderParameter(folder, CTemplateItemGUID, item.Value.ComponentTemplate.ItemGuid);
                                AddFolderParameter(folder, CTemplateRevisionGUID, item.Value.ComponentTemplate.RevisionGuid);
                                folderChangedStatus = true;
                            }

                            // Only folders of the component folder type get column settings, and
                            // only when they have none yet. Each visible server parameter, plus
                            // LifeCycle and Comment, gets ColumnVisibility_<name> set to True.
                            if (folder.GetFolderTypeGUID() == "89B6B381-D64E-456E-BF2A-E08CBB186A84" && !IsFolderColumnVisibilityParameterExists(folder))
                            {
                                var visibleParameterNameList = library.GetVisibleServerParameterNameList();
                                visibleParameterNameList.Add(ComponentParamLifeCycle); // LifeCycle
                                visibleParameterNameList.Add(ComponentParamComment); // Comment
                                foreach (var visibleParamName in visibleParameterNameList)
                                {
                                    var colParamName = $"{FolderParamColumnVisibility}{visibleParamName}";
                                    if (!IsFolderParameterExists(folder, colParamName))
                                    {
                                        AddFolderParameter(folder, colParamName, "True");
                                    }
                                }

                                folderChangedStatus = true;
                            }

                            // The naming scheme parameter is added when missing, or filled when it
                            // exists with an empty default value; a non-empty value is left alone.
                            param = FindFolderParameter(folder, CNamingScheme);
                            if (param == null)
                            {
                                AddFolderParameter(folder, CNamingScheme, CommonHelper.GetComponentNamingScheme(library));
                                folderChangedStatus = true;
                            }
                            else if (string.IsNullOrEmpty(param.GetDefaultValue()))
                            {
                                param.SetDefaultValue(CommonHelper.GetComponentNamingScheme(library));
                                folderChangedStatus = true;
                            }

                            // Example: visible parameters Value and Tolerance give
                            // ConfigureVisibilityOnAdd, ParameterVisibility_Value and
                            // ParameterVisibility_Tolerance, each set to True and each added only
                            // if it is missing.
                            if (item.Value.VisibleParameterList.Any())
                            {
                                param = FindFolderParameter(folder, CConfigureVisibilityOnAdd);
                                if (param == null)
                                {
                                    AddFolderParameter(folder, CConfigureVisibilityOnAdd, "True");
                                    folderChangedStatus = true;
                                }

                                foreach (var prmName in item.Value.VisibleParameterList)
                                {
                                    var emName = string.Format(CFmtParameterVisibility, prmName);
                                    param = FindFolderParameter(folder, emName);
                                    if (param == null)
                                    {
                                        AddFolderParameter(folder, emName, "True");
                                        folderChangedStatus = true;
                                    }
                                }
                            }

                            if (folderChangedStatus)
                            {
                                folderList.Add(folder);
                            }
                        }
                    }

                    // Unchanged folders are not sent. A failed update throws with the server's
                    // message.
                    if (folderList.GetCount() > 0)
                    {
                        var updateResult = vault.UpdateFolders(folderList.AsInterfaceList(), new Rt_EDMS.TEDMS_VaultFlags(Rt_EDMS.TEDMS_VaultFlag.vfCompleteBrowse), null, null);
                        if (!updateResult.GetResult().GetSuccess())
                            throw new Exception(updateResult.GetResult().GetMessage());
                    }

                    packIndex++;
                    folderGuidList = folderGuidDictionary.Skip(packIndex * maximumPackCount).Take(maximumPackCount).ToList();
                }

                reportData.SetStateSuccess();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Per-library release sequence with a stop check before each step: folders, a report of
        /// unreleased models, datasheets, components, folder parameters, optional part choices and
        /// the Item Manager rule. Datasheets come before components because component item links
        /// point at datasheet item GUIDs.
        /// </summary>
        private async Task ReleaseComponentLibrary(ILibrary library, List<ServerComponent> componentList)
        {
            CheckStopped();
            await CreateLibraryFolderStructure(library, componentList);

            CheckStopped();
            VerifyReleasedComponentModels(componentList);

            CheckStopped();
            await ReleaseDatasheets(library, library.DatasheetList);

            CheckStopped();
            await ReleaseComponents(library, componentList);

            CheckStopped();
            SetFolderAttributes(library, componentList);

            CheckStopped();
            // Part choices are migrated only when the vault supports it, there are components, the
            // library has part choice mappings and a part provider was given.
            if (ServerHelper.IsMigratePartChoicesSupports(vault) && componentList.Any() && library.Settings.PartChoiceMappingList.Any() && partProvider != null)
            {
                MigratePartChoices(componentList);
            }

            CheckStopped();
            SetItemManagerSettings(library);
        }

        /// <summary>
        /// Reports already released models as reused and advances progress for them in one step,
        /// then releases the rest with the routine for the given type. The local hasErrors hides
        /// the field, so failures here only mark this entry 'Completed with errors' and do not
        /// change the message RunAsync sends.
        /// </summary>
        private void ReleaseModels(List<LibraryModel> modelList, ModelType type)
        {
            CheckStopped();

            var hasErrors = false;
            var reportData = CreateReportData($"Release model list ({CommonHelper.ModelTypeToStr(type)})", type: ReportMessageType.rmkGeneral);

            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var releasedModelList = modelList.Where(i => i.IsReleased && i.IsMustBeReleased).ToList();
                if (releasedModelList.Any())
                {
                    foreach (var model in releasedModelList)
                    {
                        // Each reused model gets a detail entry but no progress event; progress
                        // for all of them is advanced once after the loop.
                        var reportDataExt = CreateReportData("Release model", model.Name, model.ItemHrid, "Already released. Used existing.");
                        try
                        {
                            UpdateReport(reportDataExt, false);
                        }
                        catch (Exception exception)
                        {
                            reportDataExt.SetStateError(exception.Message);
                            UpdateReport(reportDataExt);
                            throw;
                        }
                    }

                    FireNextProgressEvent(releasedModelList.Count);
                }

                var releasingModelList = modelList.Where(i => !i.IsReleased && i.IsMustBeReleased).ToList();
                if (releasingModelList.Any())
                {
                    // A release manager is taken from a newly fetched design data server for this
                    // call.
                    var releaseManager = ServerHelper.GetEDesignDataServer().GetState_ReleaseManager();

                    switch (type)
                    {
                        case ModelType.Symbol:
                            hasErrors = !ReleaseSchModelList(vault, releaseManager, releasingModelList);
                            break;

                        case ModelType.Footprint:
                            hasErrors = !ReleasePcbModelList(vault, releaseManager, releasingModelList);
                            break;

                        case ModelType.Simulation:
                            hasErrors = !ReleaseSimModelList(vault, releaseManager, releasingModelList);
                            break;

                        default:
                            throw new Exception("Unknown library model type");
                    }
                }

                if (hasErrors)
                {
                    reportData.SetStateError("Completed with errors");
                }
                else
                {
                    reportData.SetStateSuccess();
                }
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Releases a library's datasheet files that still need an item, in batches of 40 with a
        /// new server script every 10 datasheets. Each datasheet gets an item and a first revision
        /// whose primary file is a copy in its own temporary folder. All temporary folders are
        /// deleted in finally, whether or not the batches succeed.
        /// </summary>
        private async Task ReleaseDatasheets(ILibrary library, List<LibraryDatasheet> datasheets)
        {
            CheckStopped();

            var datasheetsToMigrate = datasheets.Where(datasheet => datasheet.IsMustBeReleased).ToList();
            if (!datasheetsToMigrate.Any()) return;

            var reportDataGroupList = new Dictionary<string, List<ReportData>>();
            var reportData = CreateReportData($"Release datasheets ({library.ReadableName})", type: ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                CheckStopped();

                // Datasheets already on the server are only reported as reused; no progress is
                // advanced for them here.
                var releasedDatasheetsToMigrate = datasheetsToMigrate.Where(datasheet => datasheet.IsReleased).ToList();
                if (releasedDatasheetsToMigrate.Any())
                {
                    foreach (var datasheet in releasedDatasheetsToMigrate)
                    {
                        var reportDataExt = CreateReportData("Release datasheet", datasheet.Description, datasheet.ItemHrid, "Already released. Used existing.");
                        try
                        {
                            UpdateReport(reportDataExt, false);
                        }
                        catch (Exception exception)
                        {
                            reportDataExt.SetStateError(exception.Message);
                            UpdateReport(reportDataExt);
                            throw;
                        }
                    }
                }

                CheckStopped();

                var datasheetsToRelease = datasheetsToMigrate.Where(datasheet => !datasheet.IsReleased).ToList();
                if (datasheetsToRelease.Any())
                {
                    var processedItemCount = 0;
                    // Progress starts at zero of the unreleased count. The finally below sends a
                    // null description to close this progress block.
                    ThrowEntityMigrationProgressEvent("Datasheets released", processedItemCount, datasheetsToRelease.Count);
                    try
                    {
                        // The same fixed content type GUID picks the life cycle definition and
                        // revision naming scheme, and is also set as the content type of every
                        // item and revision.
                        var lifeCycleDefinition = serverDataProvider.GetLifeCycleDefinitionManager().GetFirstLifeCycleDefinition("E7A7EE4E-DBDC-4997-A540-238752C22516");
                        var initialLifeCycleStateGuid = lifeCycleDefinition.GetInitialLifeCycleStateGuid();
                        var revisionNamingScheme = serverDataProvider.GetRevisionNamingSchemeManager().GetFirstRevisionNamingScheme("E7A7EE4E-DBDC-4997-A540-238752C22516");

                        var folderPathListToDelete = new List<string>();
                        try
                        {
                            var page = 0;
                            int packCount = 40;
                            var scripter = new ServerBatchScripter(vault);
                            // Example: 95 datasheets give batches of 40, 40 and 15. A batch of 40
                            // is split into 4 scripts of 10, each keyed by its script key to its
                            // own list of report entries.
                            var datasheetsBatch = datasheetsToRelease.Take(packCount).ToList();
                            while (datasheetsBatch.Any())
                            {
                                CheckStopped();

                                scripter.Clear();
                                reportDataGroupList.Clear();

                                var count = 0;
                                var script = scripter.AddScript(out string scriptKey);
                                var dataList = new List<ReportData>();
                                reportDataGroupList.Add(scriptKey, dataList);

                                foreach (var datasheet in datasheetsBatch)
                                {
                                    CheckStopped();

                                    // The count > 0 test keeps the first datasheet in the script
                                    // created before the loop.
                                    if (count > 0 && count % 10 == 0)
                                    {
                                        script = scripter.AddScript(out scriptKey);
                                        dataList = new List<ReportData>();
                                        reportDataGroupList.Add(scriptKey, dataList);
                                    }

                                    var reportDataExt = CreateReportData("Release datasheet", datasheet.Description, datasheet.ItemHrid, string.Empty, type: ReportMessageType.rmkDetails, internalId1: datasheet.ItemGuid, internalId2: datasheet.RevisionGuid);
                                    reportDataExt.SetStateInProgress();
                                    dataList.Add(reportDataExt);
                                    UpdateReport(reportDataExt, false);

                                    var item = vault.CreateItem();
                                    item.SetGUID(datasheet.ItemGuid);
                                    item.SetFolderGUID(datasheet.FolderGuid);
                                    item.SetHRID(datasheet.ItemHrid);
                                    item.SetDescription(datasheet.Description);
                                    item.SetRevisionNamingSchemeGUID(revisionNamingScheme.Guid);
                                    item.SetLifeCycleDefinitionGUID(lifeCycleDefinition.Guid);
                                    item.SetContentTypeGUID("E7A7EE4E-DBDC-4997-A540-238752C22516");

                                    var revision = vault.CreateItemRevision();
                                    revision.SetGUID(datasheet.RevisionGuid);
                                    // SetInitialRevisionId must run before GetRevisionId so the
                                    // revision HRID uses the scheme's initial ID. An item DS-12
                                    // with initial ID 1 gives DS-12-1.
                                    designData.SetInitialRevisionId(revision, revisionNamingScheme.Inner);
                                    revision.SetFolderGUID(datasheet.FolderGuid);
                                    revision.SetHRID($"{datasheet.ItemHrid}-{revision.GetRevisionId()}");
                                    revision.SetDescription(datasheet.Description);
                                    revision.SetComment(datasheet.FileName);
                                    revision.SetLifeCycleStateGUID(initialLifeCycleStateGuid);
                                    revision.SetContentTypeGUID("E7A7EE4E-DBDC-4997-A540-238752C22516");
                                    revision.SetItemGUID(datasheet.ItemGuid);
                                    revision.SetParameter("FileName", datasheet.FileName);
                                    revision.SetParameter("FileHash", datasheet.FileHash);
                                    revision.SetParameter("FileSize", datasheet.FileSize);
                                    revision.SetParameter("Caption", datasheet.Caption);
                                    revision.SetParameter("melnotro.hash", datasheet.Hash);
                                    script.AddItem(item, revision);

                                    var interfaceList = vault.CreateInterfaceList(); // empty list
                                    var dataFolderList = vault.CreateDataFoldersList();
                                    var folderPath = CommonHelper.CreateTempFolder();
                                    folderPathListToDelete.Add(folderPath);
                                    // The copy keeps the source file name. Each datasheet gets its
                                    // own temporary folder, so two datasheets with the same file
                                    // name do not collide.
                                    var srcFilePath = Path.Combine(folderPath, Path.GetFileName(datasheet.URL));
                                    File.Copy(datasheet.URL, srcFilePath);
                                    dataFolderList.Add(Rt_EDMS.TULB_ReleasedFileType.eftPrimaryFile, folderPath);
                                    script.ReleaseItemRevision(revision, interfaceList, dataFolderList, string.Empty);
                                    count++;
                                }

                                CheckStopped();
                                var batchResult = await scripter.ExecuteAsync();
                                // HandleReleaseScriptResults throws if any script failed, so
                                // IsMigrated and progress are updated only for batches that fully
                                // succeeded.
                                HandleReleaseScriptResults(batchResult, reportDataGroupList);
                                datasheetsBatch.ForEach(i => i.IsMigrated = true);
                                processedItemCount += datasheetsBatch.Count;
                                ThrowEntityMigrationProgressEvent("Datasheets released", processedItemCount, datasheetsToRelease.Count);

                                FireNextProgressEvent(datasheetsBatch.Count);

                                page++;
                                datasheetsBatch = datasheetsToRelease.Skip(page * packCount).Take(packCount).ToList();
                            }
                        }
                        finally
                        {
                            folderPathListToDelete.ForEach(path => CommonHelper.DeleteFolder(path));
                        }
                    }
                    finally
                    {
                        ThrowEntityMigrationProgressEvent(null);
                    }
                }

                reportData.SetStateSuccess();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Only reports, and release continues. Every unreleased model of a component gets an error
        /// entry, and ReleaseComponents then links only the released models.
        /// </summary>
        private void VerifyReleasedComponentModels(List<ServerComponent> componentList)
        {
            foreach (var component in componentList)
            {
                foreach (var model in component.Models)
                {
                    if (!model.IsReleased)
                    {
                        var errorDescription = $"Model '{model.ItemHrid} ({model.Name})' for component '{component.ID}' not released";
                        SendDataToReport("Released component model verification error", string.Empty, string.Empty, errorDescription, ReportDataKind.rdkError);
                    }
                }
            }
        }

        #endregion Component release

        #region ReportDetails

        /// <summary>
        /// Passes a report entry to the caller and, unless updateProgress is false, sends the
        /// progress event again. A general entry also becomes the progress description, so progress
        /// shows the latest step heading. Per-item entries pass false to avoid one progress event
        /// per item.
        /// </summary>
        private void UpdateReport(ReportData data, bool updateProgress = true)
        {
            if (data != null)
            {
                if (data.MessageType == ReportMessageType.rmkGeneral)
                {
                    // general message - logger header
                    currentProgressItemDescription = data.Event;
                }
            }

            ThrowUpdateReportEvent(data);

            if (updateProgress)
            {
                ThrowUpdateMigrationProgressEvent();
            }
        }

        private void ThrowUpdateReportEvent(ReportData data)
        {
            if (handleUpdateReport != null)
            {
                var args = new UpdateReportEventArgs(data);
                handleUpdateReport(this, args);
            }
        }

        /// <summary>
        /// A null or empty description sends null event arguments. The release methods use this in
        /// their finally blocks to signal that an entity progress block has ended.
        /// </summary>
        private void ThrowEntityMigrationProgressEvent(string description, int processedItemCount = 0, int totalItemCount = 0)
        {
            if (handleEntityMigrationProgress != null)
            {
                var args = string.IsNullOrEmpty(description) ? null : new EntityMigrationProgressEventArgs(description, processedItemCount, totalItemCount);
                handleEntityMigrationProgress(this, args);
            }
        }

        /// <summary>
        /// Sends the total computed by InitProgressHandler, so it must be called after that method.
        /// </summary>
        private void ThrowBeginMigrationEvent()
        {
            if (handleBeginMigration != null)
            {
                var args = new BeginMigrationEventArgs(totalProgressItemCount);
                handleBeginMigration(this, args);
            }
        }

        /// <summary>
        /// Counts objects marked IsMigrated: all models and templates, the components of source
        /// libraries, and datasheets only from source libraries that include datasheets. The counts
        /// are computed only when a handler is set.
        /// </summary>
        private void ThrowEndMigrationEvent(bool isSucceed, string errorMessage)
        {
            if (handleEndMigration != null)
            {
                var migratedModelCount = modelManager.GetModelList(ModelLibraryType.Undefined).Where(i => i.IsMigrated).Count();
                var migratedComponentTemplateCount = componentTemplateManager.TemplateList.Where(i => i.IsMigrated).Count();

                var migratedDatasheetCount = 0;
                var migratedComponentCount = 0;

                var srcLibraryList = libraryList.Where(i => i.Kind == TLibraryKind.tlkSource);
                foreach (var library in srcLibraryList)
                {
                    migratedComponentCount += library.ComponentList.Where(i => i.IsMigrated).Count();
                    if (library.Settings.IncludeDatasheets.Value)
                    {
                        migratedDatasheetCount += library.DatasheetList.Where(i => i.IsMigrated).Count();
                    }
                }

                var eventData = new MigrationResult()
                {
                    IsSucceed = isSucceed,
                    ErrorMessage = errorMessage,
                    MigratedModelCount = migratedModelCount,
                    MigratedDatasheetCount = migratedDatasheetCount,
                    MigratedComponentTemplateCount = migratedComponentTemplateCount,
                    MigratedComponentCount = migratedComponentCount,
                };

                var args = new EndMigrationEventArgs(eventData);
                handleEndMigration(this, args);
            }
        }

        private void ThrowUpdateMigrationProgressEvent()
        {
            if (handleUpdateMigrationProgress != null)
            {
                var args = new UpdateMigrationProgressEventArgs(currentProgressItemDescription, currentProgressItemIndex);
                handleUpdateMigrationProgress(this, args);
            }
        }

        /// <summary>
        /// Creates an entry with the next Id and the local time as HH:mm:ss. InternalId1 and
        /// InternalId2 carry item and revision GUIDs so server results can be matched back to the
        /// entry.
        /// </summary>
        private ReportData CreateReportData(string eventStr, string sourceEntity = "", string targetEntity = "", string details = "", ReportDataKind kind = ReportDataKind.rdkNormal, ReportMessageType type = ReportMessageType.rmkDetails, string internalId1 = "", string internalId2 = "")
        {
            reportDataId++;

            return new ReportData
            {
                Id = reportDataId,
                Time = DateTime.Now.ToString("HH:mm:ss"),
                Event = eventStr,
                SourceEntity = sourceEntity,
                TargetEntity = targetEntity,
                Details = details,
                Kind = kind,
                MessageType = type,
                InternalId1 = internalId1,
                InternalId2 = internalId2
            };
        }

        /// <summary>
        /// Creates an entry of the default details type and sends it at once, with a progress
        /// update.
        /// </summary>
        private void SendDataToReport(string eventStr, string sourceEntity = "", string targetEntity = "", string details = "", ReportDataKind kind = ReportDataKind.rdkNormal)
        {
            var reportData = CreateReportData(eventStr, sourceEntity, targetEntity, details, kind);
            UpdateReport(reportData);
        }

        /// <summary>
        /// Called at step and batch boundaries. The StopException it throws is told apart from
        /// other failures by ReleaseComponentList and TrackFeatureMigrationEnd.
        /// </summary>
        private void CheckStopped()
        {
            if (isStopped)
            {
                throw new StopException("Terminated by user");
            }
        }

        /// <summary>
        /// Serialises the footprint index and default flag to JSON with DataContractJsonSerializer
        /// and returns the text. ReleaseComponents stores it as data on footprint revision links.
        /// </summary>
        private string GetComponentItemLinkData(int modelIndex, bool isDefault)
        {
            var footprintInfo = new FootprintInfo
            {
                FootprintIndex = modelIndex,
                IsDefaultFootprint = isDefault,
            };

            var componentLinkInfo = new ComponentLinkInfo
            {
                Footprint = footprintInfo,
            };

            var formatter = new DataContractJsonSerializer(typeof(ComponentLinkInfo));
            using (var ms = new MemoryStream())
            {
                formatter.WriteObject(ms, componentLinkInfo);
                ms.Position = 0;
                var sr = new StreamReader(ms);
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Marks the first entry whose item or revision GUID equals reportId, ignoring case, and
        /// tells the caller whether one was found.
        /// </summary>
        private bool SetReportDataError(List<ReportData> reportDataList, string reportId, string errorMessage)
        {
            var reportData = reportDataList.FirstOrDefault(i => string.Equals(i.InternalId1, reportId, StringComparison.OrdinalIgnoreCase) || string.Equals(i.InternalId2, reportId, StringComparison.OrdinalIgnoreCase));
            reportData?.SetStateError(errorMessage);
            return reportData != null;
        }

        /// <summary>
        /// Marks every entry as failed, except entries whose Kind is already rdkError.
        /// </summary>
        private void SetReportDataError(List<ReportData> reportDataList, string errorMessage)
        {
            foreach (var reportData in reportDataList)
            {
                if (reportData.Kind != ReportDataKind.rdkError)
                {
                    reportData.SetStateError(errorMessage);
                }
            }
        }

        #endregion ReportDetails

        #region Release details

        /// <summary>
        /// Releases components in batches of 200, each split into scripts of 50. For each component
        /// it adds an item and first revision, with parameters, datasheet links, revision links to
        /// released models and the template, and a type tag. It then runs the batch and matches
        /// results back to report entries.
        /// </summary>
        private async Task ReleaseComponents(ILibrary library, List<ServerComponent> componentList)
        {
            // Requires a component entity type setting with both a life cycle definition and a
            // revision naming scheme. If either is missing, these lines throw before any report
            // entry exists.
            var componentEntityTypeSetting = library.Settings.EntityTypeSettingList.FirstOrDefault(i => i.EntityType == EntityType.ceComponent);
            var lifeCycleDefinition = componentEntityTypeSetting.LifeCycleDefinition.Value;
            var lifeCycleStateGuid = lifeCycleDefinition.GetInitialLifeCycleStateGuid();
            var revisionNamingScheme = componentEntityTypeSetting.RevisionNamingScheme.Value;

            var componentReleaseNote = GetComponentReleaseNote(library);

            var reportDataGroupList = new Dictionary<string, List<ReportData>>();
            var reportData = CreateReportData($"Release components ({library.ReadableName})", type: ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);
                var page = 0;
                var vaultGuid = vault.GetVaultGUID();
                var scripter = new ServerBatchScripter(vault);
                var processedItemCount = 0;
                ThrowEntityMigrationProgressEvent("Components released", processedItemCount, componentList.Count);
                try
                {
                    // Example: 450 components give batches of 200, 200 and 50. In a batch of 200,
                    // new scripts start at counts 0, 50, 100 and 150.
                    var componentsBatch = componentList.Take(200).ToList();

                    while (componentsBatch.Count > 0)
                    {
                        CheckStopped();

                        scripter.Clear();
                        reportDataGroupList.Clear();

                        var count = 0;
                        var script = scripter.AddScript(out string scriptKey);
                        var dataList = new List<ReportData>();
                        reportDataGroupList.Add(scriptKey, dataList);
                        // Item tags are collected per script, and a new list starts with each new
                        // script.
                        var itemLinkInterfaceList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();

                        foreach (var component in componentsBatch)
                        {
                            if (count > 0 && count % 50 == 0)
                            {
                                script = scripter.AddScript(out scriptKey);
                                dataList = new List<ReportData>();
                                reportDataGroupList.Add(scriptKey, dataList);
                                itemLinkInterfaceList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
                            }

                            var reportDataExt = CreateReportData("Release component", component.Name, component.ID, string.Empty, type: ReportMessageType.rmkDetails, internalId1: component.ItemGuid, internalId2: component.RevisionGuid);
                            reportDataExt.SetStateInProgress();
                            dataList.Add(reportDataExt);
                            UpdateReport(reportDataExt, false);

                            var item = vault.CreateItem();
                            item.SetGUID(component.ItemGuid);
                            item.SetFolderGUID(component.FolderGuid);
                            item.SetHRID(component.ID);
                            item.SetDescription(component.Description);
                            item.SetRevisionNamingSchemeGUID(revisionNamingScheme.Guid);
                            item.SetLifeCycleDefinitionGUID(lifeCycleDefinition.Guid);
                            item.SetContentTypeGUID("CB3C11C4-E317-11DF-B822-12313F0024A2");

                            var revision = vault.CreateItemRevision();
                            revision.SetGUID(component.RevisionGuid);
                            designData.SetInitialRevisionId(revision, revisionNamingScheme.Inner);
                            revision.SetFolderGUID(component.FolderGuid);
                            // The revision HRID is the component ID, a dash and the initial
                            // revision ID set on the previous lines.
                            revision.SetHRID($"{component.ID}-{revision.GetRevisionId()}");
                            revision.SetDescription(component.Description);
                            revision.SetComment(component.Name);
                            revision.SetLifeCycleStateGUID(lifeCycleStateGuid);
                            revision.SetContentTypeGUID("CB3C11C4-E317-11DF-B822-12313F0024A2");
                            revision.SetItemGUID(component.ItemGuid);

                            foreach (var p in component.Parameters)
                            {
                                // Parameters with an empty display value are not written to the
                                // revision.
                                if (!string.IsNullOrEmpty(p.DisplayValue))
                                {
                                    revision.SetParameterWithRealValue(p.Name, p.DisplayValue, p.TypeGuid, p.RealValue);
                                }
                            }

                            // Link datasheets are numbered from 1 in list order, matching the
                            // ComponentLink<n> parameters that templates are built with.
                            var componentDatasheetIndex = 1;
                            foreach (var datasheet in component.Datasheets.Where(i => !i.IsFile))
                            {
                                var displayName = $"ComponentLink{componentDatasheetIndex}Description";
                                revision.SetParameter(displayName, datasheet.Description);
                                var urlName = $"ComponentLink{componentDatasheetIndex}URL";
                                revision.SetParameter(urlName, datasheet.URL);
                                componentDatasheetIndex++;
                            }

                            script.AddItem(item, revision);

                            // Datasheet's item links
                            foreach (var datasheet in component.Datasheets.Where(i => i.IsFile && !i.IsAbsent))
                            {
                                // Each file datasheet that is not absent gets an item link from
                                // the component item to the datasheet item. That GUID came from
                                // FindReleasedDatasheets or GenerateDatasheetHridList.
                                var itemLink = vault.CreateItemLink();
                                itemLink.SetGUID(Guid.NewGuid().ToString().ToUpper());
                                itemLink.SetParentVaultGUID(vaultGuid);
                                itemLink.SetChildVaultGUID(vaultGuid);
                                itemLink.SetParentItemGUID(component.ItemGuid);
                                itemLink.SetChildItemGUID(datasheet.ItemGuid);
                                itemLink.SetLinkTypeGUID("3F4AE0F7-CE34-4626-B5AE-C87D2E3AE56D");
                                itemLink.SetParameter("FileName", datasheet.FileName);
                                itemLink.SetParameter("FileHash", datasheet.FileHash);
                                itemLink.SetParameter("FileSize", datasheet.FileSize);
                                itemLink.SetParameter("Caption", datasheet.Caption);
                                script.AddItemLink(itemLink);
                            }

                            // Model's item revision links
                            var itemRevisionLinkInterfaceList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
                            // swapIndex counts only released footprints. The first released
                            // footprint gets index 0, even when other models come before it.
                            var swapIndex = 0;

                            var defaultFootprint = component.ComponentData.GetDefaultPcbModelName();
                            foreach (var model in component.Models)
                            {
                                if (model.IsReleased)
                                {
                                    var itemRevisionLink = vault.CreateItemRevisionLink();
                                    itemRevisionLink.SetGUID(Guid.NewGuid().ToString().ToUpper());
                                    itemRevisionLink.SetParentVaultGUID(vaultGuid);
                                    itemRevisionLink.SetChildVaultGUID(vaultGuid);
                                    itemRevisionLink.SetParentItemRevisionGUID(component.RevisionGuid);
                                    itemRevisionLink.SetChildItemRevisionGUID(model.RevisionGuid);

                                    if (model.Type == ModelType.Footprint)
                                    {
                                        // A footprint is marked default when the component has a
                                        // default PCB model name and that name matches the model's
                                        // original name.
                                        var discoveryData = GetComponentItemLinkData(swapIndex, !string.IsNullOrEmpty(defaultFootprint) && Utils.IsSameText(model.OriginalName, defaultFootprint));
                                        itemRevisionLink.SetData(discoveryData);
                                        swapIndex++;
                                    }

                                    itemRevisionLinkInterfaceList.Add(itemRevisionLink);
                                }
                            }

                            // The template link uses the template revision GUID, which was set
                            // either during ID generation or from the server lookup.
                            if (component.Template != null)
                            {
                                var itemRevisionLink = vault.CreateItemRevisionLink();
                                itemRevisionLink.SetGUID(Guid.NewGuid().ToString().ToUpper());
                                itemRevisionLink.SetParentVaultGUID(vaultGuid);
                                itemRevisionLink.SetChildVaultGUID(vaultGuid);
                                itemRevisionLink.SetParentItemRevisionGUID(component.RevisionGuid);
                                itemRevisionLink.SetChildItemRevisionGUID(component.Template.RevisionGuid);
                                itemRevisionLinkInterfaceList.Add(itemRevisionLink);
                            }

                            if (!string.IsNullOrEmpty(component.ComponentTypeGuid))
                            {
                                var itemTag = vault.CreateItemTag();
                                itemTag.SetItemGUID(component.ItemGuid);
                                itemTag.SetTagGUID(component.ComponentTypeGuid);
                                itemLinkInterfaceList.Add(itemTag);
                            }

                            var dataFolderList = vault.CreateDataFoldersList();
                            // The revision links are released together with the revision. The
                            // release note names the source library file.
                            script.ReleaseItemRevision(revision, itemRevisionLinkInterfaceList.AsInterfaceList(), dataFolderList, componentReleaseNote);

                            if (itemLinkInterfaceList.GetCount() > 0)
                            {
                                script.AssignItemTags(itemLinkInterfaceList.AsInterfaceList());
                            }

                            count++;
                        }

                        CheckStopped();
                        var batchResult = await scripter.ExecuteAsync();
                        // A failed script makes HandleReleaseScriptResults throw, so the batch is
                        // not marked migrated. ReleaseComponentList then records the error and
                        // moves on to the next library.
                        HandleReleaseScriptResults(batchResult, reportDataGroupList);
                        componentsBatch.ForEach(i => i.IsMigrated = true);
                        processedItemCount += componentsBatch.Count;
                        ThrowEntityMigrationProgressEvent("Components released", processedItemCount, componentList.Count);

                        FireNextProgressEvent(componentsBatch.Count);

                        page++;
                        componentsBatch = componentList.Skip(page * 200).Take(200).ToList();
                    }
                }
                finally
                {
                    ThrowEntityMigrationProgressEvent(null);
                }

                reportData.SetStateSuccess();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Builds release entity data for each symbol and releases it in packs of 200 through
        /// ReleaseModelEntityList, with one final partial pack. Models whose EntityData is not a
        /// symbol are skipped and not counted. A failed pack is remembered while later packs still
        /// run, and the method returns false if any pack failed.
        /// </summary>
        private bool ReleaseSchModelList(Rt_EDMS.IEDMS_Vault vault, Rt_EDesignData.IEDesignData_ReleaseManager releaseManager, List<LibraryModel> modelList)
        {
            const string CEntityKind = "SCHLIB";
            const int CReleasePackCount = 200;

            var hasErrors = false;
            var datasheetSheetDataList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter(); // EntityData.
            var processedItemCount = 0;
            ThrowEntityMigrationProgressEvent("Symbol models released", processedItemCount, modelList.Count);
            try
            {
                foreach (var model in modelList)
                {
                    CheckStopped();

                    if (model.EntityData is Rt_Schematic.ISch_Component schComponent)
                    {
                        var releaseEntityData = releaseManager.CreateReleaseEntityData();
                        releaseEntityData.SetGUID(model.RevisionGuid);
                        releaseEntityData.SetItemHRID(model.ItemHrid);
                        releaseEntityData.SetFolderGUID(model.FolderGuid);
                        releaseEntityData.SetComment(model.Name);
                        releaseEntityData.SetDescription(model.Description);
                        releaseEntityData.SetLifeCycleDefinitionGUID(model.LifeCycleDefinition.Guid);
                        releaseEntityData.SetRevisionNamingSchemeGUID(model.RevisionNamingScheme.Guid);
                        releaseEntityData.SetEntity(schComponent);
                        datasheetSheetDataList.Add(releaseEntityData);

                        if (datasheetSheetDataList.GetCount() == CReleasePackCount)
                        {
                            // The '|| hasErrors' part keeps an earlier failure once it has been
                            // set.
                            hasErrors = !ReleaseModelEntityList(vault, releaseManager, datasheetSheetDataList.AsInterfaceList(), CEntityKind, modelList) || hasErrors;
                            processedItemCount += datasheetSheetDataList.GetCount();
                            ThrowEntityMigrationProgressEvent("Symbol models released", processedItemCount, modelList.Count);
                            FireNextProgressEvent(datasheetSheetDataList.GetCount());
                            datasheetSheetDataList.Clear();
                        }
                    }
                }

                // Releases the leftover models that did not fill a whole pack of 200.
                if (datasheetSheetDataList.GetCount() > 0)
                {
                    hasErrors = !ReleaseModelEntityList(vault, releaseManager, datasheetSheetDataList.AsInterfaceList(), CEntityKind, modelList) || hasErrors;
                    processedItemCount += datasheetSheetDataList.GetCount();
                    ThrowEntityMigrationProgressEvent("Symbol models released", processedItemCount, modelList.Count);
                    FireNextProgressEvent(datasheetSheetDataList.GetCount());
                    datasheetSheetDataList.Clear();
                }
            }
            finally
            {
                ThrowEntityMigrationProgressEvent(null);
            }

            return !hasErrors;
        }

        /// <summary>
        /// Same packing as for symbols. Footprints also carry their ServerHash as the hash
        /// parameter on the release entity data.
        /// </summary>
        private bool ReleasePcbModelList(Rt_EDMS.IEDMS_Vault vault, Rt_EDesignData.IEDesignData_ReleaseManager releaseManager, List<LibraryModel> modelList)
        {
            const string CEntityKind = "PCBLIB";
            const int CReleasePackCount = 200;

            var hasErrors = false;
            var datasheetSheetDataList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter(); // EntityData.
            var processedItemCount = 0;
            ThrowEntityMigrationProgressEvent("Footprint models released", processedItemCount, modelList.Count);
            try
            {
                foreach (var model in modelList)
                {
                    CheckStopped();

                    if (model.EntityData is RT_PCB.IPCB_LibComponent pcbComponent)
                    {
                        var releaseEntityData = releaseManager.CreateReleaseEntityData();
                        releaseEntityData.SetGUID(model.RevisionGuid);
                        releaseEntityData.SetItemHRID(model.ItemHrid);
                        releaseEntityData.SetFolderGUID(model.FolderGuid);
                        releaseEntityData.SetComment(model.Name);
                        releaseEntityData.SetDescription(model.Description);
                        releaseEntityData.SetLifeCycleDefinitionGUID(model.LifeCycleDefinition.Guid);
                        releaseEntityData.SetRevisionNamingSchemeGUID(model.RevisionNamingScheme.Guid);
                        releaseEntityData.SetEntity(pcbComponent);
                        releaseEntityData.SetParameter("melnotro.hash", model.ServerHash);
                        datasheetSheetDataList.Add(releaseEntityData);

                        if (datasheetSheetDataList.GetCount() == CReleasePackCount)
                        {
                            hasErrors = !ReleaseModelEntityList(vault, releaseManager, datasheetSheetDataList.AsInterfaceList(), CEntityKind, modelList) || hasErrors;
                            processedItemCount += datasheetSheetDataList.GetCount();
                            ThrowEntityMigrationProgressEvent("Footprint models released", processedItemCount, modelList.Count);
                            FireNextProgressEvent(datasheetSheetDataList.GetCount());
                            datasheetSheetDataList.Clear();
                        }
                    }
                }

                if (datasheetSheetDataList.GetCount() > 0)
                {
                    hasErrors = !ReleaseModelEntityList(vault, releaseManager, datasheetSheetDataList.AsInterfaceList(), CEntityKind, modelList) || hasErrors;
                    processedItemCount += datasheetSheetDataList.GetCount();
                    ThrowEntityMigrationProgressEvent("Footprint models released", processedItemCount, modelList.Count);
                    FireNextProgressEvent(datasheetSheetDataList.GetCount());
                    datasheetSheetDataList.Clear();
                }
            }
            finally
            {
                ThrowEntityMigrationProgressEvent(null);
            }

            return !hasErrors;
        }

        /// <summary>
        /// Needs the module named SIM and throws before releasing anything when it is missing. Each
        /// simulation model is copied into a new implementation file object from its
        /// SimulationModelData, then packed and released like the other model kinds.
        /// </summary>
        private bool ReleaseSimModelList(Rt_EDMS.IEDMS_Vault vault, Rt_EDesignData.IEDesignData_ReleaseManager releaseManager, List<LibraryModel> modelList)
        {
            const string CEntityKind = "SIMMODEL";
            const int CReleasePackCount = 200;

            // Ensure the server is enabled
            var srv = DXP.GlobalVars.Client.GetServerModuleByName("SIM");
            var simModule = srv as Rt_AdvSim.ISimSupportServerModule;
            if (simModule == null)
                throw new Exception("Simulation server not available");

            var hasErrors = false;
            var datasheetSheetDataList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter(); // EntityData.
            var processedItemCount = 0;
            ThrowEntityMigrationProgressEvent("Simulation models released", processedItemCount, modelList.Count);
            try
            {
                foreach (var model in modelList)
                {
                    CheckStopped();

                    if (model.EntityData is SimulationModelData)
                    {
                        var source = (SimulationModelData)model.EntityData;

                        var simBlob = simModule.CreateSimImplementationFile();

                        simBlob.SetModelName(model.Name);
                        // The model file name is set only when the source has a file path.
                        if (!string.IsNullOrEmpty(source.FilePath))
                        {
                            simBlob.SetModelFilename(source.FilePath);
                        }

                        simBlob.SetDescription(model.Description);
                        simBlob.SetKind(source.Kind);
                        simBlob.SetSubKind(source.SubKind);
                        simBlob.SetNetlist(source.Netlist);
                        simBlob.SetSpicePrefix(source.SpicePrefix);
                        simBlob.SetExcludedParts(source.ExcludedParts);

                        foreach (var parameter in source.Parameters)
                        {
                            simBlob.SetParameterValueByName(parameter.Key, parameter.Value);
                        }

                        var releaseEntityData = releaseManager.CreateReleaseEntityData();
                        releaseEntityData.SetGUID(model.RevisionGuid);
                        releaseEntityData.SetItemHRID(model.ItemHrid);
                        releaseEntityData.SetFolderGUID(model.FolderGuid);
                        releaseEntityData.SetEntity(simBlob);
                        releaseEntityData.SetParameter("melnotro.hash", model.ServerHash);
                        releaseEntityData.SetComment(model.Name);
                        releaseEntityData.SetDescription(model.Description);
                        releaseEntityData.SetLifeCycleDefinitionGUID(model.LifeCycleDefinition.Guid);
                        releaseEntityData.SetRevisionNamingSchemeGUID(model.RevisionNamingScheme.Guid);
                        datasheetSheetDataList.Add(releaseEntityData);

                        if (datasheetSheetDataList.GetCount() == CReleasePackCount)
                        {
                            hasErrors = !ReleaseModelEntityList(vault, releaseManager, datasheetSheetDataList.AsInterfaceList(), CEntityKind, modelList) || hasErrors;
                            processedItemCount += datasheetSheetDataList.GetCount();
                            ThrowEntityMigrationProgressEvent("Simulation models released", processedItemCount, modelList.Count);
                            FireNextProgressEvent(datasheetSheetDataList.GetCount());
                            datasheetSheetDataList.Clear();
                        }
                    }
                }

                if (datasheetSheetDataList.GetCount() > 0)
                {
                    hasErrors = !ReleaseModelEntityList(vault, releaseManager, datasheetSheetDataList.AsInterfaceList(), CEntityKind, modelList) || hasErrors;
                    processedItemCount += datasheetSheetDataList.GetCount();
                    ThrowEntityMigrationProgressEvent("Simulation models released", processedItemCount, modelList.Count);
                    FireNextProgressEvent(datasheetSheetDataList.GetCount());
                    datasheetSheetDataList.Clear();
                }
            }
            finally
            {
                ThrowEntityMigrationProgressEvent(null);
            }

            return !hasErrors;
        }

        /// <summary>
        /// Releases one pack of template entities in a single call, using the template life cycle
        /// and revision naming GUIDs. All entries of the pack succeed together. If the call fails,
        /// HandleFailedReleaseEntityResultList assigns the errors and false is returned. An
        /// exception marks every entry failed and is rethrown.
        /// </summary>
        private bool ReleaseComponentTemplateEntityList(Rt_EDMS.IEDMS_Vault vault, Rt_EDesignData.IEDesignData_ReleaseManager releaseManager, rt_basic.IInterfaceList entityDataList, string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid, List<ComponentTemplate> componentTemplateList)
        {
            const string CEntityKind = "CMPT";

            CheckStopped();

            var reportDataList = new List<ReportData>();
            foreach (var item in componentTemplateList)
            {
                var reportData = CreateReportData("Release component template", item.Name, item.ItemHrid, string.Empty, type: ReportMessageType.rmkDetails, internalId1: item.ItemGuid, internalId2: item.RevisionGuid);

                reportData.SetStateInProgress();
                reportDataList.Add(reportData);
                UpdateReport(reportData, false);
            }

            try
            {
                if (!releaseManager.ReleaseEntityListExt(vault, entityDataList, CEntityKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid, out rt_basic.IInterfaceList rltList, out string releasedDatasheetsGuidList))
                {
                    HandleFailedReleaseEntityResultList(rltList, $"Release component template batch error", releasedDatasheetsGuidList, reportDataList);
                    return false;
                }

                componentTemplateList.ForEach(i => i.IsMigrated = true);
                reportDataList.ForEach(i => i.SetStateSuccess());
            }
            catch (Exception exception)
            {
                foreach (var reportData in reportDataList)
                {
                    reportData.SetStateError(exception.Message);
                }
                throw;
            }

            return true;
        }

        /// <summary>
        /// Spreads server errors over report entries. An AddALU_Items message is kept, and a
        /// following ReleaseALU_ItemRevisions result without its own message reuses it before it is
        /// cleared. Results with a GUID mark their matching entry. If none matched, the first
        /// non-empty message marks all entries, and the general message then goes to every entry
        /// not yet of kind rdkError.
        /// </summary>
        private void HandleFailedReleaseEntityResultList(rt_basic.IInterfaceList results, string generalErrorMessage, string detailErrorMessage, List<ReportData> reportDataList)
        {
            var errorMessage = string.Empty;

            if (results != null)
            {
                var handled = false;
                var commandResults = results.GetEnumerable<Rt_EDMS.IEDM_ScriptCommandResult>().Where(i => i != null).ToList();
                foreach (var commandResult in commandResults)
                {
                    var operation = commandResult.GetOperation();
                    if (Utils.IsSameText(operation, "AddALU_Items"))
                    {
                        errorMessage = commandResult.GetMessage();
                        if (!string.IsNullOrEmpty(errorMessage) && !string.IsNullOrEmpty(commandResult.GetGUID()))
                        {
                            handled = SetReportDataError(reportDataList, commandResult.GetGUID(), errorMessage) || handled;
                        }
                    }
                    else if (Utils.IsSameText(operation, "ReleaseALU_ItemRevisions"))
                    {
                        errorMessage = !string.IsNullOrEmpty(commandResult.GetMessage()) ? commandResult.GetMessage() : errorMessage;
                        if (!string.IsNullOrEmpty(errorMessage) && !string.IsNullOrEmpty(commandResult.GetGUID()))
                        {
                            handled = SetReportDataError(reportDataList, commandResult.GetGUID(), errorMessage) || handled;
                        }
                        errorMessage = string.Empty;
                    }
                }

                if (!handled)
                {
                    var resultError = commandResults.FirstOrDefault(i => !string.IsNullOrEmpty(i.GetMessage()));
                    if (resultError != null)
                        SetReportDataError(reportDataList, resultError.GetMessage());
                }
            }

            // Example: a detail text of 'timeout' gives 'Release model batch error: timeout'. With
            // no detail text, only the general message is used.
            errorMessage = string.IsNullOrEmpty(detailErrorMessage) ? generalErrorMessage : $"{generalErrorMessage}: {detailErrorMessage}";
            SetReportDataError(reportDataList, errorMessage);
        }

        /// <summary>
        /// Releases one pack of model entity data. Report entries are created only for entities
        /// that match a model by revision GUID. After a successful call, each result other than
        /// AddALU_Items whose GUID matches a model's revision GUID marks that model released and
        /// migrated.
        /// </summary>
        private bool ReleaseModelEntityList(Rt_EDMS.IEDMS_Vault vault, Rt_EDesignData.IEDesignData_ReleaseManager releaseManager, rt_basic.IInterfaceList entityDatas, string entityKind, List<LibraryModel> modelList)
        {
            CheckStopped();

            var modelEntityDataList = entityDatas.GetEnumerable<Rt_EDMS.IEDM_ReleaseEntityData>().ToList();
            var reportDataList = new List<ReportData>();
            foreach (var entityData in modelEntityDataList)
            {
                var releasingModel = modelList.FirstOrDefault(model => string.Equals(model.RevisionGuid, entityData.GetGUID(), StringComparison.OrdinalIgnoreCase));
                if (releasingModel != null)
                {
                    var reportData = CreateReportData("Release model", releasingModel.Name, releasingModel.ItemHrid, string.Empty, type: ReportMessageType.rmkDetails, internalId1: entityData.GetItemGUID(), internalId2: entityData.GetGUID());

                    reportData.SetStateInProgress();
                    reportDataList.Add(reportData);
                    UpdateReport(reportData, false);
                }
            }

            try
            {
                // Empty life cycle and naming GUIDs are passed because each model's entity data
                // already carries its own settings.
                if (!releaseManager.ReleaseEntityListExt(vault, entityDatas, entityKind, string.Empty, string.Empty, out rt_basic.IInterfaceList rltList, out string releasedDatasheetsGuidList))
                {
                    HandleFailedReleaseEntityResultList(rltList, $"Release model batch error", releasedDatasheetsGuidList, reportDataList);
                    return false;
                }

                var resultList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter(rltList);
                for (var i = 0; i < resultList.GetCount(); i++)
                {
                    if (resultList.Get(i) is Rt_EDMS.IEDM_ScriptCommandResult commandResult && !commandResult.GetOperation().Equals("AddALU_Items", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(commandResult.GetGUID()))
                    {
                        var releasedModel = modelList.FirstOrDefault(model => string.Equals(model.RevisionGuid, commandResult.GetGUID(), StringComparison.OrdinalIgnoreCase));
                        if (releasedModel != null)
                        {
                            releasedModel.IsReleased = true;
                            releasedModel.IsMigrated = true;
                        }
                    }
                }

                foreach (var reportData in reportDataList)
                {
                    reportData.SetStateSuccess();
                }
            }
            catch (Exception exception)
            {
                foreach (var reportData in reportDataList)
                {
                    reportData.SetStateError(exception.Message);
                }
                throw;
            }

            return true;
        }

        /// <summary>
        /// Matches each script result to its report entries by script key. A successful script
        /// marks all its entries succeeded. A failed script with no atomic groups puts its message
        /// on all entries. Otherwise each failing command marks the entry with its GUID, or all
        /// entries if it has none, and the rest get 'Release data error'. Any failure throws after
        /// all results are handled.
        /// </summary>
        private void HandleReleaseScriptResults(List<Tuple<string, Rt_EDMS.IEDM_AsyncScriptResult>> scriptResultInfoList, Dictionary<string, List<ReportData>> reportDataGroupList)
        {
            var hasErrors = false;
            foreach (var scriptResultInfo in scriptResultInfoList)
            {
                if (reportDataGroupList.TryGetValue(scriptResultInfo.Item1, out var reportDataList))
                {
                    // need set error message for all individual revisions and datasheet items!

                    if (scriptResultInfo.Item2.GetResult().GetSuccess())
                    {
                        foreach (var item in reportDataList)
                        {
                            item.SetStateSuccess();
                        }
                    }
                    else
                    {
                        hasErrors = true;

                        var atomicGroupCount = scriptResultInfo.Item2.GetResult().GetAtomicGroupCount();
                        if (atomicGroupCount == 0)
                        {
                            SetReportDataError(reportDataList, scriptResultInfo.Item2.GetResult().GetMessage());
                        }
                        else
                        {
                            for (var i = 0; i < atomicGroupCount; i++)
                            {
                                var atomicGroupResult = scriptResultInfo.Item2.GetResult().GetAtomicGroup(i);
                                if (!atomicGroupResult.GetSuccess())
                                {
                                    for (var j = 0; j < atomicGroupResult.GetCommandCount(); j++)
                                    {
                                        var commandResult = atomicGroupResult.GetCommand(j);
                                        if (!commandResult.GetSuccess() && !string.IsNullOrEmpty(commandResult.GetMessage()))
                                        {
                                            var reportId = commandResult.GetGUID();
                                            if (string.IsNullOrEmpty(reportId))
                                            {
                                                SetReportDataError(reportDataList, commandResult.GetMessage());
                                            }
                                            else
                                            {
                                                SetReportDataError(reportDataList, reportId, commandResult.GetMessage());
                                            }
                                        }
                                    }
                                }
                            }

                            SetReportDataError(reportDataList, "Release data error");
                        }
                    }
                }
            }

            if (hasErrors)
                throw new Exception("Release data batch error");
        }

        #endregion Release details

        #region Part choices

        /// <summary>
        /// Looks up every supplier choice of the components in one BatchGetBySpnRequest with the
        /// AllowShadowComponent option. For the first manufacturer part returned, it adds a local
        /// choice unless the component already has a choice with that part ID. Supplier choices
        /// with no result are dropped.
        /// </summary>
        private void AddSupplierPartChoicesToList(List<ServerComponent> componentList, List<PartChoice> list)
        {
            var supplierPartSourceList = new List<Tuple<ServerComponent, SupplierPartDescriptor>>();
            foreach (var component in componentList)
            {
                foreach (var partChoice in component.PartChoiceLists.SupplierPartChoiceList)
                {
                    var partDescriptor = new SupplierPartDescriptor(partChoice.Name, partChoice.PartNumber);
                    supplierPartSourceList.Add(new Tuple<ServerComponent, SupplierPartDescriptor>(component, partDescriptor));
                }
            }

            if (!supplierPartSourceList.Any())
                return;

            var request = new BatchGetBySpnRequest();
            request.Options.Clear();
            request.Options.Add("AllowShadowComponent");
            request.Descriptors = supplierPartSourceList.Select(i => i.Item2).ToList();
            var partList = partProvider.Get(request).Results;

            foreach (var componentInfo in supplierPartSourceList)
            {
                if (partList.TryGetValue(componentInfo.Item2, out var searchResult))
                {
                    // A result with a null or empty manufacturer part list gives no part, so
                    // nothing is added for that supplier choice.
                    var part = searchResult?.ManufacturerParts is object && searchResult.ManufacturerParts.Count > 0 ? searchResult.ManufacturerParts[0] : null;
                    if (part != null && !list.Any(i => Utils.IsSameText(i.ComponentGuid, componentInfo.Item1.ItemGuid) && Utils.IsSameText(i.PartId, part.Id)))
                    {
                        var partChoice = CreatePartChoice(partProvider, componentInfo.Item1, part);
                        list.Add(partChoice);
                    }
                }
            }
        }

        /// <summary>
        /// Skips manufacturer choices already covered by a choice with the same manufacturer and
        /// part number for that component. The rest are looked up in one BatchPartsRequest, adding
        /// a local choice for the first part found or an unlinked choice when none is found.
        /// </summary>
        private void AddManufacturerPartChoicesToList(List<ServerComponent> componentList, List<PartChoice> list)
        {
            var partChoiceSourceList = new List<Tuple<ServerComponent, PartDescriptor>>();
            foreach (var component in componentList)
            {
                foreach (var manufacturerPartChoice in component.PartChoiceLists.ManufacturerPartChoiceList)
                {
                    if (list.Any(i => Utils.IsSameText(i.ComponentGuid, component.ItemGuid) && Utils.IsSameText(i.ManufacturerName, manufacturerPartChoice.Name) && Utils.IsSameText(i.Mpn, manufacturerPartChoice.PartNumber)))
                        continue;

                    var partDescriptor = new PartDescriptor(manufacturerPartChoice.Name, manufacturerPartChoice.PartNumber);
                    partChoiceSourceList.Add(new Tuple<ServerComponent, PartDescriptor>(component, partDescriptor));
                }
            }

            if (!partChoiceSourceList.Any())
                return;

            var request = new BatchPartsRequest();
            request.Options.Clear();
            request.Descriptors = partChoiceSourceList.Select(i => i.Item2).ToList();
            var partList = partProvider.Get(request).Results;

            foreach (var componentInfo in partChoiceSourceList)
            {
                var part = partList.TryGetValue(componentInfo.Item2, out var searchResult) ? searchResult?.ManufacturerParts?.FirstOrDefault() : null;
                if (part == null)
                {
                    var partChoice = CreateUnlinkedPartChoice(componentInfo.Item1, componentInfo.Item2);
                    list.Add(partChoice);
                    continue;
                }

                // A found part whose ID the component already holds, for example from its supplier
                // choices, is not added a second time.
                if (!list.Any(i => Utils.IsSameText(i.ComponentGuid, componentInfo.Item1.ItemGuid) && Utils.IsSameText(i.PartId, part.Id)))
                {
                    var partChoice = CreatePartChoice(partProvider, componentInfo.Item1, part);
                    list.Add(partChoice);
                }
            }
        }

        /// <summary>
        /// Builds a local part choice of rank 0 that ties the component item GUID to the found part
        /// under the provider's own GUID.
        /// </summary>
        private PartChoice CreatePartChoice(IPartProvider partProvider, ServerComponent component, ManufacturerPart manufacturerPart)
        {
            var partChoice = new PartChoice()
            {
                ComponentGuid = component.ItemGuid,
                PartSourceGuid = partProvider.ProviderInfo.Guid,
                PartId = manufacturerPart.Id,
                Mpn = manufacturerPart.PartNumber,
                ManufacturerName = manufacturerPart.Manufacturer,
                Description = manufacturerPart.Description,
                Type = ChoiceType.Local,
                Rank = 0,
            };

            return partChoice;
        }

        /// <summary>
        /// Keeps only the manufacturer and part number from the descriptor, with no part ID, under
        /// the fixed unlinked provider GUID.
        /// </summary>
        private PartChoice CreateUnlinkedPartChoice(ServerComponent component, PartDescriptor partDescriptor)
        {
            const string CUnlinkedPartsProviderId = "7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8";
            var partChoice = new PartChoice()
            {
                ComponentGuid = component.ItemGuid,
                PartSourceGuid = CUnlinkedPartsProviderId,
                PartId = string.Empty,
                Mpn = partDescriptor.PartNumber,
                ManufacturerName = partDescriptor.Manufacturer,
                Description = string.Empty,
                Type = ChoiceType.Unlinked,
                Rank = 0,
            };

            return partChoice;
        }

        /// <summary>
        /// Adds a template parameter whose data type comes from
        /// Utils.GetParameterTypeByGuid(typeGuid), with value as its default text.
        /// </summary>
        private void AddComponentTemplateParameter(Rt_ComponentLibrary.IComponentLibraryManager libraryManager, Rt_ComponentLibrary.IComponentTemplate template, string name, string value, string typeGuid)
        {
            var parameter = libraryManager.CreateTemplateParameter();
            parameter.SetDataType(Utils.GetParameterTypeByGuid(typeGuid));
            parameter.SetParamType(typeGuid);
            parameter.SetName(name);
            parameter.GetDefaultValue().SetAsString(value);
            template.GetParameters().Add(parameter);
        }

        /// <summary>
        /// Adds the ComponentType entry whose default value is the type tag GUID.
        /// </summary>
        private void AddComponentTemplateComponentType(Rt_ComponentLibrary.IComponentLibraryManager libraryManager, Rt_ComponentLibrary.IComponentTemplate template, string value)
        {
            var componentType = libraryManager.CreateTemplateComponentType();
            componentType.SetDataType("ComponentType");
            componentType.SetName("ComponentType");
            componentType.SetDefaultValue(value);
            template.GetComponentTypes().Add(componentType);
        }

        /// <summary>
        /// Builds a template object, but does not release it, with the vault, GUIDs, life cycle,
        /// revision naming, naming template, default folder and parameters. The parameters are
        /// Comment, Description, each listed parameter and one pair per datasheet, the same set
        /// GetComponentTemplateHash hashes.
        /// </summary>
        private async Task<Rt_ComponentLibrary.IComponentTemplate> CreateComponentTemplate(
            string vaultGuid,
            string itemGuid,
            string revisionGuid,
            string componentTypeName,
            List<ComponentTemplateParameter> parameterList,
            int datasheetCount,
            string componentLifeCycleDefinitionGuid,
            string componentRevisionNamingSchemeGuid,
            string componentFolderPath,
            string componentNamingTemplate)
        {
            var libraryManager = CommonHelper.GetComponentLibraryManager();
            var template = libraryManager.CreateTemplate();
            template.SetVersion("2.0.2");
            template.GetTargetVault().SetVaultGUID(vaultGuid);
            template.SetVaultGUID(vaultGuid);
            template.SetItemGUID(itemGuid);
            template.SetRevisionGUID(revisionGuid);
            template.GetLifecycleDefinition().SetLifecycleDefinitionGUID(componentLifeCycleDefinitionGuid);
            template.GetRevisionNamingScheme().SetRevisionNamingSchemeGUID(componentRevisionNamingSchemeGuid);
            template.GetItemNamingTemplate().SetItemNamingTemplate(componentNamingTemplate);

            var folderGuid = string.Empty;
            // The default folder is created or reused with the component folder type. With no
            // path, the default folder GUID is empty; with no folder returned, it is null.
            if (!string.IsNullOrEmpty(componentFolderPath))
            {
                var (folder, _) = await ServerHelper.CreateFolderWithType(vault, componentFolderPath, "89B6B381-D64E-456E-BF2A-E08CBB186A84", "89B6B381-D64E-456E-BF2A-E08CBB186A84");
                folderGuid = folder?.GetGUID();
            }

            template.GetDefaultFolder().SetDefaultFolderGUID(folderGuid);

            AddComponentTemplateParameter(libraryManager, template, ComponentParamComment, string.Empty, Utils.GetDefaultParameterTypeInfo().Guid);
            AddComponentTemplateParameter(libraryManager, template, "Description", string.Empty, Utils.GetDefaultParameterTypeInfo().Guid);

            foreach (var parameter in parameterList)
            {
                AddComponentTemplateParameter(libraryManager, template, parameter.Name, string.Empty, parameter.TypeGuid);
            }

            for (var i = 1; i <= datasheetCount; i++)
            {
                var linkDescriptionName = $"ComponentLink{i}Description";
                AddComponentTemplateParameter(libraryManager, template, linkDescriptionName, string.Empty, Utils.GetDefaultParameterTypeInfo().Guid);
                var linkUrlName = $"ComponentLink{i}URL";
                AddComponentTemplateParameter(libraryManager, template, linkUrlName, string.Empty, Utils.GetDefaultParameterTypeInfo().Guid);
            }

            // A type is added only when a tag with that name already exists. CreateComponentTypes
            // runs before template release for the same library.
            if (!string.IsNullOrEmpty(componentTypeName))
            {
                var componentType = serverDataProvider.FindComponentTypeTagByName(componentTypeName);
                var componentTypeTag = componentType?.GetGUID();
                if (!string.IsNullOrEmpty(componentTypeTag))
                {
                    AddComponentTemplateComponentType(libraryManager, template, componentTypeTag);
                }
            }

            return template;
        }

        /// <summary>
        /// Wraps part choice migration in its own report entry. Any error is reported with the 'PCL
        /// migration error.' prefix and thrown again as a new Exception carrying that text.
        /// </summary>
        private void MigratePartChoices(List<ServerComponent> componentList)
        {
            var reportData = CreateReportData($"Migrate component part choices");
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var partCatalog = ServerHelper.CreatePartCatalog(vault);
                MigratePartChoices(partCatalog, partProvider, componentList);

                reportData.SetStateSuccess();
            }
            catch (Exception exception)
            {
                var errorMessage = $"PCL migration error. {exception.Message}";
                reportData.SetStateError(errorMessage);
                UpdateReport(reportData);
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Processes components in packs of 100. Supplier choices are resolved first so that
        /// manufacturer choices already covered can be skipped. All choices of a pack are then sent
        /// as upserts in one call. Example: 250 components give packs of 100, 100 and 50.
        /// </summary>
        private void MigratePartChoices(IPartCatalogService partCatalog, IPartProvider partProvider, List<ServerComponent> componentList)
        {
            var packIndex = 0;
            var maximumPackCount = 100;
            var partChoiceList = new List<PartChoice>();
            var partChoiceChangeList = new List<PartChoiceChange>();

            var currentPackComponentList = componentList.Take(maximumPackCount).ToList();
            while (currentPackComponentList.Any())
            {
                CheckStopped();

                partChoiceList.Clear();
                AddSupplierPartChoicesToList(currentPackComponentList, partChoiceList);
                AddManufacturerPartChoicesToList(currentPackComponentList, partChoiceList);

                if (partChoiceList.Any())
                {
                    partChoiceChangeList.Clear();
                    partChoiceList.ForEach(i => partChoiceChangeList.Add(new PartChoiceChange() { Action = ActionPartChoice.Upsert, PartChoice = i }));
                    partCatalog.UpsertPartChoices(vault.GetSessionHandle(), partChoiceChangeList);
                }

                packIndex++;
                currentPackComponentList = componentList.Skip(packIndex * maximumPackCount).Take(maximumPackCount).ToList();
            }
        }
        #endregion Part choices

        #region Component templates release

        /// <summary>
        /// Reports templates already on the server as reused, then builds and releases the rest in
        /// packs of 200. Template contents use the component life cycle and naming settings, while
        /// the release uses the template settings; both must exist or the lookups throw. A failed
        /// pack marks 'Completed with errors' while later packs still run.
        /// </summary>
        private async Task ReleaseComponentTemplates(ILibrary library, List<ComponentTemplate> componentTemplateList, string libraryName)
        {
            if (!componentTemplateList.Any(i => i.IsMustBeReleased))
                return;

            var hasErrors = false;
            var reportData = CreateReportData($"Release component templates ({libraryName})", type: ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                CheckStopped();

                // Only new templates found on the server are listed; templates marked IsExistent
                // are not reported here.
                var releasedComponentTemplateList = componentTemplateList.Where(i => !i.IsExistent && i.IsReleased && i.IsMustBeReleased).ToList();
                if (releasedComponentTemplateList.Any())
                {
                    foreach (var item in releasedComponentTemplateList)
                    {
                        SendDataToReport("Release component template", item.Name, string.Empty, "Already created. Used existing.");
                    }
                }

                CheckStopped();

                var releasingComponentTemplateList = componentTemplateList.Where(i => !i.IsReleased && i.IsMustBeReleased).ToList();
                if (releasingComponentTemplateList.Any())
                {
                    var processedItemCount = 0;
                    ThrowEntityMigrationProgressEvent("Component templates released", processedItemCount, releasingComponentTemplateList.Count);
                    try
                    {
                        const int CReleasePackCount = 200;

                        var releaseManager = ServerHelper.GetEDesignDataServer().GetState_ReleaseManager();
                        var entityDataList = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();

                        var entityTypeSetting = library.Settings.EntityTypeSettingList.FirstOrDefault(i => i.EntityType == EntityType.ceComponent);
                        var componentLifecycleDefinitionGuid = entityTypeSetting.LifeCycleDefinition.Value.Guid;
                        var componentRevisionNamingSchemeGuid = entityTypeSetting.RevisionNamingScheme.Value.Guid;

                        var componentTemplateEntityTypeSetting = library.Settings.EntityTypeSettingList.FirstOrDefault(i => i.EntityType == EntityType.ceComponentTemplate);
                        var componentTemplateLifecycleDefinitionGuid = componentTemplateEntityTypeSetting.LifeCycleDefinition.Value.Guid;
                        var componentTemplateRevisionNamingSchemeGuid = componentTemplateEntityTypeSetting.RevisionNamingScheme.Value.Guid;
                        var componentNamingTemplate = CommonHelper.GetComponentNamingScheme(library);

                        var packIndex = 0;
                        var currentPackCount = releasingComponentTemplateList.Take(CReleasePackCount).ToList();
                        while (currentPackCount.Count > 0)
                        {
                            CheckStopped();

                            entityDataList.Clear();

                            foreach (var item in currentPackCount)
                            {
                                var releaseEntityData = releaseManager.CreateReleaseEntityData();
                                releaseEntityData.SetGUID(item.RevisionGuid);
                                releaseEntityData.SetItemGUID(item.ItemGuid);
                                releaseEntityData.SetItemHRID(item.ItemHrid);
                                releaseEntityData.SetFolderGUID(item.FolderGuid);
                                releaseEntityData.SetComment(item.Name);
                                releaseEntityData.SetDescription(item.Name);

                                // The default folder is the folder of the first component with a
                                // path in the template's priority source library. When there is
                                // none, it stays null and no folder is created.
                                var folderPathInRule = item.PrioritySourceLibrary?.ComponentList.FirstOrDefault(i => !string.IsNullOrEmpty(i.FolderPath))?.FolderPath;
                                // Templates are built one at a time, each awaiting its own folder
                                // lookup before the next one starts.
                                var componentTemplate = await CreateComponentTemplate(
                                    vault.GetVaultGUID(),
                                    item.ItemGuid,
                                    item.RevisionGuid,
                                    item.ComponentTypeName,
                                    item.ParameterList,
                                    item.DatasheetCount,
                                    componentLifecycleDefinitionGuid,
                                    componentRevisionNamingSchemeGuid,
                                    folderPathInRule,
                                    componentNamingTemplate);

                                releaseEntityData.SetEntity(componentTemplate);
                                releaseEntityData.SetParameter("melnotro.hash", item.Hash);
                                entityDataList.Add(releaseEntityData);
                            }

                            // Each pack is released with the template entity settings, while the
                            // template contents above carry the component settings.
                            hasErrors = !ReleaseComponentTemplateEntityList(vault, releaseManager, entityDataList.AsInterfaceList(), componentTemplateLifecycleDefinitionGuid, componentTemplateRevisionNamingSchemeGuid, currentPackCount) || hasErrors;
                            processedItemCount += currentPackCount.Count;
                            ThrowEntityMigrationProgressEvent("Component templates released", processedItemCount, releasingComponentTemplateList.Count);
                            FireNextProgressEvent(currentPackCount.Count);

                            packIndex++;
                            currentPackCount = releasingComponentTemplateList.Skip(packIndex * CReleasePackCount).Take(CReleasePackCount).ToList();
                        }
                    }
                    finally
                    {
                        ThrowEntityMigrationProgressEvent(null);
                    }
                }

                if (hasErrors)
                {
                    reportData.SetStateError("Completed with errors");
                }
                else
                {
                    reportData.SetStateSuccess();
                }
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        #endregion Component templates release

        #region Item manager

        /// <summary>
        /// Encodes the rule as key=value pairs joined by '|' and sends it to the workspace manager
        /// with the current view. Example: rule R with mappings (A, X) and (B, Y) gives
        /// RuleTitle=R|LocalParameter0=A|VaultParameter0=X|LocalParameter1=B|VaultParameter1=Y.
        /// </summary>
        private void UpdateItemManagerSettings(string ruleTitle, List<KeyValuePair<string, string>> mappingList)
        {
            var dataValue = $"RuleTitle={ruleTitle}";
            var paramIndex = 0;
            foreach (var mapping in mappingList)
            {
                dataValue += $"|LocalParameter{paramIndex}={mapping.Key}|VaultParameter{paramIndex}={mapping.Value}";
                paramIndex++;
            }

            var view = DXP.GlobalVars.Client.GetCurrentView();
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:AddItemManagerMapping", ref dataValue, view);
        }

        #endregion

        #region Finish

        /// <summary>
        /// Skipped for database libraries and for libraries without key parameters. Each key
        /// parameter is mapped to every server parameter it maps to. The rule is sent only when at
        /// least one mapping exists.
        /// </summary>
        private void SetItemManagerSettings(ILibrary library)
        {
            if (library.Type == RT_IntegratedLibrary.TLibraryType.eltDatabase)
                return;

            var paramNameList = library.GetSortedKeyParamNameList();
            if (!paramNameList.Any())
                return;

            var reportData = CreateReportData($"Create Item Manager rule", type: ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var mappingList = new List<KeyValuePair<string, string>>();
                foreach (var paramName in paramNameList)
                {
                    var serverParamNameList = library.FindMappedServerParameterNameList(paramName, true);
                    // For library types ordered before eltDatabase, 'Design Item ID' and
                    // 'Component Name' are mapped from [ComponentName]; other names map from
                    // themselves.
                    var localParamName = library.Type < RT_IntegratedLibrary.TLibraryType.eltDatabase && (Utils.IsSameText(paramName, "Design Item ID") || Utils.IsSameText(paramName, "Component Name")) ? "[ComponentName]" : paramName;
                    foreach (var serverParamName in serverParamNameList)
                    {
                        var mapping = new KeyValuePair<string, string>(localParamName, serverParamName);
                        mappingList.Add(mapping);
                    }
                }

                if (mappingList.Any())
                {
                    const string CPrefixRuleName = "Migrated '{0}' Library Mapping Rule";
                    var ruleName = string.Format(CPrefixRuleName, library.ReadableName);
                    UpdateItemManagerSettings(ruleName, mappingList);
                }

                reportData.SetStateSuccess();
            }
            catch (Exception exception)
            {
                reportData.SetStateError(exception.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Broadcasts a system notification to the host client once every step has finished without
        /// an exception.
        /// </summary>
        private void SendCompletedNotification()
        {
            var notification = new SystemNotification(37);
            DXP.GlobalVars.Client.BroadcastNotification(notification);
        }

        /// <summary>
        /// Example: a library file lib\Parts.lib with table Caps gives 'Released by Library
        /// Migrator from the source library Parts.lib (Caps)'. Without a table name, only the file
        /// name is used.
        /// </summary>
        private string GetComponentReleaseNote(ILibrary library)
        {
            var libraryFileName = Path.GetFileName(library.FilePath);
            var libraryFileNameFull = string.IsNullOrEmpty(library.TableName) ? libraryFileName : $"{libraryFileName} ({library.TableName})";
            var releaseNote = $"Released by Library Migrator from the source library {libraryFileNameFull}";
            return releaseNote;
        }

        private void TrackFeatureMigrationBegin()
        {
            CommonHelper.TrackFeatureName($"{FeatureNameMigrationLibraryAttempt}");
            CommonHelper.TrackFeatureStart(FeatureNameMigrationDuration);
        }

        /// <summary>
        /// A StopException counts as a cancellation and anything else as a failure. The duration
        /// timer is cancelled rather than stopped.
        /// </summary>
        private void TrackFeatureMigrationEnd(Exception exception)
        {
            if (exception is StopException)
            {
                CommonHelper.TrackFeatureName($"{FeatureNameMigrationLibraryCanceled}");
            }
            else
            {
                CommonHelper.TrackFeatureName($"{FeatureNameMigrationLibraryFailure}");
            }

            CommonHelper.TrackFeatureCancel(FeatureNameMigrationDuration);
        }

        /// <summary>
        /// Errors recorded in hasErrors count as a failure, otherwise as a success. In both cases
        /// the duration timer is stopped normally.
        /// </summary>
        private void TrackFeatureMigrationEnd(bool hasErrors)
        {
            if (hasErrors)
            {
                CommonHelper.TrackFeatureName($"{FeatureNameMigrationLibraryFailure}");
            }
            else
            {
                CommonHelper.TrackFeatureName($"{FeatureNameMigrationLibrarySuccess}");
            }

            CommonHelper.TrackFeatureStop(FeatureNameMigrationDuration);
        }

        #endregion

        #endregion Private methods
    }
}
