/*
 * View menu items installed into a drop-down item or a context menu, optionally at an index, for
 * the chosen ViewItemsOptions. They are given the devices, pins, nets or linked net to act on, can
 * be cleared or hidden, and report whether they should be displayed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public interface IViewToolStripItems : IDisposable
    {
        void Install(ToolStripDropDownItem parent,
            ViewItemsOptions options = ViewItemsOptions.All,
            int insertIndex = -1);

        void Install(ContextMenuStrip menu,
            ViewItemsOptions options = ViewItemsOptions.All,
            int insertIndex = -1);

        void SetDevices(IEnumerable<DeviceDescriptor> devices);
        void SetPins(IEnumerable<PinDescriptor> pins);
        void SetNets(IEnumerable<NetDescriptor> nets);
        void SetLinkedNet(LinkedNetDescriptor linkedNet);
        void ClearAll();
        void ShowViewMenuItems(bool show);

        bool ShouldBeDisplayed { get; }
        void InsertItemText(string str);
    }
}
