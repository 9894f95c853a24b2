using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Plugins.AdvancedSearch.Wpf;
using Sch.Tests;
using SdkServer.Tests;
using VaultExplorer.Common.Interfaces.Services;
using VaultExplorer.Datalayer.Services.ItemsSearch;
using Xunit;

namespace Vault.Tests
{
    public sealed class BrowseAndSearchTests : IDisposable
    {
        private readonly WorkspaceFixture server = new WorkspaceFixture();

        public BrowseAndSearchTests()
        {
            // Two resistors in folder Resistors, a capacitor in folder Capacitors.
            var state = server.Host.State;
            state["Folders"] = JArray.FromObject(new[] { new { GUID = "F-RES", HRID = "Resistors" }, new { GUID = "F-CAP", HRID = "Capacitors" } });
            state["Items"] = JArray.FromObject(new[] { Item("I-1", "RES-10K", "F-RES"), Item("I-2", "RES-4K7", "F-RES"), Item("I-3", "CAP-1U", "F-CAP") });
            state["Revisions"] = JArray.FromObject(new[] { Revision("I-1", "RES-10K", "10k"), Revision("I-2", "RES-4K7", "4k7"), Revision("I-3", "CAP-1U", "1u") });
        }

        public void Dispose() => server.Dispose();

        private static object Item(string guid, string hrid, string folder) => new { GUID = guid, HRID = hrid, FolderGUID = folder };

        private static object Revision(string item, string hrid, string value)
            => new { GUID = item + "-R1", ItemGUID = item, ItemHRID = hrid, HRID = hrid + "-1", Comment = "Part " + hrid, RevisionParameters = new[] { new { HRID = "Value", ParameterValue = value } } };

        private List<string> Export(IEDM_SearchFilter filter, IULB_Folder folder)
        {
            var vault = Defaults<IEDMS_Vault>.Create(new Dictionary<string, Func<object[], object>>
            {
                { "GetServiceURL", a => server.Url + "vault" },
                { "GetSessionHandle", a => server.Session },
                { "GetVaultGUID", a => "V-1" },
            });
            var rows = new List<string>();
            // The explorer's container makes the plug-in's export provider with the data layer's search service.
            var export = new ComponentCompositionService(AppDomain.CurrentDomain.BaseDirectory).GetExportedValue<IFlexibleBrowserExportDataService>();
            export.Initialize(new VaultSearchRequest(vault, folder, null, filter), (s, e) => rows.Add(string.Join(",", e.Values)));
            export.LoadData(new List<string> { "Item ID", "Name", "Value" }).Wait();
            return rows;
        }

        [Fact]
        public void BrowseListsTheItemsOfTheFolder()
        {
            var folder = Defaults<IULB_Folder>.Create(new Dictionary<string, Func<object[], object>> { { "GetGUID", a => "F-RES" } });

            Assert.Equal(new[] { "RES-10K,Part RES-10K,10k", "RES-4K7,Part RES-4K7,4k7" }, Export(null, folder));
        }

        [Fact]
        public void AdvancedSearchFindsTheItemsMatchingTheTemplate()
        {
            var template = new SearchTemplateModel { GUID = "S-1" };
            template.SetParameter("Value", "*k*");

            Assert.Equal(new[] { "RES-10K,Part RES-10K,10k", "RES-4K7,Part RES-4K7,4k7" }, Export(template, null));
        }
    }
}
