/*
 * Star rating control. StarCount sets how many stars take StarForeground, and the rest use a grey
 * brush from the control's resources; a click on a star or ClearCommand changes the count. It adds
 * INotifyPropertyChanged because ClearRankAvailable and the star indexer are computed members. A
 * change to StarCount, StarForeground, CanClear or IsEditable runs the shared OnChanged callback,
 * which raises notifications for those computed values.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace Melnotro.SupplyChain.Views
{
  public partial class StarControl : UserControl, INotifyPropertyChanged
  {
    #region Static Fields

    public const string GreyStarsBrushKey = "GreyStarBrush";

    /// <summary>
    /// The metadata holds only a callback, so StarCount starts at 0 and CanClear and IsEditable
    /// start at false.
    /// </summary>
    public static readonly DependencyProperty StarCountProperty = DependencyProperty.Register("StarCount",
      typeof(int),
      typeof(StarControl), new PropertyMetadata(OnChanged));

    public static readonly DependencyProperty StarForegroundProperty = DependencyProperty.Register(
      "StarForeground",
      typeof(Brush),
      typeof(StarControl), new PropertyMetadata(OnChanged));

    public static readonly DependencyProperty CanClearProperty = DependencyProperty.Register("CanClear",
      typeof(bool),
      typeof(StarControl), new PropertyMetadata(OnChanged));

    public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable",
      typeof(bool),
      typeof(StarControl), new PropertyMetadata(OnChanged));

    public static readonly DependencyProperty StarTooltipProperty = DependencyProperty.Register("StarTooltip",
      typeof(string),
      typeof(StarControl), new PropertyMetadata(null));

    #endregion

    public StarControl()
    {
      // Created before InitializeComponent, so this get-only command already exists when the
      // content is built. Clearing sets StarCount to 0 and is allowed only while CanClear is true.
      ClearCommand = new DelegateCommand(() => StarCount = 0, () => CanClear);
      InitializeComponent();
    }

    #region Instance Properties

    public bool CanClear
    {
      get { return (bool) GetValue(CanClearProperty); }
      set { SetValue(CanClearProperty, value); }
    }

    public int StarCount
    {
      get { return (int) GetValue(StarCountProperty); }
      set { SetValue(StarCountProperty, value); }
    }

    public Brush StarForeground
    {
      get { return (Brush) GetValue(StarForegroundProperty); }
      set { SetValue(StarForegroundProperty, value); }
    }

    public bool IsEditable
    {
      get { return (bool) GetValue(IsEditableProperty); }
      set { SetValue(IsEditableProperty, value); }
    }

    public bool ClearRankAvailable
    {
      get { return IsEditable && CanClear; }
    }

    public string StarTooltip
    {
      get { return (string) GetValue(StarTooltipProperty); }
      set { SetValue(StarTooltipProperty, value); }
    }

    [IndexerName("StarBrush")]
    public Brush this[int starIndex] => starIndex > StarCount ? (Brush) Resources[GreyStarsBrushKey] : StarForeground;

    #endregion

    #region Commands

    public DelegateCommand ClearCommand { get; }

    #endregion

    #region I N P C

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region Class Methods

    private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((StarControl) d).OnChanged();
    }

    private void OnChanged()
    {
      OnPropertyChanged("ClearRankAvailable");
      OnPropertyChanged("StarTooltip");
      // Item[] is the name WPF watches for indexer changes, so every binding to a star brush is
      // read again.
      OnPropertyChanged("Item[]");
    }

    private void Star_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // The star's Tag must hold its number as a string, or int.Parse throws.
      var starIndex = int.Parse((string) ((FrameworkElement) sender).Tag);
      StarCount = starIndex;
    }

    #endregion
  }
}
