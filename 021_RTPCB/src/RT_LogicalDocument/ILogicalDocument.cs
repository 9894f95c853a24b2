using System.Runtime.InteropServices;

// Host types of RT_LogicalDocument that the parts refer to; members are those the code calls.
namespace RT_LogicalDocument
{
    /// <summary>
    /// A server document shown either as its logical sheet or as one of the physical sheets made
    /// from it; an empty active physical document name means the logical view is active.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILogicalDocument
    {
        void SetLogicalDocumentAsActive();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetActivePhysicalDocument();
    }
}
