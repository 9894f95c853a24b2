using System;
using System.Runtime.InteropServices;

// Host types of RT_InterfaceListAdapter that the parts refer to; members are those the code calls.
namespace RT_InterfaceListAdapter
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInterfaceListAdapter
    {
        int Add(object argItem);
        rt_basic.IInterfaceList AsInterfaceList();
        void Clear();
        void Delete(int argArgIndex);
        void Exchange(int argArgIndex1, int argArgIndex2);
        object Get(int argArgIndex);
        object First();
        object Last();
        int GetCapacity();
        int GetCount();
        int IndexOf(object argArgItem);
        void Insert(int argArgIndex, object argArgItem);
        void Lock();
        void Put(int argArgIndex, object argArgItem);
        int Remove(object argArgItem);
        void SetCapacity(int argArgNewCapacity);
        void SetCount(int argArgNewCount);
        void Unlock();
    }
}
