/*
 * Shows the explorer and brings pins, nets, devices, chains or any descriptor into view;
 * Activated, Available and IsActivated report its state.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    public interface IExplorerProvider
    {
        void ShowAndEnsureVisible();

        void Refresh();

        void Show(PinDescriptor pinDesc);

        void Show(NetDescriptor netDesc);

        void Show(DeviceDescriptor deviceDesc);

        void Show(IEnumerable<PinDescriptor> chain);

        void Show(IDescriptor descriptor);

        event EventHandler Activated;

        bool Available { get; }

        bool IsActivated { get; }
    }
}
