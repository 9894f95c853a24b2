/*
 * Converts bitmaps to PNG-encoded byte arrays and back. A null bitmap becomes an empty array, and
 * an array reported null or empty becomes a null bitmap, so the two methods round-trip the
 * no-image case.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Melnotro.Designer.SystemDesign.Helpers;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers
{
    public static class BitmapHelper
    {
        public static byte[] BitmapToArray(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return new byte[0];
            }
            using (var stream = new MemoryStream())
            {
                // PNG is lossless, so ArrayToBitmap restores the same pixels whatever format the
                // source bitmap had.
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public static Bitmap ArrayToBitmap(byte[] array)
        {
            if (array.IsNullOrEmpty())
            {
                return null;
            }

            using (var stream = new MemoryStream(array))
            using (var streamBitmap = new Bitmap(stream))
            {
                // The stream is disposed when this returns, so a copy that does not read from it
                // is returned.
                return new Bitmap(streamBitmap);
            }
        }
    }
}
