/*
 * Declares the COM entry point for full-component lists. A list is built for a variant passed in,
 * for the current variant or for all variants, and each one is walked with GetCount and GetItem.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("52CF157C-BD9E-4674-B694-CCAB4322F24C")]
    public interface IPCB_FullComponents
    {
       [return: MarshalAs(UnmanagedType.Interface)]
       IPCB_FullComponentList GetComponents([In][MarshalAs(UnmanagedType.Interface)]
            IPCB_DesignVariant argDesignVariant);

       [return: MarshalAs(UnmanagedType.Interface)]
       IPCB_FullComponentList GetComponentsForCurrentVariant();

       [return: MarshalAs(UnmanagedType.Interface)]
       IPCB_FullComponentList GetComponentsForAllVariants();
       
    }
}
