using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using MELMELIA.Odb.Archive;
using MELMELIA.Odb.Features;

namespace MELMELIA.Odb.Images
{
    // Describes the image information for a layer.
    internal class LayerImage
    {
        private readonly IArchive m_archive;

        public string Filename { get; }
        public Matrix Transform { get; }
        public Opacity Alpha { get; }

        public LayerImage(IArchive archive, string filename, Matrix transform, Opacity alpha)
        {
            m_archive = archive;
            Filename = filename;
            Transform = transform;
            Alpha = alpha;
        }

        public ImageFeature CreateFeature()
        {
            var bounds = GetImageSize();
            var size = ScaleImageSizeToStandardResolution(bounds);

            return new ImageFeature(
                size,
                Transform,
                Alpha,
                () => m_archive.OpenFile(Filename));
        }

        private Size GetImageSize()
        {
            try
            {
                using (var stream = m_archive.OpenFile(Filename))
                {
                    return ImageDecoder.GetDimensions(stream);
                }
            }
            catch (IOException e)
            {
                // Both read failures and unknown formats surface to callers as OdbException.
                throw new OdbException(e.Message, e);
            }
            catch (ImageFormatException e)
            {
                throw new OdbException(e.Message, e);
            }
        }

        private static SizeF ScaleImageSizeToStandardResolution(Size bounds)
        {
            // Images are input as a number of pixels but interpreted as defining
            // a rectangular surface to be occupied by the image.  The base
            // resolution for the images is 1000 pixels per inch.
            var pixelSize = UnitConversion.InchesToMm(0.001);
            return new SizeF((float)(bounds.Width * pixelSize), (float)(bounds.Height * pixelSize));
        }
    }
}
