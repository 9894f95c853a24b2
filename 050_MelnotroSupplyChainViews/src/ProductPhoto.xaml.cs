/*
 * Photo control with two dependency properties: the image to show and a size setting that defaults
 * to ProductPhotoSize.L. The code-behind holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.SupplyChain.Views
{
  public partial class ProductPhoto : UserControl
  {
    /// <summary>
    /// Null by default, so no image is set until a Source is bound or assigned.
    /// </summary>
    public static readonly DependencyProperty SourceProperty =
      DependencyProperty.Register("Source", typeof(ImageSource), typeof(ProductPhoto), new PropertyMetadata(null));

    public static readonly DependencyProperty SizeProperty =
      DependencyProperty.Register("Size", typeof(ProductPhotoSize), typeof(ProductPhoto),
        new PropertyMetadata(ProductPhotoSize.L));

    public ProductPhoto()
    {
      InitializeComponent();
    }

    public ImageSource Source
    {
      get { return (ImageSource) GetValue(SourceProperty); }
      set { SetValue(SourceProperty, value); }
    }

    public ProductPhotoSize Size
    {
      get { return (ProductPhotoSize) GetValue(SizeProperty); }
      set { SetValue(SizeProperty, value); }
    }
  }
}
