namespace SCHInterfaces
{

/// <summary>
/// Stored as a single byte; the values are persisted or passed across the boundary, so keep them
/// fixed.
/// </summary>
public enum TCommentThreadDisplayMode : byte {
    ctdmNormal = 0x0,
    ctdmBoundsOnly = 0x1,
    ctdmAll = 0x2,
    // Names the callers use for these members.
    CTDM_DragAndDrop = 3,
    CTDM_Normal = ctdmNormal,
    CTDM_Preview = 4,
}
}
