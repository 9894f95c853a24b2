using System.ComponentModel;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>A properties group is placed in the view tree by its path, as the layout providers create it.</summary>
    public abstract partial class PropertiesGroup : IViewModel
    {
        // The group's content is fixed when it is made, so it never tells of a change.
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { } remove { } }

        public string ViewId => FullViewPath?.Substring(FullViewPath.LastIndexOf(ViewModelPath.Separator) + 1);

        IViewModel IViewModel.ParentViewModel => null;
    }
}
