/*
 * Code-behind for a dialog's OK section: OkCommand asks the DataContext's DialogViewModelBase to
 * confirm, shows its failure message in a message box if there is one, and otherwise sets
 * DialogResult on the enclosing Window so it closes. Padding defaults to DefaultPadding for this
 * control type.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core.Native;
using DevExpress.Mvvm;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.BOM.Common.UI.Dialogs.Core
{
    /// <summary>
    /// Interaction logic for DialogOkCancelSection.xaml
    /// </summary>
    public partial class DialogOkCancelSection : UserControl
    {
        static DialogOkCancelSection()
        {
            // Static property initializers run before this body, so DefaultPadding is already set
            // here although it is declared below; a Padding from XAML or a style still overrides
            // it.
            PaddingProperty.OverrideMetadata(typeof (DialogOkCancelSection),
                new FrameworkPropertyMetadata(DefaultPadding));
        }

        public static Thickness DefaultPadding { get; } = new Thickness(0, 11, 0, 4);

        public DialogOkCancelSection()
        {
            // Assigned before InitializeComponent so bindings in the loaded XAML find the command.
            OkCommand = new DelegateCommand(Ok);
            InitializeComponent();
        }

        private DialogViewModelBase ViewModel => this.DataContext as DialogViewModelBase;
        public System.Windows.Input.ICommand OkCommand { get; }

        private void Ok()
        {
            // Without a DialogViewModelBase as DataContext no validation happens and the dialog
            // closes directly.
            if (ViewModel != null)
            {
                bool succeeded;
                string failMessage;
                ViewModel.OnConfirming(out succeeded, out failMessage);
                if (!succeeded)
                {
                    // A failure with an empty message keeps the dialog open without any prompt.
                    if (!string.IsNullOrEmpty(failMessage))
                    {
                        MessageBox.Show(failMessage, ViewModel.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    }

                    return;
                }
            }

            // First throws if the control has no Window ancestor, and setting DialogResult throws
            // if that window was not opened with ShowDialog.
            var window = this.VisualParents().OfType<Window>().First();
            window.DialogResult = true; // This'll close the window
        }
    }
}
