/*
 * Keeps an observable list of BOM sets. The add and remove methods edit that list in place. Assign
 * replaces its contents with the other object's items, which are the same instances and not
 * copies, and then raises a change notification for Items. CopyTo casts the destination to
 * ICopyable<IBomSetOptions>, so any destination passed in must implement that interface.
 */
using Melnotro.BOM;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melnotro.ActiveBOM.Options
{
    public class BomSetOptions : NotifyPropertyChanged, IBomSetOptions
    {
        public ObservableCollection<IBomSet> Items { get; }

        public void RemoveBomSet(IBomSet bomSet)
        {
            Items.Remove(bomSet);
        }

        public void AddNewBomSet(IBomSet bomSet)
        {
            Items.Add(bomSet);
        }

        public void RemoveBomSetByName(string bomSetName)
        {
            // Only the first set with a matching name is removed; if no set matches, nothing
            // changes.
            var bs = Items.FirstOrDefault(info => info.Name == bomSetName);
            if (bs is not null)
            {
                Items.Remove(bs);
            }
        }

        public BomSetOptions()
        {
            Items = new ObservableCollection<IBomSet>();
        }

        public void Assign(IBomSetOptions other)
        {
            Items.Clear();
            Items.AddRange(other.Items);
            OnPropertyChanged(nameof(Items));
        }

        public void CopyFrom(IBomSetOptions source)
        {
            Assign(source);
        }

        public void CopyTo(IBomSetOptions destination)
        {
            ((ICopyable<IBomSetOptions>)destination).Assign(this);
        }
    }
}
