/*
 * Holds the shared brushes for board drawing, grouped into nested static classes by element: layer
 * stack, layer, info cell, blank cell and info cell group. Each brush is created once, when its
 * class initializes, either from a DynamicResource brush or from a fixed RGB color. Every renderer
 * that reads a property gets the same instance, so changing a brush's color changes it everywhere
 * it is used. Top-level members cover selection and validation colors.
 */
using System.Windows.Media;
using Melnotro.Controls.Wpf.Resources;


namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
   public class BoardRenderBrushService
   {
      public static SolidColorBrush SelectionBrush { get; } = DynamicResource.ControlFocusedBrush;
      /// <summary>
      /// A transparent background lets the selection show through the SelectionBrush without hiding
      /// the content under it.
      /// </summary>
      public static SolidColorBrush SelectionBackgroundBrush { get; } = new SolidColorBrush(Colors.Transparent);

      public static SolidColorBrush CriticalValidationBrush { get; } =
         new SolidColorBrush(Color.FromRgb(219, 62, 46));

      public static SolidColorBrush NonCriticalValidationBrush { get; } =
         new SolidColorBrush(Color.FromRgb(231, 189, 54));

      public static SolidColorBrush NonCriticalValidationСontourBrush { get; } =
        new SolidColorBrush(Color.FromRgb(235, 238, 93));

      public static SolidColorBrush ValidationIconBrush { get; } = new SolidColorBrush(Color.FromRgb(249, 249, 249));
      /// <summary>
      /// Same red as CriticalValidationBrush, with alpha 50 of 255 (about 20 percent opacity), so
      /// it tints the area behind it instead of covering it.
      /// </summary>
      public static SolidColorBrush ValidationBackgroundBrush { get; } = new SolidColorBrush(Color.FromArgb(50, 219, 62, 46));

      public static class LayerStack
      {
         public static SolidColorBrush LayerStackBackgroundBrush { get; } = new SolidColorBrush (Colors.Transparent);
         public static SolidColorBrush LayerStackBorderBrush { get; } = DynamicResource.ControlNormalBorder;
      }

      public static class Layer
      {
         /// <summary>
         /// Air gap layers get no fill and a fixed dark border, unlike normal layers, whose border
         /// follows the control theme.
         /// </summary>
         public static SolidColorBrush AirGapLayerBackground { get; } = new SolidColorBrush (Colors.Transparent);
         public static SolidColorBrush AirGapLayerBorderBrush { get; } = new SolidColorBrush (Color.FromRgb (71, 63, 63));
         public static SolidColorBrush LayerBorderBrush { get; } = DynamicResource.ControlNormalBorder;
         public static SolidColorBrush LayerForeground { get; } = DynamicResource.ControlNormalForeground;
      }

      public static class InfoCell
      {
         public static SolidColorBrush ColumnBackground { get; } = DynamicResource.ExpanderNormalBackground;
         public static SolidColorBrush ColumnBorderBrush { get; } = new SolidColorBrush(Color.FromRgb(71, 63, 63));
         public static SolidColorBrush ColumnForeground { get; } = DynamicResource.ControlNormalForeground;
      }

      public static class BlankCell
      {
         /// <summary>
         /// These values match InfoCell but are separate instances, so one cell kind can be changed
         /// without touching the other.
         /// </summary>
         public static SolidColorBrush ColumnBackground { get; } = DynamicResource.ExpanderNormalBackground;
         public static SolidColorBrush ColumnBorderBrush { get; } = new SolidColorBrush(Color.FromRgb(71, 63, 63));
      }

      public static class InfoCellGroup
      {
         /// <summary>
         /// The group itself is transparent, so the backgrounds of the cells inside it stay
         /// visible.
         /// </summary>
         public static SolidColorBrush ColumnBackground { get; } = new SolidColorBrush (Colors.Transparent);
         public static SolidColorBrush ColumnBorderBrush { get; } = DynamicResource.ControlNormalBorder;
      }
   }
}
