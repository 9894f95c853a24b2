/*
 * Paints schematic sheet symbols. DoDraw casts the drawn object to ISchSheetSymbol and chooses a
 * multichannel or single-channel routine; each one draws the frame and then calls DrawBitmaps,
 * which puts a recycle image inside device-sheet symbols. Multichannel symbols show two extra
 * copies, each shifted 200000 units right and down. Device sheets, plain or bold, get corners
 * rounded with radius 500000. The recycle image is loaded from a metafile on first use and cached
 * on the instance; raster targets get a bitmap made from it once.
 */
using System;
using static DXP.GlobalVars;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using rt_basic;
using SCHInterfaces;
using Rt_Schematic;
using Rt_Util;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// This class is responsible for drawing SheetSymbol objects.
    /// </summary>
    public class SheetSymbolDrawGraphObject : RectangularGroupDrawGraphObject
    {
        #region Private
        /// <summary>
        /// Pixel width and height of the bitmap made from the metafile; DrawSheetImage later
        /// stretches it to the rectangle it is given.
        /// </summary>
        private const int RecycleSize = 500;
        private System.Drawing.Bitmap recycleBmp;
        private System.Drawing.Imaging.Metafile recycleMeta;

        private void InitRecycleMeta()
        {
            // The path is the client API's folder string with Recycle.wmf appended directly.
            recycleMeta = new System.Drawing.Imaging.Metafile(Client.GetClientAPI().SpecialFolder_MelnotroSystem() + "Recycle.wmf");
        }

        private void InitRecycleBmp()
        {
            // Renders the metafile, loading it first if needed, into a 500 by 500 bitmap. Whatever
            // color sits at the top-left pixel is treated as background and made transparent.
            recycleBmp = new System.Drawing.Bitmap(GetRecycleMeta(), new System.Drawing.Size(RecycleSize, RecycleSize));
            recycleBmp.MakeTransparent(recycleBmp.GetPixel(0, 0));
        }

        /// <summary>
        /// The first call builds the bitmap, which also loads the metafile; later calls return the
        /// same object.
        /// </summary>
        private System.Drawing.Bitmap GetRecycleBmp()
        {
            if (recycleBmp == null)
            {
                InitRecycleBmp();
            }
            return recycleBmp;
        }

        private System.Drawing.Imaging.Metafile GetRecycleMeta()
        {
            if (recycleMeta == null)
            {
                InitRecycleMeta();
            }
            return recycleMeta;
        }

        /// <summary>
        /// Copies are drawn from back (i = 2) to front (i = 0), so each filled copy hides the
        /// overlapping part of the one behind it. With Offset 200000, the rearmost copy starts at
        /// (X+400000, Y-400000). Only the front copy gets rounded corners on a device sheet.
        /// </summary>
        void DrawMultiChannelSolid(ISchSheetSymbol symbol, ISchPainterContext context)
        {
            int Offset = 200000;

            TLocation Location;
            int XSize;
            int YSize;

            Location = symbol.GetState_Location();
            XSize = symbol.GetState_XSize();
            YSize = symbol.GetState_YSize();

            // The fill uses the symbol's area color. The outline uses its border color, with a
            // width looked up in SheetSymbolLineWidth by the symbol's line-width setting.
            BrushInfo blackBrush = GetBrushInfo(context, symbol.GetState_AreaColor());
            PenInfo blackPen = GetPenInfo(context, symbol.GetState_Color(), SchematicConstants.SheetSymbolLineWidth[symbol.GetState_LineWidth()]);

            for (int i = 2; i >= 0; i--)
            {
                int ChannelLocationX = Location.X + Offset * i;
                int ChannelLocationY = Location.Y - Offset * i;

                if (i == 0 && IsDeviceSheetSymbol(symbol))
                {
                    FillRoundedRectangle(context, blackBrush, ChannelLocationX, ChannelLocationY,
                        ChannelLocationX + XSize, ChannelLocationY - YSize, 500000, 500000);
                    DrawRoundedRectangle(context, blackPen, ChannelLocationX, ChannelLocationY,
                        ChannelLocationX + XSize, ChannelLocationY - YSize, 500000, 500000);
                }
                else
                {
                    FillRectangle(context, blackBrush, ChannelLocationX, ChannelLocationY,
                        ChannelLocationX + XSize, ChannelLocationY - YSize);
                    DrawRectangle(context, blackPen, ChannelLocationX, ChannelLocationY,
                        ChannelLocationX + XSize, ChannelLocationY - YSize);

                }
            }
        }
        
        /// <summary>
        /// Only the front frame is drawn in full. Each back copy appears as a four-line bracket
        /// tracing just the part of its right and bottom edges that sticks out.
        /// </summary>
        void DrawMultiChannelNotSolid(ISchSheetSymbol symbol, ISchPainterContext context)
        {
            TLocation Location;
            int XSize;
            int YSize;

            Location = symbol.GetState_Location();
            XSize = symbol.GetState_XSize();
            YSize = symbol.GetState_YSize();
            PenInfo blackPen = GetPenInfo(context, symbol.GetState_Color(), SchematicConstants.SheetSymbolLineWidth[symbol.GetState_LineWidth()]);

            if (IsDeviceSheetSymbol(symbol))
            {
                DrawRoundedRectangle(context, blackPen, Location.X, Location.Y,
                    Location.X + XSize, Location.Y - YSize, 500000, 500000);
            }
            else
            {
                DrawRectangle(context, blackPen, Location.X, Location.Y,
                    Location.X + XSize, Location.Y - YSize);
            }

            // For i = 1, P1 sits on the front frame's right edge 200000 below its top. P2 steps
            // 200000 right, P3 drops to 200000 below the bottom, and P4 runs left to X+200000. P5
            // rises back to the front frame's bottom edge. For i = 2 the same path starts and ends
            // on the first bracket, 400000 out.
            for (int i = 1; i <= 2; i++)
            {
                Point P1 = new Point(Location.X + XSize + (i - 1) * 200000, Location.Y - i * 200000);
                Point P2 = new Point(Location.X + XSize + i * 200000, P1.Y);
                Point P3 = new Point(P2.X, Location.Y - YSize - i * 200000);
                Point P4 = new Point(Location.X + i * 200000, P3.Y);
                Point P5 = new Point(P4.X, Location.Y - YSize - (i - 1) * 200000);

                DrawLine(context, blackPen, P1.X, P1.Y, P2.X, P2.Y);
                DrawLine(context, blackPen, P2.X, P2.Y, P3.X, P3.Y);
                DrawLine(context, blackPen, P3.X, P3.Y, P4.X, P4.Y);
                DrawLine(context, blackPen, P4.X, P4.Y, P5.X, P5.Y);
            }
        }

        /// <summary>
        /// blendLevel -1 means no blending. At -1 on a compilation-masked object, bColored is set,
        /// which selects a grayscale copy at full opacity. An object not editable in the current
        /// view, on a document neither dimmed nor masked, uses the physical-view dim level instead
        /// and goes gray only above 0. Monochromatic mode always goes gray.
        /// </summary>
        void DrawSheetImage(ISchPainterContext context, DrawObjectInfo graphicalObject, Image image, int x1, int y1, int x2, int y2)
        {
            int blendLevel = GetBlendLevelForObject(graphicalObject, context);

            bool bColored = (int)blendLevel == -1 && graphicalObject.CompilationMasked;

            if (!graphicalObject.IsEditableInCurrentView(context) && !context.DrawProperties.DocumentIsDimmed && !context.DrawProperties.DocumentIsMasked)
            {
                blendLevel = context.DrawProperties.PhysicalViewDimLevel;
                bColored = blendLevel > 0;
            }

            Image paintImg = image;
            bool applyLighting = false;

            bColored = bColored || context.Settings.PaintColorMode == TPaintColorMode.ePCM_Monochromatic;

            if (bColored)
            {
                paintImg = GetGrayScale(image);
                applyLighting = true;
            }

            float opacity = 1;
            if (blendLevel != -1)
            {
                // Blend level is a fade percentage: 40 gives opacity 0.6 and 0 gives 1. Math.Min
                // holds negative levels other than -1 at 1.
                opacity = Math.Min(1, (100 - blendLevel) / 100.0f);
            }

            context.DrawGroup.DrawImage(paintImg, x1, y1, x2, y2, opacity, applyLighting);
        }

        /// <summary>
        /// Skipped in black-and-white mode and for anything but device sheets.
        /// </summary>
        void DrawBitmaps(DrawObjectInfo drawObject, ISchSheetSymbol symbol, ISchPainterContext context)
        {
            if (context.Settings.PaintColorMode == TPaintColorMode.ePCM_BlackAndWhite)
            {
                return;
            }
            if (IsDeviceSheetSymbol(symbol))
            {
                TLocation Location = symbol.GetState_Location();
                int XSize = symbol.GetState_XSize();
                int YSize = symbol.GetState_YSize();

                int SizeProportional = Math.Max(100000, SchematicConstants.SheetSymbolLineWidth[symbol.GetState_LineWidth()])*2;

                // The image is a centered square inset by SizeProportional on the shorter side.
                // With XSize 3000000, YSize 2000000 and a line width under 100000,
                // SizeProportional is 200000 and SizeRecycle is min(2600000, 1600000) = 1600000.
                // The square then spans (X+700000, Y-200000) to (X+2300000, Y-1800000).
                int SizeRecycle = Math.Min(XSize - 2 * SizeProportional, YSize - 2 * SizeProportional);

                Point RecyclePoint = new Point(Location.X + XSize/2 - SizeRecycle/2, Location.Y - YSize/2 + SizeRecycle/2);
                System.Drawing.Image Img;
                // Metafile targets get the vector image; others get the cached bitmap.
                if (context.Settings.IsMetaFile)
                {
                    Img = GetRecycleMeta();
                }
                else
                {
                    Img = GetRecycleBmp();
                }
                DrawSheetImage(context, drawObject, Img, RecyclePoint.X, RecyclePoint.Y, RecyclePoint.X + SizeRecycle, RecyclePoint.Y - SizeRecycle);
                
            }
        }

        /// <summary>
        /// This one test decides both the rounded corners and the recycle image.
        /// </summary>
        bool IsDeviceSheetSymbol(ISchSheetSymbol symbol)
        {
            TSheetSymbolType type = symbol.GetState_SymbolType();
            return type == TSheetSymbolType.eDeviceSheet || type == TSheetSymbolType.eDeviceSheet_Bold;
        }

        void DrawMultiChannel(DrawObjectInfo drawObject, ISchSheetSymbol symbol, ISchPainterContext context)
        {
            if (symbol.GetState_IsSolid())
            {
                DrawMultiChannelSolid(symbol, context);
            }
            else
            {
                DrawMultiChannelNotSolid(symbol, context);
            }
            // The image is placed at the symbol's own location, which is the front copy, and after
            // the frames so it lands on top.
            DrawBitmaps(drawObject, symbol, context);
        }

        /// <summary>
        /// Solid symbols are filled and then outlined, hollow ones only outlined. The image comes
        /// last so it sits over the fill.
        /// </summary>
        void DrawSingleChannel(DrawObjectInfo drawObject, ISchSheetSymbol symbol, ISchPainterContext context)
        {
            TLocation Location;
            int XSize;
            int YSize;
            bool IsDoubleSide;

            Location = symbol.GetState_Location();
            XSize = symbol.GetState_XSize();
            YSize = symbol.GetState_YSize();
            IsDoubleSide = IsDeviceSheetSymbol(symbol);

            if (symbol.GetState_IsSolid())
            {
                BrushInfo blackBrush = GetBrushInfo(context, symbol.GetState_AreaColor());
                PenInfo blackPen = GetPenInfo(context, symbol.GetState_Color(), SchematicConstants.SheetSymbolLineWidth[symbol.GetState_LineWidth()]);

                if (IsDoubleSide)
                {
                    FillRoundedRectangle(context, blackBrush, Location.X, Location.Y,
                        Location.X + XSize, Location.Y - YSize, 500000, 500000);

                    DrawRoundedRectangle(context, blackPen, Location.X, Location.Y,
                        Location.X + XSize, Location.Y - YSize, 500000, 500000);
                }
                else
                {
                    FillRectangle(context, blackBrush, Location.X, Location.Y,
                        Location.X + XSize, Location.Y - YSize);

                    DrawRectangle(context, blackPen, Location.X, Location.Y,
                        Location.X + XSize, Location.Y - YSize);
                }
            }
            else
            {
                PenInfo blackPen = GetPenInfo(context, symbol.GetState_Color(), SchematicConstants.SheetSymbolLineWidth[symbol.GetState_LineWidth()]);

                if (IsDoubleSide)
                {
                    DrawRoundedRectangle(context, blackPen, Location.X, Location.Y,
                        Location.X + XSize, Location.Y - YSize, 500000, 500000);
                }
                else
                {
                    DrawRectangle(context, blackPen, Location.X, Location.Y,
                        Location.X + XSize, Location.Y - YSize);
                }
            }

            DrawBitmaps(drawObject, symbol, context);
        }
        #endregion

        /// <summary>
        /// Draws the specified object onto the specified <see cref="ISchPainterContext"/> object.
        /// </summary>
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {

            // Objects that are not sheet symbols are ignored without drawing.
            ISchSheetSymbol symbol = graphicalObject.DrawObj as ISchSheetSymbol;
            if (symbol == null)
            {
                return;
            }

            if (symbol.IsMultichannel())
            {
                DrawMultiChannel(graphicalObject, symbol, context);
            }
            else
            {
                DrawSingleChannel(graphicalObject, symbol, context);
            }
        }
    }
}
