namespace MELMELIA.FileDebug
{
    /// <summary>
    /// The result of a recorded open; it is stored as one byte.
    /// </summary>
    public enum FopenStatus : byte
    {
        Success,
        FileNotFound,
        IoFailure,
        // Name the newer callers use for Success.
        Ok = Success
    }
}
