/*
 * Holds the model settings of one component implementation as plain settable properties, which the
 * DM_ accessors and GUID getters return unchanged. The values are filled either by CopyFrom, which
 * reads them from a schematic implementation object together with its data file links, or by
 * Replicate, which copies them into a new adapter. IsCurrent and UseComponentLibrary can also be
 * changed later through their setter methods.
 */
using System;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Schematic;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ComponentStaticImplementationAdapter : ImplementationBaseAdapter
    {
        public string Description { get; set; }
        public string ModelName { get; set; }
        public string ModelType { get; set; }
        public bool IsCurrent { get; set; }
        public bool UseComponentLibrary { get; set; }
        public string PortMap { get; set; }
        public string ModelRevisionGuid { get; set; }
        public string ModelItemGuid { get; set; }
        public string ModelVaultGuid { get; set; }

        public ComponentStaticImplementationAdapter(Layer3Id id,
            PartAdapter part, Func<IDocument> ownerDocumentProvider) : base(id, part, ownerDocumentProvider)
        { }

        /// <summary>
        /// Creates a new adapter with a freshly created id, bound to the given part, which defaults
        /// to null. It passes this instance's DM_OwnerDocument as the owner-document provider, so
        /// the copy resolves its document through the source adapter. Only the nine model
        /// properties are copied into the new object.
        /// </summary>
        public override IComponentImplementation Replicate(IDocument sourceDocument, bool clearSCHEntity, PartAdapter part = null)
        {
            return new ComponentStaticImplementationAdapter(Layer3Id.Create(), part, DM_OwnerDocument)
            {
                Description = Description,
                UseComponentLibrary = UseComponentLibrary,
                ModelName = ModelName,
                ModelType = ModelType,
                IsCurrent = IsCurrent,
                PortMap = PortMap,
                ModelRevisionGuid = ModelRevisionGuid,
                ModelItemGuid = ModelItemGuid,
                ModelVaultGuid = ModelVaultGuid
            };
        }

        public override string GetModelItemGUID()
        {
            return ModelItemGuid;
        }

        public override string GetModelVaultGUID()
        {
            return ModelVaultGuid;
        }

        public override string GetModelRevisionGUID()
        {
            return ModelRevisionGuid;
        }

        public override void SetIsCurrent(bool value)
        {
            IsCurrent = value;
        }

        /// <summary>
        /// Copies each scalar model value from the schematic implementation's state getters,
        /// including the port map read as a string.
        /// </summary>
        public override void CopyFrom(ISch_Implementation implementation, bool clearSchEntity)
        {
            Description = implementation.GetState_Description();
            UseComponentLibrary = implementation.GetState_UseComponentLibrary();
            ModelName = implementation.GetState_ModelName();
            ModelType = implementation.GetState_ModelType();
            IsCurrent = implementation.GetState_IsCurrent();
            ModelVaultGuid = implementation.GetState_ModelVaultGUID();
            ModelItemGuid = implementation.GetState_ModelItemGUID();
            ModelRevisionGuid = implementation.GetState_ModelRevisionGUID();
            PortMap = implementation.GetState_MapAsString();
            // Each data file link is read by index from 0 to count - 1, wrapped in a new
            // ModelDataFileLinkAdapter and handed to AddModelDataFileLink. A count of zero adds
            // none.
            var datafileLinkCount = implementation.GetState_DatafileLinkCount();
            for (var index = 0; index < datafileLinkCount; index++)
            {
                var datafileLink = implementation.GetState_SchDatafileLink(index);
                AddModelDataFileLink(new ModelDataFileLinkAdapter(datafileLink));
            }
        }

        public override string DM_Description() => Description;
        public override string DM_ModelName() => ModelName;
        public override string DM_ModelType() => ModelType;
        public override int DM_DatafileCount() => 0;
        public override bool DM_IsCurrent() => IsCurrent;
        public override bool DM_UseComponentLibrary() => UseComponentLibrary;

        public override void DM_SetUseComponentLibrary(bool value)
        {
            UseComponentLibrary = value;
        }
    }
}
