using System.Windows.Controls;
using Melnotro.Designer.SystemDesign.UI.ViewModels;
using Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.UI.Views.PrimitiveDefaults
{
    // The view is built in code: it shows the shared primitive defaults view model (its data
    // templates come with the theme's resources).
    public class PrimitiveDefaultsView : UserControl
    {
        public PrimitiveDefaultsView()
        {
            DataContext = ViewModel;
            Content = new ContentControl { Content = ViewModel };
        }

        public PrimitivesDefaultsViewModel ViewModel => ViewModelLocator.PrimitivesDefaultsViewModel;
    }
}
