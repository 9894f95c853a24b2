/*
 * Three COM-visible enums for callback events and clearance settings; each member's value is its
 * position from zero, so ENETDB_MUSTRELOAD is 0 and ENETDB_OPEN_CB_CLEARANCE_DLG is 13.
 */
using System.Runtime.InteropServices;

namespace Lordalia.DE;

[Guid("783182B3-7BAA-428A-8218-9240AA622B17")]
public enum ZDG_CB_EVENT
{
    /// <summary>
    /// Inserting or reordering members shifts every later value and breaks callers that compare
    /// against the numbers.
    /// </summary>
    ENETDB_MUSTRELOAD,
    ENETDB_NEEDRELOAD,
    ENETDB_POST_CHANGE,
    ENETDB_GRP_CREATED,
    ENETDB_GRP_DELETED,
    ENETDB_GRP_CHANGED,
    ENETDB_GRP_STRUCT_CHANGED,
    ENETDB_PINPAIR_CHANGED,
    ENETDB_REFRESH,
    PROPSPEC_CHANGE,
    ENETDB_PRECLOSE,
    ENETDB_CLEARANCE_CHANGE,
    ENETDB_NCPIN_CHANGE,
    ENETDB_OPEN_CB_CLEARANCE_DLG,
}

[Guid("77011944-E24A-4819-B6D2-48E5F95AF6B1")]
public enum ZDG_CLEARANCE_TYPE
{
    /// <summary>
    /// ZDG_CLEARANCE_TYPE_BOTH is 2.
    /// </summary>
    ZDG_CLEARANCE_TYPE_EXT,
    ZDG_CLEARANCE_TYPE_INT,
    ZDG_CLEARANCE_TYPE_BOTH,
}

[Guid("8BB838F0-A3CB-4D8D-B1D2-BB69596E2EC2")]
public enum ZDG_CLNCRSC_INTERNALOPTION
{
    ZDG_CLNCRSC_INTERNALOPTION_DEFAULT,
    ZDG_CLNCRSC_INTERNALOPTION_PERCENTAGE,
    ZDG_CLNCRSC_INTERNALOPTION_BOARDLEVEL,
}
