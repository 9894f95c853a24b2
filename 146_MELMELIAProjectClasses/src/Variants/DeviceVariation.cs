namespace MELMELIA.ProjectClasses.Variants
{
    using MELMELIA.ProjectClasses.Devices;

    /// <summary>
    /// Represents a <see cref="Device"/> that exists in a <see cref="BoardVariantData"/>.
    /// </summary>
    public class DeviceVariation<T> : DeviceVariation where T : Device
    {
        /// <summary>The device being held in the variation.</summary>
        public new T                Device => (T) base.Device;

        /// <inheritdoc />
        public DeviceVariation( T device ) : base(device)
        {
        }

        /// <inheritdoc />
        public DeviceVariation(T device, Board board) : base(device, board)
        {
        }
    }
}
