using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.BOM.Catalog.Updaters
{
    /// <summary>
    /// Collects the part choices found for each supply info during one supplier data update.
    /// </summary>
    public interface IPartChoiceCollector : IReadOnlyDictionary<IBomSupplyInfo, IEnumerable<IBomPartChoice>>
    {
        void AddPartChoices(IBomSupplyInfo supplyInfo, IEnumerable<IBomPartChoice> partChoices);
    }

    /// <summary>
    /// Updates a registered set of supply infos from one data source.
    /// </summary>
    public interface IBomSupplyInfoUpdater
    {
        void RegisterForUpdate(IBomSupplyInfo item);
        void RegisterForUpdate(IEnumerable<IBomSupplyInfo> items);
        Task<IAggregateUpdateResult> UpdateAsync(IPartChoiceCollector partChoiceCollector);
        Task<IAggregateUpdateResult> UpdateAsync(IPartChoiceCollector partChoiceCollector, CancellationToken cancellationToken);
        void Reset();
    }

    /// <summary>
    /// The set of updaters a catalog item registers with.
    /// </summary>
    public interface IBomSupplyInfoUpdaters
    {
        IBomSupplyInfoUpdater SupplierLinkUpdater { get; }
        IBomSupplyInfoUpdater ManufacturerLinkUpdater { get; }
        IBomSupplyInfoUpdater VaultPartChoiceUpdater { get; }
        IBomSupplyInfoUpdater VaultRevisionUpdater { get; }
        Task<IAggregateUpdateResult> UpdateAsync(CancellationToken cancellationToken);
    }

    /// <summary>
    /// The result of one update step: success or the error, and whether items changed.
    /// </summary>
    public interface IUpdateResult : IResult
    {
        bool ItemsChanged { get; }
    }
}
