using System;
using System.Runtime.InteropServices;

// Host types of RT_CommonInterfaces that the parts refer to; members are those the code calls.
namespace RT_CommonInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("716E3802-236E-4ED8-B1B8-BD07D86EBB25")]
    public interface IStrings
    {
        void Add([MarshalAs(UnmanagedType.BStr)] string argFieldDef);
        int GetCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItem(int argI);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CB59F8CD-9D45-423C-BFF9-ECF219A33423")]
    public interface IWideStrings
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInterfaces
    {
        void Add(object argItem);
        void Clear();
        int GetCount();
        object GetItem(int argIndex);
    }

}
