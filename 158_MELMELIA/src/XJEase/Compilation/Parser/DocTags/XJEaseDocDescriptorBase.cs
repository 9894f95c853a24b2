/*
 * Base for documentation descriptors: a subclass's Populate calls Parse, which runs
 * XJEaseDoc.Parse over the file segments into the given collection and then shares that
 * collection's warnings list.
 */
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    public abstract class XJEaseDocDescriptorBase
    {
        internal abstract void Populate(List<FileSegment> fileSegments, FileLocation fileLocation);
        public List<Warning> Warnings { get; private set; }
        internal XJEaseDocDescriptorBase() { }
        private protected void Parse(List<FileSegment> fileSegments, XJEaseDocTagCollectionBase collection, FileLocation fileLocation)
        {
            XJEaseDoc.Parse(fileSegments, collection, fileLocation);
            // Until Parse has run, Warnings is null.
            Warnings = collection.Warnings;
        }
    }
}
