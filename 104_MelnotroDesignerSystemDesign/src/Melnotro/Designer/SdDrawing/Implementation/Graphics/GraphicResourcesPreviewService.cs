/*
 * Renders small preview images of fill styles, line thicknesses, arrow styles, dash patterns and
 * line styles onto a System.Drawing Graphics surface. Each public Draw method builds a key from
 * the style value and the target rectangle. On a cache miss it passes a drawing lambda to
 * DrawToGdiBitmap, which records WPF drawing through a DrawingContextWrapper, rasterizes it and
 * wraps the pixels in a GDI+ bitmap. The cached bitmap is then drawn unscaled into the bounds. The
 * five caches are emptied only by Dispose, which releases every cached GDI bitmap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Common.Common;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using System.Windows.Media;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using System.Windows.Media.Imaging;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics
{
    [Export(typeof(IGraphicResourcesPreviewService))]
    public class GraphicResourcesPreviewService : IGraphicResourcesPreviewService, IDisposable
    {
        [Import]
        private IComponentCompositionService componentCompositionService;

        [Import]
        private IMeasurementUnitsService measurementUnitsService;

        [Import]
        private IArrowDrawingService arrowDrawingService;

        /// <summary>
        /// Keys pair the style with the full Rectangle, including X and Y, so the same style and
        /// size drawn at a different position renders and caches a separate bitmap. Whether two
        /// style keys match depends on how that style type defines equality.
        /// </summary>
        private Dictionary<Tuple<ArrowStyle, System.Drawing.Rectangle>, BitmapCacheData> arrowStylePreviewCache = new Dictionary<Tuple<ArrowStyle, System.Drawing.Rectangle>, BitmapCacheData>();
        private Dictionary<Tuple<FillStyle, System.Drawing.Rectangle>, BitmapCacheData> fillStylePreviewCache = new Dictionary<Tuple<FillStyle, System.Drawing.Rectangle>, BitmapCacheData>();
        private Dictionary<Tuple<double, System.Drawing.Rectangle>, BitmapCacheData> lineThicknessPreviewCache = new Dictionary<Tuple<double, System.Drawing.Rectangle>, BitmapCacheData>();
        /// <summary>
        /// Dash patterns use DashPatternKey so the hash is computed from the array's element
        /// values; equality itself is inherited from Tuple.
        /// </summary>
        private Dictionary<DashPatternKey, BitmapCacheData> lineDashPatternPreviewCache = new Dictionary<DashPatternKey, BitmapCacheData>();
        private Dictionary<Tuple<LineStyle, System.Drawing.Rectangle>, BitmapCacheData> lineStylePreviewCache = new Dictionary<Tuple<LineStyle, System.Drawing.Rectangle>, BitmapCacheData>();
        [Import]
        private ITextCachingService textCachingService;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path touches the caches. Afterwards they are empty, so a later Draw
        /// call would render and cache a fresh bitmap.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The GDI bitmap reads pixels from the WriteableBitmap's back buffer. Disposing it
                // releases the GDI+ wrapper, while the WPF bitmap is dropped together with the
                // dictionary entry.
                foreach (var tmp in arrowStylePreviewCache.Values) tmp.GdiBitmap.Dispose();
                arrowStylePreviewCache.Clear();
                foreach (var tmp in fillStylePreviewCache.Values) tmp.GdiBitmap.Dispose();
                fillStylePreviewCache.Clear();
                foreach (var tmp in lineThicknessPreviewCache.Values) tmp.GdiBitmap.Dispose();
                lineThicknessPreviewCache.Clear();
                foreach (var tmp in lineDashPatternPreviewCache.Values) tmp.GdiBitmap.Dispose();
                lineDashPatternPreviewCache.Clear();
                foreach (var tmp in lineStylePreviewCache.Values) tmp.GdiBitmap.Dispose();
                lineStylePreviewCache.Clear();
            }
        }

        private class DashPatternKey : Tuple<double[], System.Drawing.Rectangle>
        {
            public DashPatternKey(double[] array, System.Drawing.Rectangle rect)
                : base(array, rect)
            {
            }

            /// <summary>
            /// Each element's hash is XORed in, and a null array contributes 0. Equal elements
            /// cancel, so {2,2} hashes to the rectangle's hash alone, and {1,3} and {3,1} hash
            /// alike.
            /// </summary>
            public override int GetHashCode()
            {
                double[] array = Item1;
                int hashCode = 0;
                if (array != null)
                {
                    foreach (var item in array) hashCode = hashCode ^ item.GetHashCode();
                }
                return hashCode ^ Item2.GetHashCode();
            }
        }

        /// <summary>
        /// Both bitmaps are kept together because the GDI bitmap is built over the WPF bitmap's
        /// back buffer rather than its own memory, so the WPF bitmap must stay alive while the GDI
        /// one is used.
        /// </summary>
        private class BitmapCacheData
        {
            public BitmapCacheData(System.Drawing.Bitmap gdiBitmap, WriteableBitmap wpfBitmap)
            {
                GdiBitmap = gdiBitmap;
                WpfBitmap = wpfBitmap;
            }

            public System.Drawing.Bitmap GdiBitmap { get; private set; }
            public WriteableBitmap WpfBitmap { get; private set; }
        }

        /// <summary>
        /// Records the drawing into a DrawingVisual, renders it to a bitmap the size of bounds and
        /// exposes the pixels to GDI+. Only Width and Height are used, so callers draw in local
        /// coordinates from (0,0) to (Width,Height).
        /// </summary>
        private BitmapCacheData DrawToGdiBitmap(System.Drawing.Rectangle bounds, Action<DrawingContextWrapper> drawingAction)
        {
            var dv = new DrawingVisual();
            // The context is closed when the using block ends, which commits the recorded drawing
            // before the visual is rendered.
            using (var dc = dv.RenderOpen())
            {
                var drawingWrapper = DrawingContextWrapper.Create(new RenderingContext() { ScreenDrawingContext = dc }, componentCompositionService);
                drawingAction(drawingWrapper);
            }
            // At 96 DPI one device-independent unit equals one pixel, so the drawing coordinates
            // map directly onto bitmap pixels.
            var bmp = new RenderTargetBitmap(bounds.Width, bounds.Height, 96, 96, PixelFormats.Default);
            bmp.Render(dv);
            // Copying into a WriteableBitmap provides a back-buffer pointer and stride that the
            // GDI bitmap can share.
            var wpfBitmap = new WriteableBitmap(bmp);
            // The bitmap is locked and not unlocked here, so the BackBuffer pointer handed to GDI+
            // stays usable.
            wpfBitmap.Lock();
            // Format32bppPArgb is chosen to match the premultiplied 32-bit pixel layout of the
            // rendered bitmap.
            return new BitmapCacheData(new System.Drawing.Bitmap(wpfBitmap.PixelWidth, wpfBitmap.PixelHeight, wpfBitmap.BackBufferStride, System.Drawing.Imaging.PixelFormat.Format32bppPArgb, wpfBitmap.BackBuffer), wpfBitmap);
        }

        public void DrawFillStylePreview(FillStyle style, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
        {
            var cacheKey = new Tuple<FillStyle, System.Drawing.Rectangle>(style, bounds);
            BitmapCacheData bmp;
            // On a miss the preview is rendered and stored. Either way the image is then read back
            // from the cache by key.
            if (!fillStylePreviewCache.TryGetValue(cacheKey, out bmp))
            {
                // Fills the whole local rectangle with the style.
                fillStylePreviewCache.Add(cacheKey, DrawToGdiBitmap(bounds, wrapper => wrapper.DrawRectangle(new Rect(0, 0, bounds.Width, bounds.Height), null, style)));
            }
            // Draws at the bounds' location at the bitmap's pixel size, clipped to bounds.
            graphics.DrawImageUnscaledAndClipped(fillStylePreviewCache[cacheKey].GdiBitmap, bounds);
        }

        public void DrawLineThicknessPreview(double lineThickness, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
        {
            var cacheKey = new Tuple<double, System.Drawing.Rectangle>(lineThickness, bounds);
            BitmapCacheData bmp;
            if (!lineThicknessPreviewCache.TryGetValue(cacheKey, out bmp))
            {
                // Integer division: a height of 15 puts the line at y = 7.
                var vertOffset = bounds.Height / 2;
                lineThicknessPreviewCache.Add(cacheKey, DrawToGdiBitmap(bounds, wrapper => wrapper.DrawLine(new Point(0, vertOffset), new Point(bounds.Width, vertOffset),
                    new LineStyle { Color = Colors.Black, Thickness = lineThickness })));
            }
            graphics.DrawImageUnscaledAndClipped(lineThicknessPreviewCache[cacheKey].GdiBitmap, bounds);
        }

        public void DrawArrowStylePreview(ArrowStyle style, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
        {
            var cacheKey = new Tuple<ArrowStyle, System.Drawing.Rectangle>(style, bounds);
            BitmapCacheData bmp;
            if (!arrowStylePreviewCache.TryGetValue(cacheKey, out bmp))
            {
                var vertOffset = bounds.Height / 2;
                arrowStylePreviewCache.Add(cacheKey, DrawToGdiBitmap(bounds, wrapper => {
                var start = new Point(0, vertOffset);
                // The shaft stops style.Length short of the right edge so the head fits. Width 100
                // and Length 8 end the shaft at x = 92. The original Length is used here, not the
                // adjusted copy.
                var end = new Point(bounds.Width - style.Length, vertOffset);
                // A clone is adjusted so the caller's style and its cache key stay unchanged.
                var arrowPreviewStyle = style.Clone();
                arrowPreviewStyle.Width += 1;
                arrowPreviewStyle.Length += 1;
                // Heads taller than the preview are scaled down with their proportions kept. After
                // the +1, Width 20 and Length 10 in a 16-pixel-high preview give ratio 0.5, so
                // Width becomes 16 and Length and FullLength become 8.
                if (arrowPreviewStyle.Width > bounds.Height)
                {
                    var lengthToWidthRatio = arrowPreviewStyle.Length / arrowPreviewStyle.Width;
                    arrowPreviewStyle.Width = bounds.Height;
                    arrowPreviewStyle.Length = arrowPreviewStyle.FullLength = arrowPreviewStyle.Width * lengthToWidthRatio;
                }
                // The shaft and the head are drawn with a thin 0.1 mm black line.
                arrowDrawingService.DrawArrowLine(wrapper, arrowPreviewStyle, start, end, new LineStyle { Color = Colors.Black, Thickness = measurementUnitsService.MmsToPoints(0.1) });
                arrowDrawingService.DrawArrowHead(wrapper, arrowPreviewStyle, start, end, new LineStyle { Color = Colors.Black, Thickness = measurementUnitsService.MmsToPoints(0.1) });
            }));
            }
            graphics.DrawImageUnscaledAndClipped(arrowStylePreviewCache[cacheKey].GdiBitmap, bounds);
        }

        public void DrawLineDashPatternPreview(double[] dashPattern, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
        {
            var cacheKey = new DashPatternKey(dashPattern, bounds);
            BitmapCacheData bmp;
            if (!lineDashPatternPreviewCache.TryGetValue(cacheKey, out bmp))
            {
                var vertOffset = bounds.Height / 2;
                lineDashPatternPreviewCache.Add(cacheKey,
                    DrawToGdiBitmap(bounds, wrapper => wrapper.DrawLine(new Point(0, vertOffset), new Point(bounds.Width, vertOffset),
                    new LineStyle { Color = Colors.Black, Thickness = measurementUnitsService.MmsToPoints(0.5), DashPattern = dashPattern })));
            }
            graphics.DrawImageUnscaledAndClipped(lineDashPatternPreviewCache[cacheKey].GdiBitmap, bounds);
        }

        public void DrawLineStylePreview(LineStyle lineStyle, LineStyleSettings lineStyleSettings, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds)
        {
            var cacheKey = new Tuple<LineStyle, System.Drawing.Rectangle>(lineStyle, bounds);
            BitmapCacheData bmp;

            if (!lineStylePreviewCache.TryGetValue(cacheKey, out bmp))
            {
                var vertOffset = bounds.Height / 2;
                lineStylePreviewCache.Add(cacheKey,
                    DrawToGdiBitmap(bounds, wrapper =>
                    {
                        // The label names the dash and thickness presets. If only a dash preset is
                        // found, it reads "(<dash preset>, Custom)"; if neither is found, it reads
                        // "(Custom)".
                        string name = "Custom";
                        string text = null;
                        // An id that matches no preset gives null and is treated the same as
                        // having no preset.
                        var customDashPattern = lineStyle.DashPatternPresetId.HasValue ? lineStyleSettings.DashPatternPresets.FirstOrDefault(p => p.Id == lineStyle.DashPatternPresetId.Value) : null;
                        var customThickness = lineStyle.ThicknessPresetId.HasValue ? lineStyleSettings.ThicknessPresets.FirstOrDefault(p => p.Id == lineStyle.ThicknessPresetId.Value) : null;
                        if (customDashPattern != null || customThickness != null)
                        {
                            text = $"({(customDashPattern != null ? customDashPattern.ToString() : name)}, {(customThickness != null ? customThickness.ToString() : name)})";
                        }
                        else
                        {
                            text = $"({name})";
                        }
                        var fontStyle = new FontStyle { FamilyName = "Microsoft Sans Serif", Size = 10 };
                        var previewText = textCachingService.GetFormattedText(text, fontStyle, Colors.Black, HorizontalAlignment.Left);
                        int offSet = 10;
                        double xCoord = 0;
                        // Text wider than the preview starts at the left edge; otherwise it is
                        // right-aligned.
                        if (previewText.Width > bounds.Width)
                        {
                            xCoord = 0;
                        }
                        else
                        {
                            xCoord = bounds.Width - previewText.Width;
                        }
                        // The vertical position is traced from the code: a height of 20 and a text
                        // height of 12 give y = 20 - 8/2 = 16, with the text top-aligned there.
                        wrapper.DrawText(text, new Point(xCoord, bounds.Height-(bounds.Height - previewText.Height) / 2), fontStyle, Colors.Black, HorizontalAlignment.Left, VerticalAlignment.Top);
                        // The sample line is drawn only when the text leaves room. It starts half
                        // a thickness in and ends offSet plus half a thickness before the text.
                        // Width 100, text width 40 and thickness 2 give xCoord 60 and a line from
                        // 1 to 49.
                        if (previewText.Width < bounds.Width)
                        {
                            wrapper.DrawLine(new Point(lineStyle.Thickness / 2, vertOffset), new Point(xCoord - offSet - lineStyle.Thickness / 2, vertOffset), lineStyle);
                        }
                    }));
            }
            // Cached line-style previews are reused for later calls with an equal key, even if
            // lineStyleSettings has changed since.
            graphics.DrawImageUnscaledAndClipped(lineStylePreviewCache[cacheKey].GdiBitmap, bounds);
        }
    }
}
