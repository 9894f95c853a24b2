/*
 * Root node of a doc-tag tree whose Warnings list collects warnings raised on itself and, through
 * the tags' walk up to the root, on descendant tags. CreateDefaultTag creates a child of the first
 * permitted schema type.
 */
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    internal abstract class XJEaseDocTagCollectionBase : XJEaseDocNode
    {
        public abstract void Validate();

        protected override void AddWarning(WarningId id, params object[] warningArguments) => AddWarning(id, Location, warningArguments);

        public void AddWarning(WarningId id, FileLocation location, params object[] warningArguments) =>
            Warnings.Add(new Warning(id, location, warningArguments));

        public object? CreateDefaultTag(FileLocation location = default) =>
            CreateSubNode(PermittedSubNodes.FirstOrDefault()!.Type, location);

        public List<Warning> Warnings { get; } = [];
    }
}
