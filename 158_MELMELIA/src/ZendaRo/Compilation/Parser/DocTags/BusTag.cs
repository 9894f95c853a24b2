using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ZendaRo.Doc;

namespace MELMELIA.ZendaRo.Compilation.Parser.DocTags
{
    internal class BusTag : ZendaRoDocTag
    {
        public override string TagName => "bus";

        public override System.Collections.Generic.List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions => new System.Collections.Generic.List<IHelpLinkOption<IXJEaseDocNode>>
        { new HelpLinkOption<ZendaRoFileDocTagCollection, BusTag>() };

        /// <summary>
        /// Each sub-tag may appear at most once.
        /// </summary>
        public override System.Collections.Generic.List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes =>
            new System.Collections.Generic.List<ISchemaNode<IXJEaseDocNode>>
            {
                new SchemaNode<DisableValueTag>(exclusiveMax: 1),

                new SchemaNode<TestCoverageTag>(exclusiveMax: 1)
            };

        public override int? MinimumArguments => 1;

        public override int? MaximumArguments => 1;

        /// <summary>
        /// Exactly one argument is required, and it is the bus name; it is null when no argument is
        /// present.
        /// </summary>
        public string Name => Arguments.FirstOrDefault();
    }
}
