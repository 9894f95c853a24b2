/*
 * Two logical operators with fixed values: AND is 0, and OR is 1.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_ESCH_LOGICAL_OPERATOR
[System.Runtime.InteropServices.GuidAttribute("5D47859C-1CE4-47FE-A956-4B0D2C354EA9")]
public enum ZDG_ESCH_LOGICAL_OPERATOR {
    
    ZDG_ESCH_LOGICAL_AND = 0,
    
    ZDG_ESCH_LOGICAL_OR = 1,
}

#endregion

#pragma warning restore 1591
}
