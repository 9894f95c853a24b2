/*
 * Code-behind that makes the settings control focusable and gives it keyboard focus once loaded,
 * so keys reach it without a click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.ComponentSearch.View.Views.Settings
{
    /// <summary>
    /// Interaction logic for ComponentTypesSettings.xaml
    /// </summary>
    public partial class ComponentTypesSettings : UserControl
    {
        public ComponentTypesSettings()
        {
            this.InitializeComponent();

            this.Focusable = true;
            this.Loaded += (s, e) =>
            {
                Keyboard.Focus(this);
            };
        }
    }
}
