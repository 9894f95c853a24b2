namespace RT_MBA.Types;

/// <summary>
/// Byte-sized, and the order of the members fixes their values.
/// </summary>
public enum TMBAMateOrientation : byte
{
    moOutsideOutside,
    moOutsideInside,
    // Names the callers use for these members.
    MCMA_Orientation_Horizontal = 2,
    MCMA_Orientation_Vertical = 3,
}
