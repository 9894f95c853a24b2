using System;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Preamble;
using ProtoBuf;

namespace MELMELIA.PinMap
{
    /// <summary>
    /// Models a pin from an external hardware peripheral
    /// </summary>
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
    public class ExternalHardwarePin : IPreambleItem, IHasKey
    {
        /// <summary>
        /// Name of this pin
        /// </summary>
        [ProtoMember(1)] public readonly string Name;

        /// <summary>
        /// Pin connection on an external hardware peripheral
        /// </summary>
        [ProtoMember(2)] public readonly PinDescriptor Pin;

        /// <summary>
        /// Location within the original source file
        /// </summary>
        [ProtoMember(3)] public FileLocation Location { get; set; }

        /// <inheritdoc cref="IHasKey.Key"/>
        public string Key => Name;

        /// <summary>
        /// Constructs an instance of this class
        /// </summary>
        /// <param name="name">Name of this pin</param>
        /// <param name="pin">Pin connection on an external hardware peripheral</param>
        public ExternalHardwarePin(string name, PinDescriptor pin)
        {
            // Name doubles as the Key, so this is the value the keyed collection looks pins up by;
            // a null name reaches Equals and GetHashCode unchecked.
            Name = name;
            Pin = pin;
        }

        /// <inheritdoc cref="IPreambleItem.Write"/>
        public void Write(WriteContext writer)
        {
            // Emits one assignment per pin, e.g. "clk := <descriptor>;", with the descriptor
            // written in its long form (ToString(true)).
            writer.WriteLine($"{Name} := {Pin.ToString(true)};");
        }

        /// <summary>
        /// Any non ExternalHardwarePin, including null, becomes null here and so compares unequal.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as ExternalHardwarePin);

        /// <summary>
        /// Equality comparison between two <see cref="ExternalHardwarePin"/> instances
        /// </summary>
        /// <param name="other">Other instance to compare against</param>
        /// <returns>True if this instance is equal to <paramref name="other"/></returns>
        public bool Equals(ExternalHardwarePin other)
        {
            if (other == null)
            {
                return false;
            }

            // Pin is compared before Name; both must match, and Location is never part of
            // equality, so the same pin from two source positions counts as equal.
            if (!Pin.Equals(other.Pin))
            {
                return false;
            }

            if (!Name.Equals(other.Name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes exactly the two fields Equals compares, keeping equal instances in the same hash
        /// bucket.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Name, Pin);
    }
}
