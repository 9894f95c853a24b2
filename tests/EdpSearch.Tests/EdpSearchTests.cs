using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.PartSearch.Interfaces;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using Melnotro.Edp.PartSearch.Views.PartSearch.Converters;
using Melnotro.Edp.SupplyChain.MelreRen;
using Xunit;

namespace EdpSearch.Tests
{
    [Collection("Edp")]
    public class EdpSearchTests
    {
        private readonly EdpFixture fixture;

        public EdpSearchTests(EdpFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PartSearchPlugin_StartedByTheHost_CountsFoundPartsThatHaveModels()
        {
            fixture.Client.RegisterServer("Melnotro.Edp.PartSearch.Plugin", System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Melnotro.Edp.PartSearch.Plugin.dll"));

            // The host's own way to the part search (123): start the server, ask it for its manager.
            Assert.NotNull(EDP.Utils.GetPartSearchManager());
            var intro = PartSearchEntry.Instance.GetPredictedPartSearchResultCountAsync("resistor 0603").Result;

            Assert.True(intro.Success, intro.ErrorText);
            Assert.Equal(1, intro.CountWithModels);
        }

        [Fact]
        public void Units_ComeFromThePartDataServiceTheProgramIsSetTo()
        {
            fixture.Client.RegisterServer("Melnotro.Edp.PartSearch.Plugin", System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Melnotro.Edp.PartSearch.Plugin.dll"));
            Assert.NotNull(EDP.Utils.GetPartSearchManager());

            // The part search views convert values through these units (025 over 024's units source, 022).
            Assert.True(SourceUnitsRepository.TryGetBaseUnit("2", out var unit));
            Assert.Equal("Ohm", unit.Name);
            Assert.Equal(1000, SourceUnitsRepository.GetAll()["2"].Conversion.Value);
        }

        [Fact]
        public void SupplyChain_GivesTheOffersOfThePreferredSuppliersWithPricesAndStock()
        {
            var part = new ManufacturerPart { Id = "1001", ProviderInfo = AlnevioPartProvider.ProviderInfo };
            var request = BatchSupplierPartsRequest.FromManufacturerParts(new[] { part });
            request.Options.Add(Options.IncludeSupplierParts);

            var offers = ((ISupplierPartManager)SupplyChainEntry.Instance.PartManager).GetSupplierParts(request).SupplierParts[new PartDescriptor(part)];

            Assert.Equal(new[] { "DigiKey", "Mouser" }, offers.Select(o => o.SupplierName).OrderBy(n => n));
            var digiKey = offers.Single(o => o.SupplierName == "DigiKey");
            Assert.Equal(new[] { 0.10m, 0.02m }, digiKey.PriceBreaks.Select(b => b.Price));
            Assert.Equal(5000, digiKey.AvailableQuantity);
            Assert.Equal(0, offers.Single(o => o.SupplierName == "Mouser").AvailableQuantity);
        }

        [Fact]
        public void PortalConnection_GivesTheVaultsThePortalSessionOnlyWhereThePreferencesAllowThePortal()
        {
            var supplyChain = (IPortalConnectionObserver)SupplyChainEntry.Instance;
            try
            {
                fixture.Options.Set("NetworkActivity", "eAllowedNetworkAreaMelnotroPortal", "False");
                supplyChain.OnPortalConnectionUpdated(true);
                Assert.Null(Config.Vaults.LiveSessionId);

                fixture.Options.Set("NetworkActivity", "eAllowedNetworkAreaMelnotroPortal", "True");
                supplyChain.OnPortalConnectionUpdated(true);
                Assert.Equal(fixture.Client.GetDXPMelnotroPortal().PortalSessionHandle(), Config.Vaults.LiveSessionId);
            }
            finally
            {
                supplyChain.OnPortalConnectionUpdated(false);
            }
        }

        [Fact]
        public void Alternatives_ComeThroughTheSupplyChainFromThePartsProvider_BestMatchFirst()
        {
            // What the part search's alternatives view model loads; its rows (AlternativeViewModel)
            // take the WPF application's dispatcher when first used, which Mono cannot load.
            var request = AlternativesRequest.Create(AlnevioPartProvider.ProviderInfo, "1001", 5);

            var result = SupplyChainEntry.Instance.PartManager.GetAlternatives(request);

            Assert.Equal(new[] { "ERJ-3EKF1002V", "RC0603FR-074K7L" }, result.Parts.Select(p => p.PartNumber));
            Assert.Equal(1.0, result.Parts[0].ConfidenceRate);
        }

        [Fact]
        public void ParameterGrouping_PutsTheUngroupedNamesIntoASourceGroupAlreadyNamedOther()
        {
            // The part search groups a part's parameters by the groups the search sent; a sent
            // group named "Other" holds Resistance, so Tolerance is left over for "Other".
            var groupingManager = typeof(ParameterGrouping).Assembly.GetType("Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid.GroupingManager");
            var part = new ManufacturerPart { Parameters = new List<Parameter> { new Parameter("Resistance", "10k"), new Parameter("Tolerance", "1%") } };
            var sent = new ParameterGrouping { Groups = { ["Other"] = new List<string> { "Resistance" } } };

            var grouping = (ParameterGrouping)groupingManager.GetMethod("CreateFromPart").Invoke(null, new object[] { part, sent });

            Assert.Equal(new[] { "Resistance", "Tolerance" }, grouping.Groups["Other"]);
        }

        [Fact]
        public void FacetedSearchRequest_CloneKeepsTheFacetModeTheInStockFlagAndTheMetadata()
        {
            var request = new FacetedSearchRequest
            {
                FacetsSearchMode = FacetsSearchMode.CategorySearch,
                Size = 0,
                SearchData = "resistor 0603",
                InStock = true,
                Metadata = new Dictionary<string, string> { ["origin"] = "part search" }
            };

            var clone = (FacetedSearchRequest)request.Clone();

            Assert.Equal(FacetsSearchMode.CategorySearch, clone.FacetsSearchMode);
            Assert.True(clone.InStock);
            Assert.Equal("part search", clone.Metadata["origin"]);
        }

        [Fact]
        public void FileBasedSupplyChain_GivesNoComponentParametersWhenNoComponentIsSelected()
        {
            // What the Add dialog is opened with for a library document with no single selected
            // component.
            var supplyChain = new Melnotro.Edp.PartSearch.Plugin.SupplyChain.SupplyChainViewModel_FileBased(false);

            var parameters = (IDictionary<string, string>)typeof(Melnotro.Edp.PartSearch.Plugin.SupplyChain.SupplyChainViewModel_FileBased)
                .GetProperty("ComponentParameters", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(supplyChain);

            Assert.Empty(parameters);
        }
    }
}
