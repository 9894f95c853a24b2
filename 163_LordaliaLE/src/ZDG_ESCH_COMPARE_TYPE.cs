/*
 * Six comparison operators, EQ, NE, GT, GE, LT and LE, numbered 0 through 5 in that order with
 * fixed values.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_ESCH_COMPARE_TYPE
[System.Runtime.InteropServices.GuidAttribute("207C3E42-3656-430C-ABEC-AFF90B2818C6")]
public enum ZDG_ESCH_COMPARE_TYPE {
    
    ZDG_ESCH_COMP_EQ = 0,
    
    ZDG_ESCH_COMP_NE = 1,
    
    ZDG_ESCH_COMP_GT = 2,
    
    ZDG_ESCH_COMP_GE = 3,
    
    ZDG_ESCH_COMP_LT = 4,
    
    ZDG_ESCH_COMP_LE = 5,
}

#endregion

#pragma warning restore 1591
}
