/*
 * Combines several update results into one: the errors of the failed inputs go to the base
 * aggregate, and ItemsChanged is true if any input reports changed items.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Catalog.Updaters
{
    public class AggregateUpdateResult : AggregateResult, IAggregateUpdateResult
    {
        public bool ItemsChanged { get; private set; }

        public AggregateUpdateResult()
        {
        }

        public AggregateUpdateResult(IEnumerable<IUpdateResult> results)
            : base(results.Where(r => !r.Success).Select(r => r.Error))
        {
            ItemsChanged = results.Any(r => r.ItemsChanged);
        }

        public AggregateUpdateResult(IEnumerable<IAggregateUpdateResult> results)
            : base(results.Where(r => !r.Success).SelectMany(r => r.Errors))
        {
            ItemsChanged = results.Any(r => r.ItemsChanged);
        }

        /// <summary>
        /// Overrides the value the constructors computed; after the parameterless constructor it
        /// stays false until set here.
        /// </summary>
        public void SetItemsChangedValue(bool value)
        {
            ItemsChanged = value;
        }
    }
}
