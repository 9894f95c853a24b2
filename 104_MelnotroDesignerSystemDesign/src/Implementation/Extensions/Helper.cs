/*
 * Converts a GDI+ bitmap to a WPF BitmapImage by encoding it as PNG into a memory stream and
 * loading the image from that stream.
 */
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;
using DevExpress.XtraEditors.Controls;

namespace Melnotro.Designer.SystemDesign.Implementation.Extensions
{
    public static class Helper
    {
        public static BitmapImage GetBitmapImage(Bitmap bitmap)
        {
            using (MemoryStream memory = new MRUMemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                memory.Position = 0;
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad reads the whole stream during EndInit, so the image stays usable after
                // the using block disposes the stream.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                return bitmapImage;
            }
        }
    }
}
