/*
 * One mention found in comment text: where it starts, its length, the text as written, the text to
 * show instead, and whether it names a user or group.
 */
using Melnotro.Sdk.DxpAppServer.Common;

namespace Melnotro.Comments.UI.Models
{
    public class TextMentionModel
    {
        public int StartIndex { get; set; }
        public int Length { get; set; }
        public string OriginalString { get; set; }
        public string ReplaceString { get; set; }
        public AclTrusteeType MentionType { get; set; }
    }
}
