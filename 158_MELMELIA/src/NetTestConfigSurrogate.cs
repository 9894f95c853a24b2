/*
 * Carries a NetTestConfig through protobuf. The implicit operators copy its seed, wait, direction,
 * random and begin and end drive-state settings into this contract and back, with null mapping to
 * null.
 */
using System;
using ProtoBuf;

using MELMELIA.Common;
using MELMELIA.ConnectionTest;

namespace MELMELIA
{
	
	[ProtoContract]
	internal class NetTestConfigSurrogate {
		/// <summary>
		/// Tags 1 to 6 fix each field's identity on the wire, so a new setting needs an unused
		/// number and a line in both operators.
		/// </summary>
		[ProtoMember(1)]
		public UInt32 Seed;
		[ProtoMember(2)]
		public Boolean Wait;
		[ProtoMember(3)]
		public Boolean Forwards;
		[ProtoMember(4)]
		public Boolean Random;
		[ProtoMember(5)]
		public DriveValue EndState;
		[ProtoMember(6)]
		public DriveValue BeginState;
		
		public static implicit operator NetTestConfigSurrogate(NetTestConfig config) {
			if( config == null ) return null;
			
			return new NetTestConfigSurrogate {
				Seed = config.Seed,
				Wait = config.Wait,
				Forwards = config.Forwards,
				Random = config.Random,
				EndState = config.EndState,
				BeginState = config.BeginState
			};
		}

		public static implicit operator NetTestConfig(NetTestConfigSurrogate surrogate) {
			if( surrogate == null ) return null;
			
			return new NetTestConfig {
				Seed = surrogate.Seed,
				Wait = surrogate.Wait,
				Forwards = surrogate.Forwards,
				Random = surrogate.Random,
				EndState = surrogate.EndState,
				BeginState = surrogate.BeginState
			};
		}
	}
}
