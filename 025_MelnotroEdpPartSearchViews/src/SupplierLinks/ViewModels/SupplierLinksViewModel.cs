/*
 * Keeps an ordered, observable list of part-to-supplier links, one entry for each pair of a part
 * and one of its supply items. Create builds the list. AddParts appends only links not already
 * present, using a comparer on part data and supply source. ReorderItems moves an entry for
 * drag-and-drop, and DeleteSelectedItem removes the current selection. Items is null until Create
 * assigns it, and again after Reset.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels
{
    public class SupplierLinksViewModel : NotifyPropertyChangedBase
    {
        private static readonly SupplierLinksComparer ItemsComparer = new SupplierLinksComparer();

        /// <summary>
        /// Two links are equal when their part data and supply source are both equal. A link
        /// missing either value is unequal to every link, even itself, so Except never filters it
        /// out.
        /// </summary>
        private class SupplierLinksComparer : IEqualityComparer<ManufacturerSupplierLinkViewModel>
        {
            public bool Equals(ManufacturerSupplierLinkViewModel x, ManufacturerSupplierLinkViewModel y)
            {
                if (x?.Part?.Data == null)
                {
                    return false;
                }

                if (y?.Part?.Data == null)
                {
                    return false;
                }

                if (x.SupplyItem?.Data?.Source == null)
                {
                    return false;
                }

                if (y.SupplyItem?.Data?.Source == null)
                {
                    return false;
                }

                // The reference check comes after the null checks, so the same instance with
                // missing data still compares unequal.
                if (x == y)
                {
                    return true;
                }

                return x.Part.Data.Equals(y.Part.Data) && x.SupplyItem.Data.Source.Equals(y.SupplyItem.Data.Source);
            }

            public int GetHashCode(ManufacturerSupplierLinkViewModel obj)
            {
                // Multiplication binds tighter than XOR, so this is (partHash*397) ^ sourceHash; a
                // missing value contributes 0.
                return (obj.Part?.Data != null ? obj.Part.Data.GetHashCode() : 0) * 397 ^ (obj.SupplyItem?.Data?.Source != null ? obj.SupplyItem.Data.Source.GetHashCode() : 0);
            }
        }

        private bool isLoading;
        public bool IsLoading {
            get { return isLoading; }
            set { Set(ref isLoading, value); }
        }

        private bool isSelectable;
        public bool IsSelectable
        {
            get { return isSelectable; }
            set { Set(ref isSelectable, value); }
        }

        private ManufacturerSupplierLinkViewModel selectedItem;

        public ManufacturerSupplierLinkViewModel SelectedItem {
            get { return selectedItem; }
            set { Set(ref selectedItem, value); }
        }

        private ObservableCollectionEx<ManufacturerSupplierLinkViewModel> items;
        public ObservableCollectionEx<ManufacturerSupplierLinkViewModel> Items
        {
            get { return items; }
            protected set { Set(ref items, value); }
        }

        public static SupplierLinksViewModel Create(IEnumerable<ManufacturerPart> manufacturerParts)
        {
            var items = new ObservableCollectionEx<ManufacturerSupplierLinkViewModel>(CreateItems(manufacturerParts)); 
            return new SupplierLinksViewModel
            {
                Items = items,
            };
        }

        public void ReorderItems(object source, object destination)
        {
            // Positions are found by reference identity, not by the comparer.
            var sourceIndex = Items.FindIndex(item => item == source);
            var destinationIndex = Items.FindIndex(item => item == destination);

            // Moving down: insert after the destination, then remove at the old index, which the
            // insertion did not shift. Example: [A,B,C,D] moving A onto C gives [A,B,C,A,D] and
            // then [B,C,A,D]. Both edits run inside DeclareSuppressChangeEventsBlock.
            if (sourceIndex < destinationIndex)
            {
                using (Items.DeclareSuppressChangeEventsBlock())
                {
                    Items.Insert(destinationIndex + 1, (ManufacturerSupplierLinkViewModel)source);
                    Items.RemoveAt(sourceIndex);
                }
            }
            else
            {
                // Moving up or in place: inserting at the destination shifts the source one slot
                // right, so its copy is removed at sourceIndex+1. Example: D onto B gives
                // [A,D,B,C,D] and then [A,D,B,C]. The same index leaves the list unchanged.
                var collectionSourceIndex = sourceIndex + 1;
                if (Items.Count + 1 > collectionSourceIndex)
                {
                    Items.Insert(destinationIndex, (ManufacturerSupplierLinkViewModel)source);
                    Items.RemoveAt(collectionSourceIndex);
                }
            }
        }

        public virtual void Reset()
        {
            // Writes the field directly rather than through the Items setter.
            items = null;
        }

        public void AddParts(IEnumerable<ManufacturerPart> manufacturerParts)
        {
            // Except also drops duplicates among the new links, as judged by the comparer;
            // AddRange runs only when something remains.
            var newItems = CreateItems(manufacturerParts).Except(Items, ItemsComparer).ToList();
            if (newItems.Count > 0)
            {
                Items.AddRange(newItems);
            }
        }

        public void DeleteSelectedItem()
        {
            // Contains and Remove use the collection's default equality, not ItemsComparer.
            if (selectedItem != null && Items.Contains(selectedItem))
            {
                Items.Remove(selectedItem);
            }
        }

        private static IEnumerable<ManufacturerSupplierLinkViewModel> CreateItems(IEnumerable<ManufacturerPart> parts)
        {
            // A part with two supply items yields two links; a part with none yields nothing. The
            // sequence is lazy until a caller enumerates it.
            return Convert(parts).SelectMany(part => part.SupplyItems.Select(item => new ManufacturerSupplierLinkViewModel(part, item)));
        }

        private static IEnumerable<ManufacturerPartViewModel> Convert(IEnumerable<ManufacturerPart> manufacturerParts)
        {
            return manufacturerParts.Select(ManufacturerPartViewModel.Create);
        }
    }
}
