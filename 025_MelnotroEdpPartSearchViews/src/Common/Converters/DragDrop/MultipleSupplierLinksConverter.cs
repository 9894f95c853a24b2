/*
 * Builds drag data for the supplier links selected in the found-parts view when a mouse button is
 * pressed on a supply item. Convert walks up the visual tree from the sender to a supply item's
 * ContentPresenter, then to PartSupplierLinks and FoundParts, and returns null if any step fails.
 * It groups the selected links by part and hands over a factory that draws a strip of 100-pixel
 * thumbnails, one per distinct part. CreateDragImage loads each image, DrawPartImage places it,
 * and ConvertToBitmap turns WPF bitmaps into GDI+ ones.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Melnotro.Edp.PartSearch.Views.Common.DragDrop;
using Melnotro.Edp.PartSearch.Views.PartSearch;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels;
using Melnotro.Edp.PartSearch.Views.Properties;
using Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views;
using Melnotro.SupplyChain.Views.Helpers;
using DevExpress.Mvvm.UI;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace Melnotro.Edp.PartSearch.Views.Common.Converters.DragDrop
{
    [ValueConversion(typeof(object), typeof(SupplierLinksDragDropInfo))]
    public sealed class MultipleSupplierLinksConverter : EventArgsConverterBase<MouseEventArgs>
    {
        private const int PartImageSize = 100;

        protected override object Convert(object sender, MouseEventArgs args)
        {
            var info = args as MouseButtonEventArgs;
            if (info == null)
            {
                return null;
            }

            var uiElement = sender as UIElement;
            var contentPresenter = sender is UIElement
                ? uiElement.FindVisualParent<ContentPresenter>()
                : null;

            if (!(contentPresenter?.DataContext is SupplyItemViewModel))
            {
                return null;
            }
            var foundPartsSupplierLinks = contentPresenter.FindVisualParent<PartSupplierLinks>();
            var partSupplierLinksViewModel = foundPartsSupplierLinks?.Model;
            if (partSupplierLinksViewModel == null)
            {
                return null;
            }

            var partSearchViewModel = foundPartsSupplierLinks.FindVisualParent<FoundParts>()?.Model;
            if (partSearchViewModel == null)
            {
                return null;
            }

            // Takes every selected link from the FoundParts model, not only the one under the
            // mouse. An empty selection means no drag.
            var sourceData = partSearchViewModel.SelectedSupplierLinks.ToList();
            if (sourceData.Count == 0)
            {
                return null;
            }

            // Produces one image per distinct part, so three links to two parts give two
            // thumbnails. Distinct relies on the equality of the PartData type.
            var imageUris = sourceData
                .Select(item => item.PartData)
                .Distinct()
                .Select(item => DatasheetUriHelper.ConvertToUri(item.ImageUrl))
                .ToList();

            // The image is built only when the factory is invoked, and that call blocks until the
            // asynchronous load completes.
            System.Func<Bitmap> imageFactory = () => CreateDragImage(imageUris).Result;
            // Keys are the same PartData values used above. Each value is a lazily evaluated
            // sequence of the links' Data.Source.
            var supplierParts = sourceData
                .GroupBy(item => item.PartData)
                .ToDictionary(g => g.Key, g => g.Select(item => item.Data.Source));

            return new SupplierLinksDragDropInfo
            {
                EventArgs = info,
                Source = new SupplierLinksDragDropSource(partSupplierLinksViewModel.BusyIndicator, imageFactory, supplierParts)
            };
        }

        private static async Task<Bitmap> CreateDragImage(ICollection<System.Uri> uris)
        {
            if (uris == null || uris.Count == 0)
            {
                return Resources.noimage100x100;
            }

            // Tiles sit side by side in list order, so three URIs give a 300 by 100 bitmap.
            var result = new Bitmap(uris.Count * PartImageSize, PartImageSize);
            var gr = Graphics.FromImage(result);
            var left = 0;
            foreach (var uri in uris)
            {
                var imageSource = await CachedImages.FromUrlAsync(uri) as System.Windows.Media.Imaging.BitmapSource;
                // An image that does not load as a BitmapSource is replaced by the placeholder, so
                // the tile positions stay aligned.
                if (imageSource == null)
                {
                    DrawPartImage(Resources.noimage100x100, ref left, gr);
                }
                else
                {
                    DrawPartImage(ConvertToBitmap(imageSource), ref left, gr);
                }
            }
            return result;
        }

        private static void DrawPartImage(System.Drawing.Image img, ref int left, Graphics sourceGraphics)
        {
            // Scales the whole source image into one 100 by 100 tile at left, then moves the
            // caller's cursor on by one tile width. For example, the second image lands at x =
            // 100.
            var srcRect = new RectangleF(new PointF(0, 0), img.Size);
            var graphicsUnit = GraphicsUnit.Pixel;
            var destRect = new RectangleF(left, 0, PartImageSize, PartImageSize);
            sourceGraphics.DrawImage(img, destRect, srcRect, graphicsUnit);
            left += PartImageSize;
        }

        private static Bitmap ConvertToBitmap(System.Windows.Media.Imaging.BitmapSource src)
        {
            if (src.Format != System.Windows.Media.PixelFormats.Pbgra32)
            {
                src = new System.Windows.Media.Imaging.FormatConvertedBitmap(src, System.Windows.Media.PixelFormats.Pbgra32, null, 0);
            }
            int width = src.PixelWidth;
            int height = src.PixelHeight;
            // Bytes per row, with bits per pixel rounded up to whole bytes. Pbgra32 has 32 bits
            // per pixel, so a 50-pixel-wide image gives 50 * 4 = 200.
            int stride = width * ((src.Format.BitsPerPixel + 7) / 8);
            System.IntPtr ptr = System.IntPtr.Zero;
            try
            {
                ptr = Marshal.AllocHGlobal(height * stride);
                src.CopyPixels(new Int32Rect(0, 0, width, height), ptr, height * stride, stride);
                // The pixels, converted above when needed, are read as 32 bpp premultiplied ARGB.
                using (var btm = new Bitmap(width, height, stride, PixelFormat.Format32bppPArgb, ptr))
                {
                    // The Bitmap built over ptr reads the unmanaged buffer without copying it. A
                    // scaled 100 by 100 copy is therefore returned before the finally block frees
                    // that memory.
                    return new Bitmap(btm, new System.Drawing.Size(PartImageSize, PartImageSize));
                }
            }
            finally
            {
                if (ptr != System.IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
        }
    }
}
