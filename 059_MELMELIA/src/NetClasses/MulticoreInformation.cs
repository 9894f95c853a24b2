using MELMELIA.Common;
using ProtoBuf;
using System;
using System.Linq;

namespace MELMELIA.NetClasses
{
	/// <summary>
	///     Additional board information which is specific to the board being a multicore device.
	/// </summary>
	/// <remarks>
	///     The design for this class is influenced by the need to support serialization with protobuf-net
	/// </remarks>
	[ProtoContract(AsReferenceDefault = true, SkipConstructor = true)]
	public class MulticoreBoardInformation : IBoardInformation
	{
		public const string NamePrefix = "";

		/// <summary>
		///     Create a new instance.
		/// </summary>
		/// <param name="mainComponent">The component corresponding to the core on the multicore device.</param>
		public MulticoreBoardInformation(NCComponent mainComponent)
		{
			// Only a descriptor of the component is stored; use ResolveMainComponent to look the
			// component up again in a circuit.
			MainComponent = mainComponent.ToDescriptor();
		}

		/// <summary>
		///     Resolve the main component in the specified circuit.
		/// </summary>
		/// <param name="circuit">The circuit to search.</param>
		/// <returns>The lookedup up component or null if not found.</returns>
		public NCComponent ResolveMainComponent(NCCircuit circuit)
		{
			if (circuit.SearchComponent(MainComponent.BoardName, MainComponent.Reference, out var mainComponent)) {
				return mainComponent;
			}

			return null;
		}

		/// <summary>
		///     The special device name used when the package name is the same as the main component's name.
		/// </summary>
		public const string FootprintDeviceName = "_FOOTPRINT_";

		/// <summary>
		///     Description of the main (core) device.
		/// </summary>
		[ProtoMember(1)]
		public readonly DeviceDescriptor MainComponent;
	}

	/// <summary>
	///     A mapping between external and core pins, useful when the multicore board is part of a bigger, containing circuit.
	/// </summary>
	public class MulticorePinMapping
	{
		/// <summary>
		///     Add an association between an external pin and one on a core.
		/// </summary>
		/// <param name="externalPin">The globally unique external pin.</param>
		/// <param name="corePin">The core pin - this must be located on a board based around a core.</param>
		public void Add(NCPin externalPin, NCPin corePin)
		{
			// Both pins are checked before anything is stored, so a rejected pair leaves the
			// mapping unchanged.
			if (corePin.Component.Board.Type != BoardType.MulticoreDevice) {
				throw new ArgumentException(String.Format("Pin {0} is not located on a multicore device core.", corePin));
			}

			if (externalPin.Component.Board.Type == BoardType.MulticoreDevice) {
				string msg = String.Format("Pin {0} should not be located on a multicore device core or footprint connector.", externalPin);
				throw new ArgumentException(msg);
			}

			// The dictionaries are created on first use; the lookups treat null as an empty
			// mapping.
			if (m_coreToExternal == null) {
				m_coreToExternal = new Collections.MultiValueDictionary<NCPin, NCPin>();
			}

			if (m_externalToCore == null) {
				m_externalToCore = new Collections.MultiValueDictionary<NCPin, NCPin>();
			}

			// Both directions are recorded together so each lookup is a single access, and Clear
			// empties both.
			m_externalToCore.Add(externalPin, corePin);
			m_coreToExternal.Add(corePin, externalPin);
		}

		/// <summary>
		///     Get an enumerator of core pins that correspond to the specified external pin.
		/// </summary>
		/// <param name="pin">The external pin to look for.</param>
		/// <returns>An enumerator of mapped pins, which will be empty if there were none.</returns>
		public System.Collections.Generic.IEnumerable<NCPin> GetCorePins(NCPin pin)
		{
			if (m_externalToCore == null) {
				return System.Linq.Enumerable.Empty<NCPin>();
			}

			// Only mapped core pins with the same PinNum as the external pin are returned, so a
			// mapping to a differently numbered pin is never yielded.
			return m_externalToCore[pin].Where(p => p.PinNum == pin.PinNum);
		}

		/// <summary>
		///     Get the actual external pin corresponding to the specified core pin.
		/// </summary>
		/// <param name="pin">The core pin to look for.</param>
		/// <returns>The pin, or null if not found.</returns>
		public NCPin GetExternalPin(NCPin pin)
		{
			if (m_coreToExternal == null) {
				return null;
			}

			// Returns the first mapped external pin, or null when none is mapped.
			return m_coreToExternal[pin].FirstOrDefault();
		}

		/// <summary>
		///     Clear all of the mapping data.
		/// </summary>
		public void Clear()
		{
			m_coreToExternal?.Clear();
			m_externalToCore?.Clear();
		}


		#region Member variables

		private Collections.MultiValueDictionary<NCPin, NCPin> m_externalToCore;
		private Collections.MultiValueDictionary<NCPin, NCPin> m_coreToExternal;
		#endregion
	}
}
