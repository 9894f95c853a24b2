using MELMELIA.Collections;
using MELMELIA.Errors;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying the value of a list option for a <see cref="XJEaseDocNode.NodeCatalogue">file or function</see> configuration variable.
    /// </summary>
    internal class ValueTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "value";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // The help link nests three levels deep: @configvariable, then @listoption, then
            // @value.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, ConfigVariableTag, ListOptionTag, ValueTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The value.</summary>
        public string Text => GetArgumentString(0);

        /// <inheritdoc/>
        protected override void ValidateInternal()
        {
            // The duplicate check needs both a parent and a grandparent node.
            if (!ValidateCommon())
            {
                return;
            }

            // Every list option under the grandparent is compared, and if that includes this tag's
            // own option, its value matches itself.
            if (ParentNode.ParentNode.GetTags<ListOptionTag>().Any(t => t.GetTag<ValueTag>().Text == Text))
            {
                // Text goes into the warning without Sanitise, unlike most other tags.
                AddWarning(WarningId.InvalidDocTagValue, Text, new TagHelpLink<ValueTag>(), "This list option value is not unique within the owning @configvariable tag.");
                return;
            }

            IsValid = true;
        }

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
