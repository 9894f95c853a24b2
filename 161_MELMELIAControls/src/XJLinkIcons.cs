/*
 * Builds and caches link icons in two parallel image lists, small and large, keyed by the link's
 * kind and fault state. GetIconIndex maps a link to an IconType and returns its existing index if
 * that type was seen before. Otherwise it loads both bitmaps and appends them, so an index in
 * m_iconTypes matches the same index in SmallImages and LargeImages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MELMELIA.Hwif;

namespace MELMELIA.Controls
{
  class XJLinkIcons
  {
    enum IconType : uint
    {
      XJLink1 = 1,
      XJLink2_Usb = 2,
      XJLink2_Pxi = 3,
      XJLink2_Adf = 4,
      XJLink2_i3070 = 5,
      XJLink2_Cfm = 6,
      XJQuad = 7,

      /// <summary>
      /// High-bit flag combined with a base type, so the faulty and normal icons of one kind are
      /// cached separately.
      /// </summary>
      Faulty = 1u << 31
    }

    readonly List<IconType> m_iconTypes = new List<IconType>();

    public ImageList SmallImages { get; } = new ImageList { ImageSize = new Size(16, 16) };
    public ImageList LargeImages { get; } = new ImageList { ImageSize = new Size(48, 48) };

    public int GetIconIndex(IXJLink link, bool isFaulty)
    {
      IconType iconType = Identify(link, isFaulty);
      int index = m_iconTypes.IndexOf(iconType);
      if (index >= 0)
      {
        return index;
      }

      Bitmap smallIcon = GetIcon(iconType, false);
      Bitmap largeIcon = GetIcon(iconType, true);

      SmallImages.Images.Add(smallIcon);
      LargeImages.Images.Add(largeIcon);

      m_iconTypes.Add(iconType);
      // Each new type is appended to all three lists together, so the first type seen gets 0, the
      // next gets 1, and so on.
      return m_iconTypes.Count - 1;
    }

    static IconType Identify(IXJLink link, bool isFaulty)
    {
      // Determine icon type
      IconType iconType;
      // Unknown link types fall back to the USB icon. For XJLink2 the hardware major version picks
      // the icon; when it matches no case, the serial number range chooses between XJQuad and USB,
      // so serial 19000 gives XJQuad and 23000 gives USB.
      switch (link.Type)
      {
        case XJLinkType.XJLink1:
          iconType = IconType.XJLink1;
          break;

        case XJLinkType.XJLink2:
          switch (link.HardwareVersion.Major)
          {
            case 4:
            case 9:
              iconType = IconType.XJLink2_i3070;
              break;

            case 5:
              iconType = IconType.XJLink2_Cfm;
              break;

            case 102:
              iconType = IconType.XJLink2_Adf;
              break;

            default:
              iconType = link.SerialNumber >= 18000 && link.SerialNumber < 22000 ? IconType.XJQuad : IconType.XJLink2_Usb;
              break;
          }
          break;

        case XJLinkType.XJLink2Pxi:
          iconType = IconType.XJLink2_Pxi;
          break;

        default:
          iconType = IconType.XJLink2_Usb;
          break;
      }

      return isFaulty ? iconType | IconType.Faulty : iconType;
    }
    static Bitmap GetIcon(IconType iconType, bool large)
    {
      // Strips the fault flag so the resource name uses only the base type's enum name, for
      // example IconSmall_XJLink1.
      IconType baseIconType = iconType & ~IconType.Faulty;
      bool faulty = (iconType & IconType.Faulty) != 0;

      // Get icons
      string iconName = (large ? "IconLarge_" : "IconSmall_") + baseIconType.ToString();
      PropertyInfo propertyInfo = typeof(Properties.Resources).GetProperty(iconName, BindingFlags.NonPublic | BindingFlags.Static);

      Bitmap icon;
      // If no resource property has that name, the USB icon of the requested size is used instead.
      if (propertyInfo is null)
      {
        icon = large ? Properties.Resources.IconLarge_XJLink2_Usb : Properties.Resources.IconSmall_XJLink2_Usb;
      }
      else
      {
        icon = (Bitmap) propertyInfo.GetValue(null, null);
      }

      if (faulty)
      {
        return CreateOverlayIcon(icon, large ? Properties.Resources.IconLarge_FaultyOverlay : Properties.Resources.IconSmall_FaultyOverlay);
      }

      return icon;
    }
    /// <summary>
    /// Draws the source at full size and then the overlay in its bottom-right corner, so a 16x16
    /// overlay on a 48x48 icon is placed at (32,32).
    /// </summary>
    static Bitmap CreateOverlayIcon(Bitmap source, Bitmap overlay)
    {
      try
      {
        // Sanity check that things are sized right
        if (overlay.Width > source.Width || overlay.Height > source.Height)
        {
          return source;
        }

        Bitmap result = new Bitmap(source.Width, source.Height);
        using (Graphics gfx = Graphics.FromImage(result))
        {
          gfx.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
          gfx.DrawImage(overlay, new Point(source.Width - overlay.Width, source.Height - overlay.Height));
        }
        return result;
      }
      finally
      {
        overlay.Dispose();
        source.Dispose();
      }
    }
  }
}
