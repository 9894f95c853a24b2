using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying the value that disables a bus.
    /// </summary>
    internal class DisableValueTag : XJEaseDocTag
    {
        /// <summary>Valid values for this tag.</summary>
        private IEnumerable<string> ValidValues { get; } = EnumStringAttribute.GetAll<DriveValue>();

        /// <summary>The value.</summary>
        public DriveValue Value { get; private set; } = DriveValue.High;

        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "disablevalue";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // This tag is only documented inside a @bus tag within the file doc collection.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, BusTag, DisableValueTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <inheritdoc/>
        public override int? MaximumArguments => 1;

        /// <inheritdoc/>
        protected override void ValidateInternal()
        {
            // On failure Value keeps its default of High.
            if (!ValidateCommon())
            {
                return;
            }

            // With minimum and maximum both set to one, exactly one argument is present here.
            var value = GetArgumentString(0);

            // Matching ignores case, so "HIGH" and "high" are both accepted.
            if (!ValidValues.Contains(value, StringComparer.InvariantCultureIgnoreCase))
            {
                // The list of allowed values is shown in lower case and joined with a final " or
                // ", for example "a", "b" or "c".
                AddWarning(WarningId.InvalidDocTagValue, value.Sanitise(), new TagHelpLink<DisableValueTag>(),
                    "The value specified must be one of " + ValidValues.Select(s => "\"" + s.ToLowerInvariant() + "\"").StringJoin(", ", " or ") + ".");
                return;
            }

            // The lookup uses the text exactly as the user wrote it, after a match that ignored
            // case.
            Value = EnumStringAttribute.GetValue<DriveValue>(value);

            IsValid = true;
        }

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
