/*
 * Maps each view mode to a filter string and raises change notifications for bindings. A mode with
 * no entry reads as "". The indexer setter stays silent when the value is unchanged. Assign and
 * ImportFrom raise a single "Item[]" notification after their bulk changes, and Clear raises none.
 * ExportTo names each parameter with the mode's enum string. ImportFrom maps every parameter name
 * back to a mode and merges into the existing entries without clearing them first.
 */
using Melnotro.ActiveBOM;
using Melnotro.BOM;
using System.Collections.Generic;

namespace Melnotro.ActiveBOM.Options
{
    public class GroupedFilterSet : NotifyPropertyChanged, IViewModeFilterSet
    {
        private readonly Dictionary<ActiveBomViewMode, string> dictionary =
            new Dictionary<ActiveBomViewMode, string>();
        
        public string this[ActiveBomViewMode key]
        {
            get
            {
                return !dictionary.TryGetValue(key, out var value) ? "" : value;
            }
            set
            {
                // A missing key never counts as equal, so storing "" for a new mode still adds it
                // and notifies.
                if (dictionary.TryGetValue(key, out var dicValue) && dicValue == value)
                {
                    return;
                }

                dictionary[key] = value;
                OnPropertyChangedCallerMember();
            }
        }

        public void Clear()
        {
            dictionary.Clear();
        }

        public bool TryGetValue(ActiveBomViewMode key, out string value)
        {
            return dictionary.TryGetValue(key, out value);
        }

        public IEnumerable<ActiveBomViewMode> Keys => dictionary.Keys;

        public void Assign(IViewModeFilterSet other)
        {
            dictionary.Clear();
            foreach (var key in other.Keys)
            {
                dictionary[key] = other[key];
            }
            // "Item[]" is the property name that binding listens on for indexer changes, so one
            // notification refreshes all modes.
            OnPropertyChanged("Item[]");
        }

        public void CopyFrom(IViewModeFilterSet source)
        {
            Assign(source);
        }

        public void CopyTo(IViewModeFilterSet destination)
        {
            destination.AsCopyable().Assign(this);
        }

        public void ExportTo(IParameterList destination)
        {
            foreach (var key in dictionary.Keys)
            {
                destination[key.ToEnumString()] = dictionary[key];
            }
        }

        public void ImportFrom(IParameterList source)
        {
            foreach (var key in source.Names)
            {
                dictionary[key.ToEnum<ActiveBomViewMode>()] = source.Get(key, "");
            }

            OnPropertyChanged("Item[]");
        }
    }
}
