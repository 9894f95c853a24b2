/*
 * Event arguments carrying one untyped payload in Data, which handlers must cast themselves.
 */
using System;

namespace Plugins.RevisionAspects.Previews.Common.Args
{
    public class ChangeFocusedArgs : EventArgs
    {
        public object Data { get; set; }
    }
}
