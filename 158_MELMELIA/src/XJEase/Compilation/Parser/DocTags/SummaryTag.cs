using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying a <see cref="XJEaseFileDocTagCollection">file</see> or <see cref="XJEaseFunctionDocTagCollection">function</see> brief.
    /// </summary>
    internal class SummaryTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // The tag name is empty, so this tag stands for the untagged brief text.
            get
            {
                // There is one help link for each collection, so the function and file briefs each
                // get their own help page.
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFunctionDocTagCollection, SummaryTag>(),
                    new HelpLinkOption<XJEaseFileDocTagCollection, SummaryTag>(),
                };
            }
        }

        /// <summary>The description.</summary>
        public string Description => GetArgumentString(0);

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
