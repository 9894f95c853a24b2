using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed;
using Xunit;
using static Vault.Tests.Stubs;

namespace Vault.Tests
{
    public class WhereUsedTests
    {
        private static Rt_EDMS.IEDM_RecordResultList Success() => Stub<Rt_EDMS.IEDM_RecordResultList>(("GetSuccess", a => true));

        private static IULB_ItemRevision Revision(string guid, string hrid, string item, double created)
            => Stub<IULB_ItemRevision>(("GetGUID", a => guid), ("GetHRID", a => hrid), ("GetItemGUID", a => item), ("GetCreatedDate", a => created), ("GetLifeCycleStateGUID", a => "S-REL"));

        private static IULB_Item Item(string guid, string hrid)
            => Stub<IULB_Item>(("GetGUID", a => guid), ("GetHRID", a => hrid), ("GetIsActive", a => true), ("GetContentTypeGUID", a => "PCB"));

        private static Rt_EDMS.IULB_ItemRevisionLink RevisionLink(string parent, string child)
            => Stub<Rt_EDMS.IULB_ItemRevisionLink>(("GetParentItemRevisionGUID", a => parent), ("GetChildItemRevisionGUID", a => child), ("GetParentVaultGUID", a => "V-1"));

        /// <summary>The vault answers through the callback (argument index), as the host does.</summary>
        private static Func<object[], object> Answer(int callback, object result)
            => a => { ((IEDM_AsyncCallback)a[callback]).HandleResult((IEDM_AsyncResult)result); return result; };

        /// <summary>The host: its server manager gives the vault it is connected to.</summary>
        private sealed class Host : RealProxy, IRemotingTypeInfo
        {
            private readonly IEDMS_Vault vault;

            public Host(IEDMS_Vault vault) : base(typeof(IClient))
            {
                this.vault = vault;
            }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o) => fromType == typeof(IClient) || fromType == typeof(Rt_EDMS.IEDMS_DXPServerManager);

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "GetEnterpriseVault" ? vault : null, null, 0, call.LogicalCallContext, call);
            }
        }

        private readonly IEDMS_Vault vault;
        private readonly IULB_ItemRevision cap1;
        private readonly IULB_ItemRevision cap2;
        private readonly IULB_Item cap = Item("I-C", "CAP-100");
        private string askedParents;

        public WhereUsedTests()
        {
            // CAP-100 has revisions 1 and 2; BOARD-A links the item itself, revision 2 of BOARD-B links revision 2 of CAP-100.
            cap1 = Revision("R-C1", "CAP-100-1", "I-C", 1);
            cap2 = Revision("R-C2", "CAP-100-2", "I-C", 2);
            var boardB2 = Revision("R-B2", "BOARD-B-2", "I-B", 2);
            var link = RevisionLink("R-B2", "R-C2");
            var context = Stub<IEDM_AsyncContext>();
            var states = Stub<Rt_EDMS.IULB_LifeCycleStatesResult>(("GetResult", a => Success()), ("GetLifeCycleStates", a => List(Stub<IULB_LifeCycleState>(("GetGUID", b => "S-REL"), ("GetHRID", b => "Released")))));
            var capItems = Stub<IULB_ItemsResult>(("GetResult", a => Success()), ("GetItems", a => List(Item("I-C", "CAP-100"))), ("GetItemRevisions", a => List(cap1, cap2)));
            var parentItems = Stub<IULB_ItemsResult>(("GetResult", a => Success()), ("VaultGUID", a => "V-1"), ("GetItems", a => List(Item("I-A", "BOARD-A"), Item("I-B", "BOARD-B"))),
                ("GetItemRevisions", a => List(Revision("R-A1", "BOARD-A-1", "I-A", 1), Revision("R-B1", "BOARD-B-1", "I-B", 1), boardB2)));
            var itemLinks = Stub<IULB_ItemLinksResult>(("GetResult", a => Success()), ("GetItemLinks", a => List(Stub<IULB_ItemLink>(("GetParentItemGUID", b => "I-A"), ("GetParentVaultGUID", b => "V-1")))));
            var revisionLinks = Stub<Rt_EDMS.IULB_ItemRevisionLinksResult>(("GetResult", a => Success()), ("GetItemRevisionLinks", a => List(link)));
            var parentRevisions = Stub<IULB_ItemRevisionsResult>(("GetResult", a => Success()), ("VaultGUID", a => "V-1"), ("GetItemRevisions", a => List(boardB2)));
            vault = Stub<IEDMS_Vault>(
                ("GetVaultGUID", a => "V-1"), ("GetEnabled", a => true), ("CreateAsyncContext", a => context),
                ("GetAllLifeCycleStates", Answer(1, states)),
                ("GetItemLinks", Answer(3, itemLinks)),
                ("GetItemRevisionLinks", Answer(3, revisionLinks)),
                ("GetItemRevisionsByGUID", Answer(2, parentRevisions)),
                ("GetItemRevisionLinksByChildrenAndParents", Answer(3, revisionLinks)),
                ("GetItemsByGUID", a => { if ((string)a[0] != "I-C") askedParents = (string)a[0]; return Answer(3, (string)a[0] == "I-C" ? capItems : parentItems)(a); }));
        }

        /// <summary>Runs the action with the host connected to the vault.</summary>
        private void Hosted(Action action)
        {
            var client = DXP.GlobalVars.Client;
            DXP.GlobalVars.Client = (IClient)new Host(vault).GetTransparentProxy();
            try
            {
                action();
            }
            finally
            {
                DXP.GlobalVars.Client = client;
            }
        }

        [Fact]
        public void WhereUsedListsTheParentsAndWhichUseTheShownRevision()
        {
            Hosted(() =>
            {
                var viewModel = new WhereUsedViewModel();

                viewModel.SetState(vault, cap, cap1);

                Assert.Equal(new[] { "I-A", "I-B" }, askedParents.Split('|').OrderBy(g => g));
                // BOARD-A links the item, so all its rows use it; BOARD-B uses only revision 2.
                Assert.Equal(new[] { "BOARD-A|BOARD-A-1|Released|True", "BOARD-A-1|BOARD-A-1|Released|True", "BOARD-B|BOARD-B-2|Released|False", "BOARD-B-1|BOARD-B-1|Released|False", "BOARD-B-2|BOARD-B-2|Released|False" },
                    viewModel.LastFetchedItems.Select(i => i.HRID + "|" + i.Revision + "|" + i.StateName + "|" + i.IsUsed));
                Assert.Equal("CAP-100 is used by 2 PCB", viewModel.GetSummaryString());

                // Showing revision 2 of the same item reads nothing again: the rows' use is worked out anew.
                viewModel.SetState(vault, cap, cap2);

                Assert.Equal(new[] { true, true, true, false, true }, viewModel.LastFetchedItems.Select(i => i.IsUsed));
            });
        }

        [Fact]
        public void HostRunsWhereUsedOfAnItemAgainstTheWorkspaceServer()
        {
            using (var server = new SdkServer.Tests.WorkspaceFixture())
            {
                // BOARD-A links CAP-100 itself; revision 2 of BOARD-B (in design) links revision 2 of CAP-100.
                var state = server.Host.State;
                state["Items"] = JArray.FromObject(new[] { new { GUID = "I-C", HRID = "CAP-100" }, new { GUID = "I-A", HRID = "BOARD-A" }, new { GUID = "I-B", HRID = "BOARD-B" } });
                state["Revisions"] = JArray.FromObject(new[]
                {
                    ServerRevision("R-C1", "CAP-100-1", "I-C", 1, "S-REL"), ServerRevision("R-C2", "CAP-100-2", "I-C", 2, "S-REL"), ServerRevision("R-A1", "BOARD-A-1", "I-A", 1, "S-REL"),
                    ServerRevision("R-B1", "BOARD-B-1", "I-B", 1, "S-REL"), ServerRevision("R-B2", "BOARD-B-2", "I-B", 2, "S-WIP"),
                });
                state["ItemLinks"] = JArray.FromObject(new[] { new { GUID = "L-1", ParentItemGUID = "I-A", ChildItemGUID = "I-C" } });
                state["RevisionLinks"] = JArray.FromObject(new[] { new { GUID = "L-2", ParentItemRevisionGUID = "R-B2", ChildItemRevisionGUID = "R-C2" } });
                state["LifeCycleStates"] = JArray.FromObject(new[] { new { GUID = "S-REL", HRID = "Released" }, new { GUID = "S-WIP", HRID = "In Design" } });
                var options = Path.GetTempFileName();
                File.WriteAllText(options, "[WorkspaceServer]\nUrl=" + server.Url + "\nUserName=ann@example.test\n");
                var client = DXP.GlobalVars.Client;
                var output = new StringWriter();
                try
                {
                    Melnotro.HostStandIn.Program.Run(new[] { typeof(WhereUsedViewModel).Assembly.Location, "VaultExplorer", "WhereUsed", "Item=CAP-100|Revision=CAP-100-1|Columns=Item,Revision,State", "--options", options, "--exit" }, output);
                }
                finally
                {
                    DXP.GlobalVars.Client = client;
                    File.Delete(options);
                }

                Assert.Equal(new[] { "BOARD-A | BOARD-A-1 | Released", "BOARD-A-1 | BOARD-A-1 | Released", "BOARD-B | BOARD-B-2 | In Design", "BOARD-B-1 | BOARD-B-1 | Released", "BOARD-B-2 | BOARD-B-2 | In Design" },
                    output.ToString().Split('\n').Where(l => l.StartsWith("[parent] ")).Select(l => l.Substring(9).Trim()));
            }
        }

        private static object ServerRevision(string guid, string hrid, string item, int month, string state)
            => new { GUID = guid, HRID = hrid, ItemGUID = item, LifeCycleStateGUID = state, CreatedAt = new DateTime(2026, month, 1) };
    }
}
