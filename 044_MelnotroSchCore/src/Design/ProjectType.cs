namespace Melnotro.Sch.Core.Design;

/// <summary>
/// eUnknown is the first member, so it is the default value.
/// </summary>
public enum ProjectType
{
    eUnknown,
    eRegular,
    eFreeDocuments,
    eTemporary,
    // A project opened from the history of a managed project.
    Historic
}
