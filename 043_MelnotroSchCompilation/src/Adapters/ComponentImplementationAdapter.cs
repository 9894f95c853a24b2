/*
 * Wraps one implementation data object, a model attached to a part, as a component implementation.
 * Most getters and setters pass straight through to that data object. Parameter collection and
 * formula evaluation use the part's PartInfo: its project data, the part's schematic looked up in
 * the project's schematics, and its hierarchy path. The port map is built from the
 * implementation's map and the part's pin ids, then cached. Replicate creates a new adapter over a
 * copied data object, and CopyFrom overwrites this data object from an engine implementation.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.SignalCreator.Model;
using rt_basic;
using Rt_Schematic;
using RT_SchDataModel;
using RT_Workspace;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.SignalCreator.Project;
#endregion

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ComponentImplementationAdapter : ImplementationBaseAdapter
    {
        private readonly ISchDataImplementation implementation;
        /// <summary>
        /// Cache for DM_PortMap; CopyFrom also writes it directly.
        /// </summary>
        private string portMap;

        public ComponentImplementationAdapter(Layer3Id id, ISchDataImplementation implementation, PartAdapter part, Func<IDocument> ownerDocumentProvider) : base(id, part, ownerDocumentProvider)
        {
            this.implementation = implementation;
        }

        /// <summary>
        /// Parameters are evaluated in the part's context and then sorted with
        /// ParameterAdapter.Compare.
        /// </summary>
        protected override List<ParameterAdapter> CollectParameters()
        {
            var partInfo = Part.PartInfo;
            var projectData = partInfo.ProjectData;
            var result = new List<ParameterAdapter>();
            CollectParametersFromSchDataContainer(result, implementation, projectData, partInfo.Part.GetSchematic(projectData.Schematics), partInfo.HierarchyPath);
            result.Sort(ParameterAdapter.Compare);
            return result;
        }

        /// <summary>
        /// One link adapter is created per entry in the implementation's data-file link list, in
        /// list order.
        /// </summary>
        protected override List<ModelDataFileLinkBaseAdapter> CollectDatafileLinks()
        {
            var list = new List<ModelDataFileLinkBaseAdapter>();
            var datafileLinkList = implementation.GetDatafileLinkList();
            var count = datafileLinkList.GetCount();
            for (var i = 0; i < count; i++)
            {
                var item = datafileLinkList.GetItem(i);
                list.Add(new ModelDataFileLinkAdapter(item));
            }

            return list;
        }

        /// <summary>
        /// Formulas are evaluated with this implementation's object id as owner type and the
        /// already collected Parameters as context. A parameter that is not a ParameterAdapter
        /// throws.
        /// </summary>
        public override string DM_CalculateParameterValue(IParameter argParameter)
        {
            var partInfo = Part.PartInfo;
            var projectData = partInfo.ProjectData;
            return GetCalculatedParameterValue(argParameter, GetObjectId(), Parameters.Value, projectData, partInfo.Part.GetSchematic(projectData.Schematics), partInfo.HierarchyPath);
        }

        public override ISchDataObject GetSourceObject()
        {
            return implementation;
        }

        public override string DM_Description()
        {
            return implementation.GetDescription();
        }

        public override string DM_ModelName()
        {
            return implementation.GetModelName();
        }

        public override string DM_ModelType()
        {
            return implementation.GetModelType();
        }

        public override bool DM_IntegratedModel()
        {
            return implementation.GetIntegratedModel();
        }

        public override bool DM_IsCurrent()
        {
            return implementation.GetIsCurrent();
        }

        /// <summary>
        /// Only a non-empty result stays cached. If the map is not a SchDataImplementationMap the
        /// result is null, and it is rebuilt on the next call. Pin ids are passed in the order of
        /// Part.Pins.
        /// </summary>
        public override string DM_PortMap()
        {
            if (string.IsNullOrEmpty(portMap))
            {
                portMap = (implementation.GetMap() as SchDataImplementationMap)?.MapAsString(Part.Pins.Select(p => p.DM_Id()));
            }

            return portMap;
        }

        public override bool DM_UseComponentLibrary()
        {
            return implementation.GetUseComponentLibrary();
        }

        public override void DM_SetUseComponentLibrary(bool value)
        {
            implementation.SetUseComponentLibrary(value);
        }

        public override string GetModelItemGUID()
        {
            return implementation.GetModelItemGUID();
        }

        public override string GetModelVaultGUID()
        {
            return implementation.GetModelVaultGUID();
        }

        public override string GetModelRevisionGUID()
        {
            return implementation.GetModelRevisionGUID();
        }

        /// <summary>
        /// The copy gets a fresh id and a replicated data object. It keeps this adapter's part
        /// unless another is given, and reports sourceDocument as its owner. With clearSCHEntity,
        /// the handle on the copied data object is cleared.
        /// </summary>
        public override IComponentImplementation Replicate(IDocument sourceDocument, bool clearSCHEntity, PartAdapter part = null)
        {
            var implementationAdapter = new ComponentImplementationAdapter(Layer3Id.Create(), implementation.Replicate() as ISchDataImplementation, part ?? Part, () => sourceDocument);
            if (clearSCHEntity)
            {
                implementationAdapter.GetSourceObject()?.SetHandle(null);
            }
            return implementationAdapter;
        }

        public override void SetIsCurrent(bool value)
        {
            implementation.SetIsCurrent(value);
        }

        /// <summary>
        /// Scalar state (description, library flag, model name and type, current flag and the three
        /// GUIDs) is always copied.
        /// </summary>
        public override void CopyFrom(ISch_Implementation implementation, bool clearSchEntity)
        {
            this.implementation.SetDescription(implementation.GetState_Description());
            this.implementation.SetUseComponentLibrary(implementation.GetState_UseComponentLibrary());
            this.implementation.SetModelName(implementation.GetState_ModelName());
            this.implementation.SetModelType(implementation.GetState_ModelType());
            this.implementation.SetIsCurrent(implementation.GetState_IsCurrent());
            this.implementation.SetModelVaultGUID(implementation.GetState_ModelVaultGUID());
            this.implementation.SetModelItemGUID(implementation.GetState_ModelItemGUID());
            this.implementation.SetModelRevisionGUID(implementation.GetState_ModelRevisionGUID());
            // The map is replaced only when the source is a SchImplementation engine object. It is
            // cleared first so the replicated definers are not added after old ones; any other
            // source leaves the existing map alone.
            if (implementation is Melnotro.Sch.DataModel.EngineObjects.SchImplementation schImplementation)
            {
                this.implementation.GetMap().Clear();
                var map = schImplementation.DataObject.GetMap();
                foreach (var item in SchematicUtils.GetObjectsSafe<ISchDataMapDefiner>(map.Count, map.GetAt))
                {
                    this.implementation.GetMap().Add(item.Replicate());
                }
            }
            // Setting the cache here makes DM_PortMap return the source's map string instead of
            // rebuilding it from pins, as long as that string is non-empty.
            portMap = implementation.GetState_MapAsString();
            var datafileLinkList = this.implementation.GetDatafileLinkList();
            var num = implementation.GetState_DatafileLinkCount();
            // Each source link is added as a new entry with location, entity name and file kind.
            // Existing links are kept, so these are appended after them.
            for (var i = 0; i < num; i++)
            {
                var state_SchDatafileLink = implementation.GetState_SchDatafileLink(i);
                var item2 = datafileLinkList.AddNew();
                item2.SetState_Location(state_SchDatafileLink.GetState_Location());
                item2.SetState_EntityName(state_SchDatafileLink.GetState_EntityName());
                item2.SetState_FileKind(state_SchDatafileLink.GetState_FileKind());
            }
        }
    }
}
