/*
 * Decides opens coverage for a connection-test group on a super-net connection. When one end of
 * the connection can be read and the other written, the connection counts as opens-covered
 * outright; otherwise the base super-net check decides. Providers only qualify when their source
 * type includes the group's coverage type, and their cover must include the requested coverage.
 */
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage.OpensCoverageCheck
{
    internal class ConnTestSuperNetConnectionOpensCoverageCheck : SuperNetConnectionOpensCoverageCheck
    {
        public ConnTestSuperNetConnectionOpensCoverageCheck(NCConnector connection, NCSuperNet superNet,
            IQueryJtagProfile queryProfile, IConnectionTestCoverGroup group, DirectAccessFinder directAccessFinder)
            : base(connection, superNet, queryProfile, group.Source.ProfileName, directAccessFinder)
        {
            CoverageType = group.Source.Type;
        }

        protected override bool DetermineOpensCover()
        {
            if (ReadWriteAcrossConnection)
            {
                // Cover granted by read/write alone rests on no provider, so the recorded
                // providers are dropped and CoverSources yields nothing for dependents to attach
                // to.
                m_providersWithCover.Clear();
                return true;
            }

            return base.DetermineOpensCover();
        }

        /// <summary>
        /// The group's coverage type was copied from its source in the constructor, so this filter
        /// keeps providers from that same kind of source.
        /// </summary>
        protected override bool IsProviderSourceCorrect(ITestCoverProvider provider) =>
            provider.SourceType.HasSource(CoverageType);

        protected override bool HasValidCover(ITestCoverProvider provider, NCPin pin, NcTestCoverage cover) =>
            provider.Cover.HasCover(cover);
    }
}
