/*
 * Wraps a pin disconnection in a variant. The board comes from the disconnected pin's device.
 * Equality and hashing use the same three values: the pin, its enabled flag and its note.
 */
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.Variants
{
    /// <summary>
    /// Class representing a variation of <see cref="DisconnectPin"/> object.
    /// </summary>
    /// <seealso cref="MELMELIA.ProjectClasses.Variants.Variation" />
    public class DisconnectPinVariation : Variation, MELMELIA.Collections.IDeepEquatable<DisconnectPinVariation>
    {
        public DisconnectPinVariation(DisconnectPin disconnectPin)
        {
            Pin = disconnectPin ?? throw new System.ArgumentNullException(nameof(disconnectPin));
            Location = Pin.Location;
        }

        public DisconnectPin Pin { get; }

        /// <summary>
        /// Reads through the wrapper to the actual pin, then to that pin's device.
        /// </summary>
        public override string BoardName => Pin.Pin.Device.BoardName;

        /// <summary>
        /// For board "B1" and pin display name "U3.1" this gives "Disconnect: B1.U3.1".
        /// </summary>
        public override string ElementKey => "Disconnect: " + BoardName + "." + Pin.Pin.DisplayName;

        public override MELMELIA.Errors.Error CreateMissingRootElementError()
        {
            return new MELMELIA.Errors.Error($"Disconnect pin {Pin.Pin.ToLink()} is {Pin.Enabled.ToEnabledString()} but was not found in the root project. Failed to apply variation.");
        }

        public override string ToString() => string.Format("{0} is {1}", Pin, Pin.Enabled.ToEnabledString());

        public override bool DeepEquals(Variation other) => DeepEquals(other as DisconnectPinVariation);

        /// <summary>
        /// Two disconnections of the same pin with different enabled states or notes are not equal.
        /// </summary>
        public bool DeepEquals(DisconnectPinVariation other)
        {
            if (other == null)
            {
                return false;
            }

            if (!Pin.Pin.Equals(other.Pin.Pin))
            {
                return false;
            }

            if (Pin.Enabled != other.Pin.Enabled)
            {
                return false;
            }

            if (Pin.Note != other.Pin.Note)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes exactly the fields compared in DeepEquals, so equal variations hash alike.
        /// </summary>
        public override int GetHashCode() => System.HashCode.Combine(Pin.Pin, Pin.Enabled, Pin.Note);
    }
}
