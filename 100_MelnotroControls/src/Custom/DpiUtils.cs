/*
 * Reads the display DPI once from a control's Graphics and caches it in static fields, so every
 * later call returns that first value whichever control is passed. Helpers then scale sizes and
 * integers by the horizontal DPI divided by 96, rounding up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Melnotro.Controls.Custom
{
    public static class DpiUtils
    {
        public const double StandardDpi = 96;
        private static Tuple<float, float> currentDPI;
        /// <summary>
        /// -1 means the ratio has not been computed yet; a computed ratio is never negative.
        /// </summary>
        private static double currentDPIScaleIndex = -1;

        public static Tuple<float, float> GetDPI(Control control)
        {
            if(currentDPI == null)
            {
                using(var graphics = control.CreateGraphics())
                {
                    float dpiX = graphics.DpiX;
                    float dpiY = graphics.DpiY;
                    currentDPI = new Tuple<float, float>(dpiX, dpiY);
                }
            }
            return currentDPI;
        }

        public static double GetMultiplyScaleIndex(Control control)
        {
            if (currentDPIScaleIndex < 0)
            {
                // Example: 144 DPI gives a ratio of 1.5. Only the horizontal DPI is used.
                currentDPIScaleIndex = GetDPI(control).Item1 / StandardDpi;
            }
            return currentDPIScaleIndex;
        }

        public static Size GetScaledSize(double scaleIndex, Image image)
        {
            // Ceiling rounds up, so a 5-pixel side at 1.25 becomes 7 (from 6.25).
            return new Size((int)Math.Ceiling(image.Size.Width * scaleIndex), (int)Math.Ceiling(image.Size.Height * scaleIndex));
        }

        public static Size GetScaledSize(double scaleIndex, Size baseSize)
        {
            return new Size((int)Math.Ceiling(baseSize.Width * scaleIndex), (int)Math.Ceiling(baseSize.Height * scaleIndex));
        }

        public static Image ResizeImage(Image imgToResize, Size size)
        {
            return new Bitmap(imgToResize, size);
        }

        public static int MulDiv(int number, int numerator, int denominator)
        {
            // Widening to long keeps the product from overflowing int before the division, and the
            // quotient truncates toward zero.
            return (int)((long)number * (long)numerator / denominator);
        }


        public static int ScaleSize(Control control, int value)
        {
            double dpiIndex = DpiUtils.GetMultiplyScaleIndex(control);
            return (int)Math.Ceiling(value * dpiIndex);
        }

    }
}
