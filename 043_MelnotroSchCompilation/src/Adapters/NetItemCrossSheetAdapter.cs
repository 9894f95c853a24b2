/*
 * Presents a cross-sheet connector in the compiled design as a net item. The base NetItemAdapter
 * receives the id, hierarchy path, info and providers, and this adapter keeps the connector so it
 * can return the connector's schematic data and name. The net name comes from the global signal
 * held in the ObjectInfo.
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
  public class NetItemCrossSheetAdapter : NetItemAdapter, ICrossSheet, INetItem, IDMObject
  {
    private readonly CrossSheetConnector crossSheet;

    public new ObjectInfo Info => base.Info as ObjectInfo;

    public NetItemCrossSheetAdapter(
      Layer3Id id,
      HierarchyPath hierarchyPath,
      ObjectInfo info,
      Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider,
      Func<BaseObjectInfo, string> idProvider,
      CrossSheetConnector crossSheet)
      : base(id, hierarchyPath, (BaseObjectInfo) info, ownerDocumentProvider, idProvider)
    {
      this.crossSheet = crossSheet;
    }

    internal override IDMObjectType ObjectType() => IDMObjectType.eCrossSheet;

    public override TWorkspaceObjectId DM_ObjectKind() => (TWorkspaceObjectId) 57;

    public override ISchDataObject GetSourceObject() => (ISchDataObject) this.crossSheet.SchData;

    /// <summary>
    /// A connector on a signal with a SubSignalContext reports the bus signal prefix instead of the
    /// full signal name, so all members of one bus share a net name here.
    /// </summary>
    public override string DM_NetName()
    {
      return this.Info.GlobalSignal.Context is SubSignalContext context
        ? context.BusSignalPrefix
        : this.Info.GlobalSignal.FullNameInfo.FullName;
    }

    public override bool DM_IsInferredFromHarness() => UDMUtils.IsInferredFromHarness((BaseObjectInfo) this.Info);

    public override string DM_CrossSheetText() => this.crossSheet.GetName();
  }
}
