using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Checks that connections between the nets of two external hardware boards do not join
    /// nets of different voltage domains; nets in no domain are not checked.
    /// </summary>
    public class VoltageDomainChecker
    {
        private readonly ExternalBoard m_boardFrom;
        private readonly ExternalBoard m_boardTo;
        private readonly List<string> m_errorMessages = new List<string>();

        public VoltageDomainChecker(ExternalBoard boardFrom, ExternalBoard boardTo)
        {
            m_boardFrom = boardFrom;
            m_boardTo = boardTo;
        }

        /// <summary>One message for each conflicting pair of pins checked so far.</summary>
        public IEnumerable<string> ErrorMessages => m_errorMessages;

        /// <summary>False (and a message) when the two pins' nets are in different domains.</summary>
        public bool CheckPins(NCPin from, NCPin to)
        {
            if (from?.Net == null || to?.Net == null)
                return true;

            string domainFrom = m_boardFrom.GetVoltageDomainForNet(from.Net.Name);
            string domainTo = m_boardTo.GetVoltageDomainForNet(to.Net.Name);
            if (domainFrom == null || domainTo == null || domainFrom == domainTo)
                return true;

            m_errorMessages.Add($"Net {from.Net.DisplayName} (voltage domain {domainFrom}) is joined to net {to.Net.DisplayName} (voltage domain {domainTo}).");
            return false;
        }
    }
}
