/*
 * Describes one pin entry of a set step: a fixed usage such as HIGH or PULLUP, or a PIO usage that
 * names a specific pin, plus an external flag. The PioPinName setter ties a non-null name to PIO
 * usage, and ToString, equality and hashing all key off the usage and the name.
 */
namespace MELMELIA.PinMap.Sequences
{
    using Common;
    using ProtoBuf;
    using System;

    [Serializable]
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
    public class SetStepPin
    {
        [ProtoMember(1)]
        private string m_pioPinName;

        [ProtoMember(2)]
        public readonly PinUsage Usage;

        [ProtoMember(3)]
        public bool IsExternal { get; set; }

        public string PioPinName
        {
            get => m_pioPinName;
            set
            {
                // Usage is readonly, so the setter can only check the name against the usage fixed
                // at construction: a PIO entry rejects null, and every other usage rejects a name.
                if (value == null && Usage == PinUsage.PIO) throw new ArgumentNullException("PIO pin cannot be null if usage is PIO");
                if (value != null && Usage != PinUsage.PIO) throw new ArgumentException("PIO pin must be null if usage is not PIO");
                m_pioPinName = value;
            }
        }

        public SetStepPin(PinUsage usage)
        {
            Usage = usage;
            IsExternal = false;
            m_pioPinName = null;
        }

        public SetStepPin(string pioPinname)
        {
            Usage = PinUsage.PIO;
            IsExternal = false;
            m_pioPinName = pioPinname;
        }

        /// <summary>
        /// Copies all three values field by field, writing the name field directly rather than
        /// through the checked setter.
        /// </summary>
        internal SetStepPin(SetStepPin other)
        {
            Usage = other.Usage;
            m_pioPinName = other.m_pioPinName;
            IsExternal = other.IsExternal;
        }

        public override string ToString()
        {
            // Each fixed usage prints through its OutputFormatAttribute, a PIO entry prints its
            // pin name, and any other enum value throws.
            switch (Usage)
            {
            case PinUsage.VIHH:
            case PinUsage.LOW:
            case PinUsage.HOLD:
            case PinUsage.OFF:
            case PinUsage.HIGH:
            case PinUsage.HZ:
            case PinUsage.PULLDOWN:
            case PinUsage.PULLUP:
            case PinUsage.TOGGLE:
            case PinUsage.MASK:
            case PinUsage.COMPARE:
                return OutputFormatAttribute.ToString((Enum)Usage);
            case PinUsage.PIO:
                return PioPinName;
            default:
                throw new Exception("Invalid PinUsage in SetStepType - " + Usage.ToString());
            }
        }

        #region Equality

        public bool Equals(SetStepPin other)
        {
            if (other == null) return false;

            if (Usage != other.Usage) return false;
            if (PioPinName != other.PioPinName) return false;
            if (IsExternal != other.IsExternal) return false;

            return true;
        }

        public override bool Equals(object obj) => Equals(obj as SetStepPin);

        public override int GetHashCode()
        {
            // IsExternal is left out of the hash, which stays consistent with Equals because equal
            // entries share Usage and name; a null name adds nothing.
            var hash = new System.HashCode();
            hash.Add(Usage);
            if (PioPinName != null) hash.Add(PioPinName);
            return hash.ToHashCode();
        }

        #endregion
    }
}
