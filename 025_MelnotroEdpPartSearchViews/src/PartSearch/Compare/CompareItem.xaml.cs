/*
 * Control code-behind that builds its XAML layout and exposes an integer PartNumber dependency
 * property, defaulting to 0, so it can be set or bound from markup.
 */
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Compare
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CompareItem
    {
        public static readonly DependencyProperty PartNumberProperty = DependencyProperty.Register(nameof(PartNumber), typeof(int), typeof(CompareItem), new PropertyMetadata(0));

        public int PartNumber
        {
            get => (int) GetValue(PartNumberProperty);
            set => SetValue(PartNumberProperty, value);
        }

        public CompareItem()
        {
            InitializeComponent();
        }
    }
}
