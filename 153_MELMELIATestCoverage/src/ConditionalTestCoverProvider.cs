/*
 * Switches a provider on or off from the combined coverage of other providers. The constructor
 * stores the dependency list and predicate, registers itself as a dependent of each dependency,
 * sets its source type and profile, and then calls Verify. Verify ORs the Cover of each enabled
 * dependency and passes the result to the predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage
{
    internal class ConditionalTestCoverProvider : TestCoverProviderBase
    {
        private readonly List<ITestCoverProvider> m_dependencies;
        private readonly Func<NcTestCoverage, bool> m_enabledFunc;
        public ConditionalTestCoverProvider(string deviceName, string name, NcTestCoverage cover, List<ITestCoverProvider> dependencies, Func<NcTestCoverage, bool> enabledFunc, string profile)
            : base(deviceName, name, cover)
        {
            m_dependencies = dependencies;
            m_enabledFunc = enabledFunc;

            foreach (var provider in dependencies)
            {
                provider.AddDependentProvider(this);
            }
            SourceType = CoverageSourceType.NcSource;
            Profile = profile;

            Verify();
        }

        protected override void Verify()
        {
            base.Verify();

            var cover = NcTestCoverage.None;
            foreach (var provider in m_dependencies.Where(p=>p.Enabled))
            {
                cover |= provider.Cover;
            }

            // Example: a dependency covering Net is enabled and one covering Functional is
            // disabled, so the combined cover is Net and Enabled is the predicate's answer for
            // Net.
            Enabled = m_enabledFunc(cover);
        }
    }
}
