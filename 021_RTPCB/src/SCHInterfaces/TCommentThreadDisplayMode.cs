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
}
}
