using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Supplier = Melnotro.Alnevio.Dto.Supplier;
using Melnotro.Edp.PartSource.Melnotro.Exceptions;
using Melnotro.Edp.PartSource.Melnotro.Preferences;
using Melnotro.Edp.PartSource.Melnotro.SearchManager;
using Melnotro.Edp.PartSource.Melnotro.Settings;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.AttrbiuteFilters;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using Xunit;

namespace EdpSources.Tests
{
    /// <summary>Part search, supplier offers and part source of the Alnevio provider (026 over 008) against the stand-in.</summary>
    public class AlnevioSearchTests : IClassFixture<AlnevioFixture>
    {
        private readonly AlnevioFixture server;
        private readonly AlnevioPreference preference = new AlnevioPreference
        {
            SelectedSuppliers = new List<Supplier> { new Supplier { SupId = 1, SupName = "DigiKey" }, new Supplier { SupId = 2, SupName = "Mouser" } },
            OrderedLocations = new List<LocationOrder>
            {
                new LocationOrder { Id = 2, LocationName = "Europe", Order = 0, Enabled = true },
                new LocationOrder { Id = 1, LocationName = "United States", Order = 1, Enabled = true }
            },
            OrderedCurrencies = new List<CurrencyOrder> { new CurrencyOrder { CurrencyCode = "EUR", Order = 0, Enabled = true }, new CurrencyOrder { CurrencyCode = "USD", Order = 1, Enabled = true } }
        };

        public AlnevioSearchTests(AlnevioFixture server)
        {
            this.server = server;
        }

        private AlnevioSearchManager Manager() => new AlnevioSearchManager(server.Client, () => preference);

        [Fact]
        public void SearchByText_FindsPartsWithAllWordsAndSuggestsTheBestMatch()
        {
            var result = Manager().SearchAsync(new SearchRequest { SearchData = "resistor 0603" }, CancellationToken.None).Result;

            Assert.Equal(3, result.TotalFound);
            Assert.Equal(new[] { "ERJ-3EKF1002V", "RC0603FR-0710KL", "RC0603FR-074K7L" }, result.ManufacturerParts.Select(p => p.PartNumber).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal("RC0603FR-0710KL", result.SearchSuggestion);
            var part = result.ManufacturerParts.Single(p => p.Id == "1001");
            Assert.Equal("Resistors", part.Category.Name);
            Assert.Equal("Thick film resistor 10 kOhm 1% 0603", part.Description);
            Assert.Equal(ManufacturerLifecycleStatusId.Production, part.LifecycleStatusId);
        }

        [Fact]
        public void SearchByParameters_KeepsPartsInTheSelectedRangeAndReturnsFacets()
        {
            var request = new FacetedSearchRequest
            {
                SearchData = "resistor",
                AttributeFilters = new[] { new SelectedAttributeFilter { Id = "Resistance", ValuesSet = new AttributeFilterValuesSet { IsRangeSelected = true, RangeStart = "5k", RangeEnd = "20k" } } }
            };

            var result = Manager().FacetedSearchAsync(request, CancellationToken.None).Result;

            Assert.Equal(new[] { "1001", "1003" }, result.ManufacturerParts.Select(p => p.Id).OrderBy(i => i));
            var resistance = result.AttributeFilters.Single(f => f.Id == "Resistance");
            Assert.True(resistance.IsRange);
            Assert.Equal(10000m, Assert.Single(resistance.Values).RealValue);
            Assert.Equal(2, result.CategoriesCounts["Resistors"]);
        }

        [Fact]
        public void SupplierParts_ComeFromSelectedSuppliersWithPricesAndStockOfThePreferredLocation()
        {
            var part = new ManufacturerPart { Id = "1001", ProviderInfo = AlnevioSearchManager.PartProviderInfo, Manufacturer = "Yageo", PartNumber = "RC0603FR-0710KL" };
            var request = BatchSupplierPartsRequest.FromManufacturerParts(new[] { part });
            request.Options.Add(Options.IncludeSupplierParts);
            preference.SelectedSuppliers.RemoveAt(1);

            var links = Manager().GetSupplierPartsAsync(request, CancellationToken.None).Result.SupplierParts[new PartDescriptor(part)];

            var digiKey = Assert.Single(links);
            Assert.Equal("311-10.0KHRCT-ND", digiKey.SupplierPartNumber);
            Assert.Equal("EUR", digiKey.Currency);
            Assert.Equal(0.09m, Assert.Single(digiKey.PriceBreaks).Price);
            Assert.Equal(1200m, Assert.Single(digiKey.Stocks).Quantity);
            Assert.Equal(5000, digiKey.AvailableQuantity);
        }

        [Fact]
        public void SupplierPrices_SkipDisabledLocationsAndCurrencies()
        {
            preference.OrderedLocations[0].Enabled = false;
            preference.OrderedCurrencies[0].Enabled = false;
            var part = new ManufacturerPart { Id = "1001", ProviderInfo = AlnevioSearchManager.PartProviderInfo };
            var request = BatchSupplierPartsRequest.FromManufacturerParts(new[] { part });
            request.Options.Add(Options.IncludeSupplierParts);

            var links = Manager().GetSupplierPartsAsync(request, CancellationToken.None).Result.SupplierParts[new PartDescriptor(part)];

            var digiKey = links.Single(l => l.SupplierName == "DigiKey");
            Assert.Equal("USD", digiKey.Currency);
            Assert.Equal(new[] { 1, 100 }, digiKey.PriceBreaks.Select(p => p.Quantity));
            Assert.Equal("United States", Assert.Single(digiKey.Stocks).Location);
        }

        [Fact]
        public void PartSource_ReadsPartsByNumberIntoSupplyChainParts()
        {
            var request = BatchPartsRequest.CreateFromMpns(AlnevioSearchManager.PartProviderInfo, new Dictionary<string, string> { { "Yageo", "RC0603FR-0710KL" }, { "Murata", "GRM188R71C104KA01D" } });
            request.Options.Add(Options.IncludeSupplierParts);

            var result = Manager().GetBatchAsync(request, CancellationToken.None).Result;

            var resistor = Assert.Single(result.Results[new PartDescriptor("Yageo", "RC0603FR-0710KL")].ManufacturerParts);
            Assert.Equal("10 kOhm", resistor.Parameters.Single(p => p.Name == "Resistance").ValueText);
            Assert.Equal(new[] { "DigiKey", "Mouser" }, resistor.SupplierLinks.Select(l => l.SupplierName));
            var capacitor = Assert.Single(result.Results[new PartDescriptor("Murata", "GRM188R71C104KA01D")].ManufacturerParts);
            Assert.Empty(capacitor.SupplierLinks);
        }

        [Fact]
        public void PartSource_PartNumberTooShortToSend_LeavesTheNextPartItsOwnResult()
        {
            var request = BatchPartsRequest.CreateFromMpns(AlnevioSearchManager.PartProviderInfo, new Dictionary<string, string> { { "Vishay", "R" }, { "Yageo", "RC0603FR-0710KL" } });

            var result = Manager().GetBatchAsync(request, CancellationToken.None).Result;

            Assert.False(result.Results.ContainsKey(new PartDescriptor("Vishay", "R")));
            Assert.Equal("1001", Assert.Single(result.Results[new PartDescriptor("Yageo", "RC0603FR-0710KL")].ManufacturerParts).Id);
        }

        [Fact]
        public void PartByNumber_TotalFoundCountsTheFoundParts()
        {
            var request = PartsRequest.CreateFromMpn(AlnevioSearchManager.PartProviderInfo, "Yageo", "RC0603FR");

            var result = Manager().GetAsync(request, CancellationToken.None).Result;

            Assert.Equal(2, result.ManufacturerParts.Count);
            Assert.Equal(2, result.TotalFound);
        }

        [Fact]
        public void RejectedRequest_IsReportedAsInvalidRequest()
        {
            var request = AlternativesRequest.Create(AlnevioSearchManager.PartProviderInfo, "999", 5);

            var error = Assert.Throws<AggregateException>(() => Manager().GetAlternativesAsync(request, CancellationToken.None).Result);

            Assert.IsType<InvalidRequestException>(error.InnerException);
            Assert.Contains("No component 999", error.InnerException.Message);
        }

        // Paging a search from a copy of its request: the copy searches with the same in-stock flag,
        // metadata and options.
        [Fact]
        public void SearchRequest_CloneKeepsTheInStockFlagMetadataAndOptions()
        {
            var request = new SearchRequest { SearchData = "resistor 0603", InStock = true, Metadata = new Dictionary<string, string> { ["origin"] = "part search" } };
            request.Options.Add("custom");

            var clone = (SearchRequest)request.Clone();

            Assert.True(clone.InStock);
            Assert.Equal("part search", clone.Metadata["origin"]);
            Assert.Contains("custom", clone.Options);
        }
    }
}
