using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying an enum list option for a <see cref="XJEaseDocNode.NodeCatalogue">file or function</see> configuration variable brief.
    /// </summary>
    internal class ListOptionTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "listoption";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read; the help link points at the ListOptionTag
            // anchor on the @configvariable page.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, ConfigVariableTag, ListOptionTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes
        {
            // Each list option must hold exactly one @value, which ValueTag depends on when it
            // reads its value.
            get
            {
                return new List<ISchemaNode<IXJEaseDocNode>>
                {
                    new SchemaNode<ValueTag>(1u, 1u),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The list option description.</summary>
        public string Text => GetArgumentString(0);

        /// <inheritdoc/>
        /// <exception cref="NullReferenceException">Thrown if this tag is on its own, i. e. not within a <see cref="ConfigVariableTag"/>.</exception>
        protected override void ValidateInternal()
        {
            // On failure the remaining context checks are skipped, so only one warning is
            // reported.
            if (!ValidateCommon())
            {
                return;
            }

            // ParentNode is assumed non-null, so a list option standing on its own throws.
            var typeTag = ParentNode.GetTag<TypeTag>(); // Guaranteed by XJEase parsing to be non-null.
            if (typeTag == null)
            {
                return;
            }

            // The stored type name is tested, so an unknown @type, which resolves to an empty
            // name, also ends here.
            if (!VariableTypeNames.IsTypeNameEnum(typeTag.Name))
            {
                AddWarning(WarningId.InvalidDocTagContext, new TagHelpLink<ListOptionTag>(),
                    "List options are only allowed when the @type tag specifies a list type.");
                return;
            }

            // The sibling list may include this tag itself; if it does, any option would match its
            // own text.
            if (ParentNode.GetTags<ListOptionTag>().Any(t => t.Text == Text))
            {
                AddWarning(WarningId.InvalidDocTagValue, Text, new TagHelpLink<ListOptionTag>(),
                    "The description for this option is not unique within the owning @configvariable tag.");
                return;
            }

            IsValid = true;
        }

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
