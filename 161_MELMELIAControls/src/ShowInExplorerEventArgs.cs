/*
 * Event data holding one descriptor, exposed as a read-only field set at construction.
 */
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public class ShowInExplorerEventArgs : System.EventArgs
    {
        public readonly IDescriptor Descriptor;
        public ShowInExplorerEventArgs(IDescriptor descriptor)
        {
            Descriptor = descriptor;
        }
    }
}
