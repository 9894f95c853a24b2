/*
 * Placeholder IExplorerProvider that does nothing. Every Show and Refresh returns at once,
 * Available and IsActivated are false, and this class never raises Activated. All members are
 * virtual so a subclass can supply real behaviour.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Injection;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    [Lifetime(Lifetime.Singleton)]
    public class NullExplorerProvider : IExplorerProvider
    {
        public virtual void ShowAndEnsureVisible()
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual void Show(PinDescriptor pinDesc)
        {
        }

        public virtual void Show(NetDescriptor netDesc)
        {
        }

        public virtual void Show(DeviceDescriptor deviceDesc)
        {
        }

        public virtual void Show(IEnumerable<PinDescriptor> chain)
        {
        }

        public virtual void Show(IDescriptor descriptor)
        {
        }

        /// <summary>
        /// Declared to satisfy the interface; no code in this class raises it.
        /// </summary>
        public virtual event EventHandler Activated;

        public virtual bool Available
        {
            get { return false; }
        }

        public virtual bool IsActivated
        {
            get { return false; }
        }
    }
}
