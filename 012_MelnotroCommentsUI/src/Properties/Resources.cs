// Resources class of the part; its strings are written from their names.
namespace Melnotro.Comments.UI.Properties
{
    internal static class Resources
    {
        internal static string CreateCommentAccessRightsDialogTitle => "Access Rights";

        internal static string CreateCommentSetAccessRightsForMentions => "Share the project with them";

        internal static string CreateCommentDoNotGiveAccessForMentions => "Post without sharing";
    }
}
