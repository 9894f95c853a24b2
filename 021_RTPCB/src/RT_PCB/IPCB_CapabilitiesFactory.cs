using System.Runtime.InteropServices;
using RT_CommonInterfaces;

namespace RT_PCB
{
    /// <summary>
    /// Export 3D dialog will use this object to populate the supported output file formats accordingly.
    /// </summary>
    [Guid("6723426E-C0E6-4B00-A757-56DB32755E3F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_CapabilitiesFactory
    {
        /// <summary>
        /// The string list is returned as a COM interface reference. An empty list means no texture
        /// format is offered for export.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IStrings GetSupportedTextureFileFormats();
    }
}
