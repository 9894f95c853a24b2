using System;
using System.IO;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// An input to a driving operation - we just pass along any relevant delay causes, but the actual value is obtained
    /// from the PIO state at the point that the write takes effect (so that all related application instructions may occur)
    /// </summary>
    public sealed class InputWriteValue : IXJEaseValue
    {
        /// <summary>
        /// Single shared instance. Its zero width means "no value yet", and it cannot be written to
        /// a stream.
        /// </summary>
        public static readonly InputWriteValue Instance = new InputWriteValue();

        private InputWriteValue()
        {
        }

        uint IXJEaseValue.Width => 0;

        void IXJEaseValue.WriteToStream(Stream stream)
        {
            throw new NotSupportedException();
        }
    }
}
