/*
 * Tracks the progress of one AsyncRequest: whether its write has finished, how many of its
 * expected bytes have been read, the first error reported and a header tag. Initialise resets the
 * progress fields so an instance can be reused for another request.
 */
using System.Runtime.InteropServices;

namespace MELMELIA.Hwif.XJLink2
{
    internal class PendingRequestState
    {
        private bool m_writeComplete;
        private uint m_bytesRead;
        private ErrorCode m_status;
        private static int m_minTapPort;
        private static int m_maxTapPort;
        private AsyncRequest m_request;
        private uint m_sizeIn;
        private ushort m_headerTag;

        public AsyncRequest Request
        {
            get { return m_request; }
        }

        public ushort HeaderTag
        {
            get { return m_headerTag; }
            private set
            {
                // The high byte is a port number. For ports 1 to 4 the low byte is cleared, so
                // 0x0203 becomes 0x0200, while 0x0503 is kept as it is.
                int port = value >> 8;
                if (port >= m_minTapPort && port <= m_maxTapPort)
                    value &= (ushort)65280;
                m_headerTag = value;
            }
        }

        public bool WriteComplete
        {
            get { return m_writeComplete; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_writeComplete = value; }
        }

        /// <summary>
        /// True as soon as BytesRead reaches BytesTotal, so a total of 0 counts as fully read from
        /// the start.
        /// </summary>
        public bool ReadComplete
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bytesRead >= m_sizeIn; }
        }

        public uint BytesTotal
        {
            get { return m_sizeIn; }
        }

        public uint BytesRead
        {
            get { return m_bytesRead; }
            set { m_bytesRead = value; }
        }

        public ErrorCode Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public PendingRequestState(AsyncRequest request)
        {
            m_request = request;
        }

        /// <summary>
        /// Drops only the request reference; the status and counters keep their values.
        /// </summary>
        public void Clear()
        {
            m_request = null;
        }

        /// <summary>
        /// Leaves m_sizeIn and m_headerTag unchanged.
        /// </summary>
        public void Initialise(AsyncRequest request)
        {
            m_request = request;
            m_status = ErrorCode.Success;
            m_writeComplete = false;
            m_bytesRead = 0U;
        }

        /// <summary>
        /// Keeps the first non-success status: once Status is not Success, later calls are ignored.
        /// The Status setter, by contrast, always overwrites.
        /// </summary>
        public void SetStatus(ErrorCode status)
        {
            if (m_status != ErrorCode.Success)
                return;
            m_status = status;
        }

        static PendingRequestState()
        {
            m_maxTapPort = 4;
            m_minTapPort = 1;
        }
    }
}
