using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.Comments.DTO;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages;
using Melnotro.Sdk.DxpAppServer.Exceptions;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;
using Melnotro.Sdk.DxpAppServer.Search;
using Melnotro.Sdk.DxpAppServer.ServiceDiscoveryProxy;
using Melnotro.Sdk.DxpAppServer.Vault;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Xunit;

namespace SdkServer.Tests
{
    public class ServiceRoundTripTests : IDisposable
    {
        private const string SymbolType = "CB22DA24-E317-11DF-B822-12313F0024A2";
        private readonly WorkspaceFixture server = new WorkspaceFixture();

        public void Dispose() => server.Dispose();

        private VaultClient Vault() => new VaultClient(server.Url + "vault") { SessionID = server.Session };

        /// <summary>Releases one revision with a released file, as the category settings do for templates.</summary>
        private VaultItemRevision Release(string itemHrid, string fileName, params ALU_ItemRevisionParameter[] parameters)
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "Released"));
            File.WriteAllText(Path.Combine(folder, "Released", fileName), "content of " + fileName);
            var revision = new VaultItemRevision(true) { ItemGUID = Guid.NewGuid().ToString(), ItemHRID = itemHrid, HRID = itemHrid + "-1", Comment = itemHrid, ContentTypeGUID = SymbolType, RevisionParameters = parameters.ToList() };
            var script = new VaultScript();
            script.AddCommandGroup("ReleaseALU_ItemRevisions").CreateCommandReleaseItemRevision().AddReleaseItem(revision, new VaultItemRevisionLinkList(), folder, string.Empty);
            Vault().ExecuteScript(script, true);
            Directory.Delete(folder, true);
            return revision;
        }

        [Fact]
        public void Comments_ThreadAndCommentsAreKeptPerProject()
        {
            var client = new CommentsServiceClient(server.Url + "comments", "1.0");
            var thread = client.CreateCommentThread(server.Session, "PRJ-1", new DTONewCommentThread { Text = "Check R5", Data = "Area=1" }).Result;
            client.CreateCommentWithMentions(server.Session, "PRJ-1", thread.Guid, "Done",
                new[] { new DTOMentionOperation { MentionGuid = "U-7", MentionType = 0, OperationType = "add" } }).Wait();
            var patch = new DTOJsonPatchDocument();
            patch.ReplaceProperty("/Status", "1");
            client.UpdateCommentThread(server.Session, "PRJ-1", thread.Guid, patch).Wait();

            var threads = client.GetCommentThreads(server.Session, "PRJ-1", null).Result;

            var stored = Assert.Single(threads);
            Assert.Equal(1, stored.Status);
            Assert.Equal(new[] { "Check R5", "Done" }, stored.Comments.Select(c => c.Text));
            Assert.Equal("U-7", stored.Comments[1].Mentions.Single().MentionGuid);
            Assert.Empty(client.GetCommentThreads(server.Session, "PRJ-2", null).Result);
        }

        [Fact]
        public void Vault_ReleasedRevisionIsFoundAndItsFilesDownload()
        {
            var revision = Release("SYM-001", "SYM-001.SchLib");

            var item = Vault().GetItems("HRID = 'SYM-001'", VaultRequestOptions.RevisionsWithParameters).Single();
            var url = Vault().GetItemRevisionDownloadUrls(new List<string> { revision.GUID }).Single();
            using (var zip = new ZipArchive(new MemoryStream(new HttpClient().GetByteArrayAsync(url).Result)))
            {
                Assert.Equal("Released/SYM-001.SchLib", zip.Entries.Single().FullName);
            }

            Assert.Equal(revision.GUID, item.EffectiveRevision().GUID);
            Assert.NotEqual(DateTime.MinValue, item.EffectiveRevision().ReleaseDate);
        }

        [Fact]
        public void Search_BuiltConditionFindsTheRevisionByTextAndParameter()
        {
            var wanted = Release("RES-10K", "r.SchLib", new ALU_ItemRevisionParameter { HRID = "Value", ParameterValue = "10k" });
            Release("CAP-1U", "c.SchLib", new ALU_ItemRevisionParameter { HRID = "Value", ParameterValue = "1u" });
            var condition = new SearchConditionBuilder().Must.MatchStrict("ContentType", "Symbol").Must.MatchBlock()
                .Should.MatchWildcard("Text", "10k").End.Done(new SearchServiceRestRuleProcessor());

            var response = new SearchRestClientSM(server.Url + "search", "1.0") { SessionId = server.Session }
                .SearchAsync(new SearchRequest { Condition = condition.WithoutSoftDeleted(), Limit = 10, IncludeFacets = true }).Result;

            Assert.Equal(1, response.Total);
            Assert.Contains(response.Documents.Single().Fields, f => f.Name.StartsWith("Id") && f.Value == "r_" + wanted.GUID);
        }

        [Fact]
        public void Identity_SignInGivesASessionButNoLicensedFeatures()
        {
            var users = new IDSClientSM(server.Url + "ids") { SessionID = server.Session }
                .QueryUsersAsync(null, "ann", "", "", "", false, 100, "").Result;

            Assert.Empty(server.Login.AllowedFeatures);
            Assert.Equal("ann@example.test", new IDSUser(users.QueryResult.Records.Single()).Email);
            Assert.Throws<DxpServerException>(() => new VaultClient(server.Url + "vault").GetTags(string.Empty));
        }

        [Fact]
        public void PartCatalog_PartChoicesGiveTheComponentsManufacturerParts()
        {
            var client = new PartCatalog2ClientSM(server.Url + "partcatalog") { SessionID = server.Session };
            client.UpsertPartChoices(new[]
            {
                new PartChoiceChange { Action = ActionPartChoice.Create, PartChoice = new PartChoice { ComponentGuid = "ITEM-1", PartSourceGuid = "SRC", PartId = "P1", ManufacturerName = "Acme", Mpn = "RC0603", Rank = 1 } }
            });

            var data = client.GetComponentDynamicData(new[] { "ITEM-1", "ITEM-2" }, new string[0]);

            Assert.Equal("RC0603", client.GetPartChoicesByComponent("ITEM-1").Single().Mpn);
            Assert.Equal("Acme", data.Single(d => d.ComponentGuid == "ITEM-1").ManufacturerParts.Single().ManufacturerName);
            Assert.Empty(data.Single(d => d.ComponentGuid == "ITEM-2").ManufacturerParts);
        }

        [Fact]
        public void Discovery_GivesTheVaultWhoseInfoTheSyncChecks()
        {
            ClientUtils.GetClientBaseConfiguration(new Uri(server.Url + "servicediscovery/servicediscovery.asmx"), out var binding, out var address, out _);
            var endPoints = new ServiceDiscoverySoapClient(binding, address).GetServicesEndPoints(string.Empty);

            var vault = new VaultClient(endPoints.Single(e => e.ServiceKind == "VAULT").ServiceUrl, () => server.Session);

            Assert.Equal("Workspace", vault.GetVaultInfo().HRID);
            Assert.DoesNotContain("DBLibSyncSupport=True", vault.GetVaultInfo().Parameters);
        }

        [Fact]
        public void Cache_OfflineClientAnswersFromWhatItReadOnline()
        {
            var revision = Release("FP-1", "fp.PcbLib");
            var cacheFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var online = new VaultCachingClient(cacheFolder, server.Url + "vault", "V1", "Workspace", "U1") { SessionID = server.Session };
            online.GetItemRevisions(new List<string> { revision.GUID });
            server.Dispose();

            var offline = new VaultCachingClient(cacheFolder, server.Url + "vault", "V1", "Workspace", "U1") { SessionID = "-1" };

            Assert.Equal("FP-1-1", offline.GetItemRevisions(new List<string> { revision.GUID }).Single().HRID);
            Assert.Empty(offline.GetItemRevisions(new List<string> { "other" }));
            Directory.Delete(cacheFolder, true);
        }
    }
}
