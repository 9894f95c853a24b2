namespace RT_MBA.Types;

/// <summary>
/// File formats a multi-board assembly exports its 3D model to.
/// </summary>
public enum TMBAExport3DFormat
{
    MBA_E3D_STEP,
    MBA_E3D_XT,
    MBA_E3D_IDF,
}
