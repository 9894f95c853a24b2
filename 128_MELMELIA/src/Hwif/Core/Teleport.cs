namespace MELMELIA.Hwif
{
    /// <summary>
    /// The state of a hardware handle handed over to another process (HardwareHandle.Teleport); it can
    /// be used only once, to make the handle again in the receiving process; disposing it lets go of
    /// state that was not used.
    /// </summary>
    public interface ITeleportData : System.IDisposable
    {
        /// <summary>Makes a handle from this data in the current process.</summary>
        HardwareHandle Materialise();
    }
}
