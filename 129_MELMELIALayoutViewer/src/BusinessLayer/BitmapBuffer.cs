/*
 * Holds an offscreen Direct2D bitmap render target made compatible with a window target, along
 * with a translation matrix and an inverse vector used to place it. The translation scales a
 * fractional vector by the control size, swapping width and height when the rotation is not
 * vertical. Disposing releases the target's bitmap and then the target itself, once.
 */
using System;
using SharpDX;
using SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    class BitmapBuffer : IDisposable, IBuffer
    {
        #region IDisposable Support

        private bool m_disposed;

        public Vector2 InverseTranslationVector { get; }

        public Matrix3x2 Translation { get; }

        public BitmapRenderTarget Target { get; }

        RenderTarget IBuffer.Target => this.Target;

        /// <summary>
        /// Uses the control size as the buffer size.
        /// </summary>
        public BitmapBuffer(RenderTarget windowTarget, System.Drawing.Size controlSize, Vector2 translationVector, Vector2 inverseTranslationVector, Rotation rotation) : this(windowTarget, controlSize, new Size2F(controlSize.Width, controlSize.Height), translationVector, inverseTranslationVector, rotation)
        {
            
        }

        public BitmapBuffer(RenderTarget windowTarget, System.Drawing.Size controlSize, Size2F bufferSize, Vector2 translationVector, Vector2 inverseTranslationVector, Rotation rotation)
        {
            // The bitmap target copies the window target's stroke width, so lines drawn into the
            // buffer match it.
            this.Target = new BitmapRenderTarget(windowTarget, CompatibleRenderTargetOptions.None, bufferSize) {StrokeWidth = windowTarget.StrokeWidth};
            this.InverseTranslationVector = inverseTranslationVector;
            this.Translation = CalculateTranslation(translationVector, controlSize, rotation);
        }

        private Matrix3x2 CalculateTranslation(Vector2 vector, System.Drawing.Size size, Rotation rotation)
        {
            // Example: vector (0.5, 0.25) on a 200x100 control gives (100, 25) when vertical and
            // (50, 50) otherwise, because the axes are swapped.
            var translationVector = rotation.IsVertical ? new Vector2(vector.X * size.Width, vector.Y * size.Height) : new Vector2(vector.X * size.Height, vector.Y * size.Width);
            return Matrix3x2.Translation(translationVector);
        }

        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeat calls do nothing, and the bitmap is released before the target
            // that holds it.
            if (!this.m_disposed & disposing)
            {
                this.Target.Bitmap.Dispose();
                this.Target.Dispose();
                this.m_disposed = true;
            }
        }
        #endregion
    }
}
