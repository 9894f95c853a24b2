/*
 * Mirrors ConnTestConfig as a protobuf contract so a connection-test configuration can be
 * serialized field by field. The two implicit operators copy all fourteen settings in each
 * direction. A ConnTestConfig converts to this class before writing and back after reading, and
 * null converts to null either way.
 */
using System;
using ProtoBuf;

using MELMELIA.ConnectionTest;

namespace MELMELIA {
	[ProtoContract]
	internal class ConnTestConfigSurrogate {
		/// <summary>
		/// Each ProtoMember number names its field on the wire. Renumbering or reusing a number
		/// makes data written earlier land in the wrong field or be dropped.
		/// </summary>
		[ProtoMember(1)]
		public Boolean EnableSpeaFlyingProbe;
		[ProtoMember(2)]
		public Boolean EnableSpeaBedOfNails;
		[ProtoMember(3)]
		public Boolean EnableXJLink2Pins;
		[ProtoMember(4)]
		public Boolean EnableIctAccessOnlyLogicTesting;
		[ProtoMember(5)]
		public Boolean EnableExternalPinLogicTesting;
		[ProtoMember(6)]
		public Boolean EnableExternalPinTesting;
		[ProtoMember(7)]
		public Boolean CheckInterboardShorts;
		[ProtoMember(8)]
		public UInt32 InterScanDelayTcks;
		[ProtoMember(9)]
		public Boolean EnableLogicTesting;
		[ProtoMember(10)]
		public UInt32 Dot6OverrideTime;
		[ProtoMember(11)]
		public Boolean EnableDot6;
		[ProtoMember(12)]
		public Boolean OneWayShorts;
		[ProtoMember(13)]
		public Boolean CheckAllNets;
		[ProtoMember(14)]
		public Int32 MaxNets;
		
		/// <summary>
		/// Copies each value across one at a time. A setting added to ConnTestConfig survives
		/// serialization only once it has a field here, a new tag and a line in both operators.
		/// </summary>
		public static implicit operator ConnTestConfigSurrogate(ConnTestConfig config) {
			// A null config yields a null surrogate rather than a surrogate of default values.
			if( config == null ) return null;
			
			return new ConnTestConfigSurrogate {
				EnableSpeaFlyingProbe = config.EnableSpeaFlyingProbe,
				EnableSpeaBedOfNails = config.EnableSpeaBedOfNails,
				EnableXJLink2Pins = config.EnableXJLink2Pins,
				EnableIctAccessOnlyLogicTesting = config.EnableIctAccessOnlyLogicTesting,
				EnableExternalPinLogicTesting = config.EnableExternalPinLogicTesting,
				EnableExternalPinTesting = config.EnableExternalPinTesting,
				CheckInterboardShorts = config.CheckInterboardShorts,
				InterScanDelayTcks = config.InterScanDelayTcks,
				EnableLogicTesting = config.EnableLogicTesting,
				Dot6OverrideTime = config.Dot6OverrideTime,
				EnableDot6 = config.EnableDot6,
				OneWayShorts = config.OneWayShorts,
				CheckAllNets = config.CheckAllNets,
				MaxNets = config.MaxNets
			};
		}

		public static implicit operator ConnTestConfig(ConnTestConfigSurrogate surrogate) {
			// Null maps back to null, so a missing config stays missing after a round trip.
			if( surrogate == null ) return null;
			
			return new ConnTestConfig {
				EnableSpeaFlyingProbe = surrogate.EnableSpeaFlyingProbe,
				EnableSpeaBedOfNails = surrogate.EnableSpeaBedOfNails,
				EnableXJLink2Pins = surrogate.EnableXJLink2Pins,
				EnableIctAccessOnlyLogicTesting = surrogate.EnableIctAccessOnlyLogicTesting,
				EnableExternalPinLogicTesting = surrogate.EnableExternalPinLogicTesting,
				EnableExternalPinTesting = surrogate.EnableExternalPinTesting,
				CheckInterboardShorts = surrogate.CheckInterboardShorts,
				InterScanDelayTcks = surrogate.InterScanDelayTcks,
				EnableLogicTesting = surrogate.EnableLogicTesting,
				Dot6OverrideTime = surrogate.Dot6OverrideTime,
				EnableDot6 = surrogate.EnableDot6,
				OneWayShorts = surrogate.OneWayShorts,
				CheckAllNets = surrogate.CheckAllNets,
				MaxNets = surrogate.MaxNets
			};
		}
	}
}
