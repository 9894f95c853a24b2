/*
 * Enumerates callback event codes 0 through 13. The numbers are shared with the COM server, so
 * existing members must keep their values and any new code takes 14 onward.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_CB_EVENT
[System.Runtime.InteropServices.GuidAttribute("783182B3-7BAA-428A-8218-9240AA622B17")]
public enum ZDG_CB_EVENT {
    
    ENETDB_MUSTRELOAD = 0,
    
    ENETDB_NEEDRELOAD = 1,
    
    ENETDB_POST_CHANGE = 2,
    
    ENETDB_GRP_CREATED = 3,
    
    ENETDB_GRP_DELETED = 4,
    
    ENETDB_GRP_CHANGED = 5,
    
    ENETDB_GRP_STRUCT_CHANGED = 6,
    
    ENETDB_PINPAIR_CHANGED = 7,
    
    ENETDB_REFRESH = 8,
    
    PROPSPEC_CHANGE = 9,
    
    ENETDB_PRECLOSE = 10,
    
    ENETDB_CLEARANCE_CHANGE = 11,
    
    ENETDB_NCPIN_CHANGE = 12,
    
    ENETDB_OPEN_CB_CLEARANCE_DLG = 13,
}

#endregion

#pragma warning restore 1591
}
