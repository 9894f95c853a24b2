/*
 * Declares a COM interface, identified by its GUID, through which a design variant reports its ID
 * and its name as BSTR strings.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro;
using Melnotro.Common;

using Basic;

namespace RT_PCB
{
    [Guid("2eb24540-55ee-4c8f-b799-e3617646a2a1")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DesignVariant
    {
        String GetVariantID();

        String GetName();
    }
}
