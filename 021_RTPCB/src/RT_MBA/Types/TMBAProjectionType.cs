namespace RT_MBA.Types;

/// <summary>
/// Byte-sized; ptPerspective is zero and so is also the default value.
/// </summary>
public enum TMBAProjectionType : byte
{
    ptPerspective,
    ptOrthographic,
}
