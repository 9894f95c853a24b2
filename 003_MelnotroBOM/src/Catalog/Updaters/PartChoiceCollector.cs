using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Catalog.Updaters
{
    /// <summary>
    /// Specialized ConcurrentDictionary implementation to collect assigned IBomPartChoice instances.
    /// </summary>
    /// <remarks>
    /// This custom class is required because C# does not support multiple class inheritance. But two generic
    /// interfaces have to be implemented:
    ///     IReadOnlyDictionary TKey, TValue
    /// and 
    ///     IPartChoiceCollector
    /// the latter of which requires inheritance from our generic ConcurrentDictionary.
    /// </remarks>
    internal sealed class PartChoiceCollector : ConcurrentDictionary<IBomSupplyInfo, IEnumerable<IBomPartChoice>>, IPartChoiceCollector
    {
        /// <summary>
        /// Add IBomPartChoice instances to an IBomSupplyInfo instance.
        /// </summary>
        /// <param name="supplyInfo"></param>
        /// <param name="partChoices"></param>
        public void AddPartChoices(IBomSupplyInfo supplyInfo, IEnumerable<IBomPartChoice> partChoices)
        {
            // Several updaters write to the same collector concurrently. The first call stores the
            // sequence as given, and later calls wrap it in a lazy Concat/Distinct chain that is
            // evaluated only when read. For example, an empty base entry followed by {A,B} and
            // then {B,C} reads as {A,B,C}.
            AddOrUpdate(supplyInfo, partChoices, (si, pch) => pch.Concat(partChoices).Distinct());
        }
        #region IReadOnlyDictionary<IBomSupplyInfo,IEnumerable<IBomPartChoice>>
        /// <summary>
        /// This explicit implementation hands the ConcurrentDictionary key collection to callers
        /// that use the read-only dictionary interface.
        /// </summary>
        IEnumerable<IBomSupplyInfo> IReadOnlyDictionary<IBomSupplyInfo, IEnumerable<IBomPartChoice>>.Keys
        {
            get { return Keys; }
        }

        IEnumerable<IEnumerable<IBomPartChoice>> IReadOnlyDictionary<IBomSupplyInfo, IEnumerable<IBomPartChoice>>.Values
        {
            get { return Values; }
        }
        #endregion

    }
}
