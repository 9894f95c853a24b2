/*
 * Lists three clearance kinds as plain values. BOTH is 2 rather than EXT | INT, which would be 1,
 * so it must be tested by equality, not bitwise.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_CLEARANCE_TYPE
[System.Runtime.InteropServices.GuidAttribute("77011944-E24A-4819-B6D2-48E5F95AF6B1")]
public enum ZDG_CLEARANCE_TYPE {
    
    ZDG_CLEARANCE_TYPE_EXT = 0,
    
    ZDG_CLEARANCE_TYPE_INT = 1,
    
    ZDG_CLEARANCE_TYPE_BOTH = 2,
}

#endregion

#pragma warning restore 1591
}
