using System.Windows.Controls;

using Melnotro.VersionControl.Contracts.Interfaces.Views;

namespace Melnotro.VersionControl.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ImportToVcsView.xaml
    /// </summary>
    public partial class ImportToVcsView : UserControl, IImportToVcsView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportToVcsView" /> class.
        /// </summary>
        public ImportToVcsView()
        {
            // Builds the view from its XAML; the view model is supplied through DataContext.
            this.InitializeComponent();
        }
        #endregion
    }
}
