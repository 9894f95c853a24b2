/*
 * Exposes, as a named support service, a factory that hands out released item forms taken from the
 * EDesignData server module. The module is looked up on first use and cached; a failed lookup
 * leaves the cache null, so the next call tries again.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using SupportService = DXP.SupportService;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Rt_EDesignData;
using Rt_EDMS;
using VaultExplorer.ReleasedItemForm.Interfaces;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ReleasedItemFormFactory : SupportService, IReleasedItemFormFactory
    {
        private IEDesignDataInterface edata;
        private IEDesignDataInterface EDesignData
        {
            get
            {
                if (edata == null)
                {
                    edata = DXP.GlobalVars.Client.GetServerModuleByName("EDesignData") as IEDesignDataInterface;
                }

                return edata;
            }
        }

        [DispId(3783)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IReleasedItemForm CreateReleasedItemForm(TReleasedItemFormType argFormType, IEDMS_Vault argVault)
        {
            return EDesignData.GetReleasedItemForm(argFormType, argVault);
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            // Answers for its own service name as well as any name the base class already
            // supports.
            return base.SupportsServiceImpl(argServiceName) || argServiceName == "ReleasedItemFormFactory";
        }
    }
}
