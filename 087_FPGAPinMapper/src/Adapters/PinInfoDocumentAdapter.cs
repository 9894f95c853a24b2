/*
 * Wraps a PinInfoDocument as IPinInfoDocument. Identity properties and component operations, by
 * key or by index, go straight to the document. Each ComponentInfo it returns passes through
 * GetAdapter, so repeated lookups of the same component return the same IComponentInfo instance.
 */
using RT_CommonInterfaces;
using Rt_PinInfo.Interfaces;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Adapters
{
    public class PinInfoDocumentAdapter : BaseAdapter<PinInfoDocument>, IPinInfoDocument
    {
        public PinInfoDocumentAdapter(PinInfoDocument adaptedObject) : base(adaptedObject)
        {
        }

        public string GetUniqueId()
        {
            return AdaptedObject.UniqueId;
        }

        public string GetFileName()
        {
            return AdaptedObject.FileName;
        }

        public int GetDocumentId()
        {
            return AdaptedObject.DocumentId;
        }

        public IComponentInfo CreateComponentInfo(string key)
        {
            // The new component is wrapped at once, which creates its adapter and caches it.
            return AdaptedObject.CreateComponentInfo(key).GetAdapter<IComponentInfo>();
        }

        public IComponentInfo FindComponentInfo(string key)
        {
            // A key with no matching component yields null instead of an adapter.
            var argComponentInfo = AdaptedObject.FindComponentInfo(key);
            return argComponentInfo != null
                ? argComponentInfo.GetAdapter<IComponentInfo>()
                : null;
        }

        public void RemoveComponentInfo(string key)
        {
            AdaptedObject.RemoveComponentInfo(key);
        }

        public int GetComponentInfoCount()
        {
            return AdaptedObject.ComponentInfoCount;
        }

        public IComponentInfo GetComponentInfo(int index)
        {
            // Used together with GetComponentInfoCount to walk indices from 0 to count minus one.
            return AdaptedObject.GetComponentInfo(index).GetAdapter<IComponentInfo>();
        }
    }
}
