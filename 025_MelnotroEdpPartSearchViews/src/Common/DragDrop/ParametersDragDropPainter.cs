/*
 * Renders a key/value dictionary as a two-column drag image, one 22-unit row per entry, on a white
 * background. Keys go in the left column and values in the right. The result is converted to a
 * GDI+ bitmap through an in-memory BMP.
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
    internal class ParametersDragDropPainter : BaseDragDropPainter
    {
        private const double KeyValueSpacing = 10.0;

        public Bitmap DrawDragImage(IDictionary<string, string> parameters)
        {
            // Two 200-wide columns plus 10 of spacing make 410; four parameters give a 410 by 88
            // bitmap.
            var width = Convert.ToInt32(TextWidth*2 + KeyValueSpacing);
            var height = Convert.ToInt32(parameters.Count*TextHeight);

            var drawingVisual = new DrawingVisual();
            using (var drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawRectangle(Background, null, new Rect(0, 0, width, height));

                double y = 0;

                // Rows follow the dictionary's enumeration order.
                foreach (var parameter in parameters)
                {
                    var keyText = CreateText(parameter.Key);
                    drawingContext.DrawText(keyText, new Point(TextMargin, y + TextMargin));

                    var valueText = CreateText(parameter.Value);
                    // Values start at 202, directly after the key column; the spacing only widens
                    // the bitmap on the right.
                    drawingContext.DrawText(valueText, new Point(TextWidth + TextMargin, y + TextMargin));

                    y += TextHeight;
                }
            }

            // At 96 DPI, one drawing unit equals one pixel.
            var renderTarget = new RenderTargetBitmap(width, height, 96.0, 96.0, PixelFormats.Pbgra32);
            renderTarget.Render(drawingVisual);

            using (var memStream = new MemoryStream())
            {
                var encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(renderTarget));
                encoder.Save(memStream);
                using (var streamBitmap = new Bitmap(memStream))
                {
                    // The copy frees the bitmap from the stream it was loaded from, so both can be
                    // disposed before returning.
                    return new Bitmap(streamBitmap);
                }
            }
        }
    }
}
