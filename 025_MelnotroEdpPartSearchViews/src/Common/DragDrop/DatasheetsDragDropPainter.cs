/*
 * Draws a list of datasheet strings as a bitmap for use as a drag image. Each string gets one
 * 22-unit row in a 200-wide white box. The WPF drawing is rendered, encoded as BMP, and reloaded
 * as a GDI+ bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Point = System.Windows.Point;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    internal class DatasheetsDragDropPainter : BaseDragDropPainter
    {
        public Bitmap DrawDragImage(IList<string> datasheetsInfoItems)
        {
            var width = Convert.ToInt32(TextWidth);
            // Three items give a 200 by 66 bitmap.
            var height = Convert.ToInt32(datasheetsInfoItems.Count * TextHeight);

            var drawingVisual = new DrawingVisual();
            using (var drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawRectangle(Background, null, new Rect(0, 0, width, height));

                double y = 0;

                foreach (var datasheetInfoItem in datasheetsInfoItems)
                {
                    var infoItemText = CreateText(datasheetInfoItem);
                    // Each line is inset by TextMargin from the left edge and from the top of its
                    // row.
                    drawingContext.DrawText(infoItemText, new Point(TextMargin, y + TextMargin));

                    y += TextHeight;
                }
            }

            // At 96 DPI one drawing unit is one pixel, so the bitmap matches the computed size
            // exactly.
            var renderTarget = new RenderTargetBitmap(width, height, 96.0, 96.0, PixelFormats.Pbgra32);
            renderTarget.Render(drawingVisual);

            using (var memStream = new MemoryStream())
            {
                var encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(renderTarget));
                encoder.Save(memStream);
                using (var streamBitmap = new Bitmap(memStream))
                {
                    // A GDI+ bitmap loaded from a stream needs that stream for its whole lifetime.
                    // The copy detaches it, so the memory stream and temporary bitmap can be
                    // disposed here.
                    return new Bitmap(streamBitmap);
                }
            }
        }
    }
}
