using System;

namespace Melnotro.BOM
{
    /// <summary>
    /// An error raised by the BOM engine for data or settings it cannot handle.
    /// </summary>
    [Serializable]
    public class BomException : Exception
    {
        public BomException(string message)
            : base(message)
        {
        }

        public BomException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
