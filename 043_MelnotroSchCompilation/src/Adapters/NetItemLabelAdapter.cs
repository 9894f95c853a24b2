/*
 * Presents a net label as a net item. It keeps the label and the signal context it was compiled
 * under. The context decides the reported net name: a bus prefix, a wide-signal prefix or the base
 * name. In physical compilations, the ObjectInfo's harness path, bus index and repeat value decide
 * whether a printable net name is offered and which one. Label text and bus prefix come straight
 * from the label.
 */
using System;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Adapters
{
  public class NetItemLabelAdapter : NetItemAdapter, INetLabel, INetItem, IDMObject
  {
    private readonly NetLabel netLabel;

    private readonly SignalContext signalContext;

    private Func<NetLabel, Layer2Id, int> netsIndicesProvider;

    public new ObjectInfo Info => base.Info as ObjectInfo;

    public NetItemLabelAdapter(
      Layer3Id id,
      HierarchyPath hierarchyPath,
      ObjectInfo info,
      Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider,
      Func<BaseObjectInfo, string> idProvider,
      NetLabel netLabel,
      SignalContext signalContext)
      : base(id, hierarchyPath, (BaseObjectInfo) info, ownerDocumentProvider, idProvider)
    {
      this.netLabel = netLabel;
      this.signalContext = signalContext;
    }

    internal override IDMObjectType ObjectType() => IDMObjectType.eLabel;

    public void SetNetsIndicesProvider(Func<NetLabel, Layer2Id, int> netsIndicesProvider) => this.netsIndicesProvider = netsIndicesProvider;

    public override TWorkspaceObjectId DM_ObjectKind() => (TWorkspaceObjectId) 55;

    public override ISchDataObject GetSourceObject() => (ISchDataObject) this.netLabel.SchData;

    /// <summary>
    /// A SubSignalContext gives the bus signal prefix and a WideSignalContext gives its prefix. Any
    /// other context, or none, falls through to the base net name.
    /// </summary>
    public override string DM_NetName()
    {
      SignalContext signalContext = this.signalContext;
      switch (signalContext)
      {
        case SubSignalContext context:
          return context.BusSignalPrefix;
        case WideSignalContext context:
          return context.Prefix;
        default:
          return base.DM_NetName();
      }
    }

    /// <summary>
    /// Offers a name only in physical compilations; otherwise it returns an empty string with
    /// shouldBeUsed false. A non-null harness path gives the label id only when the path is empty.
    /// A bus index gives the id only when it is a wide or bus creation index. With no bus index,
    /// the name is used either way: if a repeat value is set, the id provider is called on a new
    /// ObjectInfo built from only the Id, Type, Value and HierarchyPath. Otherwise the full signal
    /// name is used.
    /// </summary>
    public override string DM_PrintableNetName(out bool shouldBeUsed)
    {
      shouldBeUsed = false;
      string str = string.Empty;
      if (this.GetCompilationType() == CompilationType.Physical)
      {
        if (this.Info.HarnessEntriesPath != null)
        {
          if (this.Info.HarnessEntriesPath.IsEmpty())
          {
            shouldBeUsed = true;
            str = this.DM_Id();
          }
        }
        else
        {
          int? busSignalIndex = this.Info.BusSignalIndex;
          if (busSignalIndex.HasValue)
          {
            busSignalIndex = this.Info.BusSignalIndex;
            if (busSignalIndex.Value.IsWideOrBusSignalCreationIndex())
            {
              shouldBeUsed = true;
              str = this.DM_Id();
            }
          }
          else
          {
            shouldBeUsed = true;
            busSignalIndex = this.Info.RepeatValue;
            str = !busSignalIndex.HasValue ? this.Info.GlobalSignal.FullNameInfo.FullName : this.IdProvider((BaseObjectInfo) new ObjectInfo(this.Info.Id, this.Info.Type, this.Info.Value, this.Info.HierarchyPath));
          }
        }
      }
      return str;
    }

    /// <summary>
    /// Returns null unless the label's signals form a bus-signals label.
    /// </summary>
    public override string DM_BusPrefix()
    {
      BusSignals busSignals = this.netLabel.Signals.Value;
      return busSignals.IsBusSignalsLabel() ? busSignals.BusPrefix : (string) null;
    }

    public override bool DM_IsInferredFromHarness() => UDMUtils.IsInferredFromHarness((BaseObjectInfo) this.Info);

    public override string DM_NetLabelText() => this.netLabel.Text;
  }
}
