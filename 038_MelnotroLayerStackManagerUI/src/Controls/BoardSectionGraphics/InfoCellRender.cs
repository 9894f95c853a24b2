/*
 * Draws one info-column cell: a filled, bordered rectangle and, when the model has a header, the
 * header text as a glyph run placed by the model's alignment and offset. The text is clipped to
 * the cell, so a long header is cut at the cell's edges rather than spilling into neighbours.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Melnotro.Controls.Wpf.Resources;
using Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels;

namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
    public class InfoCellRender : BaseItemRender<InfoColumnViewModel>
    {
        public InfoCellRender(InfoColumnViewModel model, double width)
            : base(model)
        {
            // Height is fixed at Consts.DefaultColumnHeight; only the width comes from the caller.
            ColumnSize = new Size(width, Consts.DefaultColumnHeight);
        }
        private Size columnSize;
        private Size ColumnSize
        {
            get { return columnSize; }
            set
            {
                columnSize = value;
                Width = value.Width;
                Height = value.Height;
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawRectangle(BoardRenderBrushService.InfoCell.ColumnBackground,
                new Pen(BoardRenderBrushService.InfoCell.ColumnBorderBrush, 1),
                new Rect(new Size(ColumnSize.Width, ColumnSize.Height)));

            if (!String.IsNullOrEmpty(Model.Header))
            {
                // The measured box supplies the text width for the centre and right placements.
                Rect headerBox = GetGlyph(Model.Header, DynamicResource.NormalFontSize).ComputeAlignmentBox();
                // Clips to the cell so text never draws outside it; the finally block below pops
                // this clip.
                dc.PushClip(new RectangleGeometry(new Rect(ColumnSize)));
                try
                {
                    switch (Model.Alignment)
                    {
                        case HorizontalAlignment.Left:
                        case HorizontalAlignment.Stretch:
                            // Left and Stretch both start the text 6 units in; every case drops it
                            // 3 units from the top, plus the model offset.
                            dc.PushTransform(new TranslateTransform(Consts.DefaultColumnHeaderOffset + Model.Offset.X, 3 + Model.Offset.Y));
                            dc.DrawGlyphRun(BoardRenderBrushService.InfoCell.ColumnForeground,
                                GetGlyph(Model.Header, DynamicResource.NormalFontSize));
                            dc.Pop();
                            break;
                        case HorizontalAlignment.Center:
                            // Center places the middle of the text at mid-width, so the text
                            // sits centred in the cell.
                            dc.PushTransform(new TranslateTransform(Width / 2 - headerBox.Width / 2 + Model.Offset.X, 3 + Model.Offset.Y));
                            dc.DrawGlyphRun(BoardRenderBrushService.InfoCell.ColumnForeground,
                                GetGlyph(Model.Header, DynamicResource.NormalFontSize));
                            dc.Pop();
                            break;
                        case HorizontalAlignment.Right:
                            // Right alignment ends the text 6 units before the right edge, so
                            // width 180 and text width 50 give x = 124; Math.Abs turns a negative
                            // result positive, so a 200-wide header gets x = 26 and is clipped.
                            var textX = Math.Abs(Width - headerBox.Width - Consts.DefaultColumnHeaderOffset + Model.Offset.X);
                            dc.PushTransform(new TranslateTransform(textX, 3 + Model.Offset.Y));
                            dc.DrawGlyphRun(BoardRenderBrushService.InfoCell.ColumnForeground,
                                GetGlyph(Model.Header, DynamicResource.NormalFontSize));
                            dc.Pop();
                            break;
                    }
                }
                finally
                {
                    // Removes the clip; each case has already popped its own transform.
                    dc.Pop();
                }
            }
            base.OnRender(dc);
        }
    }
}
