/*
 * Code-behind for a part summary control that only declares four dependency properties with CLR
 * wrappers. It holds no logic of its own, so every effect of these flags comes from whatever binds
 * to them. Each wrapper goes through GetValue and SetValue, so bindings, styles and direct
 * assignment all feed the value the property reads back.
 */
using System.Windows;
using System.Windows.Controls;
using Melnotro.SupplyChain.Contracts.Services.Rest.LifeCycleEvaluator;

namespace Melnotro.SupplyChain.Views
{
  public partial class ManufacturerPartBriefView : UserControl
  {
    /// <summary>
    /// Defaults to true, so the rating shows unless a consumer turns it off.
    /// </summary>
    public static readonly DependencyProperty ShowRatingProperty =
      DependencyProperty.Register("ShowRating", typeof(bool), typeof(ManufacturerPartBriefView),
        new PropertyMetadata(true));

    /// <summary>
    /// Unlike the other two flags this one defaults to false, so the lifecycle status stays hidden
    /// until it is enabled.
    /// </summary>
    public static readonly DependencyProperty ShowLifecycleStatusProperty =
      DependencyProperty.Register("ShowLifecycleStatus", typeof(bool), typeof(ManufacturerPartBriefView),
        new PropertyMetadata(false));

    public static readonly DependencyProperty ShowStockAndPriceProperty =
      DependencyProperty.Register("ShowStockAndPrice", typeof(bool), typeof(ManufacturerPartBriefView),
        new PropertyMetadata(true));

    /// <summary>
    /// Defaults to SpnCountAppearanceKind.Text when nothing sets it.
    /// </summary>
    public static readonly DependencyProperty SpnCountAppearanceProperty =
      DependencyProperty.Register("SpnCountAppearance", typeof(SpnCountAppearanceKind),
        typeof(ManufacturerPartBriefView), new PropertyMetadata(SpnCountAppearanceKind.Text));

    public ManufacturerPartBriefView()
    {
      InitializeComponent();
    }

    public bool ShowRating
    {
      get { return (bool) GetValue(ShowRatingProperty); }
      set { SetValue(ShowRatingProperty, value); }
    }

    public bool ShowLifecycleStatus
    {
      get { return (bool) GetValue(ShowLifecycleStatusProperty); }
      set { SetValue(ShowLifecycleStatusProperty, value); }
    }

    public bool ShowStockAndPrice
    {
      get { return (bool) GetValue(ShowStockAndPriceProperty); }
      set { SetValue(ShowStockAndPriceProperty, value); }
    }

    public SpnCountAppearanceKind SpnCountAppearance
    {
      get { return (SpnCountAppearanceKind) GetValue(SpnCountAppearanceProperty); }
      set { SetValue(SpnCountAppearanceProperty, value); }
    }
  }
}
