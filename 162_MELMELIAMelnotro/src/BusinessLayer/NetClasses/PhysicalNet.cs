using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Melnotro.BusinessLayer.NetClasses
{
	/// <summary>
	/// Represents an Melnotro physical net, which contains one or more Melnotro nets.
	/// </summary>
	internal class PhysicalNet
	{
		/// <summary>
		/// The name is the key under which Melnotro nets are merged.
		/// </summary>
		private readonly string m_name;
		private readonly List<MelnotroNet> m_baseNets = new List<MelnotroNet>();

		public PhysicalNet(string name)
		{
			m_name = name;
		}

		public string Name
		{
			get { return m_name; }
		}

		public void AddMelnotroNet(MelnotroNet net)
		{
			m_baseNets.Add(net);
		}

		public bool IsPowerNet
		{
			get
			{
				// Ground takes precedence: a net flagged as both power and ground counts only as
				// ground.
				return m_baseNets.Any(n => n.IsPowerNet) && !IsGroundNet;
			}
		}

		public bool IsGroundNet
		{
			get
			{
				return m_baseNets.Any(n => n.IsGroundNet);
			}
		}

		public IEnumerable<MelnotroPin> Pins
		{
			get
			{
				// Recomputed on each enumeration, with no de-duplication across merged nets.
				return m_baseNets.SelectMany(n => n.Pins);
			}
		}

		public IEnumerable<string> LineIds
		{
			get
			{
				return m_baseNets.SelectMany(n => n.LineIds);
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
