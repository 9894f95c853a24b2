/*
 * Wraps a CurrencyOrder as a bindable list row. It exposes the currency code and passes Order and
 * Enabled edits straight through to the wrapped object, so every change lands in that object
 * itself.
 */
using System;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSource.Melnotro.Settings;

namespace Melnotro.Edp.SupplyChain.MelreRen.Preferences.ViewModels
{
    public class CurrencyViewModel : NotifyPropertyChangedBase
    {
        public CurrencyViewModel(CurrencyOrder currency)
        {
            Currency = currency;
        }

        public CurrencyOrder Currency { get; }

        public string CurrencyCode => Currency.CurrencyCode;

        public Int32 Order
        {
            get => Currency.Order;
            set
            {
                // Writes and notifies only when the value differs, so setting the same Order again
                // raises no change.
                if (Currency.Order != value)
                {
                    Currency.Order = value;
                    OnPropertyChanged(nameof(Order));
                }
            }
        }

        public Boolean Enabled
        {
            get => Currency.Enabled;
            set
            {
                if (Currency.Enabled != value)
                {
                    Currency.Enabled = value;
                    OnPropertyChanged(nameof(Enabled));
                }
            }
        }

        /// <summary>
        /// Uses the currency code as the text form of this row.
        /// </summary>
        public override String ToString()
        {
            return Currency.CurrencyCode;
        }
    }
}
