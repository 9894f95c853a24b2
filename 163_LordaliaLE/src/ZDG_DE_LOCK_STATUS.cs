/*
 * Zero means not locked, and every other member is a single bit from 1 to 32. A combined status
 * such as 5 (1 | 4) must therefore be tested bit by bit, not compared for equality.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_DE_LOCK_STATUS
[System.Runtime.InteropServices.GuidAttribute("2AE183EA-1F71-4EBA-A979-D54861AF3A8D")]
public enum ZDG_DE_LOCK_STATUS {
    
    ZDG_DE_LOCK_STS_NOT_LOCKED = 0,
    
    ZDG_DE_LOCK_STS_READONLY_DESIGN = 1,
    
    ZDG_DE_LOCK_STS_READONLY_SHEET = 2,
    
    ZDG_DE_LOCK_STS_COMMAND_ACTIVE = 4,
    
    ZDG_DE_LOCK_STS_LOCK_BY_ADDIN = 8,
    
    ZDG_DE_LOCK_STS_MODAL_ACTIVE = 16,
    
    ZDG_DE_LOCK_STS_NOT_ACT_SHTEDT = 32,
}

#endregion

#pragma warning restore 1591
}
