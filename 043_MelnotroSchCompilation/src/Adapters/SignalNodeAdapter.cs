/*
 * Presents one net item of a compiled signal as a signal node, exposing the item's kind, name, bus
 * range, driver status and owning subnet through the ISignalNode and IDMObject queries. Most
 * answers are read straight off the wrapped NetItemAdapter, while the bus index also checks the
 * parent SignalAdapter's range. The subnet is found by searching the signal's subnets for one
 * whose connection link holds this item's connection id and whose hierarchy path equals the
 * item's. SignalSubNetAdapter applies the same test when it gathers its nodes, so node and subnet
 * agree on membership. Object type and subnet are worked out on first request and then cached in
 * fields.
 */
using Melnotro.Sch.DataModel;
using System;
using Rt_Schematic;
using RT_Workspace;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.Core.Utils;
using Rt_Util;
using System.Linq;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class SignalNodeAdapter : BaseAdapter, ISignalNode, IDMObject
	{
		private readonly SignalAdapter signal;
		private readonly DocumentAdapter document;

		/// <summary>
		/// Set by DM_SubNet on the first successful search and stays null while no subnet matches.
		/// </summary>
		private SignalSubNetAdapter subNet;
		/// <summary>
		/// Cached result of ObjectType; it is null until the first call.
		/// </summary>
		private IDMObjectType? objectType;

		public NetItemAdapter NetItem { get; }

		public SignalNodeAdapter(Layer3Id id, NetItemAdapter netItem, SignalAdapter signal, DocumentAdapter document) : base(id)
		{
			NetItem = netItem;
			this.signal = signal;
			this.document = document;
		}
		
		internal override IDMObjectType ObjectType()
		{
			// The mapping depends only on the runtime type of NetItem, which is fixed at
			// construction, so it is computed once. A null NetItem or an unlisted adapter type
			// matches no type pattern and falls through to eLast.
			if (!objectType.HasValue)
			{
				switch (NetItem)
				{
					case NetItemPinAdapter _:
						objectType = IDMObjectType.eSignalNodePin;
						break;
					case NetItemPowerObjectAdapter _:
						objectType = IDMObjectType.eSignalNodePowerObject;
						break;
					case NetItemPortAdapter _:
						objectType = IDMObjectType.eSignalNodePort;
						break;
					case NetItemLabelAdapter _:
						objectType = IDMObjectType.eSignalNodeLabel;
						break;
					case NetItemSheetEntryAdapter _:
						objectType = IDMObjectType.eSignalNodeSheetEntry;
						break;
					case NetItemDirectiveAdapter _:
						objectType = IDMObjectType.eSignalNodeDirective;
						break;
					case NetItemCrossSheetAdapter _:
						objectType = IDMObjectType.eSignalNodeCrossSheet;
						break;
					case NetItemHarnessEntryAdapter _:
						objectType = IDMObjectType.eSignalNodeHarnessEntry;
						break;
					default:
						objectType = IDMObjectType.eLast;
						break;
				}
			}

			return objectType.Value;
		}

		public override string DM_LongDescriptorString() => DM_ObjectKindString();

		public override IDocument DM_OwnerDocument() => document;

		public override TWorkspaceObjectId DM_ObjectKind()
		{
			if (NetItem == null)
			{
				return TWorkspaceObjectId.eUnassignedObject;
			}

			// Power objects, ports and harness entries all report eSignalPort, so they cannot be
			// told apart by this kind; ObjectType keeps the finer split.
			switch (NetItem.DM_ObjectKind())
			{
				case TWorkspaceObjectId.ePowerObject:
				case TWorkspaceObjectId.ePort:
				case TWorkspaceObjectId.eHarnessEntry:
					return TWorkspaceObjectId.eSignalPort;
				case TWorkspaceObjectId.ePin:
					return TWorkspaceObjectId.eSignalPin;
				default:
					return TWorkspaceObjectId.eSignalNode;
			}
		}

		public INetItem DM_NetItem() => NetItem;

		public ISubNet DM_SubNet()
		{
			if (subNet == null)
			{
				// An item without a connection id gets Layer2Id.Empty and is never matched to a
				// subnet, so DM_SubNet returns null for it.
				var connectionId = UDMUtils.GetConnectionId(NetItem.Info.Value);

				if (connectionId != Layer2Id.Empty)
				{
					var subNets = signal.SubNets.Value;
					// The loop does not stop at a match, so if several subnets qualify the last
					// one is kept. A null result is not cached, and each later call searches
					// again.
					foreach (var item in subNets)
					{
						if (item.ConnectionLink.Contains(connectionId) && item.HierarchyPath.Equals(NetItem.HierarchyPath))
						{
							subNet = item;
						}
					}
				}
			}
			return subNet;
		}

		public virtual string DM_GetDescription()
		{
			return NetItem.DM_LongDescriptorString();
		}

		public string DM_GetName()
		{
			if (NetItem == null)
			{
				return string.Empty;
			}
			else
			{
				// A non-empty bus prefix is preferred, and the name falls back to the item id only
				// when the prefix is null or empty.
				string NetItemPrefix = NetItem.DM_BusPrefix();
				if (!string.IsNullOrEmpty(NetItemPrefix))
				{
					return NetItemPrefix;
				}
				return NetItem.DM_Id();
			}
		}

		public TSignalDirection DM_Direction()
		{
			throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_Direction), this);
		}

		public bool DM_IsDriver()
		{
			// A node with a non-empty ConstantExpression parameter counts as a driver, whatever
			// its kind or electrical type.
			if (!string.IsNullOrEmpty(DM_ConstantExpression()))
			{
				return true;
			}
			var electrical = NetItem.DM_Electrical();
			switch (NetItem.DM_ObjectKind())
			{
				// Pins, ports and power objects drive when they are an output or IO.
				case TWorkspaceObjectId.ePin:
					return electrical.OneOf(TPinElectrical.eElectricalOutput, TPinElectrical.eElectricalIO);
				case TWorkspaceObjectId.ePort:
				case TWorkspaceObjectId.ePowerObject:
					return electrical.OneOf(TPinElectrical.eElectricalOutput, TPinElectrical.eElectricalIO);
				case TWorkspaceObjectId.eCrossSheetConnector:
					return false;
				// Sheet entries are always treated as drivers, regardless of their electrical
				// type, while cross-sheet connectors and every other kind never are.
				case TWorkspaceObjectId.eSheetEntry:
					return true;
				default:
					return false;
			}
		}

		public string DM_Range1() => NetItem.DM_BusRange1();

		public string DM_Range2() => NetItem.DM_BusRange2();

		public int DM_RangeValue1() => NetItem.DM_BusRangeValue1();

		public int DM_RangeValue2() => NetItem.DM_BusRangeValue2();

		public int DM_RangeMax()
		{
			throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_RangeMax), this);
		}

		public int DM_RangeMin()
		{
			throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_RangeMin), this);
		}

		public int DM_BusIndex()
		{
			// The range test uses the parent signal, not the item, and the item's bus index is
			// returned only when both signal range values are non-negative. With a null signal,
			// the conditional access yields null, the comparison is false, and the result is -1.
			if (signal?.DM_RangeValue1() >= 0 && signal.DM_RangeValue2() >= 0)
			{
				return NetItem.DM_BusIndex();
			}
			return -1;
		}

		public int DM_Width()
		{
			var i1 = DM_RangeValue1();
			var i2 = DM_RangeValue2();
			// Width is the inclusive count between the two range values, e.g. 7 and 0 give 8. A
			// negative value on either side means no range, and the width is then 1.
			if (i1 >= 0 && i2 >= 0)
			{
				return Math.Abs(i2 - i1) + 1;
			}
			return 1;
		}

		public ISignalLink DM_TargetLinks(int argIndex)
		{
			throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_TargetLinks), this);
		}

		public ISignalLink DM_DriverLinks(int argIndex)
		{
			throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_DriverLinks), this);
		}

		public int DM_TargetLinkCount()
		{
			throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_TargetLinkCount), this);
		}

		public int DM_DriverLinkCount()
		{
			throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_DriverLinkCount), this);
		}

		public ISignal DM_Signal() => signal;

		public IEntityPort DM_EntityPort()
		{
			throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_EntityPort), this);
		}

		public string DM_ConstantExpression()
		{
			// Returns the value of the item's parameter named ConstantExpression, or an empty
			// string when the item has no such parameter.
			var param = NetItem.DM_GetParameterByName("ConstantExpression");
			if (param != null)
				return param.DM_Value();

			return string.Empty;
		}
	}
}
