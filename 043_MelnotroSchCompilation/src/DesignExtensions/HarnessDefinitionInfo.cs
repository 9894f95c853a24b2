/*
 * Core design object with a Layer2Id that stores a file name given at construction and returns it
 * unchanged from GetFileName.
 */
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Compilation.DesignExtensions
{
    public class HarnessDefinitionInfo : CoreObject
    {
        private readonly string fileName;

        public HarnessDefinitionInfo(Layer2Id id, string fileName) : base(id)
        {
            this.fileName = fileName;
        }
        
        public string GetFileName()
        {
            return fileName;
        }
    }
}
