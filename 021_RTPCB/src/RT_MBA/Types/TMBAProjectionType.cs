namespace RT_MBA.Types;

/// <summary>
/// Byte-sized; ptPerspective is zero and so is also the default value.
/// </summary>
public enum TMBAProjectionType : byte
{
    ptPerspective,
    ptOrthographic,
    // Names the callers use for these members.
    ProjectionType_Ortho = ptOrthographic,
    ProjectionType_Persp = ptPerspective,
    clptOrthogal = ptOrthographic,
}
