/*
 * Decodes an image into a Direct2D bitmap, from either a feature's stream or a file on disk. It
 * also holds a 2D transform that places the bitmap, and lets callers move, rotate, scale, flip or
 * fit it. Both decode paths copy the source into memory, decode it through WIC, and then set
 * Bounds from the pixel size. Only then do they set Transform. A feature supplies its own
 * transform and opacity, while a file gets a Y-flip placed over its bounds. Every editing method
 * post-multiplies Transform, so each change applies after all earlier ones.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using SharpDX;
using MELMELIA.Graphics;
using MELMELIA.IO;
using MELMELIA.Odb.Features;
using Matrix3x2 = SharpDX.Matrix3x2;
using PixelFormat = SharpDX.WIC.PixelFormat;
using RectangleF = SharpDX.RectangleF;
using Bitmap = SharpDX.Direct2D1.Bitmap;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class ImageLayer : LayerBase
    {
        /// <summary>
        /// Guards Dispose so the bitmap is released at most once.
        /// </summary>
        private bool m_disposed;

        public bool IsTemporary;
        public Bitmap Bitmap { get; private set; }
        public RectangleF Bounds { get; private set; }
        public Matrix3x2 Transform { get; set; }

        public string FileName { get; private set; }
        public ImageFeature ImageFeature { get; private set; }

        public ImageLayer(string name) : base(name)
        {
        }

        /// <summary>
        /// Cleanup runs only for explicit disposal, not from a finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!m_disposed && disposing)
            {
                m_disposed = true;
                Bitmap?.Dispose();
            }
        }

        /// <summary>
        /// Bounds start at the origin, and each pixel dimension is multiplied by 0.0254, so a
        /// 1000-pixel-wide bitmap gives a width of 25.4. Bitmap must already be decoded.
        /// </summary>
        private void CalculateBounds() => Bounds = new RectangleF(
                                                                  0, 0, Bitmap.Size.Width * 0.0254f,
                                                                  Bitmap.Size.Height * 0.0254f);

        public async Task DecodeFeatureAsync(ImageFeature imageFeature, SharpDX.Direct2D1.RenderTarget target)
        {
            ImageFeature = imageFeature;
            // The stream is disposed once decoding finishes. Bounds, transform and opacity are set
            // only after the bitmap exists.
            using (Stream stream = imageFeature.OpenStream())
            {
                await DecodeStreamAsync(target, stream);
            }

            CalculateBounds();
            Transform = imageFeature.Transform.ToSharpDx();
            // Maps the feature's 0–255 opacity to the 0–1 range used by LayerBase, so 255 becomes
            // 1.0 and 128 becomes about 0.502.
            Opacity = imageFeature.Opacity.Value / 255.0f;
        }

        public async Task DecodeFileAsync(string fileName, SharpDX.Direct2D1.RenderTarget target)
        {
            // IO and SharpDX failures from opening or decoding are wrapped in a
            // LayoutViewerException. Any other exception propagates unchanged.
            try
            {
                using (FileStream stream = IoHelpers.WrapIoExceptions(() => File.OpenRead(fileName)))
                {
                    await DecodeStreamAsync(target, stream).ConfigureAwait(false);
                }

                // FileName is recorded only after a successful decode.
                FileName = fileName;
                CalculateBounds();
                Transform = Matrix3x2.Identity * Matrix3x2.Scaling(1, -1); //Flip hnce Y-axis matches GL coordinates 
                // Together with the flip, this maps y to H − y for bounds height H. With H = 25.4,
                // the row at y = 0 lands at 25.4 and the row at 25.4 lands at 0, so the image
                // stays in positive Y.
                Transform *= Matrix3x2.Translation(0, Bounds.Height);
            }
            catch (Exception e) when (e is IOException || e is SharpDXException)
            {
                throw new LayoutViewerException("An error occured when attempting to decode an image file", e);
            }
        }

        private async Task DecodeStreamAsync(SharpDX.Direct2D1.RenderTarget target, Stream stream)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Buffering into a seekable memory stream lets the WIC decoder read from any
                // position. Position must be reset to 0, or the decoder would start at the end of
                // the data.
                await stream.CopyToAsync(memoryStream).ConfigureAwait(false);
                memoryStream.Position = 0;
                using (SharpDX.WIC.ImagingFactory factory = new SharpDX.WIC.ImagingFactory())
                using (SharpDX.WIC.BitmapDecoder decoder =
                    new SharpDX.WIC.BitmapDecoder(factory, memoryStream, SharpDX.WIC.DecodeOptions.CacheOnDemand))
                using (SharpDX.WIC.BitmapFrameDecode frame = decoder.GetFrame(0))
                using (SharpDX.WIC.FormatConverter converter = new SharpDX.WIC.FormatConverter(factory))
                {
                    // Only the first frame is decoded, and it is converted to 32-bit premultiplied
                    // BGRA before Direct2D wraps it.
                    converter.Initialize(frame, PixelFormat.Format32bppPBGRA);
                    using (SharpDX.Direct2D1.Bitmap originalBitmap =
                        SharpDX.Direct2D1.Bitmap.FromWicBitmap(target, converter))
                    {
                        SharpDX.Direct2D1.BitmapProperties desc =
                            new SharpDX.Direct2D1.BitmapProperties(target.PixelFormat);
                        // The WIC-backed bitmap is temporary. Its pixels are copied into a new
                        // bitmap that uses the render target's own pixel format, and only that
                        // copy is kept.
                        Bitmap = new Bitmap(target, originalBitmap.PixelSize, desc);
                        Bitmap.CopyFromBitmap(originalBitmap);
                    }
                }
            }
        }

        /// <summary>
        /// The angle is in degrees. Because the rotation is post-multiplied, it turns about the
        /// origin of the already-transformed space, not about the image centre.
        /// </summary>
        internal void Rotate(float angle)
        {
            float a = MathUtil.DegreesToRadians(angle);
            Transform *= Matrix3x2.Rotation(a);
        }

        internal void MoveLeft(float amount)
        {
            Transform *= Matrix3x2.Translation(-amount, 0);
        }

        internal void MoveRight(float amount)
        {
            Transform *= Matrix3x2.Translation(amount, 0);
        }

        internal void MoveUp(float amount)
        {
            // Up is +Y here, matching the flipped GL-style coordinates set when a file is loaded.
            Transform *= Matrix3x2.Translation(0, amount);
        }

        internal void MoveDown(float amount)
        {
            Transform *= Matrix3x2.Translation(0, -amount);
        }

        //x scaling is anchored at the left side of image, right side point remains constant
        public void SetXScale(float scaleX)
        {
            Matrix3x2 originalTransform = Transform;
            Transform *= Matrix3x2.Scaling(scaleX, 1);
            // Post-multiplying the scale also scales the translation row. Adding back the
            // difference restores the original X offset. For example, with an offset of 10 and
            // scale 2, the offset becomes 20 and is then shifted by −10 back to 10.
            Transform = Transform * Matrix3x2.Translation(originalTransform.Row3.X - Transform.Row3.X, 0);
        }

        //y scaling is anchored at the top side of image, bottom side point remains constant
        public void SetYScale(float scaleY)
        {
            Matrix3x2 originalTransform = Transform;
            Transform *= Matrix3x2.Scaling(1, scaleY);
            // Same correction as SetXScale, applied to the Y offset.
            Transform = Transform * Matrix3x2.Translation(0, originalTransform.Row3.Y - Transform.Row3.Y);
        }

        public void FlipVertical()
        {
            Transform *= Matrix3x2.Scaling(1.0f, -1.0f);
        }

        public void FlipHorizontal()
        {
            Transform *= Matrix3x2.Scaling(-1.0f, 1.0f);
        }

        private Vector2 RectangleCentre(Vector2 p1, Vector2 p2)
        {
            // Returns the midpoint, with Y negated to convert between the Y-up and Y-down
            // conventions used in FitToBounds.
            return new Vector2((p1.X + p2.X) / 2, -1 * (p1.Y + p2.Y) / 2);
        }

        /// <summary>
        /// Rescales and moves the image so the rectangle given by aa and bb maps onto the one given
        /// by a and b. The per-axis size ratio is applied about the fixed rectangle's centre, and
        /// then the image is translated by the difference between the centres.
        /// </summary>
        internal void FitToBounds(Vector2 a, Vector2 b, Vector2 aa, Vector2 bb)
        {
            Vector2 distanceBetweenRectMarkers = (aa - bb) / (a - b); //Ratio between rectangle sizes
            Vector2 centerOn = RectangleCentre(a, b); //Centre of fixed boundary
            Vector2 centerMove = RectangleCentre(aa, bb); //Centre of boundary being scaled
            Vector2 correctOrientation = new Vector2(1, -1); //Tweaks scale with respect to orientation
            // Each axis's scale sign is combined with the (1, −1) orientation, so a mirrored axis
            // flips the sign of its ratio before scaling.
            Vector2 mirrorCorrection = new Vector2(Math.Sign(Transform.ScaleVector.X),
                                                   Math.Sign(Transform.ScaleVector.Y)) *
                                       correctOrientation; //Tweaks scale with respect to mirroring

            distanceBetweenRectMarkers *= mirrorCorrection;
            Transform *= Matrix3x2.Scaling(distanceBetweenRectMarkers.X, distanceBetweenRectMarkers.Y,
                                           centerOn * correctOrientation);
            Transform *= Matrix3x2.Translation(
                                               (centerMove - centerOn) * correctOrientation);
        }
    }
}
