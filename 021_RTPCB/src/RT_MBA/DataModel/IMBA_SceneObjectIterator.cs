/*
 * Iterator over scene objects returned by GetCollection. Next steps and hands back the item
 * through an out argument in one call, while MoveNext and GetCurrent split the step from the read.
 * ToArrayList returns the items as a list.
 */
using System.Runtime.InteropServices;

namespace RT_MBA.DataModel;

[Guid("6A4D7644-8CA0-49EF-BA37-DF30646EA987")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_SceneObjectIterator
{
    void Reset();

    [return: MarshalAs(UnmanagedType.I1)]
    bool Next([MarshalAs(UnmanagedType.Interface)] out IMBA_SceneObjectDataModel argItem);

    [return: MarshalAs(UnmanagedType.I1)]
    bool MoveNext();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_SceneObjectDataModel GetCurrent();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_ArrayList ToArrayList();
}
