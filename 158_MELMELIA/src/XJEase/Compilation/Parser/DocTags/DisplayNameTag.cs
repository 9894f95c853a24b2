using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying a <see cref="XJEaseDocNode.NodeCatalogue">file or function</see> configuration variable display name.
    /// </summary>
    internal class DisplayNameTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "displayname";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read; the display name is only documented inside
            // @configvariable.
            get
            {
                // There is a single help link, so callers choosing by parent type always get this
                // page.
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, ConfigVariableTag, DisplayNameTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The display name.</summary>
        public string Name => GetArgumentString(0);

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
