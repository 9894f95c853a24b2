using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace MELMELIA.Hwif.XJLink2
{
    internal partial class IoQueuePlayback : IoQueue
    {
        private bool m_inDequeue;
        private int m_nextMergeSize;

        internal IoQueuePlayback(IXJLink2IoProvider provider, BufferCache buffers, EventWaitHandle abortTimers) 
            : base(provider, buffers, abortTimers)
        {
        }

        /// <summary>
        /// The playback log sees the submission before the normal submission path runs.
        /// </summary>
        public override DataSet SubmitRequest(AsyncRequest request, [MarshalAs(UnmanagedType.U1)] bool needReplacement)
        {
            RecPlay.PlaybackAsyncSubmit(request);
            return base.SubmitRequest(request, needReplacement);
        }

        private void ProcessCompletedIo()
        {
            object[] arguments;
            // Peeks at the next recorded event: 51 queues a completed write, 52 a completed read,
            // and anything else queues nothing. Handlers go through BeginInvoke and are not run
            // here, so the peek does not advance and one handler is queued per call.
            int next = (int)RecPlay.PlaybackPeekNext2();
            if (next == 51)
            {
                arguments = new object[0];
                BeginInvoke(new Action(PlaybackCompletedWrite), arguments);
            }
            else if (next == 52)
            {
                arguments = new object[0];
                BeginInvoke(new Action(PlaybackCompletedRead), arguments);
            }
        }
    }
}
