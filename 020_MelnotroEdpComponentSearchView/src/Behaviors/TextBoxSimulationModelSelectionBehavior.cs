/*
 * Selects, focuses and scrolls to the first whole-token, case-insensitive occurrence of
 * SimulationComponentName in the attached TextBox each time that property changes. The static
 * change callback forwards to the instance method.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Melnotro.Edp.ComponentSearch.View.Behaviors
{
    public class TextBoxSimulationModelSelectionBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty SimulationComponentNameProperty =
            DependencyProperty.Register(
                "SimulationComponentName",
                typeof (string),
                typeof (TextBoxSimulationModelSelectionBehavior),
                new PropertyMetadata(string.Empty, SimulationComponentNameChangedCallback));

        private static void SimulationComponentNameChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBoxSimulationModelSelectionBehavior behavior;
            if ((behavior = d as TextBoxSimulationModelSelectionBehavior) != null)
            {
                behavior.SimulationComponentNameChanged();
            }
        }

        public String SimulationComponentName
        {
            get { return (String) GetValue(SimulationComponentNameProperty); }
            set { SetValue(SimulationComponentNameProperty, value); }
        }

        private void SimulationComponentNameChanged()
        {
            // Does nothing when either the name or the text is empty.
            if (!String.IsNullOrEmpty(SimulationComponentName) && !String.IsNullOrEmpty(AssociatedObject.Text))
            {
                // The pattern needs a non-word character on each side of the escaped name. Because
                // of this, a name at the very start or end of the text is not found.
                var match = Regex.Match(AssociatedObject.Text, @"\W" + Regex.Escape(SimulationComponentName) + @"\W", RegexOptions.IgnoreCase);
                // Adding 1 skips the leading delimiter. For example, in "X R1 Y" with the name
                // "r1", the match starts at 1, so pos is 2 and "R1" is selected.
                var pos = match.Success ? match.Index + 1 : -1;
                var len = SimulationComponentName.Length;

                if (pos > -1 && pos < AssociatedObject.Text.Length && len > 0)
                {
                    AssociatedObject.Focus();
                    AssociatedObject.Select(pos, len);
                    // Scrolls to the line that holds the start of the selection, so matches in
                    // multi-line text become visible.
                    AssociatedObject.ScrollToLine(AssociatedObject.GetLineIndexFromCharacterIndex(AssociatedObject.SelectionStart));
                }                
            }
        }
    }
}
