/*
 * Sets the schema for a function's doc comment. It allows summary and param tags, and requires at
 * least one devices tag and at least one test-function tag. Validate runs the shared checks,
 * including these minimums, and then marks the collection valid.
 */
using System.Collections.Generic;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    class XJEaseFunctionDocTagCollection : XJEaseDocTagCollectionBase
    {
        public override List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes =>
            new List<ISchemaNode<IXJEaseDocNode>>()
            {
                new SchemaNode<SummaryTag>(),
                new SchemaNode<ParamTag>(),
                new SchemaNode<DevicesTag>(minimumInstances : 1u),
                new SchemaNode<TestFunctionTag>(minimumInstances : 1u)
            };

        /// <summary>
        /// This is a shared empty instance, used where a function has no doc comment.
        /// </summary>
        public static XJEaseFunctionDocTagCollection Null { get; } = new XJEaseFunctionDocTagCollection();

        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions =>
            new List<IHelpLinkOption<IXJEaseDocNode>>
            {
                new HelpLinkOption<XJEaseFunctionDocTagCollection>()
            };

        public override void Validate()
        {
            ValidateCommon();
            IsValid = true;
        }
    }
}
