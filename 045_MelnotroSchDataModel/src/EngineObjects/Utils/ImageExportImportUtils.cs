/*
 * Packs an image into a byte blob and unpacks it again. ExportImage always writes a 32-bit ARGB
 * BMP preview scaled to fit 1024×768. After it comes a tail: a one-byte length, a UTF-8 class tag,
 * and the SVG, the EMF bytes or the original BMP/JPEG/PNG encoding, checked in that order with the
 * first one present chosen. ImportImage decodes the preview and re-saves it as BMP to learn its
 * byte length, then reads anything past that length as tag and payload and dispatches on the tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Melnotro.Sch.Base.Utils;
using Svg;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class ImageExportImportUtils
    {
        private const int MaxBitmapWidth = 1024;
        private const int MaxBitmapHeight = 768;

        public static byte[] ExportImage(Image image, SvgDocument svgDoc, byte[] emfRawData)
        {
            var width = image.Width;
            var height = image.Height;
            // Divides both sides by the larger overshoot ratio, so both fit and the aspect ratio
            // is kept. For example, 2048×768 gives k = max(2, 1) = 2 and a 1024×384 preview.
            if (width > MaxBitmapWidth || height > MaxBitmapHeight)
            {
                var k = Math.Max(width / (double)MaxBitmapWidth, height / (double)MaxBitmapHeight);
                width = (int)(width / k).RoundStd();
                height = (int)(height / k).RoundStd();
            }

            using (var memoryStream = new MemoryStream())
            {
                using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    using (var gr = Graphics.FromImage(bitmap))
                    {
                        gr.DrawImage(image, 0, 0, width, height);
                    }

                    // The preview always comes first. ImportImage finds the start of the tag by
                    // measuring a BMP re-encoding of the decoded image.
                    bitmap.Save(memoryStream, ImageFormat.Bmp);
                }

                // vector image
                if (svgDoc != null)
                {
                    WriteGraphicClass(memoryStream, "TSVGImage");

                    svgDoc.Write(memoryStream);
                    return memoryStream.ToArray();
                }

                // emf
                if (emfRawData != null)
                {
                    WriteGraphicClass(memoryStream, "TMetafile");

                    memoryStream.Write(emfRawData, 0, emfRawData.Length);                    
                    return memoryStream.ToArray();
                }

                // bitmap
                var formatString = ImageFormatToString(image.RawFormat);
                // A source format with no tag, such as GIF or a format no installed decoder knows,
                // produces only the BMP preview, which ImportImage returns as a plain image.
                if (string.IsNullOrEmpty(formatString))
                {
                    return memoryStream.ToArray();
                }

                WriteGraphicClass(memoryStream, formatString);

                using (var imageStream = new MemoryStream())
                {
                    image.Save(imageStream, image.RawFormat);

                    imageStream.Position = 0;
                    imageStream.CopyTo(memoryStream);
                }

                return memoryStream.ToArray();
            }
        }

        private static void WriteGraphicClass(Stream stream, string graphicClass)
        {
            var classBytes = Encoding.UTF8.GetBytes(graphicClass);

            // The tag length is stored in a single byte, which is enough for the fixed class names
            // written here.
            stream.WriteByte((byte)classBytes.Length);
            stream.Write(classBytes, 0, classBytes.Length);
        }

        /// <summary>
        /// Returns the MIME type of the installed decoder whose format GUID matches, in lower case.
        /// Returns an empty string when no decoder matches.
        /// </summary>
        public static string ImageFormatToMime(this ImageFormat format)
        {
            var guid = format.Guid;
            foreach (var imageCodecInfo in ImageCodecInfo.GetImageDecoders())
            {
                if (imageCodecInfo.FormatID.Equals(guid))
                {
                    return imageCodecInfo.MimeType.ToLowerInvariant();
                }
            }
            return string.Empty;
        }

        private static string ImageFormatToString(ImageFormat format)
        {
            switch (ImageFormatToMime(format))
            {
                case "image/bmp":
                    return "TBitmap";
                case "image/jpeg":
                    return "TJPEGImage";
                case "image/png":
                    return "TdxPNGImage";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// If the initial decode fails, it returns a null image with the exception's message in
        /// error instead of throwing. svgDoc and emfRawData stay null when the blob holds only a
        /// preview, or when the tag or payload is missing.
        /// </summary>
        public static void ImportImage(this byte[] data, out Image image, out SvgDocument svgDoc, out byte[] emfRawData, out string error)
        {
            svgDoc = null;
            emfRawData = null;
            error = string.Empty;

            var stream = new MemoryStream(data);

            // load bitmap

            try
            {
                image = Image.FromStream(stream);
            }
            catch (Exception e)
            {
                image = null;
                stream.Dispose();
                error = e.Message;
                return;
            }

            // find bitmap size

            long bmpLength;
            using (var bitmapStream = new MemoryStream())
            {
                // Re-encodes the decoded image as BMP and uses that length as the offset of the
                // tag. When it equals the whole blob, there is no tail.
                image.Save(bitmapStream, ImageFormat.Bmp);

                bmpLength = bitmapStream.Length;
            }

            if (bmpLength == stream.Length)
            {
                return;
            }

            // read image graphic class

            stream.Position = bmpLength;
            // Reads the one-byte tag length. If the tag would run past the end of the data, only
            // the preview image is returned.
            var graphicClassLength = stream.ReadByte();
            if (stream.Length < stream.Position + graphicClassLength)
            {
                return;
            }

            var graphicClassBytes = new byte[graphicClassLength];
            stream.Read(graphicClassBytes, 0, graphicClassLength);

            var graphicClass = Encoding.UTF8.GetString(graphicClassBytes);

            // A tag with no payload after it also leaves only the preview.
            if (stream.Position == stream.Length)
            {
                return;
            }

            var imageStream = new MemoryStream();
            stream.CopyTo(imageStream);
            imageStream.Position = 0;

            // For SVG, the preview is kept as image alongside the document. For EMF, the raw bytes
            // are kept and also decoded into image. Any other tag decodes the payload as the
            // image.
            switch (graphicClass)
            {
                case "TSVGImage":
                    svgDoc = SvgDocument.Open<SvgDocument>(imageStream);
                    break;
                case "TMetafile":
                    emfRawData = imageStream.ToArray();

                    imageStream.Position = 0;
                    image = Image.FromStream(imageStream);
                    break;
                default:
                    image = Image.FromStream(imageStream);
                    break;
            }
        }
    }
}
