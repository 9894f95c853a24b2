/*
 * Derives a provider's coverage from other providers, capped at a maximum. It starts with no
 * coverage, registers as a dependent of each given provider and keeps them in a list. Verify then
 * sets Cover to the OR of the enabled providers' covers, masked by the maximum.
 */
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage
{
    internal class PropagatingTestCoverProvider : TestCoverProviderBase
    {
        private readonly NcTestCoverage m_maximumCoverage;
        private readonly List<ITestCoverProvider> m_providersFromTestDevices = new List<ITestCoverProvider>();

        public PropagatingTestCoverProvider(string name, NcTestCoverage maximumCoverage, IEnumerable<ITestCoverProvider> providersCoverageDependsOn)
            : base(name, name, NcTestCoverage.None)
        {
            m_maximumCoverage = maximumCoverage;
            SourceType = CoverageSourceType.NcSource;
            // do this after SourceType set.
            foreach (var p in providersCoverageDependsOn)
            {
                p.AddDependentProvider(this);
            }
            m_providersFromTestDevices.AddRange(providersCoverageDependsOn);
            Verify();
        }

        protected override void Verify()
        {
            base.Verify();

            var newCover = NcTestCoverage.None;
            foreach (var provider in m_providersFromTestDevices)
            {
                if(provider.Enabled)
                    newCover |= provider.Cover;
            }

            // Example: the enabled providers give Net and Functional and the maximum is Net, so
            // Cover becomes Net; disabled providers add nothing.
            Cover = newCover & m_maximumCoverage;
        }
    }

}
