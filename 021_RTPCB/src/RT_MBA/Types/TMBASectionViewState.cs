namespace RT_MBA.Types;

/// <summary>
/// Byte-sized; svOn is zero, so a default value means the section view is on.
/// </summary>
public enum TMBASectionViewState : byte
{
    svOn,
    svFixed,
    svOff,
    // Names the callers use for these members.
    Available = 3,
    Changing = 4,
    Disable = 5,
    clvsFullBoard = 6,
}
