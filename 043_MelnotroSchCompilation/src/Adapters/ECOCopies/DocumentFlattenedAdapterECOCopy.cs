/*
 * ECO copy of a flattened document whose nets and components come from supplied lists instead of
 * the wrapped document. Index lookups and counts both read those lists, so a loop over
 * DM_ComponentCount and DM_Components sees only the override contents. DM_GetDocumentForECO
 * returns the copy itself, so an ECO consumer asking for the document keeps the overridden lists.
 */
using System.Collections.Generic;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters.ECOCopies
{
    public class DocumentFlattenedAdapterECOCopy : DocumentFlattenedAdapter, IDocumentECOCopy
    {

        private readonly IReadOnlyList<NetAdapter> overrideNets;
        private readonly IReadOnlyList<ComponentAdapter> overrideComponents;

        public DocumentFlattenedAdapterECOCopy(Layer3Id id, DocumentFlattenedAdapter documentFlattened, IReadOnlyList<NetAdapter> overrideNets, IReadOnlyList<ComponentAdapter> overrideComponents) : base(id, documentFlattened)
        {
            this.overrideNets = overrideNets;
            this.overrideComponents = overrideComponents;
        }

        public override IComponent DM_Components(int argIndex) => overrideComponents[argIndex];

        public override INet DM_Nets(int argIndex) => overrideNets[argIndex];

        public override int DM_ComponentCount() => overrideComponents.Count;

        public override int DM_NetCount() => overrideNets.Count;

        public override IDocument DM_GetDocumentForECO() => this;
    }
}
