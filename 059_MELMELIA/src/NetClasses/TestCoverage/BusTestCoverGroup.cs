/*
 * Holds bus coverage providers keyed by string. CopyWithNewSource builds a new group keyed by the
 * source's SourceID, with this group's enabled state and a clone of each bus provider re-tagged
 * with the new source's type. Collection code uses this to derive per-test coverage from the
 * device-file group.
 */
using System.Linq;

using MELMELIA.Collections;

namespace MELMELIA.NetClasses.TestCoverage
{
    public class BusTestCoverGroup : TestCoverGroup<StringKeyCollection<ITestCoverProvider>>, IBusTestCoverGroup
    {
        public ReadOnlyStringKeyCollection<ITestCoverProvider> CoverProviders => m_providers.AsReadOnly();

        public BusTestCoverGroup(string key, ITestCoverageSource source) : base(key, source)
        {
        }

        public IBusTestCoverGroup CopyWithNewSource(ITestCoverageSource source)
        {
            var newGroup = new BusTestCoverGroup(source.SourceID, source);
            newGroup.SetGroupEnabledState(Enabled);

            // Only BusTestCoverProvider instances are cloned; providers of any other
            // ITestCoverProvider type are not carried into the copy.
            foreach(var originalProvider in m_providers.OfType<BusTestCoverProvider>())
            {
                var newProvider = originalProvider.Clone();
                newProvider.SourceType = source.Type;
                newGroup.AddCoverProvider(newProvider);
            }

            return newGroup;
        }
    }
}
