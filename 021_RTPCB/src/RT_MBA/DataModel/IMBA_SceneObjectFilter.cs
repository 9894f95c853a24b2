/*
 * Callback interface that receives one scene object and answers with a one-byte bool;
 * GetCollection takes it as its argument.
 */
using System.Runtime.InteropServices;

namespace RT_MBA.DataModel;

[Guid("5B1E9E88-07C7-4B3C-BE10-9389ECA0CF97")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_SceneObjectFilter
{
    [return: MarshalAs(UnmanagedType.I1)]
    bool Filter([In][MarshalAs(UnmanagedType.Interface)] IMBA_SceneObjectDataModel argObject);
}
