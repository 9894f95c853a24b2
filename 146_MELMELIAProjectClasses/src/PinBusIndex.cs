using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
	/// <summary>Associates pins with design buses they're on in a project.</summary>
	internal class PinBusIndex : IPinBusIndex
	{
		/// <summary>Gets the number of pins in this index.</summary>
		public int Count => this.m_index.Count;

		/// <summary>Gets the collection of keys (i.e. all indexed pins).</summary>
		public ICollection<PinRef> Keys => this.m_index.Keys;

		/// <summary>Adds a bus to this index.</summary>
		public void AddBus( DeviceBus bus )
		{
			IEnumerable<PinRef> pinsOnBus = GetPinsOnBus( bus );
			foreach (PinRef pinRef in pinsOnBus)
			{
				// A pin can sit on several buses. The set holds each bus only once per pin.
				if (this.m_index.TryGetValue( pinRef, out var value ))
				{
					value.Add( bus );
				}
				else
				{
					value = new HashSet<DeviceBus>
					{
						bus
					};

					this.m_index[pinRef] = value;
				}
			}
		}

		/// <summary>Removes a bus from this index.</summary>
		public void RemoveBus( DeviceBus bus )
		{
			IEnumerable<PinRef> pinsOnBus = GetPinsOnBus( bus );
			foreach (PinRef pinRef in pinsOnBus)
			{
				if (this.m_index.TryGetValue( pinRef, out var value ))
				{
					// Emptied sets are left in place, so Count and Keys still include those pins
					// until Scavenge runs.
					value.Remove( bus );
				}
			}
		}

		/// <summary>Gets all buses that include a given pin.</summary>
		public IEnumerable<DeviceBus> this[ PinRef pin ]
		{
			get
			{
				if (this.m_index.TryGetValue( pin, out var value ))
				{
					// This is the live set held by the index, not a copy.
					return value;
				}

				// An unindexed pin yields an empty sequence rather than throwing.
				return Enumerable.Empty<DeviceBus>();
			}
		}

		/// <summary>
		/// Tidy up the index by removing all empty entries, scavenging unused memory.		
		/// </summary>
		public void Scavenge()
		{
			// Can't delete while iterating through, so make a collection 
			var empties = this.m_index.Where( kvp => kvp.Value.Count == 0 ).Select( kvp => kvp.Key );

			// ToList takes a snapshot first, because removing keys while enumerating the
			// dictionary would throw.
			foreach (PinRef pinRef in empties.ToList())
			{
				this.m_index.Remove( pinRef );
			}
		}

		/// <summary>Gets the pins on a bus.</summary>
		private static IEnumerable<PinRef> GetPinsOnBus( DeviceBus bus )
		{
			// Unresolved (null) pins are skipped. A pin is keyed by board name, component
			// reference and pin number, so the same reference on two boards gives two keys.
			var pins = bus.ResolvedPins
						  .Where( p => p != null )
						  .Select( p => new PinRef(
							  p.Component.Board.Name,
							  p.Component.Reference,
							  p.PinNum
						   ) );
			return pins;
		}

		private readonly Dictionary<PinRef, HashSet<DeviceBus>> m_index = new Dictionary<PinRef, HashSet<DeviceBus>>();
	}
}
