/*
 * Code-behind for the search view. It starts drag-and-drop when a view model that permits it is
 * assigned, and it rejects typed text that is not purely digits.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public partial class PartSearch : UserControl
    {
        /// <summary>
        /// Matches strings made only of the digits 0-9, including the empty string.
        /// </summary>
        private static readonly Regex NumericRegex = new Regex("^[0-9]*$");

        public PartSearch()
        {
            InitializeComponent();
        }

        private void PartSearch_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ViewModels.PartSearchViewModel vm && vm.IsDragDropAllowed)
            {
                vm.DragDropManager.Initialize(this);
            }
        }

        private void NumericInputTextValidation(object sender, TextCompositionEventArgs e)
        {
            // Input containing any non-digit is marked handled and rejected as a whole: "12"
            // passes, "1a" does not.
            e.Handled = !NumericRegex.IsMatch(e.Text);
        }
    }
}
