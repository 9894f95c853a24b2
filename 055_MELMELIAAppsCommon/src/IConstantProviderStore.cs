/*
 * Looks up the constant providers for an NCPin.
 */
using System.Collections.Generic;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon
{
    public interface IConstantProviderStore
    {
        IEnumerable<ConstantProviderBase> GetProviders(NCPin pin);
    }
}
