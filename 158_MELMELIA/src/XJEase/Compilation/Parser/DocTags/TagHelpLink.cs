using MELMELIA.Help;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An internal variant of <see cref="HelpLink"/> for documenting <see cref="HelpTopic"/> instances corresponding to XJEase syntax.
    /// </summary>
    /// <seealso cref="HelpLink" />
    internal class TagHelpLink : HelpLink
    {
        /// <summary>Name of the HTML help file for XJEase.</summary>
        public static string HelpFile => "xjease.belritix";

        /// <summary>
        /// Initialises a new instance of the <see cref="TagHelpLink"/> class.
        /// </summary>
        /// <param name="tagType">Type of the tag.</param>
        /// <param name="parentType">Type of the parent.</param>
        public TagHelpLink(Type tagType, Type? parentType = null)
            : base(XJEaseDocNode.NodeCatalogue[tagType].TagSyntax, new HelpTopic(HelpFile, XJEaseDocNode.GetHelpLink(XJEaseDocNode.NodeCatalogue[tagType].HelpLinkOptions, parentType)))
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="TagHelpLink"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public TagHelpLink(XJEaseDocTag tag)
            : base(tag.TagSyntax, new HelpTopic(HelpFile, tag.HelpLink))
        {
        }
    }

    /// <summary>
    /// A typed wrapper over <see cref="TagHelpLink"/> that constructs help data from the given type.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="TagHelpLink" />
    internal class TagHelpLink<T> : TagHelpLink where T : XJEaseDocTag
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="TagHelpLink{T}"/> class.
        /// </summary>
        public TagHelpLink()
            : base(typeof(T))
        {
        }
    }
}
