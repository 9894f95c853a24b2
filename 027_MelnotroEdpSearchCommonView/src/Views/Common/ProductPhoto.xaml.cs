/*
 * Code-behind for a user control that exposes a bindable photo size to its markup; the constructor
 * loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Melnotro.SupplyChain.Views;

namespace Melnotro.Edp.Search.Common.View.Views.Common
{
  public partial class ProductPhoto : UserControl
  {
    public ProductPhoto()
    {
      InitializeComponent();
    }

    public ProductPhotoSize Size
    {
      get { return (ProductPhotoSize) GetValue(SizeProperty); }
      set { SetValue(SizeProperty, value); }
    }

    /// <summary>
    /// When nothing sets it, Size reads ProductPhotoSize.Size0, the registered default.
    /// </summary>
    public static readonly DependencyProperty SizeProperty = DependencyProperty.Register("Size",
      typeof (ProductPhotoSize),
      typeof (ProductPhoto), new PropertyMetadata(ProductPhotoSize.Size0));
  }
}
