using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying the default value of a <see cref="XJEaseDocNode.NodeCatalogue">file or function</see> configuration variable.
    /// </summary>
    internal class DefaultValueTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "defaultvalue";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read, so callers may change the returned list without
            // affecting other reads or other tags.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, ConfigVariableTag, DefaultValueTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The default value.</summary>
        public string Text => GetArgumentString(0);

        /// <inheritdoc/>
        /// <exception cref="NullReferenceException">Thrown if this tag is on its own, i. e. not within a <see cref="ConfigVariableTag"/>.</exception>
        protected override void ValidateInternal()
        {
            // Argument count and other common checks come first; on failure IsValid stays false
            // and no value check is attempted.
            if (!ValidateCommon())
            {
                return;
            }

            // ParentNode is assumed non-null here, so a tag standing on its own throws rather than
            // warning.
            var typeTag = ParentNode.GetTag<TypeTag>(); // Guaranteed by XJEase parsing to be non-null.
            if (typeTag == null)
            {
                return;
            }

            // The value is checked against the stored type name, not the UI name the user wrote.
            if (!ConfigVariableValidator.IsValidValue(Text, typeTag.Name))
            {
                // Sanitise runs before the warning text is built, so the echoed value holds only
                // letters, digits, spaces and a few symbols, and at most 50 characters.
                AddWarning(WarningId.InvalidDocTagValue, Text.Sanitise(), new TagHelpLink<DefaultValueTag>(), "The value must be of type " + VariableTypeNames.LookupUiName(typeTag.Name) + ".");
                return;
            }

            IsValid = true;
        }

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
