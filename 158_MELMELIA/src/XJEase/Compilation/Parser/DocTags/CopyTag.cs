using System;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    internal class CopyTag : XJEaseDocTag
    {
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocSimpleStringBuilder();

        public override string TagName => "copy";

        public override bool RequiresVerbatimArguments => true;

        public override System.Collections.Generic.List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions => new System.Collections.Generic.List<IHelpLinkOption<IXJEaseDocNode>>
        { new HelpLinkOption<XJEaseFileDocTagCollection, CopyTag>() };

        public override int? MinimumArguments => 1;

        /// <summary>
        /// Drops only one newline at each end, so any deliberate blank lines inside the verbatim
        /// text stay.
        /// </summary>
        public string Text => StripLeadingTrailingNewLine(GetArgumentString(0));

        private static string StripLeadingTrailingNewLine(string originalString)
        {
            int startIndex = originalString.StartsWith(Environment.NewLine) ? Environment.NewLine.Length : 0;
            int endIndex = originalString.EndsWith(Environment.NewLine) ? Environment.NewLine.Length : 0;

            // "\r\n" on Windows: "\r\nabc\r\n" gives a start of 2 and a length of 7-2-2=3, which
            // is "abc". Text made of a single newline alone gives an empty string.
            return originalString.Substring(startIndex, Math.Max(0, originalString.Length - endIndex - startIndex));
        }

    }
}
