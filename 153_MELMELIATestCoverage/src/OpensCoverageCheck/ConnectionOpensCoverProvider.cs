/*
 * Exposes a ConnectionOpensCoverageCheck as a cover provider whose Cover is Opens when the check
 * reports opens cover and None otherwise. The constructor copies the check's coverage type and
 * profile, evaluates once through Verify, then registers itself as a dependent of every provider
 * the check recorded.
 */
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage.OpensCoverageCheck
{
    internal class ConnectionOpensCoverProvider : TestCoverProviderBase
    {
        private readonly ConnectionOpensCoverageCheck m_check;

        public ConnectionOpensCoverProvider(string name, string key, ConnectionOpensCoverageCheck check)
            : base(name, key, NcTestCoverage.None)
        {
            m_check = check;
            SourceType = check.CoverageType;
            Profile = check.Profile;
            Verify();

            // The loop runs after Verify so it sees the providers recorded while HasOpensCover
            // ran.
            foreach (var source in m_check.CoverSources)
            {
                source.AddDependentProvider(this);
            }
        }

        protected override void Verify()
        {
            base.Verify();
            // Verify is virtual, so it can run while m_check is still unset; it returns early and
            // leaves the base result.
            if (m_check == null)
            {
                return;
            }

            Cover = NcTestCoverage.None;
            Cover = m_check.HasOpensCover() ? NcTestCoverage.Opens : NcTestCoverage.None;
        }
    }
}
