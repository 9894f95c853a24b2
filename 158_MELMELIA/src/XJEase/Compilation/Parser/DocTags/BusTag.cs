/*
 * Defines the "bus" documentation tag. It takes exactly one argument, the bus name, and may hold
 * at most one disable-value sub-tag and at most one test-coverage sub-tag. Its help link points
 * into the file-level tag collection.
 */
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.XJEase.Doc;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    internal class BusTag : XJEaseDocTag
    {
        public override string TagName => "bus";

        public override System.Collections.Generic.List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions => new System.Collections.Generic.List<IHelpLinkOption<IXJEaseDocNode>>
        { new HelpLinkOption<XJEaseFileDocTagCollection, BusTag>() };

        public override System.Collections.Generic.List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes =>
            new System.Collections.Generic.List<ISchemaNode<IXJEaseDocNode>>
            {
                new SchemaNode<DisableValueTag>(maximumInstances: 1),

                new SchemaNode<TestCoverageTag>(maximumInstances: 1)
            };

        public override int? MinimumArguments => 1;

        public override int? MaximumArguments => 1;

        /// <summary>
        /// FirstOrDefault gives null when there are no arguments, so Name can be null even though
        /// MinimumArguments is 1.
        /// </summary>
        public string Name => Arguments.FirstOrDefault();
    }
}
