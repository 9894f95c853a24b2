/*
 * Simulated XJLink1 I/O provider. StartIo runs the transfer at once through Module1.SimIo, then
 * sets the control's state and reports completion to its IoQueue. Read and write results always
 * report Success. The serial number is always zero, and cancel and unplug checks do nothing.
 */
using System;

namespace MELMELIA.Hwif.XJLink1
{
    class SimIoProvider : IXJLink1IoProvider
    {
        internal SimIoProvider() { }

        public virtual UInt32 SerialNumber { get { return 0; } }

        public virtual void StartIo(AsyncControl ctrl)
        {
            var q = ctrl.IoQueue;
            // Counts as a read only when an input buffer exists and holds data; decided before
            // SimIo runs.
            bool read = ctrl.InBuffer != null && ctrl.InBuffer.Used > 0 ? true : false;

            Module1.SimIo(ctrl);

            if (read)
            {
                ctrl.State = AsyncState.Pending2;

                // A read reports write completion first, then read-write completion.
                q.WriteCompleted(ctrl);
                q.ReadWriteCompleted(ctrl);
            }
            else
            {
                ctrl.State = AsyncState.Pending1;
                
                q.PureWriteCompleted(ctrl);
            }
        }

        public virtual ErrorCode GetReadResult(AsyncControl ctrl)
        {
            return ErrorCode.Success;
        }

        public virtual ErrorCode GetWriteResult(AsyncControl ctrl)
        {
            return ErrorCode.Success;
        }

        public virtual void CancelAll() { }

        public virtual void CheckUnplugged() { }
    }
}
