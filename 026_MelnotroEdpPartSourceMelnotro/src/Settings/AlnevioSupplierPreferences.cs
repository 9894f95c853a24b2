using System.Collections.Generic;
using System.Linq;
using Melnotro.Alnevio.Dto;
using Melnotro.Edp.PartSource.Melnotro.Preferences;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders.Preferences;

namespace Melnotro.Edp.PartSource.Melnotro.Settings
{
    /// <summary>
    /// The user's supplier, location and currency preference of the Alnevio part source, kept in a
    /// preference repository. Preference is null until Load has run; it stays the same object
    /// afterwards, so edits made on it are what Save stores.
    /// </summary>
    public class AlnevioSupplierPreferences
    {
        private readonly AlnevioPreferenceManagerNew manager;

        public AlnevioSupplierPreferences(IPreferenceRepository repository)
        {
            manager = new AlnevioPreferenceManagerNew(repository);
        }

        public AlnevioPreference Preference { get; private set; }

        public void Load()
        {
            Preference = manager.GetPreferences();
        }

        public void Save()
        {
            if (Preference != null)
            {
                manager.SavePreference();
            }
        }
    }

    /// <summary>
    /// Copies of preference lists, so that edits on one list leave the other untouched.
    /// </summary>
    public static class PreferenceListExtensions
    {
        public static List<LocationOrder> Clone(this IEnumerable<LocationOrder> source)
        {
            return source.Select(l => new LocationOrder { Id = l.Id, LocationName = l.LocationName, Order = l.Order, Enabled = l.Enabled }).ToList();
        }

        public static List<CurrencyOrder> Clone(this IEnumerable<CurrencyOrder> source)
        {
            return source.Select(c => new CurrencyOrder { CurrencyCode = c.CurrencyCode, Order = c.Order, Enabled = c.Enabled }).ToList();
        }

        public static List<Supplier> Clone(this IEnumerable<Supplier> source)
        {
            return source.Select(s => new Supplier { SupId = s.SupId, SupName = s.SupName, IsPreferred = s.IsPreferred, Aliases = s.Aliases?.ToList() }).ToList();
        }
    }
}
