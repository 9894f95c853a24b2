/*
 * Draws a blank table cell of the given width and a fixed height of 22, as a filled rectangle with
 * a one-pixel border.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Melnotro.Controls.Wpf.Resources;


namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
   public class BlankCellRender : Canvas
   {
      private Size columnSize;

      public BlankCellRender (double width)
      {
         ColumnSize = new Size (width, 22);
      }

      /// <summary>
      /// The setter copies the size into Width and Height, so layout and the drawn rectangle always
      /// agree.
      /// </summary>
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

      protected override void OnRender (DrawingContext dc)
      {
         // The rectangle starts at the canvas origin and covers the whole ColumnSize, and the
         // border pen straddles its edges.
         dc.DrawRectangle (BoardRenderBrushService.BlankCell.ColumnBackground,
                           new Pen (BoardRenderBrushService.BlankCell.ColumnBorderBrush, 1),
                           new Rect (new Size (ColumnSize.Width, ColumnSize.Height)));

         base.OnRender (dc);
      }
   }
}
