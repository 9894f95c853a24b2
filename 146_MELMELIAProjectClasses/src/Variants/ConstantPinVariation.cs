/*
 * Wraps a constant pin set in a variant and copies its location. Equality and hashing are
 * delegated entirely to the pin.
 */
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.Variants
{
    public class ConstantPinVariation : Variation, MELMELIA.Collections.IDeepEquatable<ConstantPinVariation>
    {
        public ConstantPinVariation(ConstantPin constantPin)
        {
            Pin = constantPin ?? throw new System.ArgumentNullException(nameof(constantPin));
            Location = Pin.Location;
        }

        public ConstantPin Pin { get; }

        /// <summary>
        /// Prefers the pin's own board; if it has none, falls back to the board of the device
        /// behind the pin reference.
        /// </summary>
        public override string BoardName => Pin.Board?.Name ?? Pin.PinReference.Device.BoardName;

        /// <summary>
        /// For board "B1" and pin key "P" this gives "ConstantPin: B1.P".
        /// </summary>
        public override string ElementKey => "ConstantPin: " + BoardName + "." + Pin.Key;

        public override MELMELIA.Errors.Error CreateMissingRootElementError()
        {
            return new MELMELIA.Errors.Error($"Constant pin {Pin.PinReference.ToLink()} is {Pin.Enabled.ToEnabledString()} but was not found in the root project. Failed to apply variation.");
        }

        public override string ToString() => string.Format("Constant pin {0} is {1} ", Pin, Pin.Enabled.ToEnabledString());

        public override bool DeepEquals(Variation other) => DeepEquals(other as ConstantPinVariation);

        /// <summary>
        /// A null or differently typed other gives false, through the cast in the override above.
        /// </summary>
        public bool DeepEquals(ConstantPinVariation other)
        {
            if (other == null)
            {
                return false;
            }

            return Pin.DeepEquals(other.Pin);
        }

        public override int GetHashCode() => Pin.GetHashCode();
    }
}
