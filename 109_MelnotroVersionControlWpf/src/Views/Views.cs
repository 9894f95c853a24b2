using System.Windows.Controls;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Interfaces.Views;

// The Version Control views whose XAML is not in the code base, in their plainest form: an
// empty page whose DataContext is its view model (dialogs set it on the views they host).
namespace Melnotro.VersionControl.Wpf.CustomControls
{
    /// <summary>A page of the Storage Manager's lower frame (history lists).</summary>
    public class StorageExplorerFrameBase : UserControl
    {
    }
}

namespace Melnotro.VersionControl.Wpf.Views
{
    /// <summary>A preferences page: drives its view model and shows it.</summary>
    public class PreferencesBaseView : UserControl
    {
        public PreferencesBaseView(IPreferencesViewModel viewModel)
        {
            DataContext = viewModel;
            viewModel.SetView(this);
        }
    }

    public class PreferencesVersionControlView : PreferencesBaseView, IPreferencesVersionControlView
    {
        public PreferencesVersionControlView(IPreferencesVersionControlViewModel viewModel) : base(viewModel)
        {
        }
    }

    public class PreferencesDesignRepositoriesView : PreferencesBaseView, IPreferencesDesignRepositoriesView
    {
        public PreferencesDesignRepositoriesView(IPreferencesDesignRepositoriesViewModel viewModel) : base(viewModel)
        {
        }
    }

    public class PreferencesLocalHistoryView : PreferencesBaseView, IPreferencesLocalHistoryView
    {
        public PreferencesLocalHistoryView(IPreferencesLocalHistoryViewModel viewModel) : base(viewModel)
        {
        }
    }

    public class EditCommentView : UserControl, IEditCommentView
    {
    }

    public class AddProjectToVcsView : UserControl, IAddProjectToVcsView
    {
    }

    public class CheckoutView : UserControl, ICheckoutView
    {
    }

    public class PurgeHistoryConfirmationView : UserControl, IPurgeHistoryConfirmationView
    {
    }

    public class LocalHistoryView : UserControl, ILocalHistoryView
    {
        public LocalHistoryView(ILocalHistoryViewModel viewModel)
        {
            DataContext = viewModel;
        }
    }

    // The parts of the views with code-behind that XAML would generate.
    public partial class CombinedHistoryView
    {
        private void InitializeComponent()
        {
        }
    }

    public partial class RevisionsHistoryView
    {
        private void InitializeComponent()
        {
        }
    }

    public partial class PreferencesSvnLibrariesView
    {
        private void InitializeComponent()
        {
        }
    }

    public partial class ImportToVcsView
    {
        private void InitializeComponent()
        {
        }
    }

    public partial class StorageManagerView
    {
        private void InitializeComponent()
        {
        }
    }

    public partial class LocalHistoryDialog
    {
        private void InitializeComponent()
        {
        }
    }

    public partial class QueryLabelView
    {
        private System.Windows.Controls.Button OKButton;

        private void InitializeComponent()
        {
            OKButton = new System.Windows.Controls.Button { Content = "OK", IsDefault = true };
            Content = OKButton;
        }
    }
}
