using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.ExtendedListBox;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    /// <summary>What the error and warning windows read from their list, its links and their view items.</summary>
    public static class ErrorListWindowExtensions
    {
        /// <summary>The row of the list under the mouse, as the list's context menu opens; null over no row.</summary>
        public static ExtendedListBoxItem GetContextMenuItem<T>(this ExtendedListBox<T> list) where T : class
        {
            return list.GetChildAtPoint(list.PointToClient(Control.MousePosition)) as ExtendedListBoxItem;
        }

        /// <summary>The device, pin or net a link of a message stands for; null for other links.</summary>
        public static IDescriptor ExtractDescriptor(this LinkLabel.Link link)
        {
            return (link?.LinkData as DescriptorLink)?.Descriptor;
        }

        /// <summary>Makes the view items act on one pin.</summary>
        public static void SetPin(this IViewToolStripItems viewItems, PinDescriptor pin)
        {
            viewItems.SetPins(new[] { pin });
        }

        /// <summary>Makes the view items act on the device, pin or net given.</summary>
        public static void SetDescriptor(this IViewToolStripItems viewItems, IDescriptor descriptor)
        {
            switch (descriptor)
            {
                case DeviceDescriptor device:
                    viewItems.SetDevices(new[] { device });
                    break;
                case PinDescriptor pin:
                    viewItems.SetPins(new[] { pin });
                    break;
                case NetDescriptor net:
                    viewItems.SetNets(new[] { net });
                    break;
                case LinkedNetDescriptor linkedNet:
                    viewItems.SetLinkedNet(linkedNet);
                    break;
                default:
                    viewItems.ClearAll();
                    break;
            }
        }
    }
}
