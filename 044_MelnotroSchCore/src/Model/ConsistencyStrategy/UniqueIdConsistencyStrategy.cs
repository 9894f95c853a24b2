/*
 * Keeps schematic unique IDs consistent with an IUniqueIdGenerator. One entry point walks an
 * object tree, depth first, and gives a new ID to each object the generator says needs one.
 * Another undoes device-sheet regenerations: the device-sheet object gets back its original ID,
 * and the schematic object that held that ID receives a freshly generated one. Each public call
 * builds a new instance, so the mapping infos gathered in it describe that call alone. Generator
 * mappings, the schematics' mapping lists and the objects held by schematic builders are updated
 * together.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.Interfaces.Design;
using NLog;
using RT_SchDataModel;
using Rt_Schematic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Core.Model.ConsistencyStrategy
{
    public partial class UniqueIdConsistencyStrategy
    {
        /// <summary>
        /// Returned whenever a call recorded no mapping, so callers never receive null.
        /// </summary>
        public static readonly IReadOnlyList<UniqueIdMappingInfo> EmptyMappingInfos
            = new List<UniqueIdMappingInfo>();

        /// <summary>
        /// Bit flags with eNone as zero; regeneration logging combines eAllSupportedObjects and
        /// eRegenerations, which is 1 | 4 = 5.
        /// </summary>
        [Flags]
        private enum LogSettings
        {
            eNone,
            eAllSupportedObjects = 1 << 0,
            eGenerations = 1 << 1,
            eRegenerations = 1 << 2,
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator generator;

        /// <summary>
        /// Created by AddMappingInfo on first use, so it stays null for a call that regenerates
        /// nothing.
        /// </summary>
        private List<UniqueIdMappingInfo> mappingInfos;

        /// <summary>
        /// Private, so instances come only from the static entry points.
        /// </summary>
        private UniqueIdConsistencyStrategy(Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator generator)
        {
            this.generator = generator;
        }

        /// <summary>
        /// Checks if passed object or any child objects have been cut or copied from another project and corrects
        /// their <see cref="Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator">generator</see> registry.
        /// Also checks if <see cref="ISchDataObject.GetUniqueId">unique ID</see> of passed object
        /// and all child objects have corresponding mappings in <see cref="Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator">generator</see>
        /// and regenerates their <see cref="ISchDataObject.GetUniqueId">unique IDs</see> if they are absent.
        /// </summary>
        /// <param name="generator"><see cref="Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator">Generator</see> used to check uniqueness.</param>
        /// <param name="dataObject"><see cref="ISchDataObject">Object</see> to be checked for uniqueness.</param>
        /// <param name="logRegenerationsDetails">Flag indicating if details about <see cref="ISchDataObject.GetUniqueId">unique ID</see>
        /// regeneration for supported <see cref="ISchDataObject">objects</see> should be logged.</param>
        public static IReadOnlyList<UniqueIdMappingInfo> FixUniqueIds(Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator generator, ISchDataObject dataObject,
            bool logRegenerationsDetails = false)
        {
            return new UniqueIdConsistencyStrategy(generator).FixUniqueIdsInternal(dataObject, logRegenerationsDetails);
        }

        /// <summary>
        /// Checks if passed project or any child schematics or their child objects have been cut or copied
        /// from another project and corrects their <see cref="Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator">generator</see> registry.
        /// Also check if objects from device sheets were regenerated during <see cref="ProcessAction.Type.SynchronizeDeviceSheetElements">synchronization</see> with schematics
        /// and tries to revert their unique IDs to what they were in corresponding schematics.
        /// </summary>
        /// <returns>List of <see cref="UniqueIdMappingInfo">mapping infos</see> containing
        /// old and new <see cref="ISchDataObject.GetUniqueId">unique IDs</see>
        /// of regenerated objects that are still some object's <see cref="ISchDataObject.GetUniqueIdPrevious">previous unique ID</see> in originating schematics.</returns>
        public static IReadOnlyList<UniqueIdMappingInfo> FixUniqueIdsAndIds(ProjectData project)
        {
            return new UniqueIdConsistencyStrategy(project.IdGenerator).FixUniqueIdsAndIdsInternal(project);
        }

        /// <summary>
        /// Retrieves <see cref="Design.Layer2Id">ID</see> from <see cref="ISchDataObject.GetUniqueId">unique ID</see> of passed object.
        /// May also try to regenerate <see cref="ISchDataObject.GetUniqueId">unique ID</see> and then retrieve <see cref="Design.Layer2Id">ID</see>.
        /// </summary>
        /// <param name="generator"><see cref="Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator">Generator</see> used to check uniqueness.</param>
        /// <param name="dataObject"><see cref="ISchDataObject">Object</see> whose <see cref="Design.Layer2Id">ID</see> is needed.</param>
        public static Layer2Id MapId(Melnotro.Sch.DataModel.Interfaces.IUniqueIdGenerator generator, ISchDataObject dataObject)
        {
            // With an empty ID, ignored object types map to Layer2Id.Empty. Any other type is
            // first fixed, then looked up again. The recursive call returns once FixUniqueIds has
            // given the object a non-empty ID.
            string uniqueId = dataObject.GetUniqueId();

            if (string.IsNullOrEmpty(uniqueId))
            {
                if (ModelConsts.IgnoredGenerationIdObjectsTypes.Contains(dataObject.GetObjectID()))
                {
                    return Layer2Id.Empty;
                }

                FixUniqueIds(generator, dataObject);

                return MapId(generator, dataObject);
            }

            return new Layer2Id(uniqueId);
        }

        private IReadOnlyList<UniqueIdMappingInfo> FixUniqueIdsInternal(ISchDataObject dataObject, bool logRegenerationsDetails)
        {
            // A sheet is passed with no owner container. Any other object must have an owner that
            // is an ISchDataContainer, or the cast throws.
            var ownerDataContainer = dataObject is ISchDataSheet ? null : (ISchDataContainer) dataObject.GetOwnerContainer();

            RegenerateUniqueIds(dataObject, ownerDataContainer, logRegenerationsDetails);

            return mappingInfos ?? EmptyMappingInfos;
        }

        private void RegenerateUniqueIds(ISchDataObject dataObject, ISchDataContainer ownerDataContainer, bool logRegenerationsDetails)
        {
            // Children are handled before their container, and a component's designator after its
            // children, so the container's own check sees children already fixed. Ignored types
            // among the children are skipped; the object first passed in is always checked.
            if (dataObject is ISchDataContainer objectContainer)
            {
                for (int i = 0; i < objectContainer.Count(); i++)
                {
                    var containerChild = objectContainer.GetAt(i);
                    if (ModelConsts.IgnoredGenerationIdObjectsTypes.Contains(containerChild.GetObjectID()) == false)
                    {
                        RegenerateUniqueIds(containerChild, objectContainer, logRegenerationsDetails);
                    }
                }

                if (objectContainer is ISchDataComponent component)
                {
                    RegenerateUniqueIds(component.GetDesignator(), component, logRegenerationsDetails);
                }
            }

            // The existing ID is read before the generator decides, because the generator is given
            // it along with the object's mapping handle.
            string existingUniqueId = dataObject.GetUniqueId();
            string handle = UniqueIdGeneratorUtils.GetSchHandleForMapping(dataObject);

            if (generator.IsRegenerationOfUniqueIdRequired(existingUniqueId, handle, dataObject, out string newUniqueId,
                    out bool addMappingInfo))
            {
                RegenerateUniqueId(dataObject, ownerDataContainer, newUniqueId, logRegenerationsDetails);

                // A mapping info is recorded only if the generator asks for one and the object had
                // an ID to map from; an empty ID gives nothing to record.
                if (addMappingInfo && existingUniqueId.Length > 0)
                {
                    AddMappingInfo(new UniqueIdMappingInfo(existingUniqueId, newUniqueId, dataObject.GetObjectID()));
                }
            }
        }

        private IReadOnlyList<UniqueIdMappingInfo> FixUniqueIdsAndIdsInternal(ProjectData project)
        {
            // Only device sheets that carry mapping infos are revisited; other schematics and
            // empty device sheets are left untouched.
            foreach (var schematic in project.Schematics.Values)
            {
                if (schematic.IsDeviceSheet)
                {
                    if (schematic.UniqueIdMappingInfos.Count == 0)
                    {
                        continue;
                    }
                    
                    TryRevertUniqueIdRegenerationsFromDeviceSheet(schematic, project);
                }
            }

            return mappingInfos ?? EmptyMappingInfos;
        }

        private void TryRevertUniqueIdRegenerationsFromDeviceSheet(SchematicData deviceSheet, ProjectData project)
        {
            // Loops over a copy because each revert assigns a new mapping list to the device
            // sheet.
            foreach (UniqueIdMappingInfo deviceSheetMappingInfo in deviceSheet.UniqueIdMappingInfos.ToList())
            {
                string originalUniqueId = deviceSheetMappingInfo.OldUniqueId;
                // The mapping's old ID is looked up across the project. The revert is skipped when
                // that ID has no owner, when the owner's schematic is missing or is itself a
                // device sheet, or when either owner lacks schematic data.
                CoreObject originalUniqueIdOwner = project.GetCoreObject(new Layer2Id(originalUniqueId));

                if (originalUniqueIdOwner == null)
                {
                    continue;
                }

                SchematicData schematic = originalUniqueIdOwner.GetSchematic(project);

                if (schematic == null || schematic.IsDeviceSheet)
                {
                    continue;
                }

                ISchDataGraphicalObject originalUniqueIdOwnerData = (originalUniqueIdOwner as IHasSchData)?.GetSchData();
                string regeneratedUniqueId = deviceSheetMappingInfo.NewUniqueId;
                CoreObject regeneratedUniqueIdOwner = deviceSheet.GetCoreObject(new Layer2Id(regeneratedUniqueId));
                ISchDataGraphicalObject regeneratedUniqueIdOwnerData = (regeneratedUniqueIdOwner as IHasSchData)?.GetSchData();

                if (originalUniqueIdOwnerData != null && regeneratedUniqueIdOwnerData != null)
                {
                    // Each revert runs inside the generator's LockAndExecute, so its mapping
                    // changes are applied as one step.
                    generator.LockAndExecute(() => RevertUniqueIdRegenerationFromDeviceSheet(deviceSheetMappingInfo, deviceSheet,
                        regeneratedUniqueIdOwnerData, schematic, originalUniqueIdOwnerData, project));
                }
            }
        }

        /// <summary>
        /// Swaps IDs back. For example, with old ID A and regenerated ID B: a new ID C is
        /// generated, the schematic object holding A is moved to C, the device-sheet object holding
        /// B gets A, and B is excluded in the generator. The schematic object leaves A before the
        /// device-sheet object takes it.
        /// </summary>
        private void RevertUniqueIdRegenerationFromDeviceSheet(UniqueIdMappingInfo deviceSheetMappingInfo, SchematicData deviceSheet,
            ISchDataObject regeneratedUniqueIdOwnerData, SchematicData schematic, ISchDataObject originalUniqueIdOwnerData, ProjectData project)
        {
            string newUniqueId = GetNewUniqueIdForCurrentOwnerOfOriginalUniqueId(deviceSheetMappingInfo, deviceSheet, schematic,
                originalUniqueIdOwnerData);

            string originalUniqueId = deviceSheetMappingInfo.OldUniqueId;
            string regeneratedUniqueId = deviceSheetMappingInfo.NewUniqueId;

            UpdateAffectedObjects(originalUniqueIdOwnerData, newUniqueId, schematic, project);
            UpdateAffectedObjects(regeneratedUniqueIdOwnerData, originalUniqueId, deviceSheet, project);

            generator.ExcludeUniqueId(regeneratedUniqueId);
        }

        /// <summary>
        /// Replaces device sheet <see cref="UniqueIdMappingInfo">mapping info</see> with correct version,
        /// regenerates unique ID and adds new mapping to the generator.
        /// </summary>
        /// <param name="deviceSheetMappingInfo">Regenerated <see cref="UniqueIdMappingInfo">mapping info</see> from device sheet.</param>
        /// <param name="deviceSheet"><see cref="SchematicData">Device sheet</see> in which this mapping was regenerated.</param>
        /// <param name="schematic"><see cref="SchematicData">Schematic</see> containing object that regenerated this mapping.</param>
        /// <param name="originalUniqueIdOwnerData">If <see cref="UniqueIdMappingInfo.OldUniqueId">old unique ID</see> was regenerated,
        /// then this object owns current version of that unique ID and it has to be updated.</param>
        /// <returns>New unique ID.</returns>
        private string GetNewUniqueIdForCurrentOwnerOfOriginalUniqueId(UniqueIdMappingInfo deviceSheetMappingInfo, SchematicData deviceSheet,
            SchematicData schematic, ISchDataObject originalUniqueIdOwnerData)
        {
            string originalUniqueId = deviceSheetMappingInfo.OldUniqueId;
            string regeneratedUniqueId = deviceSheetMappingInfo.NewUniqueId;

            // Any generator mapping to the regenerated ID is dropped first, since that ID is about
            // to be given up.
            if (generator.TryGetSchHandleByUniqueIdMapping(regeneratedUniqueId, out string handle))
            {
                generator.ExcludeUniqueIdMapping(handle);
            }

            // The sheet's read-only mapping list is replaced by a copy without this info, not
            // changed in place.
            var newDeviceSheetMappingInfos = new List<UniqueIdMappingInfo>(deviceSheet.UniqueIdMappingInfos);
            newDeviceSheetMappingInfos.Remove(deviceSheetMappingInfo);
            deviceSheet.UniqueIdMappingInfos = newDeviceSheetMappingInfos;

            string generatedUniqueId = generator.GenerateUniqueId();

            // Two infos are recorded for the caller: original to generated for the schematic
            // object, and regenerated back to original for the device-sheet object's type.
            var newSchematicMappingInfo = new UniqueIdMappingInfo(originalUniqueId, generatedUniqueId,
                originalUniqueIdOwnerData.GetObjectID());
            AddMappingInfo(newSchematicMappingInfo);
            AddMappingInfo(new UniqueIdMappingInfo(regeneratedUniqueId, originalUniqueId, deviceSheetMappingInfo.ObjectType));

            var schematicMappingInfos = schematic.UniqueIdMappingInfos;
            // A schematic info whose new ID is the original ID means the schematic object was
            // itself regenerated earlier, from some ID X to A.
            UniqueIdMappingInfo schematicMappingInfo = schematicMappingInfos
                .FirstOrDefault(mappingInfo => mappingInfo.NewUniqueId.Equals(originalUniqueId));

            if (schematicMappingInfo != null)
            {
                //Object has been regenerated, but not saved to disk yet - transfer new mapping info
                //to newly generated unique ID
                if (generator.TryGetSchHandleByUniqueIdMapping(originalUniqueId, out string schHandle))
                {
                    // The handle that mapped to A is moved to C, and the schematic's X to A info
                    // is replaced by X to C, so the chain keeps its first old ID.
                    generator.AddOrSetUniqueIdMapping(schHandle, generatedUniqueId);

                    newSchematicMappingInfo = new UniqueIdMappingInfo(schematicMappingInfo.OldUniqueId, generatedUniqueId,
                        originalUniqueIdOwnerData.GetObjectID());
  
                    List<UniqueIdMappingInfo> newSchematicMappingInfos = GetNewSchematicMappingInfosWithAddedNewMappingInfoAndRemovedOldMappingInfo(schematicMappingInfos, newSchematicMappingInfo, schematicMappingInfo);

                    schematic.UniqueIdMappingInfos = newSchematicMappingInfos;
                }
                else
                {
                    // A schematic info with no matching generator mapping breaks the rule that the
                    // two stay in step, so the call throws.
                    throw new InvalidOperationException("UniqueIdMappingInfo can't exist in SchematicData" + 
                        " without an equivalent in related IUniqueIdGenerator.");
                }
            }
            else
            {
                //Object has been regenerated and saved to disk - there should be a mapping for old unique ID
                if (generator.TryGetSchHandleByUniqueIdMapping(originalUniqueId, out string schHandle))
                {
                    // The generator mapping for A is dropped, the owner's current handle is mapped
                    // to C, and A to C is added to the schematic's list.
                    generator.ExcludeUniqueIdMapping(schHandle);
                    generator.AddOrSetUniqueIdMapping(UniqueIdGeneratorUtils.GetSchHandleForMapping(originalUniqueIdOwnerData),
                        generatedUniqueId);

                    schematic.UniqueIdMappingInfos =
                        GetNewSchematicMappingInfosWithAddedNewMappingInfoAndRemovedOldMappingInfo(schematicMappingInfos, newSchematicMappingInfo, null);
                }
                else
                {
                    //For some reason mapping doesn't exist in the generator - recreate it
                    string objectHandle = UniqueIdGeneratorUtils.GetSchHandleForMapping(originalUniqueIdOwnerData);

                    // The mapping is recreated only for a non-empty handle that the check reports
                    // as the only or last object with that handle; otherwise neither the generator
                    // nor the schematic list changes, yet C is still returned.
                    if (string.IsNullOrEmpty(objectHandle) == false &&
                        UniqueIdGeneratorUtils.IsOnlyOrLastObjectWithGivenSchHandle(generator, objectHandle, originalUniqueIdOwnerData))
                    {
                        generator.AddOrSetUniqueIdMapping(objectHandle, generatedUniqueId);

                        schematic.UniqueIdMappingInfos =
                            GetNewSchematicMappingInfosWithAddedNewMappingInfoAndRemovedOldMappingInfo(schematicMappingInfos, newSchematicMappingInfo, null);
                    }
                }
            }

            return generatedUniqueId;
        }

        private void UpdateAffectedObjects(ISchDataObject dataObject, string newUniqueId, SchematicData schematic, ProjectData project)
        {
            // A schematic in the Default state gets a fresh builder. Unsaved or saved schematics
            // go through the project owner's builder for the schematic's file path. Any other
            // state is rejected with an ArgumentException.
            switch (schematic.State)
            {
                case SchematicDataState.Default:
                {
                    SchematicBuilder schematicBuilder = SchematicBuilder.Create(schematic, project.IdGenerator);
                    UpdateAffectedObjects(dataObject, newUniqueId, schematicBuilder);
                    return;
                }
                case SchematicDataState.ContainsUnsavedChanges:
                case SchematicDataState.Saved:
                    project.Owner.ExecuteUsingSchematicBuilder(schematic.GetFilePath(),
                        schematicBuilder => UpdateAffectedObjects(dataObject, newUniqueId, schematicBuilder));
                    return;
                default:
                    throw new ArgumentException($"SchematicData in the {schematic.State} state shouldn't be analyzed here.");
            }
        }

        /// <summary>
        /// Removes the object from the builder under its old ID, gives it the new ID, then adds it
        /// back, so the builder ends up holding the object under the new ID.
        /// </summary>
        private void UpdateAffectedObjects(ISchDataObject dataObject, string newUniqueId, SchematicBuilder schematicBuilder)
        {
            // Unique ID exclusion is turned off only around the delete step, and the finally block
            // turns it back on even if processing throws.
            generator.DisableUniqueIdsExcluding();
            try
            {
                var masterProcessAction = new ProcessAction();
                masterProcessAction.DeleteObject(dataObject);
                schematicBuilder.ProcessObjectsSynchronized(masterProcessAction);
            }
            finally
            {
                generator.EnableUniqueIdsExcluding();
            }

            RegenerateUniqueId(dataObject, dataObject.GetOwnerContainer() as ISchDataContainer, newUniqueId, false);

            var processAction = new ProcessAction();
            processAction.AddObject(dataObject);
            schematicBuilder.ProcessObjectsSynchronized(processAction);
        }

        private void RegenerateUniqueId(ISchDataObject dataObject, ISchDataContainer ownerDataContainer, string newUniqueId,
            bool logRegenerationDetails)
        {
            // The old ID is captured before SetUniqueId so the document handle update and the log
            // get the value being replaced.
            string existingUniqueId = dataObject.GetUniqueId();

            if (logRegenerationDetails)
            {
               LogRegenerationDetails(dataObject, ownerDataContainer, existingUniqueId, newUniqueId, LogSettings.eAllSupportedObjects | LogSettings.eRegenerations);
            }

            dataObject.SetUniqueId(newUniqueId);

            // Objects that track a previous unique ID have it reset along with each regeneration.
            if (dataObject is IKeepPreviousUniqueId objectWithPreviousUniqueId)
            {
                objectWithPreviousUniqueId.ResetUniqueIdPrevious();
            }

            // Only a SchDataDocument owner has its handles updated; other containers and a null
            // owner are left alone.
            if (ownerDataContainer is SchDataDocument document)
            {
                document.UpdateHandle(dataObject, existingUniqueId);
            }
        }

        private void AddMappingInfo(UniqueIdMappingInfo mappingInfo)
        {
            if (mappingInfos == null)
            {
                mappingInfos = new List<UniqueIdMappingInfo>();
            }
            mappingInfos.Add(mappingInfo);
        }

        /// <summary>
        /// Builds a new list: the input's entries, plus the new info at the end, minus the old one
        /// when given. Removal matches by reference, because UniqueIdMappingInfo does not override
        /// Equals.
        /// </summary>
        private List<UniqueIdMappingInfo> GetNewSchematicMappingInfosWithAddedNewMappingInfoAndRemovedOldMappingInfo(IReadOnlyList<UniqueIdMappingInfo> 
            schematicMappingInfos, UniqueIdMappingInfo newSchematicMappingInfo, UniqueIdMappingInfo schematicMappingInfo)
        {
            var newSchematicMappingInfos = new List<UniqueIdMappingInfo>(schematicMappingInfos) { newSchematicMappingInfo };

            if (schematicMappingInfo != null)
            {
                newSchematicMappingInfos.Remove(schematicMappingInfo);
            }

            return newSchematicMappingInfos;
        }
    }
}
