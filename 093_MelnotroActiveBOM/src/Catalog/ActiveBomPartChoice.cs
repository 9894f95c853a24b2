/*
 * Adds a choice type, a rank, pinning, a priority and a lost flag to the base part choice. It
 * serialises the choice to and from a flat parameter list. ExportTo writes the keys that
 * ImportFrom reads, so a choice survives a round trip, and price breaks are stored as numbered
 * Q/P/L keys. Update refreshes the sourcing data from another choice but keeps this choice's rank,
 * pin and priority. Equality and hashing both go through
 * ActiveBomPartChoiceEqualityComparer.Default, which keeps the two consistent for dictionaries and
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class ActiveBomPartChoice : BomPartChoice, IActiveBomPartChoice, IEquatable<IActiveBomPartChoice>
    {
        private BomPartChoiceType partChoiceType;

        public ActiveBomPartChoice(BomPartChoiceType partChoiceType)
        {
            this.partChoiceType = partChoiceType;
            // Only this constructor sets Rank to NoRank; the parameterless one leaves Rank at 0
            // and the type at its default.
            Rank = (int)BomPartChoiceRank.NoRank;
        }

        public ActiveBomPartChoice()
        {
        }

        public BomPartChoiceType PartChoiceType
        {
            get { return partChoiceType; }
            private set { partChoiceType = value; }
        }

        public int Rank { get; set; }

        public bool Pinned { get; set; }

        public uint Priority { get; set; }

        public bool Lost { get; set; }

        /// <summary>
        /// The local values are saved first because CopyFrom overwrites Rank, Pinned and Priority.
        /// PartChoiceType, Lost and the base data do come from partChoice.
        /// </summary>
        public void Update(IActiveBomPartChoice partChoice)
        {
            var rank = Rank;
            var pinned = Pinned;
            var priority = Priority;

            CopyFrom(partChoice);
            Rank = rank;
            Pinned = pinned;
            Priority = priority;
        }

        public void ImportFrom(IParameterList parameters)
        {
            // The boolean flags are read in order, so a later flag wins. An explicit
            // PartChoiceType key, when present, overrides all of them, and if none is present the
            // current type stays.
            if (parameters.Get("Automatic", false))
            {
                PartChoiceType = BomPartChoiceType.Automatic;
            }

            if (parameters.Get("Manual", false))
            {
                PartChoiceType = BomPartChoiceType.Manual;
            }

            if (parameters.Get("ManualExisting", false))
            {
                PartChoiceType = BomPartChoiceType.ManualExisting;
            }
            if (parameters.TryGet("PartChoiceType", out BomPartChoiceType partChoiceType))
            {
                PartChoiceType = partChoiceType;
            }
            Manufacturer = parameters.Get("Manufacturer", "");
            // The aliases are split on '¦', with '"' as the quote character, which mirrors the
            // joining done in ExportTo.
            ManufacturerAliases = parameters.Get("ManufacturerAliases", "").SplitQuoted('¦', '"').ToList(); 

            ManufacturerPartNo = parameters.Get("ManufacturerPartNo", "");
            Supplier = parameters.Get("Supplier", "");
            SupplierPartNo = parameters.Get("SupplierPartNo", "");
            Description = parameters.Get("Description", "");
            Rank = parameters.Get("Rank", 0);

            SupplierSource = parameters.Get("SupplierSource", "");

            ProviderName = parameters.Get("ProviderName", "");
            ProviderGuid = parameters.Get("ProviderGuid", "");

            AvailableQuantity = parameters.Get("AvailableQuantity", 0);
            BestUnitPrice = parameters.Get("BestUnitPrice", 0.0);
            Currency = parameters.Get("Currency", "");
            ProductPhotoUrl = parameters.Get("ProductPhotoUrl", "");


            LifecycleStatusId = parameters.Get("LifecycleStatusId", BomLifecycleStatusId.Unknown);
            LifecycleStatus = parameters.Get("LifecycleStatus", "");
            ManufacturerPackaging = parameters.Get("ManufacturerPackaging", "");
            SupplierPackaging = parameters.Get("SupplierPackaging", "");
            Pinned = parameters.Get("Pinned", false);
            // Priority is read only for pinned choices; an unpinned choice always gets 0.
            Priority = Pinned ? parameters.Get("Priority", 0u) : 0u;
            LastUpdated = parameters.Get("LastUpdated", "");
            // The timestamp is stored as an OLE Automation date double; without the key,
            // LastUpdatedAt keeps its previous value.
            if (parameters.TryGet("LastUpdatedAt", out double updatedAt))
            {
                LastUpdatedAt = updatedAt.ToDateTime();
            }
            VaultRank = parameters.GetNullable<int>("VaultRank");
            // The breaks are cleared first, so a list without PriceCount leaves the choice with no
            // price breaks.
            PriceBreak.Clear();
            if (parameters.TryGet("PriceCount", out int priceCount))
            {
                var priceBreaks = new List<IBomPriceBreak>();
                // The keys are 1-based. For example, PriceCount=2, Q1=100/P1=0.5 and Q2=10/P2=0.8
                // build two breaks, and they are stored sorted by quantity as 10 then 100.
                for (var i = 1; i <= priceCount; i++)
                {
                    var priceBreak = ActiveBomCatalog.Factory.CreatePriceBreak(parameters.Get($"Q{i}", 0),
                        parameters.Get($"P{i}", 0.0), parameters.Get($"L{i}", (string)null));
                    priceBreaks.Add(priceBreak);
                }
                PriceBreak.Assign(priceBreaks.OrderBy(pb => pb.Quantity));
            }
        }

        public void ExportTo(IParameterList parameters)
        {
            parameters.Set("PartChoiceType", PartChoiceType);
            parameters.Set("SupplierSource", SupplierSource);
            parameters.Set("Manufacturer", Manufacturer);
            // Each alias goes through QuoteIfNeeded with the same quote and separator that
            // ImportFrom splits on, so an alias that contains '¦' survives.
            parameters.Set("ManufacturerAliases", string.Join('¦'.ToString(), ManufacturerAliases.Select(m => m.QuoteIfNeeded('"', '¦'))));
            parameters.Set("ManufacturerPartNo", ManufacturerPartNo);
            parameters.Set("Supplier", Supplier);
            parameters.Set("SupplierPartNo", SupplierPartNo);

            parameters.Set("ProviderName", ProviderName);
            parameters.Set("ProviderGuid", ProviderGuid);

            // CR and LF are removed from the description, so a multi-line text comes back as a
            // single line.
            parameters.Set("Description", Description?.Replace("\r", "").Replace("\n", ""));
            parameters.Set("Rank", Rank);

            parameters.Set("AvailableQuantity", AvailableQuantity);
            parameters.Set("BestUnitPrice", BestUnitPrice);
            parameters.Set("Currency", Currency);
            parameters.Set("ProductPhotoUrl", ProductPhotoUrl);
            parameters.Set("ManufacturerPackaging", ManufacturerPackaging);
            parameters.Set("SupplierPackaging", SupplierPackaging);
            // The lifecycle keys are skipped when Unknown, because ImportFrom defaults
            // LifecycleStatusId to Unknown anyway.
            if (LifecycleStatusId != BomLifecycleStatusId.Unknown)
            {
                parameters.Set("LifecycleStatusId", LifecycleStatusId);
                parameters.Set("LifecycleStatus", LifecycleStatus);
            }
            // Pinned and Priority are written only when pinned, which matches ImportFrom reading
            // Priority only for pinned choices.
            if (Pinned)
            {
                parameters.Set("Pinned", Pinned);
                parameters.Set("Priority", Priority);
            }
            if (LastUpdatedAt.HasValue)
            {
                parameters.Set("LastUpdatedAt", LastUpdatedAt.Value.ToOADate());
            }
            parameters.Set("LastUpdated", LastUpdated);
            if (VaultRank.HasValue)
            {
                parameters.Set("VaultRank", VaultRank.Value);

            }
            parameters.Set("PriceCount", PriceBreak.Count);
            // The counter gives the keys 1-based numbers in the collection's current order, the
            // same scheme that ImportFrom reads.
            var i = 0;

            foreach (var pb in PriceBreak)
            {
                i++;
                parameters.Set($"P{i}", pb.UnitPrice);
                parameters.Set($"Q{i}", pb.Quantity);
                parameters.Set($"L{i}", pb.Location);
            }


        }

        /// <summary>
        /// The base part copies the shared sourcing data, and the lines below copy the fields this
        /// class adds, including Lost, which Update does not preserve.
        /// </summary>
        public void Assign(IActiveBomPartChoice other)
        {
            base.Assign(other);
            PartChoiceType = other.PartChoiceType;
            Rank = other.Rank;
            Pinned = other.Pinned;
            Priority = other.Priority;
            Lost = other.Lost;
        }

        public void CopyFrom(IActiveBomPartChoice source)
        {
            Assign(source);
        }

        public void CopyTo(IActiveBomPartChoice destination)
        {
            destination.AsCopyable().Assign(this);
        }

        bool IEquatable<IActiveBomPartChoice>.Equals(IActiveBomPartChoice other)
        {
            return EqualityComparer.Equals(this, other);
        }

        public override bool Equals(object other)
        {
            return EqualityComparer.Equals(this, other as IActiveBomPartChoice);
        }

        public override int GetHashCode()
        {
            return EqualityComparer.GetHashCode(this);
        }

        /// <summary>
        /// One shared comparer instance backs both Equals overloads and GetHashCode.
        /// </summary>
        private IEqualityComparer<IActiveBomPartChoice> EqualityComparer => ActiveBomPartChoiceEqualityComparer.Default;
    }

}
