using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.XJLinks
{
    class XJLinkIcons
    {
        private enum IconType : uint
        {
            XJLink1 = 1,
            XJLink2_Usb = 2,
            XJLink2_Pxi = 3,
            XJLink2_Adf = 4,
            XJLink2_i3070 = 5,
            XJLink2_Cfm = 6,
            XJQuad = 7,

            /// <summary>
            /// The high bit is ORed onto any base type to mark it as faulty, so each type has a
            /// separate faulty icon slot.
            /// </summary>
            Faulty = 0x80000000u
        }

        public ImageList SmallImages { get; } = new ImageList { ImageSize = new Size(16, 16) };

        public ImageList LargeImages { get; } = new ImageList { ImageSize = new Size(48, 48) };

        private readonly List<IconType> m_iconTypes = new List<IconType>();

        public int GetIconIndex(IXJLink link, bool isFaulty)
        {
            var iconType = Identify(link, isFaulty);
            // The list position matches the image index in both image lists, which only holds
            // while all three are appended together.
            int ret = m_iconTypes.IndexOf(iconType);
            if (ret >= 0)
            {
                return ret;   // icon already has an image, return it
            }

            var img = GetIcon(iconType, false);
            var largeImg = GetIcon(iconType, true);

            SmallImages.Images.Add(img);
            LargeImages.Images.Add(largeImg);
            m_iconTypes.Add(iconType);

            // All three collections have grown by one, so the new icon is at Count - 1.
            return m_iconTypes.Count - 1;  // Images always added to the end so will be last one
        }

        private static IconType Identify(IXJLink link, bool isFaulty)
        {
            IconType type;
            switch (link.Type)
            {
                case XJLinkType.XJLink1:
                    type = IconType.XJLink1;
                    break;

                case XJLinkType.XJLink2:
                    switch (link.HardwareVersion.Major)
                    {
                        case 4:
                        case 9:
                            type = IconType.XJLink2_i3070;
                            break;
                        case 5:
                            type = IconType.XJLink2_Cfm;
                            break;
                        case 102:
                            type = IconType.XJLink2_Adf;
                            break;
                        default:
                            // An inclusive serial number range: 18000 through 21999 gets the quad
                            // icon, and every other serial gets the USB icon.
                            if (link.SerialNumber >= 18000 && link.SerialNumber <= 21999)
                            {
                                type = IconType.XJQuad;
                            }
                            else
                            {
                                type = IconType.XJLink2_Usb;
                            }
                            break;
                    }
                    break;

                case XJLinkType.XJLink2_Pxi:
                    type = IconType.XJLink2_Pxi;
                    break;

                default:
                    type = IconType.XJLink2_Usb;
                    break;
            }

            // Faulty keeps the base type bits, e.g. XJLink2_Pxi (3) becomes 0x80000003.
            return isFaulty ? type | IconType.Faulty : type;
        }

        private static Bitmap GetIcon(IconType iconType, bool large)
        {
            // Remove the faulty bit so that the enum name of the base type is used in the resource
            // lookup.
            var type = iconType & ~IconType.Faulty;
            var isFaulty = (iconType & IconType.Faulty) != 0;

            // For example, a large XJQuad icon looks up the resource named "IconLarge_XJQuad".
            string iconName = $"{(large ? "IconLarge_" : "IconSmall_")}{type}";

            //Use reflection to get resource icon so that if a new icon is defined it will automatically
            //be supported
            var prop = typeof(Properties.Resources).GetProperty(iconName, BindingFlags.Static | BindingFlags.NonPublic);
            // If no resource has that name, the USB icon of the same size is used instead.
            var bitmap = prop != null ? (Bitmap)prop.GetValue(null, null) : (large ? Properties.Resources.IconLarge_XJLink2_Usb : Properties.Resources.IconSmall_XJLink2_Usb);

            //Burn the faulty overlay image into the icon
            if (isFaulty)
            {
                return CreateOverlayIcon(bitmap, large ? Properties.Resources.IconLarge_FaultyOverlay : Properties.Resources.IconSmall_FaultyOverlay);
            }
            else
            {
                return bitmap;
            }
        }

        /// <summary>
        /// Takes the source image and the overlay image and returns a new image that contains the
        /// overlay burned in the source. The source and overlay images are disposed of when this method
        /// returns.
        /// </summary>
        /// <param name="source">The source image that the overlay is drawn on top of</param>
        /// <param name="overlay">The overlay image</param>
        /// <returns>The source image with the overlay burned in</returns>
        private static Bitmap CreateOverlayIcon(Bitmap source, Bitmap overlay)
        {
            try
            {
                // The overlay is drawn at the bottom-right corner, so it has to fit within the
                // source in both dimensions.
                if (overlay.Width > source.Width || overlay.Height > source.Height)
                {
                    return source; //overlay image is too big to fit
                }

                Bitmap icon = new Bitmap(source.Width, source.Height);
                using (Graphics g = Graphics.FromImage(icon))
                {
                    //Draw the source image in the background
                    g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
                    //Draw the overlay image on top in the bottom right corner
                    g.DrawImage(overlay, new Point(source.Width - overlay.Width, source.Height - overlay.Height));
                }
                return icon;

            }
            finally
            {
                // Both input bitmaps are disposed on every path, including when an exception is
                // thrown.
                overlay.Dispose();
                source.Dispose();
            }
        }
    }
}
