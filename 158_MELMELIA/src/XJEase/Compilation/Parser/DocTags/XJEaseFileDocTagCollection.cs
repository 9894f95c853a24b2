/*
 * Sets the schema for a file-level doc comment. It may hold summary, bus, config-variable, copy
 * and requires tags, and none of them is required. Validate runs the shared checks and then marks
 * the collection valid.
 */
using System.Collections.Generic;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    class XJEaseFileDocTagCollection : XJEaseDocTagCollectionBase
    {
        /// <summary>
        /// Each read of this property builds a new list.
        /// </summary>
        public override List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes =>
            new List<ISchemaNode<IXJEaseDocNode>>
            {
                new SchemaNode<SummaryTag>(),
                new SchemaNode<BusTag>(),
                new SchemaNode<ConfigVariableTag>(),
                new SchemaNode<CopyTag>(),
                new SchemaNode<RequiresTag>()
            };

        /// <summary>
        /// This is a shared empty instance, used where a file has no doc comment.
        /// </summary>
        public static XJEaseFileDocTagCollection Null { get; } = new XJEaseFileDocTagCollection();

        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions =>
            new List<IHelpLinkOption<IXJEaseDocNode>>
            {
                new HelpLinkOption<XJEaseFileDocTagCollection>()
            };

        public override void Validate()
        {
            ValidateCommon();
            IsValid = true;
        }
    }
}
