/*
 * Event data for a double-click in the selector: the descriptors it involves, and a flag telling
 * handlers whether to add them to the current selection.
 */
using System.Collections.Generic;

using MELMELIA.Common;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class SelectorDoubleClickedEventArgs : System.EventArgs
    {
        public SelectorDoubleClickedEventArgs(IEnumerable<IDescriptor> descriptors, bool addToSelection)
        {
            Descriptors = descriptors;
            AddToSelection = addToSelection;
        }

        public IEnumerable<IDescriptor> Descriptors { get; }

        public bool AddToSelection { get; }
    }
}
