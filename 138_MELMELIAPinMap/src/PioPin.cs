using ProtoBuf;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.Preamble;

namespace MELMELIA.PinMap
{
    /// <summary>
    /// Represents a PIO pin that the user can toggle, read inputs or survey state
    /// </summary>
    [ProtoContract(AsReferenceDefault = true, SkipConstructor = true)]
    public class PioPin : IHasKey
    {
        /// <summary>
        /// Gets the name associated with the PIO pin
        /// </summary>
        [ProtoMember(1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets the hardware pin on the XJPod that the PIO is routed to
        /// </summary>
        [ProtoMember(2)]
        public readonly PinDescription Pin;

        /// <summary>
        /// Used by <see cref="IHasKey"/> to make it so it can be used as a key in a <see cref="KeyedCollection{TKey,TValue}"/>
        /// </summary>
        public string Key => Name;

        /// <summary>
        /// The name is not checked here; checks happen when the pin is added to a PioPinCollection.
        /// </summary>
        public PioPin(string name, PinDescription pin)
        {
            Name = name;
            Pin = pin;
        }

        /// <summary>
        /// Copy constructor; the pin description is copied through its own copy constructor.
        /// </summary>
        public PioPin(PioPin other)
            : this(other.Name, new PinDescription(other.Pin))
        {
        }

        /// <summary>
        /// Two PIOs are equal when both name and pin are equal; a null argument is never equal.
        /// </summary>
        public bool Equals(PioPin other)
        {
            if (other == null)
            {
                return false;
            }

            if (Name != other.Name)
            {
                return false;
            }

            if (!Pin.Equals(other.Pin))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) => Equals(obj as PioPin);

        /// <summary>
        /// Built from the same fields Equals compares, so equal pins give equal hash codes.
        /// </summary>
        public override int GetHashCode() => System.HashCode.Combine(Name, Pin);

        public override string ToString()
        {
            return $"{Pin.PinNum} = \"{Name}\"";
        }
    }
}
