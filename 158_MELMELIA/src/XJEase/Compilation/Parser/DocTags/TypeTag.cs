using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying the type of a <see cref="XJEaseDocNode.NodeCatalogue">file or function</see> configuration variable.
    /// </summary>
    internal class TypeTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "type";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read; the help link points at the TypeTag anchor
            // under @configvariable.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, ConfigVariableTag, TypeTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <inheritdoc/>
        public override int? MaximumArguments => 2;

        /// <summary>The type name.</summary>
        public string Name => VariableTypeNames.LookupTypeName(UiName) ?? "";

        /// <summary>The UI name of the type.</summary>
        public string UiName => GetArgumentString(0);

        /// <inheritdoc/>
        protected override void ValidateInternal()
        {
            // Only the first of up to two arguments is used by Name and UiName.
            if (!ValidateCommon())
            {
                return;
            }

            // An unknown UI name resolves to an empty Name, so it fails here.
            if (!ConfigVariableValidator.IsValidType(Name))
            {
                // The warning shows the UI name the user wrote, not the resolved type name.
                AddWarning(WarningId.InvalidDocTagValue, UiName.Sanitise(), new TagHelpLink<TypeTag>(), "The value specified must be a valid configuration variable type.");
                return;
            }

            IsValid = true;
        }

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
