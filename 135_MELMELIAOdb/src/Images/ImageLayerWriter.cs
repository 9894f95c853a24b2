/*
 * Writes an image as a layer inside a step of the archive. It writes a features file holding only
 * a units line and a copy of the image bytes, named image plus an extension chosen from the
 * decoded format. It also writes a picture file that names that image and records its transform
 * and opacity. Write decodes the image first, so an unrecognised format raises before any file is
 * written. It opens the image stream twice, so ImageFeature.OpenStream must yield a fresh stream
 * on each call.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Features;

namespace MELMELIA.Odb.Images
{
    internal class ImageLayerWriter
    {
        public ImageLayerWriter(string stepName, IArchive archive)
        {
            (m_stepName, m_archive) = (stepName, archive);
        }

        public void Write(string layerName, ImageFeature image)
        {
            var format = GetImageInfo(image).Format;
            var imageFilename = GetImageFilename(layerName, format);

            WriteFeaturesFile(Structure.GetLayerFeaturesFile(m_stepName, layerName));
            WriteImage(imageFilename, image);
            WritePictureFile(Structure.GetLayerPictureFile(m_stepName, layerName), imageFilename, image);
        }

        private static (ImageFormat Format, Size Size) GetImageInfo(ImageFeature image)
        {
            using (var stream = image.OpenStream())
            {
                return ImageDecoder.GetInfo(stream);
            }
        }

        private string GetImageFilename(string layerName, ImageFormat format)
        {
            string extension = GetImageFileExtension(format);
            string directory = Path.GetDirectoryName(
                Structure.GetLayerPictureFile(m_stepName, layerName));

            // The image lands in the same directory as the picture file, e.g. image.png beside
            // picture.
            return Path.Combine(directory, "image" + extension);
        }

        private static string GetImageFileExtension(ImageFormat format)
        {
            switch (format)
            {
                case ImageFormat.Bitmap:
                    return ".bmp";
                case ImageFormat.PNG:
                    return ".png";
                case ImageFormat.GIF:
                    return ".gif";

                default:
                    // Any format other than the three above is written as .jpeg, and debug builds
                    // assert that it really is JPEG.
                    System.Diagnostics.Debug.Assert(format == ImageFormat.JPEG);
                    return ".jpeg";
            }
        }

        private void WriteFeaturesFile(string filename)
        {
            m_archive.WriteFile(filename, writer =>
            {
                writer.WriteLine("UNITS=MM");
            });
        }

        private void WriteImage(string filename, ImageFeature image)
        {
            using (var stream = image.OpenStream())
            {
                m_archive.WriteFile(filename, stream);
            }
        }

        private void WritePictureFile(string filename, string imageFilename, ImageFeature image)
        {
            string GetTransformString()
            {
                // Each value is written with up to ten decimals in invariant culture, so 0.5 gives
                // 0.5 and 1 gives 1, then the values are joined with |.
                return GetMatrixValuesInZOrder()
                    .Select(n => n.ToString("0.##########", CultureInfo.InvariantCulture))
                    .StringJoin("|");
            }

            IEnumerable<float> GetMatrixValuesInZOrder()
            {
                // The first four Elements are the matrix's linear part; the offsets that follow
                // are converted from millimetres to microns, so OffsetX 1.5 gives 1500.
                for (int i = 0; i < 4; ++i)
                    yield return image.Transform.Elements[i];

                yield return UnitConversion.MmToSymbolLength(image.Transform.OffsetX, Units.Metric);
                yield return UnitConversion.MmToSymbolLength(image.Transform.OffsetY, Units.Metric);
            }

            m_archive.WriteFile(filename, writer =>
            {
                // Only the bare file name is stored; Step.GetImageFilename reads this file back to
                // find the image when the layer is removed.
                writer.WriteLine(Path.GetFileName(imageFilename));
                // Second line: six transform values, then the opacity, all separated by |.
                writer.WriteLine($"{GetTransformString()}|{image.Opacity}");
            });
        }

        private readonly string m_stepName;
        private readonly IArchive m_archive;
    }
}
