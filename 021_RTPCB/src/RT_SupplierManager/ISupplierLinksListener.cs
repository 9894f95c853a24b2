/*
 * Single-method callback a listener implements to be told, through OnSourceRelationshipsChanged,
 * that source relationships changed.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("7599E287-1072-4C1E-AFE3-E67B3785867A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierLinksListener
    {
        void OnSourceRelationshipsChanged();
    }
}
