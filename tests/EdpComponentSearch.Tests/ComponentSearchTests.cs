using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Generics;
using Melnotro.GenericComponents.Contracts.Filters;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.AFS;
using Melnotro.Edp.Search.Common.Interfaces.Tasks;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.Search.Common.X2;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Xunit;
using DtoSortOrder = Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums.DtoSortOrder;
using DtoSortSearchField = Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request.DtoSortSearchField;
using VaultTypedParameterFieldHelper = Melnotro.Sdk.DxpAppServer.VaultTypedParameterFieldHelper;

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

        [Fact]
        public void GenericTemplates_ASecondLoadWhileOneIsPending_StillReleasesTheEarlierWaiters()
        {
            var cache = new GenericComponentsCache();
            cache.StartLoading();
            var waiting = cache.LoadingTask;

            cache.StartLoading();
            cache.FinishLoading(new IGenericComponentTemplateInfo[0], new Dictionary<string, IReadOnlyCollection<Filter>>());

            Assert.True(waiting.IsCompleted);
        }

        [Fact]
        public void LegacyServerSearch_SortsDecimalValuesOfATypedParameterByTheirNumber()
        {
            ALU_SearchItemBase Item(string hrid, string value) => new ALU_SearchItem { HRID = hrid, TypedParameters = { new ALU_TypedParameter { ParamName = "Capacitance", ParamRealValue = value } } };
            var manager = typeof(GenericComponentsCache).Assembly.GetType("Melnotro.Edp.ComponentSearch.ServerWrapper.Utils.LocalSortManager");
            var sort = new[] { new DtoSortSearchField("Capacitance" + VaultTypedParameterFieldHelper.TypedMark + "F-TYPE", DtoSortOrder.Asc) };

            var sorted = (List<ALU_SearchItemBase>)manager.GetMethod("Sort").Invoke(Activator.CreateInstance(manager), new object[] { new[] { Item("C-10U", "0.00001"), Item("C-2U2", "0.0000022") }, sort });

            Assert.Equal(new[] { "C-2U2", "C-10U" }, sorted.Select(i => i.HRID));
        }

        [Fact]
        public void FindSimilar_ParameterWithAParsedAndAnUnparsedValueOffersBoth()
        {
            var ohm = new ValueDescriptor(ValueKind.Dimensional, DimUnitRepository.Units[ElectricResistanceUnit.Ohm]);
            var group = new FilterGroup("R", "Resistance", "Resistance", false,
                new[] { new ParameterFilterValue("1", "n/a"), new ParameterFilterValue("2", "10") }, ohm);

            var filter = new ParameterFilterViewModel("Resistance", "10", group, true);

            Assert.Equal(2, filter.AvailableValues.Count);
            Assert.Contains(filter.AvailableValues, v => v.EditableValueText == "n/a");
        }

        [Fact]
        public void FindSimilar_ClearedValueNoLongerKeepsTheOldNumber()
        {
            var ohm = new ValueDescriptor(ValueKind.Dimensional, DimUnitRepository.Units[ElectricResistanceUnit.Ohm]);
            var value = new EditableParameterValueViewModel("10", ohm);

            value.EditableValueText = string.Empty;

            Assert.Null(value.DimValue);
        }

        [Fact]
        public void ComponentTemplates_ATemplateWhoseComponentTypeHasNoDefaultValueIsStillLoaded()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Released")).Parent.FullName;
            File.WriteAllText(Path.Combine(folder, "Released", "TPL-RES.cmpt"), "{\"Parameters\":[],\"ComponentTypes\":[{}]}");
            var revision = fixture.ReleaseFolder("TPL-RES", folder);

            var templates = new AfsComponentService(new SpecialFolderProvider()).GetComponentTemplatesInfoAsync(fixture.Vault(), new[] { revision }).Result;

            var template = Assert.Single(templates);
            Assert.Equal("TPL-RES", template.Name);
            Assert.Null(template.ComponentTypeGuid);
        }

        [Fact]
        public void RevisionCache_ARevisionWhoseDownloadFailsGivesNoFolder()
        {
            var cache = new RevisionFileCachingService(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

            // The server holds no files for this revision, so its download is answered "not found".
            Assert.ThrowsAny<Exception>(() => cache.GetRevisionFolderPathAsync(fixture.Vault(), Guid.NewGuid().ToString().ToUpperInvariant()).GetAwaiter().GetResult());
        }

        [Fact]
        public void WhereUsed_ALoadThatFailedIsRetriedWhenLoadedAgain()
        {
            var calls = 0;
            var whereUsed = new WhereUsedViewModel(() => ++calls == 1
                ? Task.FromException<List<IWhereUsedData>>(new InvalidOperationException("The server is not reachable."))
                : Task.FromResult(new List<IWhereUsedData>()));

            whereUsed.LoadAsync().Wait();
            Assert.True(whereUsed.IsError);
            whereUsed.LoadAsync().Wait();

            Assert.True(whereUsed.IsReady, whereUsed.ErrorText);
            Assert.Equal(2, calls);
        }

        [Fact]
        public void ParameterFilters_TheRequestsSelectionReachesAGroupAfterOneTheRequestLacks()
        {
            FilterGroup Group(string name, params string[] values) =>
                new FilterGroup(name, name, name, false, values.Select(v => new ParameterFilterValue(v, v)).ToList(), ValueDescriptor.Default);
            var package = Group("Package", "0402", "0603");
            var value = Group("Value", "10k", "4k7");
            var filters = new ParameterFiltersViewModel();
            var factory = new FilterGroupViewModelFactory(new EventManager(), filters, new FilterGroupViewModelFactoryConfig());
            // Set also refreshes the WPF collection view, which Mono lacks; the groups are added as Set adds them.
            filters.Groups.Add(factory.CreateFilterGroup(package, filters.SearchText));
            filters.Groups.Add(factory.CreateFilterGroup(value, filters.SearchText));
            var chosen = value.Copy();
            chosen.Values = value.Values.Where(v => v.Value == "4k7").ToList();

            filters.SetSelected(new Dictionary<string, FilterGroup> { [value.Id] = chosen });

            Assert.Equal(new[] { "4k7" }, filters.GetSelected().SelectMany(g => g.Values).Select(v => v.Value));
        }

        [Fact]
        public void BackgroundWork_AFailureAwaitedOnTheSchedulerIsRethrown()
        {
            Func<Task> awaitFailure = async () =>
                await Task.Run(() => { throw new InvalidOperationException(); }).ConfigureScheduler(TaskScheduler.Default);

            Assert.Throws<InvalidOperationException>(() => awaitFailure().GetAwaiter().GetResult());
        }
    }
}
