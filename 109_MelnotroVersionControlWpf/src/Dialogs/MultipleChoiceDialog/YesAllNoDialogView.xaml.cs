/*
 * Code-behind for the yes/all/no prompt's view. It only loads its XAML, and the YesAllNo dialog
 * receives it through IYesAllNoDialogView.
 */
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.Views;
using System.Windows.Controls;

namespace Melnotro.VersionControl.Wpf.Dialogs.MultipleChoiceDialog
{
    /// <summary>
    /// Interaction logic for YesAllNoDialogView.xaml
    /// </summary>
    public partial class YesAllNoDialogView : UserControl, IYesAllNoDialogView
    {
        public YesAllNoDialogView()
        {
            InitializeComponent();
        }
    }
}
