using System.Runtime.InteropServices;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// Answers the host's "does this object offer service X" question; derived classes add the
    /// names of the services they offer.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SupportService : ISupportService
    {
        public bool SupportsService(string argServiceName)
        {
            return SupportsServiceImpl(argServiceName);
        }

        protected virtual bool SupportsServiceImpl(string argServiceName)
        {
            return argServiceName == ServiceNames.SupportServiceServiceName;
        }
    }
}
