using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.Variants.Validation
{
    /// <summary>
    /// What the variant checks need to know about the root (unvaried) item of a variation, for
    /// each kind of item that can be varied.
    /// </summary>
    public interface IQueryRootAdapter<T>
    {
        IEnumerable<ChainNameAndPins> GetChainInfo(T item);
        bool IsConnectDevice(DeviceRef device);
        bool IsJtag(T item);
        bool IsJtagTest(T item);
        bool IsMcd(T item);
        bool IsMissingCategorisation(T item);
        DeviceDescriptor ToDescriptor(T item);
    }
}
