/*
 * Numbers object kinds 1 through 21 with no gaps. No member has the value 0, so
 * default(ZDG_ESCH_OBJECT_TYPE) and any uninitialised field hold a value with no name. The numbers
 * are shared with COM, so a new kind must take 22 onward rather than reuse one.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_ESCH_OBJECT_TYPE
[System.Runtime.InteropServices.GuidAttribute("AC381000-079E-479A-9B7F-77FBEEE76343")]
public enum ZDG_ESCH_OBJECT_TYPE {
    
    ZDG_TYPE_N_PROPERTY = 1,
    
    ZDG_TYPE_N_ENET = 2,
    
    ZDG_TYPE_N_NET = 3,
    
    ZDG_TYPE_N_NET_PINPAIR = 4,
    
    ZDG_TYPE_N_CATEGORY = 5,
    
    ZDG_TYPE_N_NETGROUP = 6,
    
    ZDG_TYPE_N_DIFFPAIR = 7,
    
    ZDG_TYPE_N_DIFF_NETPAIR = 8,
    
    ZDG_TYPE_N_DIFF_PINPAIR = 9,
    
    ZDG_TYPE_N_SKEWGROUP = 10,
    
    ZDG_TYPE_N_ENET_PINPAIR = 11,
    
    ZDG_TYPE_N_DPAR_PINPAIR = 12,
    
    ZDG_TYPE_N_COMPONENT = 13,
    
    ZDG_TYPE_N_CPIN = 14,
    
    ZDG_TYPE_N_NETCLASS = 15,
    
    ZDG_TYPE_N_ENETCLASS = 16,
    
    ZDG_TYPE_N_DPARCLASS = 17,
    
    ZDG_TYPE_N_CLRCCLASS = 18,
    
    ZDG_TYPE_N_NCPIN = 19,
    
    ZDG_TYPE_N_CLRCCLASSCTG = 20,
    
    ZDG_TYPE_N_NCPINCTG = 21,
}

#endregion

#pragma warning restore 1591
}
