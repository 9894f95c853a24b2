/*
 * Modal dialog window driven by a DialogViewModelBase: ShowDialogFor makes the view model the
 * DataContext, sizes the window to its content and shows it, and on close the view model's
 * DialogClosed receives the DialogResult. The static constructor merges the dialog templates
 * dictionary, and an attached Sizable flag can be set on any element.
 */
using System;
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Themes;

namespace Melnotro.BOM.Common.UI.Dialogs.Core
{
    /// <summary>
    /// Interaction logic for DialogWindow.xaml
    /// </summary>
    public partial class DialogWindow
    {
        public static readonly DependencyProperty SizableProperty = DependencyProperty.RegisterAttached("Sizable",
            typeof(bool), typeof(DialogWindow), new PropertyMetadata(default(bool)));

        static DialogWindow()
        {
            // Runs once before the first DialogWindow is created, so the templates are merged
            // before any dialog loads its XAML.
            ThemeManager.MergedDictionary(ThemeManager.GetAssemblyDictionary("/Melnotro.BOM.Common.UI;component/Dialogs/DialogTemplates.xaml"));
        }

        public static void SetSizable(DependencyObject element, bool value)
        {
            element.SetValue(SizableProperty, value);
        }
        public static bool GetSizable(DependencyObject element)
        {
            // The property is registered with a bool default, so the null fallback only guards the
            // cast.
            return (bool)(element.GetValue(SizableProperty) ?? false);
        }

        public static bool? ShowDialogFor(DialogViewModelBase viewModel)
        {
            var win = new DialogWindow
            {
                DataContext = viewModel,
                SizeToContent = SizeToContent.WidthAndHeight
            };

            // Blocks until the window closes and returns true, false or null as left in
            // DialogResult.
            return win.ShowDialog();
        }

        public DialogWindow()
        {
            InitializeComponent();
        }

        private void DialogWindow_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Focuses the window only when it becomes visible, not when it is hidden.
            if ((bool) e.NewValue)
                this.Focus();
        }

        /// <summary>
        /// The hard cast requires the DataContext to still be a DialogViewModelBase when the window
        /// closes; anything else throws.
        /// </summary>
        private void DialogWindow_OnClosed(object sender, EventArgs e)
        {
            ((DialogViewModelBase) DataContext).DialogClosed(DialogResult);
        }
    }
}
