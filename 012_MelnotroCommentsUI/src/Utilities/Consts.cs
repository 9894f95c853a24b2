/*
 * Holds shared string constants used by the comments panel UI.
 */
namespace Melnotro.Comments.UI.Utilities
{
    static class Consts
    {
        internal static readonly string LearMoreTag = "comments-panel";
        internal static readonly string ProjectCommentsGroupName = "Project Comments";
    }
}
