/*
 * The dock bar alignments are single bits from 4096 to 32768, and ANY is their union: 4096 + 8192
 * + 16384 + 32768 = 61440.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_DOCKBAR_ALIGN
[System.Runtime.InteropServices.GuidAttribute("5A0D26F0-CBE8-49D6-9FC5-F993BDDD460F")]
public enum ZDG_DOCKBAR_ALIGN {
    
    ZDG_DOCKBAR_ALIGN_LEFT = 4096,
    
    ZDG_DOCKBAR_ALIGN_TOP = 8192,
    
    ZDG_DOCKBAR_ALIGN_RIGHT = 16384,
    
    ZDG_DOCKBAR_ALIGN_BOTTOM = 32768,
    
    ZDG_DOCKBAR_ALIGN_ANY = 61440,
}

#endregion

#pragma warning restore 1591
}
