using System;
using System.Collections.Generic;

namespace Melnotro.Edp.PartSearch.Views.Common
{
    public static class Utils
    {
        /// <summary>
        /// A search text for a component: the first of the host's suggested keyword parameters
        /// (set in the supplier preferences) that the component has a value for. Empty when there
        /// is none, or when the host cannot say which parameters to use.
        /// </summary>
        public static string GetSearchKeywordFromComponentParameters(IDictionary<string, string> componentParameters)
        {
            if (componentParameters == null || componentParameters.Count == 0)
            {
                return string.Empty;
            }

            try
            {
                var supplierManager = EDP.Utils.GetSupplierManager();
                var count = supplierManager?.GetSuggestedKeywordParameterCount() ?? 0;
                for (var i = 0; i < count; i++)
                {
                    if (componentParameters.TryGetValue(supplierManager.GetSuggestedKeywordParameter(i), out var value) && !string.IsNullOrEmpty(value))
                    {
                        return value;
                    }
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// The user's name at the portal, else the name they are logged on with.
        /// </summary>
        public static string GetUserName()
        {
            var portalUser = DXP.GlobalVars.Client == null ? null : DXP.GlobalVars.Portal?.UserName();
            return string.IsNullOrEmpty(portalUser) ? Environment.UserName : portalUser;
        }
    }
}
