/*
 * Works out read and write access for a net, for a pin's net, or for a bus of nets. NetAccess
 * resolves to the super net and returns None for power or ground nets. Otherwise it ORs direct
 * JTAG and external access with access found in logic blocks through the logic helper. It falls
 * back to grouped or AC-coupled access only when nothing else was found. BusAccess merges the
 * per-net results into one NetAccess, reading them from a collection that is built on this helper
 * when none is passed.
 */
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;
using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage.AccessLayer
{
	public class AccessHelper
	{
		private readonly LogicAccessHelper m_logicHelper = new LogicAccessHelper();


		public NetAccess BusAccess(IEnumerable<NCNetBase> nets, NetAccessCollection collection = null)
		{
			if(collection == null)
				collection = new NetAccessCollection(this);

			var netsList = nets.ToList();
			// A null entry or an empty list takes a summary path. No non-null nets gives
			// Null/Null, remaining nets that all lack both read and write give None/None, and
			// anything else gives Partial/Partial.
			if(netsList.Any(n => n == null) || netsList.Count == 0)
			{
				IEnumerable<NCNetBase> checkedNets = netsList.Where(n => n != null);

				if(!checkedNets.Any())
					return new NetAccess(Access.Null, Access.Null);

				if(checkedNets.All(n => collection[n].ReadAccess == Access.None && collection[n].WriteAccess == Access.None))
					return new NetAccess(Access.None, Access.None);

				return new NetAccess(Access.Partial, Access.Partial);
			}

			// When the per-net accesses are all equal, the first net's access stands for the whole
			// bus.
			if(netsList.Select(n => collection[n]).AllEqual())
				return collection[netsList[0]];

			// The nets differ here. If any of them has no access at all the result is Partial;
			// otherwise, for example one JTAG-readable net beside one externally readable net, it
			// is Mixed.
			if(netsList.Any(n => collection[n].ReadAccess == Access.None && collection[n].WriteAccess == Access.None))
				return new NetAccess(Access.Partial, Access.Partial);


			return new NetAccess(Access.Mixed, Access.Mixed);
		}

		public NetAccess PinAccess(NCPin pin)
		{
			return NetAccess(pin.Net);
		}

		public NetAccess NetAccess(NCNetBase net)
		{
			NCNetBase superNet = net.SuperNet;

			// Access is computed on the super net only, so a member net recurses until SuperNet
			// returns the net itself.
			if(superNet != net)
				return NetAccess(net.SuperNet);

			Access readAccess = Access.None;
			Access writeAccess = Access.None;

			if(superNet.Category == NetCategory.Power || superNet.Category == NetCategory.Ground)
				return new NetAccess(Access.None, Access.None);

			if(!superNet.IsPowerGround)
				AddDirectWriteAccess(superNet, ref writeAccess);

			if(superNet.LogicBlockCount > 0)
			{
				if(!superNet.IsPowerGround)
				{
					// The write scan stops early as soon as the helper reports done for a block.
					foreach(KeyValuePair<NCLogicBlock, NCLogicBlockIOType> kvp in superNet.CompleteLogicBlocks)
					{
						m_logicHelper.AssessNetWriteAccessFromLogic(kvp.Key, net, ref writeAccess, out bool done);
						if(done)
							break;
					}
				}

				foreach(KeyValuePair<NCLogicBlock, NCLogicBlockIOType> kvp in superNet.CompleteLogicBlocks)
				{
					// Once Logic read access is present, later blocks are not consulted.
					if(readAccess.HasAccess(Access.Logic))
						break;
					m_logicHelper.AddNetReadAccessFromLogic(kvp.Key, net, ref readAccess);
				}
			}

			if(superNet.IsReadableDirectlyFromJTAG)
				readAccess |= Access.JTAG;

			if(superNet.IsExternallyAccessible)
				readAccess |= Access.External;

			// Grouped read is a fallback: it applies only when nothing else gave read access and
			// no ungrouped input pin is connected.
			if(readAccess == Access.None && superNet.ConnectedGroupedInputPins.Any() && !superNet.ConnectedInputPins.Any())
				readAccess = Access.GroupedN;

			// Here net equals superNet, because member nets were redirected above.
			if(!net.IsPowerGround)
			{
				if(writeAccess == Access.None && superNet.ConnectedGroupedOutputPins.Any() && !superNet.ConnectedOutputPins.Any())
					writeAccess = Access.GroupedN;

				// AC, then ACGrouped, are tried in that order, and each applies only while write
				// access is still None and no plain output pin is connected.
				if(writeAccess == Access.None)
					if(superNet.ConnectedCoupledOutputPins.Any(p => p.IsACPin) && !superNet.ConnectedOutputPins.Any())
						writeAccess = Access.AC;

				if(writeAccess == Access.None)
					if(superNet.ConnectedCoupledGroupedOutputPins.Any(p => p.IsACPin) && !superNet.ConnectedOutputPins.Any())
						writeAccess = Access.ACGrouped;
			}


			return new NetAccess(readAccess, writeAccess);
		}

		/// <summary> Determines which writable pins are directly writeable. </summary>
		public static void AddDirectWriteAccess(NCNetBase net, ref Access writeAccess)
		{
			if(net.IsWriteableDirectlyFromJTAG)
				writeAccess |= Access.JTAG;

			if(net.IsExternallyAccessible)
				writeAccess |= Access.External;
		}
	}
}
