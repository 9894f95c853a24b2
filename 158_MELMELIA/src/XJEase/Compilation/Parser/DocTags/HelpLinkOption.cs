using MELMELIA.Help;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An implementation of <see cref="IHelpLinkOption{Parent}"/> for a <see cref="XJEaseDocTagCollectionBase"/>.
    /// </summary>
    /// <typeparam name="Collection"></typeparam>
    /// <seealso cref="IHelpLinkOption{XJEaseDocNode}" />
    internal class HelpLinkOption<Collection> : HelpLinkOptionBase where Collection : XJEaseDocTagCollectionBase
    {
        /// <summary>Gets the help page for this option.</summary>
        public override string HelpLink => HelpBase + typeof(Collection).Name + "/index.html";
    }

    /// <summary>
    /// An implementation of <see cref="IHelpLinkOption{Parent}"/> for a <see cref="XJEaseDocTag"/>.
    /// </summary>
    /// <typeparam name="Collection"></typeparam>
    /// <typeparam name="Tag"></typeparam>
    /// <seealso cref="IHelpLinkOption{XJEaseDocTagCollectionBase}" />
    internal class HelpLinkOption<Collection, Tag> : HelpLinkOptionBase<Collection> where Collection : XJEaseDocTagCollectionBase where Tag : XJEaseDocTag
    {
        /// <summary>Gets the help page for this option.</summary>
        public override string HelpLink => HelpBase + typeof(Collection).Name + "/" + typeof(Tag).Name + ".html";
    }

    /// <summary>
    /// An implementation of <see cref="IHelpLinkOption{Parent}"/> for a <see cref="XJEaseDocTag"/> within another.
    /// </summary>
    /// <typeparam name="Collection"></typeparam>
    /// <typeparam name="Tag"></typeparam>
    /// <typeparam name="SubTag"></typeparam>
    /// <seealso cref="IHelpLinkOption{XJEaseDocTag}" />
    internal class HelpLinkOption<Collection, Tag, SubTag> : HelpLinkOptionBase<Tag>
        where Collection : XJEaseDocTagCollectionBase
        where Tag : XJEaseDocTag
        where SubTag : XJEaseDocTag
    {
        /// <summary>Gets the help page for this option.</summary>
        public override string HelpLink => HelpBase + typeof(Collection).Name + "/" + typeof(Tag).Name + ".html#" + typeof(SubTag).Name;
    }

    /// <summary>
    /// An implementation of <see cref="IHelpLinkOption{Parent}"/> for a doubly-nested <see cref="XJEaseDocTag"/>.
    /// </summary>
    /// <typeparam name="Collection">The type of <see cref="XJEaseDocTagCollectionBase"/>.</typeparam>
    /// <typeparam name="Tag">The type of the outermost <see cref="XJEaseDocTag"/>.</typeparam>
    /// <typeparam name="SubTag">The type of the middle <see cref="XJEaseDocTag"/>.</typeparam>
    /// <typeparam name="MinorTag">The type of the innermost <see cref="XJEaseDocTag"/>.</typeparam>
    /// <seealso cref="MELMELIA.XJEase.Compilation.Parser.DocTags.HelpLinkOptionBase{SubTag}" />
    internal class HelpLinkOption<Collection, Tag, SubTag, MinorTag> : HelpLinkOptionBase<SubTag>
        where Collection : XJEaseDocTagCollectionBase
        where Tag : XJEaseDocTag
        where SubTag : XJEaseDocTag
        where MinorTag : XJEaseDocTag
    {
        /// <summary>Gets the help page for this option.</summary>
        public override string HelpLink => HelpBase + typeof(Collection).Name + "/" + typeof(Tag).Name + ".html#" + typeof(SubTag).Name + "_" + typeof(MinorTag).Name;
    }

    /// <summary>
    /// A base class for implementations of <see cref="IHelpLinkOption{Parent}"/>. Not directly usable because <c>XJEaseDocTagCollectionBase</c> is an internal type.
    /// </summary>
    /// <seealso cref="IHelpLinkOption{XJEaseDocTagCollectionBase}" />
    internal abstract class HelpLinkOptionBase : IHelpLinkOption<XJEaseDocTagCollectionBase>
    {
        #region Properties

        /// <summary>Base path for help links in the HTML help file Xjease.belritix.</summary>
        protected static string HelpBase => "xjeasedocs/";

        /// <summary>Gets the type of the parent.</summary>
        public virtual Type? ParentType => null;

        /// <inheritdoc />
        public abstract string HelpLink { get; }

        #endregion
    }

    /// <summary>
    /// A base class for implementations of <see cref="IHelpLinkOption{Parent}"/>.
    /// </summary>
    /// <typeparam name="Parent"></typeparam>
    /// <seealso cref="MELMELIA.XJEase.Compilation.Parser.DocTags.HelpLinkOptionBase" />
    /// <seealso cref="IHelpLinkOption{Parent}" />
    internal abstract class HelpLinkOptionBase<Parent> : HelpLinkOptionBase, IHelpLinkOption<Parent> where Parent : XJEaseDocNode
    {
        #region Properties

        /// <summary>Gets the type of the parent.</summary>
        public override Type ParentType => typeof(Parent);

        #endregion
    }
}
