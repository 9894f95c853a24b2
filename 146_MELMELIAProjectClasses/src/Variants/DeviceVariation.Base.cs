/*
 * Base for variations that categorise a device in a variant. Building one changes the device it is
 * given: its state is marked as added to the variant, and the board may be assigned. Equality
 * checks board and type, then the device's own deep comparison.
 */
using System;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Variants.Validation;

namespace MELMELIA.ProjectClasses.Variants
{
    public abstract class DeviceVariation : Variation, MELMELIA.Collections.IDeepEquatable<DeviceVariation>
    {
        protected DeviceVariation(Device device)
        {
            Device = device ?? throw new System.ArgumentNullException(nameof(device));
            // This changes the caller's device object; it is not a copy.
            Device.AssignedState = DeviceProjectState.AddedToVariant;
            Location = Device.Location;
        }

        /// <summary>
        /// The chained constructor runs first, so the null check, state change and location copy
        /// happen before the board is attached.
        /// </summary>
        protected DeviceVariation(Device device, Board board)
            : this(device)
        {
            device.Board = board;
        }

        public Device Device { get; }

        /// <summary>
        /// A device with no board gives "", so ElementKey becomes ".U3" for reference "U3".
        /// </summary>
        public override string BoardName => Device.Board?.Name ?? "";

        public override string ElementKey => BoardName + "." + Device.Reference;

        public override MELMELIA.Errors.Error CreateMissingRootElementError()
        {
            return new MELMELIA.Errors.Error($"Categorised device with reference '{Device.Reference}' was not found on board '{BoardName}'. Failed to apply variation.");
        }

        public override string ToString() => string.Format("Device {0} is categorised as {1}", Device, Device.Type);

        public override bool DeepEquals(Variation other) => DeepEquals(other as DeviceVariation);

        /// <summary>
        /// Board and type are checked before the more costly Device.DeepEquals.
        /// </summary>
        public bool DeepEquals(DeviceVariation other)
        {
            if (other == null)
            {
                return false;
            }

            if (BoardName != other.BoardName)
            {
                return false;
            }

            if (Device.Type != other.Device.Type)
            {
                return false;
            }

            return Device.DeepEquals(other.Device);
        }

        /// <summary>
        /// The hash takes board, reference, type and key from the device.
        /// </summary>
        public override int GetHashCode() => System.HashCode.Combine(BoardName, Device.Reference, Device.Type, Device.Key);
    }
}
