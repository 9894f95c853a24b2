/*
 * Passes an exception from an asynchronous load to handlers, which set Handled once they have
 * dealt with it; ToString returns the exception's dump.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Controls.Trees
{
    public class AsyncLoadErrorEventArgs : EventArgs
    {
        public Exception Exception { get; }

        public bool Handled { get; set; }

        public AsyncLoadErrorEventArgs(Exception e)
        {
            Exception = e;
        }

        public override string ToString()
        {
            return Exception.Dump();
        }
    }
}
