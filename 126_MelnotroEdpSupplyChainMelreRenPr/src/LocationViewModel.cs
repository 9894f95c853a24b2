/*
 * Wraps a LocationOrder as a bindable list row. It exposes the location name and passes Order and
 * Enabled edits straight through to the wrapped object, so every change lands in that object
 * itself.
 */
using System;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSource.Melnotro.Settings;

namespace Melnotro.Edp.SupplyChain.MelreRen.Preferences.ViewModels
{
    public class LocationViewModel : NotifyPropertyChangedBase
    {
        public LocationViewModel(LocationOrder location)
        {
            Location = location;
        }

        public LocationOrder Location { get; }

        public string LocationName => Location.LocationName;

        public Int32 Order
        {
            get => Location.Order;
            set
            {
                // Writes and notifies only when the value differs, so setting the same Order again
                // raises no change.
                if (Location.Order != value)
                {
                    Location.Order = value;
                    OnPropertyChanged(nameof(Order));
                }
            }
        }

        public Boolean Enabled
        {
            get => Location.Enabled;
            set
            {
                if (Location.Enabled != value)
                {
                    Location.Enabled = value;
                    OnPropertyChanged(nameof(Enabled));
                }
            }
        }

        /// <summary>
        /// Uses the location name as the text form of this row.
        /// </summary>
        public override String ToString()
        {
            return Location.LocationName;
        }
    }
}
