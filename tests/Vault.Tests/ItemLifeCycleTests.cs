using System;
using System.Linq;
using Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes;
using Xunit;
using static Vault.Tests.Stubs;

namespace Vault.Tests
{
    public class ItemLifeCycleTests
    {
        private static IULB_ItemRevision Revision(string guid, string group, string id, string state)
            => Stub<IULB_ItemRevision>(("GetGUID", a => guid), ("GetRevisionIdLevelCount", a => 3), ("GetRevisionIdLevel", a => new[] { id, group, "1" }[(int)a[0]]), ("GetLifeCycleStateGUID", a => state));

        [Fact]
        public void ReleasedItemGroupsTheRevisionsAndNamesTheNextOnes()
        {
            // The default scheme: three numbered levels without separators. 1.1.1 and 1.1.2 released, 1.2.1 planned.
            var scheme = new RevisionScheme();
            var planned = Stub<IULB_LifeCycleState>(("GetGUID", a => "S-PLN"), ("GetIsInitialState", a => true));
            var released = Stub<IULB_LifeCycleState>(("GetGUID", a => "S-REL"));
            var stage = Stub<Rt_EDMS.IULB_LifeCycleStage>(("GetStateCount", a => 2), ("GetState", a => (int)a[0] == 0 ? planned : released));
            var definition = new LifecycleDefinition();
            Assert.True(definition.SetStateFromObject(Stub<Rt_EDMS.IULB_LifeCycleDefinition>(("GetStageCount", a => 1), ("GetStage", a => stage)), false));
            var item = new ReleasedItem();

            Assert.True(item.SetStateItem(Stub<IEDMS_Vault>(), scheme, definition, Stub<IULB_Item>(("GetHRID", a => "CAP-100")),
                List(Revision("R-121", "2", "1", "S-PLN"), Revision("R-112", "1", "2", "S-REL"), Revision("R-111", "1", "1", "S-REL")), List()));

            Assert.Equal(3, item.RevisionCount);
            var groups = item.RevisionGroups.Single().RevisionGroups;
            Assert.Equal(new[] { "1:1,2", "2:1" }, groups.Select(g => g.Id + ":" + string.Join(",", g.Revisions.Select(r => r.IdBase))));
            Assert.True(groups[1].HasUnreleasedRevision);
            var r112 = item.FindRevisionByGuid("R-112");
            Assert.Equal("113", r112.GetNextRevision(VaultExplorer.Common.Enums.TRevisionLevel.RevisionLevelBase));
            Assert.Equal("131", r112.GetNextRevision(VaultExplorer.Common.Enums.TRevisionLevel.RevisionLevelOne));
        }

        [Fact]
        public void NumberedGroupsSortByTheirNumbers()
        {
            // The default scheme numbers its levels: group 10 comes after group 9 and is the latest, so the next group is 11.
            var planned = Stub<IULB_LifeCycleState>(("GetGUID", a => "S-PLN"), ("GetIsInitialState", a => true));
            var stage = Stub<Rt_EDMS.IULB_LifeCycleStage>(("GetStateCount", a => 1), ("GetState", a => planned));
            var definition = new LifecycleDefinition();
            Assert.True(definition.SetStateFromObject(Stub<Rt_EDMS.IULB_LifeCycleDefinition>(("GetStageCount", a => 1), ("GetStage", a => stage)), false));
            var item = new ReleasedItem();

            Assert.True(item.SetStateItem(Stub<IEDMS_Vault>(), new RevisionScheme(), definition, Stub<IULB_Item>(("GetHRID", a => "CAP-100")),
                List(Revision("R-191", "9", "1", "S-PLN"), Revision("R-1101", "10", "1", "S-PLN")), List()));

            var top = item.RevisionGroups.Single();
            Assert.Equal(new[] { "9", "10" }, top.RevisionGroups.Select(g => g.Id));
            Assert.Equal("10", top.LatestGroup.Id);
            Assert.Equal("1111", item.FindRevisionByGuid("R-191").GetNextRevision(VaultExplorer.Common.Enums.TRevisionLevel.RevisionLevelOne));
        }
    }
}
