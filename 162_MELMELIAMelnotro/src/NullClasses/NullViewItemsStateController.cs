/*
 * Satisfies IViewItemsStateController without doing anything. Every method returns immediately,
 * and no argument is stored. IsActivated keeps whatever value is assigned, and IsAnalyserAvailable
 * is always false. A new instance is supplied per dependency.
 */
using System.Collections.Generic;
using MELMELIA.AppsCommon.PresentationLayer;
using MELMELIA.Common;
using MELMELIA.Common.Container;

namespace MELMELIA.Melnotro.NullClasses
{
    [Lifetime(Lifetime.PerDependency)]
    class NullViewItemsStateController : IViewItemsStateController
    {
        /// <summary>
        /// The only state the class holds. It starts false and returns exactly what was last set.
        /// </summary>
        public bool IsActivated { get; set; }

        public bool IsAnalyserAvailable => false;

        public void UnsubscribeItems()
        {
        }

        public void ClearAll()
        {
        }

        public void SetButtonState()
        {
        }

        public void SetDevice(DeviceDescriptor device)
        {
        }

        public void SetDevices(IEnumerable<DeviceDescriptor> devices)
        {
        }

        /// <summary>
        /// The six menu items are not kept or changed, so their enabled and visible state stays as
        /// the caller left it.
        /// </summary>
        public void SetItems(System.Windows.Forms.ToolStripMenuItem explore, System.Windows.Forms.ToolStripMenuItem analyser, System.Windows.Forms.ToolStripMenuItem schematic, System.Windows.Forms.ToolStripMenuItem layoutSelect, System.Windows.Forms.ToolStripMenuItem layoutAddToSelection, System.Windows.Forms.ToolStripMenuItem layoutRemoveFromSelection)
        {
        }

        public void SetLinkedNet(LinkedNetDescriptor linkedNet)
        {
        }

        public void SetNet(NetDescriptor net)
        {
        }

        public void SetNets(IEnumerable<NetDescriptor> nets)
        {
        }

        public void SetPin(PinDescriptor pin)
        {
        }

        public void SetPins(IEnumerable<PinDescriptor> pins)
        {
        }
    }
}
