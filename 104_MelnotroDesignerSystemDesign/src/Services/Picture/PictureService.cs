/*
 * Computes picture rectangles that keep the bitmap's aspect ratio. SetMaintainAspectRatio resizes
 * a picture's own rect in place: it scales the bitmap's pixel size by the larger of the two
 * rect-to-bitmap ratios and keeps the top-left corner. GetRectMaintainAspectRatio corrects a
 * proposed rect instead. It swaps bitmap width and height for quarter-turn rotations and anchors
 * the result at a chosen fixed corner. The private helpers turn that corner into an anchor point
 * and the directions the rect grows in.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Size = System.Windows.Size;
using Vector = System.Windows.Vector;

namespace Melnotro.Designer.SystemDesign.Services.Picture
{
    [Export(typeof(IPictureService))]
    internal class PictureService : IPictureService
    {
        public void SetMaintainAspectRatio(PictureDocumentItem picture)
        {
            int pictureWidth = picture.Bitmap.Width;
            int pictureHeight = picture.Bitmap.Height;

            // Rect sizes are double, so these divisions are floating point even though the bitmap
            // sizes are int.
            double multiplierWidth = picture.Rect.Width / pictureWidth;
            double multiplierHeight = picture.Rect.Height / pictureHeight;

            // The larger ratio wins, so the result covers the old rect. Example: bitmap 100x50 in
            // a 300x100 rect gives ratios 3 and 2; 3 is used, and the rect becomes 300x150.
            double multiplier = multiplierHeight > multiplierWidth
                ? multiplierHeight
                : multiplierWidth;

            double width = pictureWidth * multiplier;
            double height = pictureHeight * multiplier;

            Size targetSize = new Size(width, height);

            // Only the size changes; the top-left corner stays where it was.
            picture.Rect = new Rect(picture.Rect.TopLeft, targetSize);
        }

        public Rect GetRectMaintainAspectRatio(PictureDocumentItem picture, Rect rect, Corner fixedCorner)
        {
            if (!picture.MaintainAspectRatio) return rect;

            // For Ccw0 and Ccw180 the bitmap is drawn upright. Other rotations swap width and
            // height, so the ratio matches what is shown on screen.
            Size drawingSize = picture.Rotation == OrthogonalRotation.Ccw0 || picture.Rotation == OrthogonalRotation.Ccw180
                ? new Size(picture.Bitmap.Width, picture.Bitmap.Height)
                : new Size(picture.Bitmap.Height, picture.Bitmap.Width);

            double imageAspectRatio = drawingSize.Width / drawingSize.Height;
            double drawAreaAspectRatio = rect.Width / rect.Height;

            // Only an exact match returns early; any small difference goes through the correction
            // below.
            if (imageAspectRatio == drawAreaAspectRatio)
                return rect;

            Rect returnRect;
            // True when the proposed rect is wider than the image's ratio allows. Example: ratio 2
            // with a 400x100 rect gives 400/2 = 200 > 100, so the width is cut to 100*2 = 200 and
            // the result is 200x100.
            if (rect.Width/imageAspectRatio > rect.Height) //width is longer
            {
                double width = rect.Height*imageAspectRatio;

                // Rect(Point, Vector) spans the point and point+vector, so the negative
                // multipliers make the rect extend left or up from the fixed corner. Example:
                // BottomRight at (400,100) with vector (-200,-100) gives (200,0) to (400,100).
                returnRect = new Rect(GetFixedCornerPoint(rect,fixedCorner),
                    new Vector(GetCornerWidthMultiplier(fixedCorner)*width, GetCornerHeightMultiplier(fixedCorner)*rect.Height));
            }
            else //height
            {
                // Otherwise the height is cut. Example: ratio 2 with a 100x100 rect gives a height
                // of 50 and a 100x50 result.
                double height = rect.Width/imageAspectRatio;

                returnRect = new Rect(GetFixedCornerPoint(rect,fixedCorner),
                    new Vector(GetCornerWidthMultiplier(fixedCorner)*rect.Width, GetCornerHeightMultiplier(fixedCorner)*height));
            }

            return returnRect;
        }

        private Point GetFixedCornerPoint(Rect rect, Corner corner)
        {
            switch (corner)
            {
                case Corner.TopLeft:
                    return rect.TopLeft;
                case Corner.BottomLeft:
                    return rect.BottomLeft;
                case Corner.TopRight:
                    return rect.TopRight;
                case Corner.BottomRight:
                    return rect.BottomRight;
                default:
                    // Any Corner value not listed above throws a plain Exception; the two
                    // multiplier helpers do the same.
                    throw new Exception();
            }
        }

        /// <summary>
        /// Bottom corners give -1, so the rect grows upward from an anchor on the bottom edge.
        /// </summary>
        private int GetCornerHeightMultiplier(Corner corner)
        {
            switch (corner)
            {
                case Corner.TopLeft:
                case Corner.TopRight:
                    return 1;
                case Corner.BottomLeft:
                case Corner.BottomRight:
                    return -1;
                default:
                    throw new Exception();
            }
        }

        /// <summary>
        /// Right corners give -1, so the rect grows leftward from an anchor on the right edge.
        /// </summary>
        private int GetCornerWidthMultiplier(Corner corner)
        {
            switch (corner)
            {
                case Corner.TopLeft:
                case Corner.BottomLeft:
                    return 1;
                case Corner.TopRight:
                case Corner.BottomRight:
                    return -1;
                default:
                    throw new Exception();
            }
        }
    }
}
