/*
 * Code-behind for the document editor dialog view, a DIView whose constructor only loads its
 * markup through InitializeComponent.
 */
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.Views
{
    /// <summary>
    /// Interaction logic for DocumentEditorDialogView.xaml
    /// </summary>
    public partial class DocumentEditorDialogView : DIView
    {
        public DocumentEditorDialogView()
        {
            InitializeComponent();
        }
    }
}
