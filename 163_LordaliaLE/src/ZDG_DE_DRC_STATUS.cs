/*
 * Each DRC status is its own bit from 1 to 64, so values can be combined and tested with bitwise
 * AND. With no [Flags] attribute, ToString on a combination such as 17 (1 | 16) prints the number.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_DE_DRC_STATUS
[System.Runtime.InteropServices.GuidAttribute("59BF7CFB-77C4-465F-A5EE-1DF9E6CD6E5D")]
public enum ZDG_DE_DRC_STATUS {
    
    ZDG_DE_DRC_COMPLETE = 1,
    
    ZDG_DE_DRC_ERROR_BREAK = 2,
    
    ZDG_DE_DRC_USER_BREAK = 4,
    
    ZDG_DE_DRC_MESS_LIMIT_BREAK = 8,
    
    ZDG_DE_DRC_ERROR_OCCUR = 16,
    
    ZDG_DE_DRC_WARNIG_OCCUR = 32,
    
    ZDG_DE_DRC_FAITAL_DATA = 64,
}

#endregion

#pragma warning restore 1591
}
