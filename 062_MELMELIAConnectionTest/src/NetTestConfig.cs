/*
 * Holds the settings for a connection test run in a form that protobuf-net can serialize by field
 * number and that can be copied, compared and hashed by value. Equals compares all nine members,
 * while GetHashCode mixes only six of them.
 */
using ProtoBuf;
using System;
using System.Xml.Serialization;
using MELMELIA.Common;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// SkipConstructor means protobuf-net does not run the constructor when it deserializes, so the
    /// Forwards and EnabledSteps defaults are not applied then.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class NetTestConfig : IEquatable<NetTestConfig>
    {
        [ProtoMember(1)] public DriveValue BeginState;
        [ProtoMember(2)] public DriveValue EndState;
        [ProtoMember(3)] public bool Random;
        [ProtoMember(4)] public bool Forwards;
        [ProtoMember(5)] public bool Wait;
        [ProtoMember(6)] public uint WaitFromStep;
        [ProtoMember(7)] public uint Seed;
        /// <summary>
        /// When this is true, ignore the drivers/sensors specified in the net lists
        /// </summary>
        [ProtoMember(8)] public bool UseAllDrivers;
        [ProtoMember(9)] public NetTestStep EnabledSteps;

        /// <summary>
        /// These defaults apply only to objects built in code.
        /// </summary>
        public NetTestConfig()
        {
            Forwards = true;
            EnabledSteps = NetTestStep.All;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy of every field in one step.
        /// </summary>
        public NetTestConfig Clone()
        {
            return (NetTestConfig)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns false at the first member that differs, and false for null.
        /// </summary>
        public virtual bool Equals(NetTestConfig other)
        {
            if (other == null)
            {
                return false;
            }
            if (Wait != other.Wait)
            {
                return false;
            }
            if (WaitFromStep != other.WaitFromStep)
            {
                return false;
            }
            if (Random != other.Random)
            {
                return false;
            }
            if (Seed != other.Seed)
            {
                return false;
            }
            if (BeginState != other.BeginState)
            {
                return false;
            }
            if (EndState != other.EndState)
            {
                return false;
            }
            if (Forwards != other.Forwards)
            {
                return false;
            }
            if (UseAllDrivers != other.UseAllDrivers)
            {
                return false;
            }            
            if (EnabledSteps != other.EnabledSteps)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// "as" turns any non-NetTestConfig argument into null, so the typed overload returns false
        /// for it.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as NetTestConfig);
        }

        /// <summary>
        /// Leaves out BeginState, EndState and EnabledSteps, which is still consistent with Equals
        /// because equal objects give equal hashes. Any member added here must also be compared in
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-add wrap around on overflow, starting from 17*31 +
            // Wait's hash.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + Wait.GetHashCode();
                hash = hash * 31 + WaitFromStep.GetHashCode();
                hash = hash * 31 + Random.GetHashCode();
                hash = hash * 31 + Seed.GetHashCode();
                hash = hash * 31 + Forwards.GetHashCode();
                hash = hash * 31 + UseAllDrivers.GetHashCode();
                return hash;
            }
        }
    }
}
