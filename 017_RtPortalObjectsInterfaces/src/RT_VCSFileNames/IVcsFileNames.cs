using System;
using System.Runtime.InteropServices;

// Host types of RT_VCSFileNames that the parts refer to; members are those the code calls.
namespace RT_VCSFileNames
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CF5A2E02-DB95-4B79-88BA-A099C74571C4")]
    public interface IVcsFileNames
    {
        void Add([MarshalAs(UnmanagedType.BStr)] string argProjectFullPath);
        void AddStrings(RT_VCSFileNames.IVcsFileNames argFileNamesInVcsProject);
        void Clear();
        void Delete(object argName);
        int GetCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItems(int argIndex);
        int IndexOf([MarshalAs(UnmanagedType.BStr)] string argName);
        object List(); // return type not evident from the callers
    }

}
