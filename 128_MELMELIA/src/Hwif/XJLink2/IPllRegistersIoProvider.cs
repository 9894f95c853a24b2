namespace MELMELIA.Hwif.XJLink2
{
    /// <summary>
    /// Provides access to the Si5351A programming registers for configuring PLLs and multisynth
    /// outputs.
    /// </summary>
    public interface IPllRegistersIoProvider
    {
        /// <summary>
        /// Writes the specified value into the specified Si5351A register.
        /// </summary>
        /// <param name="address">The address of the register to write.</param>
        /// <param name="value">The value to write.</param>
        void Write(int address, byte value);

        /// <summary>
        /// Reads the value of the specified Si5351A register.
        /// </summary>
        /// <param name="address">The address of the register to read.</param>
        /// <returns>
        /// The value of the specified register.
        /// </returns>
        byte Read(int address);
    }
}
