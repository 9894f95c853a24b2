using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying the name of a library file that is required.
    /// </summary>
    internal class LibraryNameTag : XJEaseDocTag
    {
        #region Properties

        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "libraryname";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read; the library name is only documented under
            // @requires.
            get
            {
                // RequiresTag permits at most one instance of this tag.
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, RequiresTag, LibraryNameTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The name of the file.</summary>
        public string Name => GetArgumentString(0);

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();

        #endregion
    }
}
