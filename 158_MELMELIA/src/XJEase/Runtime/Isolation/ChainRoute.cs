using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime.Isolation
{
	/// <summary>
	/// Contains <see cref="RTComponent"/> that make up a single scan path, IE components on a single TDO.
	/// If there are multiple devices on a TDO, the result would be a single ChainRoute.
	/// The components will be listed in scan order going from TDI to TDO for each device and scan path.
	/// </summary>
	[ProtoContract(IgnoreListHandling = true)]
	public class ChainRoute : IEnumerable<RTComponent>
	{
		/// <summary>
		/// AsReference stores components by reference, so a component shared with other serialised
		/// objects comes back as one instance rather than copies.
		/// </summary>
		[ProtoMember(1, AsReference = true)]
		private readonly List<RTComponent> m_components;

		/// <summary>
		/// Chain index, matches the position of this ChainRoute in TargetSetStatements.ScanRoutes
		/// </summary>
		[ProtoMember(2)]
		public readonly int Index;

		public int Count => m_components.Count;

		public RTComponent this[int index] => m_components[index];

		/// <summary>
		/// Used when deserialising. It keeps m_components non-null even when the data holds no
		/// components.
		/// </summary>
		private ChainRoute()
		{
			m_components = new List<RTComponent>();
		}

		/// <summary>
		/// Create a ChainRoute for a single scan path on a single TDO, given a <paramref name="circuit"/> and a <paramref name="chainDesc"/> describing that circuit
		/// </summary>
		/// <param name="chainIndex">Chain index, matches the position of this ChainRoute in TargetSetStatements.ScanRoutes</param>
		public ChainRoute(int chainIndex, RTCircuit circuit, IChainDescription chainDesc)
		{
			Index = chainIndex;
			// The list keeps the order from GetChainOrder. That order is the TDI-to-TDO scan order
			// this class promises to its users.
			m_components = chainDesc.GetChainOrder(chainIndex).Select(c => circuit.NCComponentToRTComponent(c)).ToList();
		}

		/// <inheritdoc />
		public override string ToString()
		{
			// Text looks like "#2: U1-U3" for a route at index 2 holding U1 then U3.
			if (m_components.Count == 0)
				return $"#{Index}: (empty)";
			else
				return $"#{Index}: {m_components.Select(c => c.DisplayName).StringJoin("-")}";
		}

		#region IEnumerable
		public IEnumerator<RTComponent> GetEnumerator() => m_components.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => m_components.GetEnumerator();
		#endregion
	}
}
