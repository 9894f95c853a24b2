/*
 * A templated control that moves a two-way bound selection forward or back through a list. The
 * template must contain two buttons named PART_ButtonNext and PART_ButtonPrevious. OnApplyTemplate
 * gives each button a command whose can-execute check looks at where the selection sits in Items.
 * When Items or SelectedItem changes, both commands re-query that check, so the buttons enable and
 * disable as the position changes.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Button = System.Windows.Controls.Button;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.UI.Controls
{
    public class ItemsNavigator : UserControl
    {
        private Button buttonNext;
        private Button buttonPrevious;

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register(nameof(Items), typeof (IList), typeof (ItemsNavigator),
                new PropertyMetadata(null, OnItemsChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof (object), typeof (ItemsNavigator),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public static readonly DependencyProperty ShowItemAsTextProperty =
            DependencyProperty.Register(nameof(ShowItemAsText), typeof(bool), typeof(ItemsNavigator),
                new PropertyMetadata(false));

        public static readonly DependencyProperty AlwaysVisibleProperty =
            DependencyProperty.Register(nameof(AlwaysVisible), typeof (bool), typeof (ItemsNavigator),
                new PropertyMetadata(false));

        static ItemsNavigator()
        {
            // Makes the control look up its default style by its own type, so its template comes
            // from a theme style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ItemsNavigator), new FrameworkPropertyMetadata(typeof(ItemsNavigator)));
        }

        private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ItemsNavigator)d).RaiseCanExecuteChanged();
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ItemsNavigator) d).RaiseCanExecuteChanged();
        }

        public IList Items
        {
            get { return (IList) GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool ShowItemAsText
        {
            get { return (bool) GetValue(ShowItemAsTextProperty); }
            set { SetValue(ShowItemAsTextProperty, value); }
        }

        public bool AlwaysVisible
        {
            get { return (bool) GetValue(AlwaysVisibleProperty); }
            set { SetValue(AlwaysVisibleProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            buttonNext = GetTemplateChild("PART_ButtonNext") as Button;
            // The template must supply a Button with this name, because the Command assignment
            // dereferences the result of the as-cast.
            buttonNext.Command = new SimpleCommand(NavigateToNext, CanNavigateToNext, false);

            buttonPrevious = GetTemplateChild("PART_ButtonPrevious") as Button;
            buttonPrevious.Command = new SimpleCommand(NavigateToPrevious, CanNavigateToPrevious, false);
        }

        private void NavigateToNext()
        {
            // Relies on CanNavigateToNext having held, so index + 1 is a valid position; e.g. with
            // 3 items and the first one selected, index 0 selects Items[1].
            int index = Items.IndexOf(SelectedItem);
            SelectedItem = Items[index + 1];
        }

        private bool CanNavigateToNext()
        {
            if (Items == null)
                return false;

            var index = Items.IndexOf(SelectedItem);
            // A selection that is not in the list gives -1 and disables Next; with 3 items and the
            // last one selected, 2 < 2 fails.
            return index >= 0 && index < Items.Count - 1;
        }

        private void NavigateToPrevious()
        {
            int index = Items.IndexOf(SelectedItem);
            SelectedItem = Items[index - 1];
        }

        private bool CanNavigateToPrevious()
        {
            if (Items == null)
                return false;

            int index = Items.IndexOf(SelectedItem);
            // False for the first item and for a selection that is not in the list (-1).
            return index > 0;
        }

        /// <summary>
        /// Property callbacks can fire before the template is applied, while both buttons are still
        /// null; the null-conditional calls skip them then.
        /// </summary>
        private void RaiseCanExecuteChanged()
        {
            (buttonNext?.Command as SimpleCommand)?.RaiseCanExecuteChanged();
            (buttonPrevious?.Command as SimpleCommand)?.RaiseCanExecuteChanged();
        }
    }
}
