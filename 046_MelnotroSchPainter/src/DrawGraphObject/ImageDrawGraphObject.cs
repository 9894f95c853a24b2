/*
 * Paints a schematic image object in up to two layers. A placed image with a positive original
 * size is drawn as a bitmap between its location and corner. A placed image without a usable size
 * shows its error text in a frame. A border rectangle is added when the image is unplaced or
 * marked solid.
 */
namespace Melnotro.Sch.Painter.DrawGraphObject
{
    using System;
    using System.Drawing;
    using Melnotro.GeometryMaker;
    using Melnotro.Sch.Painter.Extensions;
    using rt_basic;
    using Rt_Schematic;
    using SCHInterfaces;

    public class ImageDrawGraphObject : RectangleDrawGraphObject
    {
        #region Private methods

        /// <summary>
        /// Returns false without drawing when either original dimension is zero or negative.
        /// Otherwise it queues an image geometry item spanning location to corner, using the draw
        /// group's world transform and the paint colour mode, and flags it for metafile output
        /// according to the settings.
        /// </summary>
        private bool DrawBitmap(ISchPainterContext context, ISchImage image, TLocation location, TLocation corner)
        {
            int width = 0;
            int height = 0;

            image.GetImageOriginalSize(ref width, ref height);

            if (width > 0 && height > 0)
            {
                var item = new SchImageGeomeryItem(image, location.X, location.Y, corner.X, corner.Y, context.DrawGroup.WorldTransform, context.Settings.PaintColorMode);

                item.IsMetaFile = context.Settings.IsMetaFile;

                context.DrawGroup.DrawGeometryItem(item);

                return true;
            }

            return false;
        }

        /// <summary>
        /// An image counts as placed when it, or its original, is in a container; a missing
        /// original counts as not placed.
        /// </summary>
        private bool IsPlaced(ISchImage image)
        {
            if (!image.GetState_IsInContainer())
                return image.GetState_Original()?.GetState_IsInContainer() ?? false;
            return true;
        }

        #endregion Private methods

        #region Public methods

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var image = graphicalObject.DrawObj as ISchImage;
            if (image == null)
                return;

            TLocation location = image.GetState_Location();
            TLocation corner = image.GetState_Corner();
            Color lineColor = image.GetState_Color().FromDelphiColor();

            bool isPlaced = IsPlaced(image);
            if (isPlaced && !DrawBitmap(context, image, location, corner))
            {
                // The error frame's rectangle starts at location and takes the absolute
                // differences to corner as its width and height.
                var rect = new Rectangle(location.X, location.Y, (location.X - corner.X).MathAbs(),
                    (location.Y - corner.Y).MathAbs());

                FontInfo fontInfo = GetFontInfo(context, context.FontManager.GetState_DefaultHorizontalSysFontId());

                THorizontalAlign horizontalAlign = THorizontalAlign.Right;
                Color color = image.GetState_AreaColor().FromDelphiColor();
                DrawTextFrame(context, image.GetState_ErrorText(), fontInfo, rect, lineColor, color,
                    horizontalAlign, true, true);
            }

            if (!isPlaced || image.GetState_IsSolid())
            {
                // The border is normalised with Min so the order of the corners does not matter;
                // e.g. location (100,500) and corner (400,200) give left 100, top 200, width 300
                // and height 300.
                var rect = new Rectangle(Math.Min(location.X, corner.X), Math.Min(location.Y, corner.Y),
                    (location.X - corner.X).MathAbs(),
                    (location.Y - corner.Y).MathAbs());
                PenInfo penInfo = GetPenInfo(context, lineColor, SchematicConstants.LineWidth[image.GetState_LineWidth()],
                    DashStyleInfo.Solid);
                DrawRectangle(context, penInfo, rect.Left, rect.Top, rect.Right, rect.Bottom);
            }
        }

        #endregion Public methods
    }
}
