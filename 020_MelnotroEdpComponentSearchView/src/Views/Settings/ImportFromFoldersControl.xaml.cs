/*
 * Code-behind for the import-from-folders user control; it only loads the layout and bindings
 * defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melnotro.Edp.ComponentSearch.View.Views.Settings
{
    /// <summary>
    /// Interaction logic for ImportFromFoldersControl.xaml
    /// </summary>
    public partial class ImportFromFoldersControl : UserControl
    {
        public ImportFromFoldersControl()
        {
            InitializeComponent();
        }
    }
}
