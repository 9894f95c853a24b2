using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying a function parameter.
    /// </summary>
    internal class ParamTag : XJEaseDocTag
    {
        #region Properties

        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "param";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read; the help link points at the function-level
            // @param page.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFunctionDocTagCollection, ParamTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes
        {
            // The @filename marker is allowed with no limit on how many instances.
            get
            {
                return new List<ISchemaNode<IXJEaseDocNode>>
                {
                    new SchemaNode<FilenameTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The parameter name.</summary>
        public string Name => Arguments.FirstOrDefault();

        /// <summary>The description.</summary>
        public string Description => GetArgumentString(1);

        /// <summary>Whether this parameter is a filename.</summary>
        public bool IsFilename => GetTag<FilenameTag>() != null;

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();

        #endregion
    }
}
