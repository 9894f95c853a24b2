/*
 * Shared zoom, fade-rate, opacity and unit-conversion constants, and the two layer names that
 * LayerColours gives fixed palette slots 0 and 5.
 */
using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    static class LayoutViewerConstants
    {
        public const float BasicZoomFactor = 1.1f;
        public const float RectangleZoomFactor = 1.1f;
        /// <summary>
        /// Same units as the zoom code that reads it; the shown code does not fix them.
        /// </summary>
        public const float MinimumZoomSize = 10;
        public static readonly TimeSpan FadeRefeshRate = TimeSpan.FromMilliseconds(50);
        
        public static class Opacity
        {
            public const float Muted = 0.15f;
            public const float Opaque = 1.0f;
        }

        public const float MillimetresPerInch = 25.4f;

        public const string TopLayerName = "comp_+_top";
        public const string BottomLayerName = "comp_+_bot";
    }
}
