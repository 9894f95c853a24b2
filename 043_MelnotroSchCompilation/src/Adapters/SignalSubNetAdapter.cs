/*
 * Groups the lines and nodes of one signal that belong to a single connected piece of it on one
 * hierarchy path, and answers the ISubNet count and index queries over them. Membership uses one
 * test throughout: a connection id held in ConnectionLink and a hierarchy path equal to
 * HierarchyPath. Lines come from the signal's net and nodes from the signal's node list. Both
 * lists are built through Lazy on first access and then reused, so later changes to the signal are
 * not seen.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Rt_Schematic;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class SignalSubNetAdapter : BaseAdapter, ISubNet, IDMObject
	{
		private readonly SignalAdapter signal;

		/// <summary>
		/// Built by CollectLines the first time DM_Lines or DM_LineCount is called, and reused
		/// afterwards.
		/// </summary>
		private readonly Lazy<IReadOnlyList<LineAdapter>> lines;
		private readonly Lazy<IDMObjectsList> nodes;

		public ConnectionLink ConnectionLink { get; }

		public HierarchyPath HierarchyPath { get; }

		public SignalSubNetAdapter(Layer3Id id, ConnectionLink connectionLink, HierarchyPath hierarchyPath, SignalAdapter signal) : base(id)
		{
			ConnectionLink = connectionLink;
			HierarchyPath = hierarchyPath;
			this.signal = signal;
			lines = new Lazy<IReadOnlyList<LineAdapter>>(CollectLines);
			nodes = new Lazy<IDMObjectsList>(CollectNodes);
		}

		private IReadOnlyList<LineAdapter> CollectLines()
		{
			var prelimResult = UDMUtils.GetObjectAdapters<LineAdapter>(signal.Net.DM_LineCount(), signal.Net.DM_Lines);
			var result = new List<LineAdapter>();

			foreach (var line in prelimResult)
			{
				// Both conditions must hold, so a line whose connection is in the link but whose
				// hierarchy path differs is left out.
				if (ConnectionLink.Contains(line.Connection.Id) && HierarchyPath.Equals(line.HierarchyPath))
				{
					result.Add(line);
				}
			}

			return result;
		}

		private IDMObjectsList CollectNodes()
		{
			var nodes = new IDMObjectsList();

			foreach (var signalNode in signal.Nodes)
			{
				var connectionId = UDMUtils.GetConnectionId(signalNode.NetItem.Info.Value);
				// Nodes with no connection id are skipped. The rest pass through the same test
				// SignalNodeAdapter.DM_SubNet applies, so a node listed here finds this subnet
				// from its side, unless a later subnet in the signal's list also matches.
				if (connectionId != Layer2Id.Empty && ConnectionLink.Contains(connectionId) && HierarchyPath.Equals(signalNode.NetItem.HierarchyPath))
				{
					nodes.Add(signalNode);
				}
			}

			return nodes;
		}

		internal override IDMObjectType ObjectType() => IDMObjectType.eSubNet;

		public override string DM_LongDescriptorString() => DM_ObjectKindString();

		public override IDocument DM_OwnerDocument() => signal.DM_OwnerDocument();

		public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eSubnet;

		/// <summary>
		/// Indexes the cached list directly, so an index outside 0 to DM_LineCount() - 1 throws
		/// from the list indexer.
		/// </summary>
		public ILine DM_Lines(int argIndex) => lines.Value[argIndex];

        public ISignalLink DM_SignalLinks(int argIndex)
        {
            return null;
        }
        /// <summary>
        /// A subnet belongs to exactly one signal: DM_SignalCount is 1, and every index returns
        /// that same signal.
        /// </summary>
        public ISignal DM_Signals(int argIndex) => signal;

		public ISignalNode DM_Nodes(int argIndex) => nodes.Value.Get<SignalNodeAdapter>(argIndex);

		/// <summary>
		/// Each typed accessor and its count method pass the same IDMObjectType filter to the
		/// cached node list, and each node's type comes from SignalNodeAdapter.ObjectType.
		/// </summary>
		public ISignalNode DM_PinNodes(int argIndex) => nodes.Value.Get<SignalNodeAdapter>(argIndex, IDMObjectType.eSignalNodePin);

		public ISignalNode DM_PowerObjectNodes(int argIndex) => nodes.Value.Get<SignalNodeAdapter>(argIndex, IDMObjectType.eSignalNodePowerObject);

		public ISignalNode DM_PortNodes(int argIndex) => nodes.Value.Get<SignalNodeAdapter>(argIndex, IDMObjectType.eSignalNodePort);

		public ISignalNode DM_NetLabelNodes(int argIndex) => nodes.Value.Get<SignalNodeAdapter>(argIndex, IDMObjectType.eSignalNodeLabel);

		public ISignalNode DM_SheetEntryNodes(int argIndex) => nodes.Value.Get<SignalNodeAdapter>(argIndex, IDMObjectType.eSignalNodeSheetEntry);

		public ISignalNode DM_CrossSheetNodes(int argIndex) => nodes.Value.Get<SignalNodeAdapter>(argIndex, IDMObjectType.eSignalNodeCrossSheet);

		public int DM_LineCount() => lines.Value.Count;

		/// <summary>
		/// No signal links are kept for a subnet: the count is 0, and DM_SignalLinks returns null
		/// for any index.
		/// </summary>
		public int DM_SignalLinkCount()
		{
			return 0;
		}

		public int DM_SignalCount() => 1;

		public int DM_NodeCount() => nodes.Value.Count();

		public int DM_PinNodeCount() => nodes.Value.Count(IDMObjectType.eSignalNodePin);

		public int DM_PowerObjectNodeCount() => nodes.Value.Count(IDMObjectType.eSignalNodePowerObject);

		public int DM_PortNodeCount() => nodes.Value.Count(IDMObjectType.eSignalNodePort);

		public int DM_NetLabelNodeCount() => nodes.Value.Count(IDMObjectType.eSignalNodeLabel);

		public int DM_SheetEntryNodeCount() => nodes.Value.Count(IDMObjectType.eSignalNodeSheetEntry);

		public int DM_CrossSheetNodeCount() => nodes.Value.Count(IDMObjectType.eSignalNodeCrossSheet);

		public INet DM_Net() => signal.Net;
	}
}
