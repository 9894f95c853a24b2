/*
 * Converts colors between the board's packed uint form and WPF Color, scales color brightness, and
 * sorts a layer into a TLayerCategory for grouping in the views.
 */
using GraphicalInterface;
using PCB;
using RT_ClientServerInterface;
using RT_PCB;
using System;
using System.Windows.Media;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public static class PcbHelper
    {
        /// <summary>
        /// On a little-endian machine the low byte becomes red: 0x00332211 gives R 0x11, G 0x22, B
        /// 0x33. Alpha is always forced to 0xFF.
        /// </summary>
        public static Color PcbToWpfColor(this uint pcbColor)
        {
            var bytes = BitConverter.GetBytes(pcbColor);
            return Color.FromArgb(0xFF, bytes[0], bytes[1], bytes[2]);
        }

        /// <summary>
        /// The inverse of PcbToWpfColor. The top byte is written as 0, so alpha is lost on a round
        /// trip.
        /// </summary>
        public static uint WpfToPcbColor(this Color wpfColor)
        {
            return BitConverter.ToUInt32(new[] { wpfColor.R, wpfColor.G, wpfColor.B, (byte)0 }, 0);
        }

        /// <summary>
        /// Each channel is multiplied and capped at 255. For example, R 200 with coefficient 1.5
        /// gives 255, and with 0.5 gives 100.
        /// </summary>
        public static Color ChangeLightness(Color color, float coefficient)
        {
            return Color.FromRgb((byte)Math.Min(color.R * coefficient, 255), (byte)Math.Min(color.G * coefficient, 255), (byte)Math.Min(color.B * coefficient, 255));
        }

        /// <summary>
        /// Same scaling on the packed form. The top byte is cleared in the result.
        /// </summary>
        public static uint ChangeLightness(uint pcbColor, float coefficient)
        {
            var bytes = BitConverter.GetBytes(pcbColor);
            return BitConverter.ToUInt32(new[] { (byte)Math.Min(bytes[0] * coefficient, 255), (byte)Math.Min(bytes[1] * coefficient, 255), (byte)Math.Min(bytes[2] * coefficient, 255), (byte)0 }, 0);
        }

        /// <summary>
        /// The checks run in order, and the first match wins. A coverlay outline layer is therefore
        /// a mask layer even if it is also mechanical. Misc layers that match none of the inner
        /// checks, and all layers matching no branch, fall through to the system category.
        /// </summary>
        public static TLayerCategory GetLayerCategory(V7_Layer v7layer)
        {
            if (v7layer.IsCoverlayOutlineLayer())
            {
                return TLayerCategory.eCategoryMaskLayers;
            }

            if (v7layer.IsSignalLayer())
            {
                return TLayerCategory.eCategorySignalLayers;
            }

            if (v7layer.IsInternalPlaneLayer())
            {
                return TLayerCategory.eCategoryInternalPlanes;
            }

            if (v7layer.IsMechanicalLayer() && !v7layer.IsCoverlayOutlineLayer())
            {
                return TLayerCategory.eCategoryMechanicalLayers;
            }

            if (v7layer.IsMiscLayer())
            {
                if (v7layer.IsPasteMaskLayer())
                {
                    return TLayerCategory.eCategoryMaskLayers;
                }

                if (v7layer.IsSolderMaskLayer())
                {
                    return TLayerCategory.eCategoryMaskLayers;
                }

                if (v7layer.IsOverlayLayer())
                {
                    return TLayerCategory.eCategorySilkscreenLayers;
                }

                if (v7layer.IsKeepOutLayer() || v7layer.IsMultiLayer() || v7layer.IsDrillGuide() || v7layer.IsDrillDrawing())
                {
                    return TLayerCategory.eCategoryOtherLayers;
                }

                if (v7layer.IsBackGroundLayer())
                {
                    return TLayerCategory.eCategoryNone;
                }
            }

            return TLayerCategory.eCategorySystemLayers;
        }
    }
}
