/*
 * Selects one of three internal clearance options, numbered 0 to 2. DEFAULT, at 0, is also what an
 * uninitialised field of this enum holds.
 */
namespace Lordalia.LE {
#pragma warning disable 1591
#region ZDG_CLNCRSC_INTERNALOPTION
[System.Runtime.InteropServices.GuidAttribute("8BB838F0-A3CB-4D8D-B1D2-BB69596E2EC2")]
public enum ZDG_CLNCRSC_INTERNALOPTION {
    
    ZDG_CLNCRSC_INTERNALOPTION_DEFAULT = 0,
    
    ZDG_CLNCRSC_INTERNALOPTION_PERCENTAGE = 1,
    
    ZDG_CLNCRSC_INTERNALOPTION_BOARDLEVEL = 2,
}

#endregion

#pragma warning restore 1591
}
