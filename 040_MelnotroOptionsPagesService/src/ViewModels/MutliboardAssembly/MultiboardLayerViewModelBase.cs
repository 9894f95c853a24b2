using Melnotro.Controls.Wpf;
using Melnotro.OptionsPages.Service.Models.MultiboardAssembly;

namespace Melnotro.OptionsPages.Service.ViewModels.MutliboardAssembly
{
    /// <summary>
    /// A node of the multi-board assembly tree over its data; the caption starts as the data's name.
    /// </summary>
    public class MultiboardLayerViewModelBase : NotifyPropertyChangedBase, IMultiboardAssemblyTreeItemViewModel
    {
        private bool isExpanded;
        private bool isSelected;
        private string caption;

        public MultiboardLayerViewModelBase(MultiboardAssemblyDataBase data)
        {
            Data = data;
            caption = data.Name;
        }

        public MultiboardAssemblyDataBase Data { get; }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; OnPropertyChanged(); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged(); }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; OnPropertyChanged(); }
        }

        public bool IsLocked => Data.IsLocked;

        public bool IsVisible => Data.IsVisible;

        public string Id => Data.Id;

        public string ParentId => Data.ParentId;

        public ObservableItemsCollection<IMultiboardAssemblyTreeItemViewModel> Children { get; } = new ObservableItemsCollection<IMultiboardAssemblyTreeItemViewModel>();
    }

    public class MultiboardAssemblyViewModel : MultiboardLayerViewModelBase
    {
        public MultiboardAssemblyViewModel(MultiboardAssemblyData data) : base(data) { }
    }

    public class MultiboardSubAssemblyViewModel : MultiboardLayerViewModelBase
    {
        public MultiboardSubAssemblyViewModel(MultiboardSubAssemblyData data) : base(data) { }
    }

    public class MultiboardComponentViewModel : MultiboardLayerViewModelBase
    {
        public MultiboardComponentViewModel(MultiboardComponentData data) : base(data) { }
    }

    public class MultiboardStepFileViewModel : MultiboardLayerViewModelBase
    {
        public MultiboardStepFileViewModel(MultiboardStepFileData data) : base(data) { }
    }
}
