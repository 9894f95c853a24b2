/*
 * Read-only list of GUIDs: GetCount gives the size and GetItems returns the ID at a given index.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.Types;

[Guid("4B17ABFE-E301-4DF7-9CF3-8A5F742E71FE")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_ObjectIDArray
{
    int GetCount();

    Guid GetItems(int argIndex);
}
