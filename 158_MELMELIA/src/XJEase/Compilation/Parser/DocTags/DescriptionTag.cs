using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying a <see cref="XJEaseDocNode.NodeCatalogue">file or function</see> configuration variable brief.
    /// </summary>
    internal class DescriptionTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "description";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read, and the only help link points under the
            // @configvariable page.
            get
            {
                // The description is only documented inside a configuration variable, never as a
                // top-level tag.
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, ConfigVariableTag, DescriptionTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The description.</summary>
        public string Text => GetArgumentString(0);

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
