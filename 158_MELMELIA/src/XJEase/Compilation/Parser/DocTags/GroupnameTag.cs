using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying the group name of a <see cref="TestFunctionTag">@testfunction</see>.
    /// </summary>
    internal class GroupnameTag : XJEaseDocTag
    {
        #region Properties

        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "groupname";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read; the group name is only documented under
            // @testfunction.
            get
            {
                // TestFunctionTag permits at most one instance of this tag.
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFunctionDocTagCollection, TestFunctionTag, GroupnameTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The name of the test function group.</summary>
        public string Name => GetArgumentString(0);

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();

        #endregion
    }
}
