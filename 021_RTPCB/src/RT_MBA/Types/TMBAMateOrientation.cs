namespace RT_MBA.Types;

/// <summary>
/// Byte-sized, and the order of the members fixes their values.
/// </summary>
public enum TMBAMateOrientation : byte
{
    moOutsideOutside,
    moOutsideInside,
}
