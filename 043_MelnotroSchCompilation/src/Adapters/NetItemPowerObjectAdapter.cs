/*
 * Wraps a power object as a net item that reports the power electrical type for every electrical
 * query. Its net name comes from the global signal's full name, and its net label text comes from
 * the power object's own name.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;
using RT_SchDataModel;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class NetItemPowerObjectAdapter : NetItemAdapter, IPowerObject
    {
        /// <summary>
        /// Hides the base Info with an `as` cast, so it is null when the base info is not an
        /// ObjectInfo.
        /// </summary>
        public new ObjectInfo Info => base.Info as ObjectInfo;

        private readonly PowerObject powerObject;

        public NetItemPowerObjectAdapter(Layer3Id id, HierarchyPath hierarchyPath, ObjectInfo info,
            System.Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider, System.Func<BaseObjectInfo, string> idProvider,
            PowerObject powerObject)
            : base(id, hierarchyPath, info, ownerDocumentProvider, idProvider)
        {
            this.powerObject = powerObject;
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.ePowerObject;
        }

        #region Implementation of IDMObject

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eWOPowerObject;
        }

        #endregion
        
        #region NetItemSchematicAdapter implementation

        public override ISchDataObject GetSourceObject()
        {
            return powerObject.SchData;
        }

        #endregion

        #region ISch_* implementation

        public override TPinElectrical DM_Electric()
        {
            // The electrical type is fixed at power rather than read from the schematic data;
            // DM_Electrical and DM_ElectricalString match it.
            return TPinElectrical.eElectricPower;
        }

        public override string DM_NetName()
        {
            // Uses the global signal's full name rather than a local name; Info and its
            // GlobalSignal must both be set.
            return Info.GlobalSignal.FullNameInfo.FullName;
        }

        public override TPinElectrical DM_Electrical()
        {
            return TPinElectrical.eElectricPower;
        }

        public override string DM_ElectricalString()
        {
            return RT_Workspace.Consts.cElectricalStrings[TPinElectrical.eElectricPower];
        }

        public override bool DM_IsInferredFromHarness()
        {
            return UDMUtils.IsInferredFromHarness(Info);
        }

        public override string DM_NetLabelText()
        {
            // Label text is read from the power object itself, not from the signal that DM_NetName
            // uses.
            return powerObject.GetName();
        }

        #endregion
    }
}
