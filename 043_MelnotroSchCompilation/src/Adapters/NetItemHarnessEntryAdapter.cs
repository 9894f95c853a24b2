/*
 * Presents a harness entry as a net item. It carries the entry and an electrical type fixed at
 * construction. The owning harness connector is attached afterwards through
 * SetOwnerHarnessConnector. The sheet symbol, parent sheet name and parent designator all come
 * from that connector, and the descriptor strings are built from them. Net names come from the
 * global signal, and the physical owner net is always null.
 */
using System;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Adapters
{
  public class NetItemHarnessEntryAdapter : NetItemAdapter
  {
    private readonly HarnessEntry harnessEntry;

    private readonly TPinElectrical inputOutputType;

    /// <summary>
    /// Null until SetOwnerHarnessConnector is called. Until then DM_SheetSymbol,
    /// DM_ParentSheetSymbolSheetName and DM_ParentSheetSymbolName return null.
    /// </summary>
    private HarnessConnectorAdapter ownerHarnessConnector;

    public NetItemHarnessEntryAdapter(
      Layer3Id id,
      HierarchyPath hierarchyPath,
      ObjectInfo info,
      Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider,
      Func<BaseObjectInfo, string> idProvider,
      HarnessEntry harnessEntry,
      TPinElectrical inputOutputType)
      : base(id, hierarchyPath, (BaseObjectInfo) info, ownerDocumentProvider, idProvider)
    {
      this.harnessEntry = harnessEntry;
      this.inputOutputType = inputOutputType;
    }

    internal override IDMObjectType ObjectType() => IDMObjectType.eHarnessEntry;

    public void SetOwnerHarnessConnector(HarnessConnectorAdapter ownerHarnessConnector) => this.ownerHarnessConnector = ownerHarnessConnector;

    public override string DM_LongDescriptorString() => ObjectsDescriptorsUtils.GetHarnessEntryDescriptor(this.DM_IsInferredObject(), this.DM_ParentSheetSymbolName(), this.DM_Id()); // net object descriptor

    /// <summary>
    /// For a connector designator "H1" and id "D0" this gives "H1-D0". Without a connector, string
    /// concatenation treats null as empty and gives "-D0".
    /// </summary>
    public override string DM_ShortDescriptorString() => this.DM_ParentSheetSymbolName() + "-" + this.DM_Id(); // net object descriptor

    public override string DM_ObjectKindString() => "Harness Entry";

    public override int DM_ImageIndex() => 149; // UDM object image index

    public override TWorkspaceObjectId DM_ObjectKind() => (TWorkspaceObjectId) 54;

    public override ISchDataObject GetSourceObject() => (ISchDataObject) this.harnessEntry.SchData;

    public override INet DM_OwnerNetPhysical() => (INet) null;

    /// <summary>
    /// Wraps the owning harness object's type in braces, for example "{T}" for type "T".
    /// </summary>
    public override string DM_ParentID() => "{" + this.harnessEntry.OwnerObject.GetHarnessType() + "}";

    public override TPinElectrical DM_Electric() => this.inputOutputType;

    public override string DM_NetName() => this.Info.GlobalSignal.FullNameInfo.Name;

    /// <summary>
    /// Entries on a Harness-type signal report "?" instead of a flattened name. All other signal
    /// types defer to the base implementation.
    /// </summary>
    public override string DM_FlattenedNetName() => this.Info.GlobalSignal.GetSignalType() != SignalType.Harness ? base.DM_FlattenedNetName() : '?'.ToString();

    public override TPinElectrical DM_Electrical() => this.inputOutputType;

    public override string DM_ElectricalString() => RT_Workspace.Consts.cElectricalStrings[this.inputOutputType];

    public override ISheetSymbol DM_SheetSymbol() => (ISheetSymbol) this.ownerHarnessConnector;

    public override string DM_ParentSheetSymbolSheetName() => this.ownerHarnessConnector?.DM_SheetSymbolFileName();

    public override string DM_ParentSheetSymbolName() => this.ownerHarnessConnector?.DM_PhysicalDesignator();

    public override string DM_SheetName() => this.harnessEntry.Designator;
  }
}
