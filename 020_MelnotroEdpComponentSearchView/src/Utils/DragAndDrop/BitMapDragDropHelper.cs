using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Generics;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.ComponentSearch.View.Utils.DragAndDrop
{
    public class BitMapDragDropHelper
    {

        /// <summary>
        /// Renders a 10 by 10 white square and returns it as a GDI bitmap handle for a drag image.
        /// </summary>
        public static uint CreateDragImageHandler()
        {
            var width = 10;
            var height = 10;

            // Create the render target bitmap which will contain your rendered output
            var targetBitmap = new RenderTargetBitmap(
                width, 
                height, 
                96, // pixels per inch (DPI equivalent) on X
                96, // on Y
                PixelFormats.Pbgra32 /* standard pixel format of a bitmap in WPF context */);

            // a DrawingVisual is a managed implementation of WPF visual tree
            var drawingVisual = new DrawingVisual();

            // Get a DrawingContext from DrawingVisual.RenderOpen()
            // Perform your drawing using the DrawingContext
            using (var dc = drawingVisual.RenderOpen())
            {
                // Draw whatever do you want
                dc.DrawRectangle(
                            System.Windows.Media.Brushes.White /* brush to be used to fill the rectangle */,
                            null /* pen to be used to stroke the border of the rectangle */,
                            new Rect(
                                0,  // x position of the upper left corner
                                0,  // y position of the upper left corner
                                width,  // width 
                                height  // height
                                    )
                            );
            }

            // Call Render on the target
            // give it the visual we want to render
            targetBitmap.Render(drawingVisual);

            // Round-trips through BMP bytes so the WPF render can be loaded as a System.Drawing
            // bitmap, which is what exposes GetHbitmap.
            using (var outStream = new MemoryStream())
            {
                var enc = new BmpBitmapEncoder();

                // add the frame to the encoder
                enc.Frames.Add(BitmapFrame.Create(targetBitmap));
                enc.Save(outStream);

                var DnD_Cursor_Image = new Bitmap(outStream);
                var bitmapHandle = DnD_Cursor_Image.GetHbitmap();
                // The handle is cut down to 32 bits, so callers get a uint rather than an IntPtr.
                return (uint)bitmapHandle.ToInt32();
            }
        }

        /// <summary>
        /// Same as above, but with a 1 by 1 transparent pixel, so the drag shows no visible image.
        /// </summary>
        public static uint CreateInvisibleDragImageHandler()
        {
            var width = 1; 
            var height = 1; 
            
            // Create the render target bitmap which will contain your rendered output
            var targetBitmap = new RenderTargetBitmap(
                width,
                height,
                96, // pixels per inch (DPI equivalent) on X
                96, // on Y
                PixelFormats.Pbgra32 /* standard pixel format of a bitmap in WPF context */);

            // a DrawingVisual is a managed implementation of WPF visual tree
            var drawingVisual = new DrawingVisual();

            // Get a DrawingContext from DrawingVisual.RenderOpen()
            // Perform your drawing using the DrawingContext
            using (var dc = drawingVisual.RenderOpen())
            {
                // Draw whatever do you want
                dc.DrawRectangle(
                            System.Windows.Media.Brushes.Transparent /* brush to be used to fill the rectangle */,
                            null /* pen to be used to stroke the border of the rectangle */,
                            new Rect(
                                0,  // x position of the upper left corner
                                0,  // y position of the upper left corner
                                width,  // width 
                                height  // height
                                    )
                            );
            }

            // Call Render on the target
            // give it the visual we want to render
            targetBitmap.Render(drawingVisual);

            using (var outStream = new MemoryStream())
            {
                var enc = new BmpBitmapEncoder();

                // add the frame to the encoder
                enc.Frames.Add(BitmapFrame.Create(targetBitmap));
                enc.Save(outStream);

                var DnD_Cursor_Image = new Bitmap(outStream);
                var bitmapHandle = DnD_Cursor_Image.GetHbitmap();
                return (uint)bitmapHandle.ToInt32();
            }

        }


    }

    public class GenericComponentDragAndDropManager : DragAndDropManager<GenericComponentTemplateViewModel>
    {
        /// <summary>
        /// The drag is started through the item's own command, so the view model decides what is
        /// dragged.
        /// </summary>
        protected override void StartDragAndDrop(GenericComponentTemplateViewModel item)
        {
            item.BeginDragDropCommand.Execute(null);
        }
    }
}
