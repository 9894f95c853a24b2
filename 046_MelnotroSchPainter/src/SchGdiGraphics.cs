/*
 * Extends GdiGraphics so that, on a metafile device context, fills with partial alpha are recorded
 * as a GdiComment carrying the alpha value, then an opaque fill, then a comment resetting alpha to
 * 255. Opaque fills, or any fill once the device context is known not to be a metafile, go
 * straight to the base class. isMetafile starts true and turns false the first time GdiComment
 * fails. After that every fill takes the direct path.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;

using Melnotro.GeometryMaker;

using SharpDX.Mathematics.Interop;

namespace Melnotro.Sch.Painter
{
    public class SchGdiGraphics : GdiGraphics
    {
        //https://msdn.microsoft.com/en-us/library/dd144850.aspx
        byte[] setAlphaBrush = new byte[]
        {
            (byte)'S', (byte)'e', (byte)'t', (byte)'A', (byte)'l', (byte)'p', (byte)'h', (byte)'a', //signature
            (byte)'B', (byte)'r', (byte)'u', (byte)'s', (byte)'h', //HexValuesString
            (byte)0, (byte)0
        };

        /// <summary>
        /// Set to false on the first failed GdiComment call and never set back.
        /// </summary>
        bool isMetafile = true;

        nint dc;

        public SchGdiGraphics(nint dc) : base(dc)
        {
            this.dc = dc;
        }

        [DllImport("gdi32")]
        static extern bool GdiComment(nint dc, int size, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] data);

        /// <summary>
        /// The colour is made opaque for the base call; the real alpha travels in the comment
        /// written just before it.
        /// </summary>
        public override void FillEllipse(BrushInfo brush, float x, float y, float width, float height)
        {
            if (!isMetafile || (brush.Color.A == 255))
            {
                base.FillEllipse(brush, x, y, width, height);
                return;
            }

            SetAlphaBrush(brush.Color.A);
            base.FillEllipse(new BrushInfo(Color.FromArgb(255, brush.Color)), x, y, width, height);
            SetAlphaBrush(255);
        }

        public override void FillRectangle(BrushInfo brush, float x1, float y1, float x2, float y2)
        {
            if (!isMetafile || (brush.Color.A == 255))
            {
                base.FillRectangle(brush, x1, y1, x2, y2);
                return;
            }

            SetAlphaBrush(brush.Color.A);
            base.FillRectangle(brush, x1, y1, x2, y2);
            SetAlphaBrush(255);
        }

        /// <summary>
        /// The corner radii are turned into device units. Only when both are at least one pixel is
        /// an opaque copy of the brush passed to the base class; otherwise the original brush is
        /// passed.
        /// </summary>
        public override void FillRoundedRectangle(BrushInfo brush, float x1, float y1, float x2, float y2, float cornerXRadius, float cornerYRadius)
        {
            if (!isMetafile || (brush.Color.A == 255))
            {
                base.FillRoundedRectangle(brush, x1, y1, x2, y2, cornerXRadius, cornerYRadius);
                return;
            }
            
            var newBrush = brush;
            var points = new PointF[] { new PointF(cornerXRadius, cornerYRadius) };
            this.Transform.TransformVectors(points);
            if ((points[0].X >= 1) && (points[0].Y >= 1))
                newBrush = new BrushInfo(Color.FromArgb(255, brush.Color));

            SetAlphaBrush(brush.Color.A);
            base.FillRoundedRectangle(newBrush, x1, y1, x2, y2, cornerXRadius, cornerYRadius);
            SetAlphaBrush(255);
        }

        
        public override void FillPolygons(BrushInfo brush, RawVector2[][] points, FillMode fillMode, ref IDisposable cacheItem)
        {
            if (!isMetafile || (brush.Color.A == 255))
            {
                base.FillPolygons(brush, points, fillMode, ref cacheItem);
                return;
            }

            SetAlphaBrush(brush.Color.A);
            base.FillPolygons(new BrushInfo(Color.FromArgb(255, brush.Color)), points, fillMode, ref cacheItem);
            SetAlphaBrush(255);
        }
        
        /// <summary>
        /// The last byte of the comment buffer is overwritten with the alpha value before each
        /// call, so the buffer is shared and changed on every call. GdiComment returns false when
        /// the comment cannot be recorded, which turns off the metafile path for this object.
        /// </summary>
        private void SetAlphaBrush(byte value)
        {
            if(isMetafile)
            {
                setAlphaBrush[setAlphaBrush.Length - 1] = value;
                if (!GdiComment(dc, setAlphaBrush.Length, setAlphaBrush))
                    isMetafile = false;
            }
        }
    }
}
