using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying the test coverage offered by a function measured in terms of number of nets.
    /// </summary>
    internal class TestCoverageTag : XJEaseDocTag
    {
        /// <summary>Valid values for this tag.</summary>
        private IEnumerable<string> ValidValues { get; } = EnumStringAttribute.GetAll<NcTestCoverage>();

        /// <summary>The value.</summary>
        public NcTestCoverage Value { get; private set; }

        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "testcoverage";

        /// <inheritdoc/>
        public override bool HasCsvArguments => true;

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // This tag is only documented inside a @bus tag within the file doc collection.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, BusTag, TestCoverageTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <inheritdoc/>
        protected override void ValidateInternal()
        {
            // Value starts as the enum's zero value, and that is the value "none" leaves it at.
            if (!ValidateCommon())
            {
                return;
            }

            // A single "none" argument, in any case, skips the loop; with more than one argument,
            // "none" must pass the list check like any other value.
            if (Arguments.Count() > 1 || Arguments.First().ToUpperInvariant() != "NONE")
            {
                foreach (var value in Arguments)
                {
                    // The check ignores case, so any casing of a listed value is accepted.
                    if (!ValidValues.Contains(value, StringComparer.InvariantCultureIgnoreCase))
                    {
                        AddWarning(WarningId.InvalidDocTagValue, value.Sanitise(), new TagHelpLink<TestCoverageTag>(),
                            "Each value specified in the comma separated list must be one of " + ValidValues.Select(s => "\"" + s.ToLowerInvariant() + "\"").StringJoin(", ") + " or \"none\", noting that \"none\" may only be specified on its own.");
                        return;
                    }

                    // The flags are combined with OR; for example, two values give their bitwise
                    // union.
                    Value |= EnumStringAttribute.GetValue<NcTestCoverage>(value);
                }
            }

            IsValid = true;
        }

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
