/*
 * Sets up a device selector with a small header strip and an accessible-devices option that is
 * hidden, unchecked and disabled, and passes view options straight to the base context menu.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls.Selectors
{
    public class AllDevicesSelector : DeviceSelector
    {
        public AllDevicesSelector()
        {
            HeaderStyle = HeaderStripStyle.Small;
            AccessibleDevicesVisible = false;
            AccessibleDevicesChecked = false;
            AccessibleDevicesEnabled = false;
        }

        public void SetViewItemsToShow(ViewItemsOptions options)
        {
            AddContextMenuItems(options);
        }
    }
}
