using MELMELIA.Runtime;

namespace MELMELIA.XJEase.Runtime.Logic
{
    /// <summary>
    /// Logic data object containing information on how to update a given pin.
    /// </summary>
    internal class PinUpdateType
    {
        /// <summary>
        /// Indicated which bit within the procedural bus the pin is specified at.
        /// </summary>
        public readonly int BusBit;
        /// <summary>
        /// The pin value by which this pin should be set, if required.
        /// </summary>
        public readonly bool Value;
        /// <summary>
        /// The pin itself.
        /// </summary>
        public readonly IActivePin Pin;

        /// <summary>
        /// BusBit is the index of this pin within the statement's bus.
        /// </summary>
        public PinUpdateType(IActivePin pin, int busBit, bool value)
        {
            BusBit = busBit;
            Value = value;
            Pin = pin;
        }
    }
}
