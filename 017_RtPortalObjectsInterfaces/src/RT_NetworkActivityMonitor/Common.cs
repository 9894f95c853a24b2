// The network areas the user may allow or deny in the preferences, and sets of them.
using System.Collections.Generic;

namespace RT_NetworkActivityMonitor.Common
{
    public enum TAllowedNetworkArea
    {
        ana_VCS,
        eAllowedNetworkAreaMelnotroPortal,
        eAllowedNetworkAreaMelnotroCloud,
        eAllowedNetworkAreaDataMngServer,
        eAllowedNetworkAreaBrowser,
        eAllowedNetworkAreaStandaloneLicSrv,
        eAllowedNetworkAreaSupplier,
        eAllowedNetworkAreaNBoardFirmware,
        eAllowedNetworkAreaUpdateService,
        eAllowedNetworkAreaCrashReportWinForm,
        eAllowedNetworkAreaPublish,
        eAllowedNetworkAreaPIP,
        DXPAreaEnterprise,
        DXPAreaEDMS,
        _TAN_UNABLE,
        _TAN_SEARCH_PARAMETRIC_PART,
    }

    public class TAllowedNetworkAreas
    {
        private readonly List<TAllowedNetworkArea> areas;

        public TAllowedNetworkAreas(params TAllowedNetworkArea[] areas)
        {
            this.areas = new List<TAllowedNetworkArea>(areas);
        }

        public IEnumerable<TAllowedNetworkArea> GetValues()
        {
            return areas;
        }
    }
}
