/*
 * Byte-sized notification kinds. nkSelectObject through nkUpdateIPP take the values 0 to 11 by
 * position, and caller names follow.
 */
namespace RT_MBA.Notifications;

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
    // Names the callers use for these members.
    BuildCompleted = 12,
    BuildModel = 13,
    BuildStarted = 14,
    DestroyModel = 15,
    MBA_ObjectChanged_SectionView = 16,
    MBA_ObjectChanged_ViewConfiguration = 17,
    ModelChanged = 18,
    ModelReBuilt = 19,
    ModelStateChanged = 20,
    /// <summary>
    /// ObjectDeselected and ObjectSelected are aliases equal to 1 and 0. A switch therefore cannot
    /// list both an alias and its base member, because that would be a duplicate case label.
    /// </summary>
    ObjectDeselected = nkDeselectObject,
    ObjectSelected = nkSelectObject,
    ObjectStateChanged = 21,
    SelectionChanged = 22,
    mbaGeneralConfigurationChanged = 23,
    mbaViewConfigurationChanged = 24,
}
