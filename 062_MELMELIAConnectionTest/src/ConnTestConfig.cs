/*
 * Holds the settings for a connection test as a protobuf-serializable record of eighteen numbered
 * fields, and gives it shallow copying and field-by-field equality. The class attribute makes
 * protobuf-net skip the constructor when it deserializes. The defaults set in the constructor
 * therefore apply only to objects made with new. A deserialized instance holds the type default
 * (false or zero) for any member that is absent from the data. Callers can use Clone and Equals to
 * take a snapshot of a config and later check whether any setting has changed.
 */
using System;
using ProtoBuf;

using MELMELIA.Common;

namespace MELMELIA.ConnectionTest {

	//==============================================================================
	[ProtoContract( SkipConstructor=true )]
	public class ConnTestConfig : IEquatable< ConnTestConfig > {
		//==============================================================================
		[ProtoMember( 1 )]
		public int MaxNets;
		/// <summary>
		/// Each ProtoMember number is the field's key on the wire. Renumbering a field or reusing a
		/// number would make data that was already stored load into the wrong members.
		/// </summary>
		[ProtoMember( 2 )]
		public bool CheckAllNets;
		[ProtoMember( 3 )]
		public bool OneWayShorts;
		[ProtoMember( 4 )]
		public bool EnableDot6;
		[ProtoMember( 5 )]
		public uint Dot6OverrideTime;
		[ProtoMember( 6 )]
		public bool EnableLogicTesting;
		[ProtoMember( 7 )]
		public uint InterScanDelayTcks;
		[ProtoMember( 8 )]
		public bool CheckInterboardShorts;
		[ProtoMember( 9 )]
		public bool ForceComCtrlDifferentialSignals;
		[ProtoMember( 10 )]
		public ConditionalDecision OutputFullData;
		[ProtoMember( 11 )]
		public bool IgnoreShortsOnUnconnectedPins;
		[ProtoMember( 12 )]
		public bool EnableExternalPinTesting;
		[ProtoMember( 13 )]
		public bool EnableExternalPinLogicTesting;
		[ProtoMember( 14 )]
		public bool EnableIctAccessOnlyLogicTesting;
		[ProtoMember( 15 )]
		public bool EnableXJLink2Pins;
		[ProtoMember( 16 )]
		public bool EnableSpeaBedOfNails;
		[ProtoMember( 17 )]
		public bool EnableSpeaFlyingProbe;
		[ProtoMember( 18 )]
		public bool EnableTakayaFlyingProbe;

		//==============================================================================
		public ConnTestConfig() {
			// Most feature flags start enabled. MaxNets, OneWayShorts, Dot6OverrideTime,
			// InterScanDelayTcks and OutputFullData are not set here and keep their type defaults.
			this.EnableDot6 = true;
			this.EnableLogicTesting = true;
			this.CheckAllNets = true;
			this.EnableExternalPinTesting = true;
			this.EnableExternalPinLogicTesting = true;
			// These false assignments match the bool default, so they make the starting state
			// explicit without changing it.
			this.EnableIctAccessOnlyLogicTesting = false;
			this.EnableXJLink2Pins = true;
			this.EnableSpeaBedOfNails = true;
			this.EnableSpeaFlyingProbe = true;
			this.EnableTakayaFlyingProbe = true;
			this.CheckInterboardShorts = true;
			this.ForceComCtrlDifferentialSignals = false;
			this.IgnoreShortsOnUnconnectedPins = false;
		}

		//==============================================================================
		public ConnTestConfig Clone() {
			// MemberwiseClone makes a shallow copy. The int, bool and uint fields are copied as
			// independent values, so changing the clone leaves the source unchanged.
			return (ConnTestConfig)this.MemberwiseClone();
		}

		//==============================================================================
		public bool Equals( ConnTestConfig other ) {
			// A null argument is never equal. Otherwise all eighteen serialized fields are
			// compared in turn, and the method returns false at the first mismatch.
			if ( other == null ) {
				return false;
			}
			if ( this.MaxNets != other.MaxNets ) {
				return false;
			}
			if ( this.OneWayShorts != other.OneWayShorts ) {
				return false;
			}
			if ( this.CheckAllNets != other.CheckAllNets ) {
				return false;
			}
			if ( this.EnableDot6 != other.EnableDot6 ) {
				return false;
			}
			if ( this.Dot6OverrideTime != other.Dot6OverrideTime ) {
				return false;
			}
			if ( this.EnableLogicTesting != other.EnableLogicTesting ) {
				return false;
			}
			if ( this.InterScanDelayTcks != other.InterScanDelayTcks ) {
				return false;
			}
			if ( this.CheckInterboardShorts != other.CheckInterboardShorts ) {
				return false;
			}
			if ( this.ForceComCtrlDifferentialSignals != other.ForceComCtrlDifferentialSignals ) {
				return false;
			}
			if ( this.OutputFullData != other.OutputFullData ) {
				return false;
			}
			if ( this.IgnoreShortsOnUnconnectedPins != other.IgnoreShortsOnUnconnectedPins ) {
				return false;
			}
			if ( this.EnableExternalPinTesting != other.EnableExternalPinTesting ) {
				return false;
			}
			if ( this.EnableExternalPinLogicTesting != other.EnableExternalPinLogicTesting ) {
				return false;
			}
			if ( this.EnableIctAccessOnlyLogicTesting != other.EnableIctAccessOnlyLogicTesting ) {
				return false;
			}	
			if ( this.EnableXJLink2Pins != other.EnableXJLink2Pins ) {
				return false;
			}
			if ( this.EnableSpeaBedOfNails != other.EnableSpeaBedOfNails ) {
				return false;
			}
			if ( this.EnableSpeaFlyingProbe != other.EnableSpeaFlyingProbe ) {
				return false;
			}
			if ( this.EnableTakayaFlyingProbe != other.EnableTakayaFlyingProbe ) {
				return false;
			}
			return true;
		}

		//==============================================================================
		public override bool Equals( object obj ) {
			// The as cast yields null for a null argument or an object of another type, so the
			// typed overload returns false in both cases.
			return Equals( obj as ConnTestConfig );
		}

		//==============================================================================
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}
}
