namespace RT_MBA.Notifications;

/// <summary>
/// Stored in one byte, and values are assigned in declaration order from zero, so only append new
/// kinds at the end.
/// </summary>
public enum TMBA_NotificationKind : byte
{
    nkSelectObject,
    nkDeselectObject,
    nkAddPart,
    nkRemovePart,
    nkUpdateSectionView,
    nkUpdateViewConfiguration,
    nkObjectVisibilityChanged,
    nkFileNameChanged,
    nkBeginUpdatePart,
    nkEndUpdatePart,
    nkUpdateObjectProperties,
    nkUpdateIPP,
}
