/*
 * TestCoverageSource describes where coverage came from: a profile, an ID, a source type and bus
 * access overrides, with an empty override list when none are given. ConnectionTestCoverGroup
 * always uses the key "ConnectionTest" and creates two sub-groups, DotSix and SinglePinOpensCover,
 * found by source type. The state stored for each sub-group is kept apart from its effective
 * state, which is that stored state ANDed with the parent's Enabled, so turning the parent off and
 * on again restores each sub-group's own choice. Clearing providers and changing the profile name
 * pass down to both sub-groups.
 */
using System.Collections.Generic;

using MELMELIA.Collections;

namespace MELMELIA.NetClasses.TestCoverage
{
    public struct TestCoverageSource : ITestCoverageSource
    {
        public string ProfileName { get; }

        public string SourceID { get; }

        public CoverageSourceType Type { get; }
        
        public List<IBusAccessOverride> BusAccessOverrides { get; }

        public TestCoverageSource(string profileName, string id, CoverageSourceType source) : this(profileName, id, source, new List<IBusAccessOverride>(0))
        {
        }
        
        public TestCoverageSource(string profileName, string id, CoverageSourceType source, List<IBusAccessOverride> overrides)
        {
            ProfileName = profileName;
            SourceID = id;
            Type = source;
            BusAccessOverrides = overrides;
        }

        public override string ToString()
        {
            // A null profile shows as "(none)".
            return $"{SourceID}, {ProfileName ?? "(none)"}, {Type}";
        }
    }

    public class ConnectionTestCoverGroup : TestCoverGroup<List<ITestCoverProvider>>, IConnectionTestCoverGroup
    {
        public const string MaxCoverageId = "MAX";

        private const string ConnectionTestName = "ConnectionTest";

        /// <summary>
        /// Builds a new instance on every read, with no profile, ID "MAX" and type
        /// ConnectionTestMax.
        /// </summary>
        public static ConnectionTestCoverGroup MaxCoverageConnectionGroup => new ConnectionTestCoverGroup(new TestCoverageSource(null, MaxCoverageId, CoverageSourceType.ConnectionTestMax));

        /// <summary>
        /// Every sub-group gets an entry here when it is created, which the indexer in
        /// SetGroupEnabledState relies on.
        /// </summary>
        private readonly Dictionary<CoverageSourceType, bool> m_subGroupStates = new Dictionary<CoverageSourceType, bool>(2);
        private readonly KeyedCollection<CoverageSourceType, ITestCoverGroup> m_subGroups = new KeyedCollection<CoverageSourceType, ITestCoverGroup>(group => group.Source.Type);

        public ConnectionTestCoverGroup(string profile = null, string TestId = null) : this(new TestCoverageSource(profile, TestId ?? ConnectionTestName, CoverageSourceType.ConnectionTest))
        {
        }

        private ConnectionTestCoverGroup(TestCoverageSource source) : base(ConnectionTestName, source)
        {
            CreateSubGroups();
        }

        public IEnumerable<ITestCoverGroup> SubGroups => m_subGroups.AsReadOnly();

        public IEnumerable<ITestCoverProvider> CoverProviders => m_providers.AsReadOnly();

        /// <summary>
        /// A type with no sub-group is ignored. For example, enabling DotSix while the parent is
        /// off stores true but leaves DotSix off until the parent is turned on.
        /// </summary>
        public void SetSubGroupEnabledState(CoverageSourceType type, bool enabled)
        {
            if (m_subGroups.TryGetValue(type, out var group))
            {
                m_subGroupStates[group.Source.Type] = enabled;
                group.SetGroupEnabledState(enabled && Enabled);
            }
        }

        public void AddToSubGroup(CoverageSourceType groupType, IEnumerable<ITestCoverProvider> providers)
        {
            if (m_subGroups.TryGetValue(groupType, out var group))
            {
                foreach (var provider in providers)
                {
                    group.AddCoverProvider(provider);
                    // The parent's source type is OR'd into each provider's SourceType, keeping
                    // the flags it already had.
                    provider.SourceType |= Source.Type;
                }
            }
        }

        public override void SetGroupEnabledState(bool enabled)
        {
            base.SetGroupEnabledState(enabled);

            foreach (var subGroup in m_subGroups)
            {
                // Reapplies each stored sub-group choice under the new parent state.
                subGroup.SetGroupEnabledState(enabled && m_subGroupStates[subGroup.Source.Type]);
            }
        }

        public override void ClearCoverProviders(System.Func<NCPin, bool> condition)
        {
            base.ClearCoverProviders(condition);

            foreach (var subGroup in m_subGroups)
            {
                subGroup.ClearCoverProviders(condition);
            }
        }

        public override void UpdateProfileName(string newProfileName)
        {
            base.UpdateProfileName(newProfileName);
            foreach (var subGroup in SubGroups)
                subGroup.UpdateProfileName(newProfileName);
        }

        private void CreateSubGroups()
        {
            string profile = Source.ProfileName;

            void AddCoverGroup(CoverageSourceType type)
            {
                // Sub-groups share the parent's key and profile, with an empty source ID, and
                // start with the state stored from their own default Enabled.
                var group = new TestCoverSubGroup(ConnectionTestName, new TestCoverageSource(profile, "", type));
                m_subGroups.Add(group);

                m_subGroupStates[type] = group.Enabled;
            }

            AddCoverGroup(CoverageSourceType.DotSix);
            AddCoverGroup(CoverageSourceType.SinglePinOpensCover);
        }

        private class TestCoverSubGroup : TestCoverGroup<List<ITestCoverProvider>>
        {
            public TestCoverSubGroup(string key, ITestCoverageSource source) : base(key, source)
            {
            }
        }
    }
}
