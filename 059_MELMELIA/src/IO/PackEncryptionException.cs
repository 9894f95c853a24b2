namespace MELMELIA.IO
{
    /// <summary>Packing or unpacking (compressing and scrambling) data failed: the data is corrupt, or could not be read.</summary>
    public class PackEncryptionException : PackFileException
    {
        public PackEncryptionException(string message)
            : base(message)
        {
        }

        public PackEncryptionException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
