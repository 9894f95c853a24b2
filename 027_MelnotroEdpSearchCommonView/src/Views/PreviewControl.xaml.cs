/*
 * Base class for preview controls that registers three dependency properties, so markup and
 * bindings can set name highlighting, the highlight brush and edit-button hiding. Each CLR wrapper
 * only reads or writes its registered value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.Edp.Search.Common.View.Views
{
  public class PreviewControl : UserControl
  {
    /// <summary>
    /// Both boolean properties default to false, and HighlightBrush defaults to null.
    /// </summary>
    public static readonly DependencyProperty IsNameHighlightedProperty = DependencyProperty.Register("IsNameHighlighted",
      typeof (bool), typeof (PreviewControl), new PropertyMetadata(false));

    public static readonly DependencyProperty HighlightBrushProperty = DependencyProperty.Register("HighlightBrush", typeof(Brush), typeof(PreviewControl), 
      new PropertyMetadata(null));

    public static readonly DependencyProperty HideEditButtonProperty = DependencyProperty.Register("HideEditButton",
      typeof (bool),
      typeof (PreviewControl), new PropertyMetadata(false));
    
    public bool IsNameHighlighted
    {
      get { return (bool) GetValue(IsNameHighlightedProperty); }
      set { SetValue(IsNameHighlightedProperty, value); }
    }

    public Brush HighlightBrush
    {
      get { return (Brush) GetValue(HighlightBrushProperty); }
      set { SetValue(HighlightBrushProperty, value); }
    }

    public bool HideEditButton
    {
      get { return (bool) GetValue(HideEditButtonProperty); }
      set { SetValue(HideEditButtonProperty, value); }
    }    
  }
}
