using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

namespace Melnotro.Infrastructure.Composition
{
    /// <summary>Resolves parts from the editor's MEF container and fills the imports of objects built outside it.</summary>
    public interface IComponentCompositionService
    {
        T Resolve<T>();
        T TryResolve<T>();
        T TryResolve<T>(string contractName);
        IEnumerable<T> ResolveAll<T>();
        void SatisfyImportsOnce(object part);
    }

    /// <summary>The composition service over the container that exports itself as <see cref="ExportProvider"/>.</summary>
    [Export(typeof(IComponentCompositionService))]
    public class ComponentCompositionService : IComponentCompositionService
    {
        private readonly CompositionContainer container;

        [ImportingConstructor]
        public ComponentCompositionService(CompositionContainer container)
        {
            this.container = container;
        }

        public T Resolve<T>() => container.GetExportedValue<T>();

        public T TryResolve<T>() => container.GetExportedValueOrDefault<T>();

        public T TryResolve<T>(string contractName) => container.GetExportedValueOrDefault<T>(contractName);

        public IEnumerable<T> ResolveAll<T>() => container.GetExportedValues<T>().ToList();

        public void SatisfyImportsOnce(object part)
        {
            if (part != null)
                container.SatisfyImportsOnce(part);
        }
    }
}
