/*
 * Event data holding a single address URI, fixed at construction.
 */
using System;

namespace MELMELIA.BelriTix.View
{
    class NavigatedEventArgs : EventArgs
    {
        public Uri Address { get; }

        public NavigatedEventArgs(Uri address)
        {
            Address = address;
        }
    }
}
