/*
 * Names the two arc directions reported by IZDG_Vertex.Direction, with fixed values 0 and 1.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_ARC_DIRECTION
[System.Runtime.InteropServices.GuidAttribute("A1A2130F-85F9-421C-BF9C-3AC5D04594BD")]
public enum ZDG_ARC_DIRECTION {
    
    ZDG_ARC_CCW = 0,
    
    ZDG_ARC_CW = 1,
}

#endregion

#pragma warning restore 1591
}
