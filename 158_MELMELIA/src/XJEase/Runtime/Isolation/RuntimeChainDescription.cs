/*
 * Holds a serializable snapshot of a scan chain built from a circuit and a chain description. It
 * has the component order, one route per TDI pin, and profiles and subchains when a default
 * profile exists. GetTdiPinsInUse maps routes containing chained components to TDO pin usages.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime.Isolation {
	[ProtoContract]
	public class RuntimeChainDescription {
		/// <summary>
		/// AsReference makes protobuf-net write each shared object once and refer back to it
		/// elsewhere in the graph.
		/// </summary>
		[ProtoMember(1, AsReference = true)]
		public readonly List<RTComponent> ChainOrder;

		[ProtoMember(2)]
		public readonly List<ChainRoute> Routes;

		[ProtoMember(3, AsReference = true)]
		public readonly List<Profile> Profiles;

		[ProtoMember(4, AsReference = true)]
		public readonly List<Subchain> Subchains;

		[ProtoMember(5)]
		public readonly string DefaultProfile;

		public RuntimeChainDescription(RTCircuit circuit, IChainDescription chainDesc)
		{
			this.ChainOrder = chainDesc.ChainOrder.Select(c => circuit.NCComponentToRTComponent(c)).ToList();
			// Builds one route per TDI pin, indexed 0 to Count-1; zero TDI pins gives an empty
			// list.
			this.Routes = Enumerable.Range(0, chainDesc.TdiPins.Count).Select(chainIndex => new ChainRoute(chainIndex, circuit, chainDesc)).ToList();

			// Profiles and subchains are copied only when a default profile is set; otherwise both
			// lists are empty and DefaultProfile stays null.
			if (chainDesc.DefaultProfile != null)
			{
				this.Profiles = new List<Profile>(chainDesc.Profiles);
				this.Subchains = new List<Subchain>(chainDesc.Subchains);
				this.DefaultProfile = chainDesc.DefaultProfile.Name;
			}
			else
			{
				this.Profiles = new List<Profile>();
				this.Subchains = new List<Subchain>();
			}
		}

		/// <summary>
		/// Only route indexes 0 to 3 map to a pin, and higher indexes add nothing. For example, if
		/// routes 0 and 2 contain an in-chain component, the result is SA_ScanData_1_TDO then
		/// SA_ScanData_3_TDO.
		/// </summary>
		public List<PinUsage> GetTdiPinsInUse()
		{
			var pinUsage = new List<PinUsage>();

			foreach (var route in this.Routes)
			{
				bool inUse = route.Any(c => c.InChain);

				if (inUse)
				{
					if (route.Index == 0)
						pinUsage.Add(PinUsage.SA_ScanData_1_TDO);
					if (route.Index == 1)
						pinUsage.Add(PinUsage.SA_ScanData_2_TDO);
					if (route.Index == 2)
						pinUsage.Add(PinUsage.SA_ScanData_3_TDO);
					if (route.Index == 3)
						pinUsage.Add(PinUsage.SA_ScanData_4_TDO);
				}
			}

			return pinUsage;
		}

		/// <summary>
		/// protobuf-net can use this private parameterless constructor; it starts with empty lists
		/// rather than nulls.
		/// </summary>
		private RuntimeChainDescription()
		{
			this.ChainOrder = new List<RTComponent>();
			this.Routes = new List<ChainRoute>();
			this.Profiles = new List<Profile>();
			this.Subchains = new List<Subchain>();
		}
	}
}
