using MELMELIA.Collections;
using MELMELIA.Errors;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag marking a function as a test function, optionally enabled or disabled by default.
    /// </summary>
    internal class TestFunctionTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "testfunction";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read; the help link points at the function-level
            // @testfunction page.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFunctionDocTagCollection, TestFunctionTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes
        {
            // At most one @groupname is allowed, which HasGroupName and GroupName depend on.
            get
            {
                return new List<ISchemaNode<IXJEaseDocNode>>
                {
                    new SchemaNode<GroupnameTag>(maximumInstances: 1u),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MaximumArguments => 1;

        /// <summary>Whether this function has a group name.</summary>
        public bool HasGroupName => GetTag<GroupnameTag>() != null;

        /// <summary>The group name for this function. <c>null</c> if no group name is specified.</summary>
        public string? GroupName => GetTag<GroupnameTag>()?.Name;

        /// <summary>Whether this test function is a default function.</summary>
        public bool IsDefault => Arguments.FirstOrDefault() != "defaultdisabled";

        /// <inheritdoc/>
        protected override void ValidateInternal()
        {
            // Unlike the other tags, this method keeps going after the common check, carrying the
            // result in a local.
            var baseIsValid = ValidateCommon();

            if (baseIsValid)
            {
                // No argument is allowed, and IsDefault then treats the function as enabled by
                // default.
                var arg = Arguments.FirstOrDefault();
                // The comparison is case-sensitive, so "DefaultEnabled" is reported as invalid.
                if (arg != null && arg != "defaultenabled" && arg != "defaultdisabled")
                {
                    AddWarning(WarningId.InvalidDocTagValue, arg.Sanitise(), new TagHelpLink<TestFunctionTag>(), "Valid values are: defaultenabled, defaultdisabled.");
                    baseIsValid = false;
                }
            }

            // IsValid is set on every path, including to false.
            IsValid = baseIsValid;
        }
    }
}
