using System.Linq;
using System.Threading;
using Autofac;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Xunit;

namespace EdpComponentSearch.Tests
{
    /// <summary>
    /// The Components panel's search ("SearchComponent" of 068) as far as it runs under Mono: the
    /// plug-in's constructor builds 020's container, whose view registrations need WPF, so the
    /// panel's services are composed here as that container composes them (118, 018, 019, 028),
    /// and the results are read as the panel's component rows read them (name, shown parameters).
    /// </summary>
    [Collection("Search")]
    public class ComponentSearchTests
    {
        private readonly SearchFixture fixture;

        public ComponentSearchTests(SearchFixture fixture)
        {
            this.fixture = fixture;
        }

        private static SearchResultPage Search(IServerSearchSource source, string keyword, FiltersToApply filters = default(FiltersToApply), bool withFacets = false)
        {
            var request = new SearchRequest(keyword, 50, filters, withFacets, null, false, false);
            return source.SearchAsync(request).Result.GetPageAsync(CancellationToken.None).Result;
        }

        [Fact]
        public void ServerSearch_FindsTheReleasedComponentByItsParameterValue()
        {
            fixture.Release("RES-10K", "Resistor 10k 0603", new ALU_ItemRevisionParameter { HRID = "Value", ParameterValue = "10k" });
            fixture.Release("CAP-1U", "Capacitor 1u 0603", new ALU_ItemRevisionParameter { HRID = "Value", ParameterValue = "1u" });

            using (var container = fixture.BuildCore())
            {
                var page = Search(container.Resolve<IServerSearchSourceProvider>().GetSearchSource(), "10k");

                var found = page.Items.Single();
                Assert.Equal("RES-10K", found.Name);
                Assert.Equal("10k", found.DisplayedParameters.Single(p => p.Name == "Value").Value);
            }
        }

        [Fact]
        public void ServerSearch_NarrowsToTheValueChosenAmongTheFacets()
        {
            fixture.Release("RES-4K7", "Resistor 0402", new ALU_ItemRevisionParameter { HRID = "Value", ParameterValue = "4k7" });
            fixture.Release("RES-47K", "Resistor 0402", new ALU_ItemRevisionParameter { HRID = "Value", ParameterValue = "47k" });

            using (var container = fixture.BuildCore())
            {
                var source = container.Resolve<IServerSearchSourceProvider>().GetSearchSource();
                var facets = Search(source, "0402", withFacets: true).Filters.Value.Result.Value;
                var value = facets.FieldFilters.Values.Single(g => g.Name == "Value");
                var chosen = value.Copy();
                chosen.Values = value.Values.Where(v => v.Value == "47k").ToList();

                var page = Search(source, "0402", new FiltersToApply(new[] { chosen }, null, false));

                Assert.Equal(new[] { "47k", "4k7" }, value.Values.Select(v => v.Value).OrderBy(v => v, System.StringComparer.Ordinal));
                Assert.Equal(new[] { "RES-47K" }, page.Items.Select(c => c.Name));
            }
        }
    }
}
