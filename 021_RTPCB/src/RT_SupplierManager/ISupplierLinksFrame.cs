/*
 * A frame registers one ISupplierLinksListener with SetListener and updates its controls' state
 * through SetState_Controls.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("9A3AB086-27C8-42E0-B59A-8F292752DB11")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierLinksFrame
    {
        void SetListener([MarshalAs(UnmanagedType.Interface)] ISupplierLinksListener argListener);

        void SetState_Controls();
    }
}
