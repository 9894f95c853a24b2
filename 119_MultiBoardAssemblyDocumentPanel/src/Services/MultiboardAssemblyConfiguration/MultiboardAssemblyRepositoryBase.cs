/*
 * Base for repositories that map a source state object to a panel data object: Source is fixed at
 * construction, and subclasses implement Read and Write.
 */
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using Melnotro.Designer.MultiBoardAssembly.Contracts;

namespace MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration
{
    public abstract class MultiboardAssemblyRepositoryBase<TMbaDataObject, TPcbDataObject> : IMultiboardAssemblyRepository<TMbaDataObject>
    {
        protected TPcbDataObject Source { get; }

        public abstract TMbaDataObject Read();

        public abstract void Write(TMbaDataObject dataObject);

        public MultiboardAssemblyRepositoryBase(TPcbDataObject source)
        {
            this.Source = source;
        }
    }
}
