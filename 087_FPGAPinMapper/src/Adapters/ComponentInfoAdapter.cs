/*
 * Exposes a ComponentInfo as IComponentInfo. Its pin table is returned through the shared adapter
 * cache, so repeated calls yield the same IPinTable object.
 */
using RT_CommonInterfaces;
using Rt_PinInfo.Interfaces;
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.Adapters
{
    public class ComponentInfoAdapter : BaseAdapter<ComponentInfo>, IComponentInfo
    {
        public ComponentInfoAdapter(ComponentInfo adaptedObject) : base(adaptedObject)
        {
        }

        public string GetKey()
        {
            return AdaptedObject.Key;
        }

        public IPinTable GetPinTable()
        {
            var aPinTable = AdaptedObject.PinTable;
            // A component may have no pin table; the caller then gets null.
            if (aPinTable == null)
                return null;

            return aPinTable.GetAdapter<IPinTable>();
        }

        public IPinTable CreatePinTable(IStrings argFieldNames)
        {
            // Copies the IStrings items into a plain array in index order, because the storage
            // CreatePinTable takes a string array. For example, three field names fill array slots
            // 0, 1 and 2.
            int argCount = argFieldNames.GetCount();
            string[] array = new string[argCount];

            for (int i = 0; i < argCount; i++)
            {
                array[i] = argFieldNames.GetItem(i);
            }

            return AdaptedObject.CreatePinTable(array).GetAdapter<IPinTable>();
        }

        public void RemovePinTable()
        {
            AdaptedObject.RemovePinTable();
        }
    }
}
