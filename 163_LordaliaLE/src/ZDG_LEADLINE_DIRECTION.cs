/*
 * Four lead-line directions: up 0, down 1, right 2 and left 3. The horizontal pair runs right
 * before left.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_LEADLINE_DIRECTION
[System.Runtime.InteropServices.GuidAttribute("60C507BE-8905-4E3E-906E-91BCD134589A")]
public enum ZDG_LEADLINE_DIRECTION {
    
    ZDG_LEADLINE_UP = 0,
    
    ZDG_LEADLINE_DOWN = 1,
    
    ZDG_LEADLINE_RIGHT = 2,
    
    ZDG_LEADLINE_LEFT = 3,
}

#endregion

#pragma warning restore 1591
}
