/*
 * Defines the ioctl request object and the event arguments passed to its completion handler. An
 * IoctlRequest holds a control code, two raw pointer-and-size buffer pairs and an optional
 * OnComplete handler, which receives the request and its ErrorCode.
 */
using System;

namespace MELMELIA.Hwif.XJLink1
{
    internal class IoctlRequestEventArgs : EventArgs
    {
        private IoctlRequest m_request;
        private ErrorCode m_result;

        public IoctlRequest Request
        {
            get { return m_request; }
            set { m_request = value; }
        }

        public ErrorCode Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        public IoctlRequestEventArgs(IoctlRequest request, ErrorCode result)
        {
            Request = request;
            Result = result;
        }
    }

    /// <summary>
    /// Only stores the buffer pointers: it never allocates, pins or frees the memory they point at,
    /// so whoever supplies them must keep that memory valid.
    /// </summary>
    public class IoctlRequest
    {
        private uint m_code;
        /// <summary>
        /// XJLink1IoProvider.StartIoctl passes OutBuffer and OutSize to DeviceIoControl ahead of
        /// InBuffer and InSize.
        /// </summary>
        private unsafe void* m_outBuffer;
        private uint m_outSize;
        private unsafe void* m_inBuffer;
        private uint m_inSize;
        private EventHandler<IoctlRequestEventArgs> m_onComplete;

        internal uint Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        internal unsafe void* OutBuffer
        {
            get { return m_outBuffer; }
            set { m_outBuffer = value; }
        }

        internal uint OutSize
        {
            get { return m_outSize; }
            set { m_outSize = value; }
        }
        
        internal unsafe void* InBuffer
        {
            get { return m_inBuffer; }
            set { m_inBuffer = value; }
        }

        internal uint InSize
        {
            get { return m_inSize; }
            set { m_inSize = value; }
        }

        /// <summary>
        /// No constructor sets this, so it stays null until it is assigned.
        /// </summary>
        internal EventHandler<IoctlRequestEventArgs> OnComplete
        {
            get { return m_onComplete; }
            set { m_onComplete = value; }
        }

        internal unsafe IoctlRequest(uint code, void* outBuffer, uint outSize, void* inBuffer, uint inSize)
        {
            m_code = code;
            m_outBuffer = outBuffer;
            m_outSize = outSize;
            m_inBuffer = inBuffer;
            m_inSize = inSize;
        }

        /// <summary>
        /// Leaves both buffers null and both sizes 0, so the request carries a code and no data
        /// buffers.
        /// </summary>
        internal IoctlRequest(uint code)
        {
            m_code = code;
        }

        /// <summary>
        /// GetWrite fills only the out pair and GetRead fills only the in pair; in each case the
        /// other pair is null and 0.
        /// </summary>
        internal static unsafe IoctlRequest GetWrite(uint code, void* buffer, uint size)
        {
            return new IoctlRequest(code, buffer, size, null, 0);
        }

        internal static unsafe IoctlRequest GetRead(uint code, void* buffer, uint size)
        {
            return new IoctlRequest(code, null, 0, buffer, size);
        }
    }
}
