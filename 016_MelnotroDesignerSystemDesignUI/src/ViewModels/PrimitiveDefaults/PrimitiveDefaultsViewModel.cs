/*
 * Groups the property editors of one kind of primitive under a caption and an icon, forming one
 * entry in the defaults list. The editors are shown grouped by each one's Group name. The entry
 * counts as modified when any of its editors is, and each IEditableObject call is passed on to
 * every editor in list order.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Data;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults.GenericProperties;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults
{
    public class PrimitiveDefaultsViewModel : BaseItemsViewModel<ViewModelBase>, IEditableObject
    {
        public string PrimitiveCaption { get; }
        public System.Uri PrimitiveImageSource { get; }

        private bool isSelected;

        public override bool IsModified => Items.Any(viewModel => viewModel.IsModified);

        public PrimitiveDefaultsViewModel(string caption, string imageSource, System.Collections.Generic.IEnumerable<ViewModelBase> propertiesViewModels)
        {
            PrimitiveCaption = caption;
            // The relative image path is resolved against the application's base directory, so
            // "./System/Buttons/Fill_x2.png" becomes an absolute file URI under that folder; the
            // Uri constructor throws if the combined string is not a valid absolute URI.
            PrimitiveImageSource = new System.Uri(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, imageSource), System.UriKind.Absolute);
            Items.AddRange(propertiesViewModels);
            ItemsView.Refresh();
        }


        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // The change is raised on every set, even when the value stays the same.
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        protected override ICollectionView GetDefaultView()
        {
            var collectionView = base.GetDefaultView();
            // nameof yields only the string "Group", so the object,object type arguments just let
            // the expression compile; the grouping reads the Group property of each item at run
            // time.
            collectionView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(PrimitiveDefaultPropertyViewModel<object,object>.Group)));
            return collectionView;
        }


        public void BeginEdit()
        {
            // Every editor must implement IEditableObject; for one that does not, the as cast
            // gives null and the call throws NullReferenceException.
            foreach (var viewModelBase in Items)
            {
                (viewModelBase as IEditableObject).BeginEdit();
            }
        }

        public void EndEdit()
        {
            foreach (var viewModelBase in Items)
            {
                (viewModelBase as IEditableObject).EndEdit();
            }
        }

        public void CancelEdit()
        {
            foreach (var viewModelBase in Items)
            {
                (viewModelBase as IEditableObject).CancelEdit();
            }
        }
    }
}
