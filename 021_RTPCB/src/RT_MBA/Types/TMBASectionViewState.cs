namespace RT_MBA.Types;

/// <summary>
/// Byte-sized; svOn is zero, so a default value means the section view is on.
/// </summary>
public enum TMBASectionViewState : byte
{
    svOn,
    svFixed,
    svOff,
}
