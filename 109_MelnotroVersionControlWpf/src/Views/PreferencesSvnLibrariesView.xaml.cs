using Melnotro.VersionControl.Contracts.Interfaces;

namespace Melnotro.VersionControl.Wpf.Views
{
    /// <summary>
    /// Interaction logic for PreferencesSvnLibrariesView.xaml.
    /// </summary>
    public partial class PreferencesSvnLibrariesView : PreferencesBaseView, IPreferencesSvnLibrariesView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesSvnLibrariesView" /> class.
        /// </summary>
        public PreferencesSvnLibrariesView(IPreferencesSvnLibrariesViewModel viewModel) : base(viewModel)
        {
            // The base class receives the view model and handles the shared preferences page
            // behaviour.
            this.InitializeComponent();
        }
        #endregion
    }
}
