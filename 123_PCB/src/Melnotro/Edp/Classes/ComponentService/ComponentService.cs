/*
 * Routes a component-detail request to a handler class chosen by the runtime type of the
 * specification. A static map pairs each specification type with a handler type. Each request
 * creates a new handler and passes it the same specification, either directly or as a Task.
 * GetLocalLibraries does not use the map; it reads the global library reader instead.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Interfaces.ComponentService;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using Melnotro.Edp.Interfaces.DataHelpers;
using RT_IntegratedLibrary;
using Basic;

namespace Melnotro.Edp.Classes.ComponentService
{
    public class ComponentService : IComponentService
    {
        /// <summary>
        /// Keyed by the exact runtime type of a specification, with the handler class to create as
        /// the value; it is filled once in the static constructor and only read after that.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Type> ImplementationComponentServices = new ConcurrentDictionary<Type, Type>();

        static ComponentService()
        {
            ImplementationComponentServices.TryAdd(typeof(SpecificationComponentData), typeof(ComponentServiceByComponetData));
            ImplementationComponentServices.TryAdd(typeof(SpecificationLibraryId), typeof(ComponentServiceByLibraryId));
            ImplementationComponentServices.TryAdd(typeof(SpecificationVaultComponent), typeof(ComponentServiceByCachedVault));
        }

        public static IEnumerable<IComponentLibrary> GetLocalLibraries()
        {
            var libraryDataReader = IntegratedLibrary.GlobalVars.LibraryDataReader;
            if (libraryDataReader == null)
            {
                return Enumerable.Empty<IComponentLibrary>();
            }

            // ToList reads every entry from the reader right away. The Where and SelectMany stay
            // deferred, so the activation, supported-kind and file-existence checks run each time
            // the result is enumerated.
            return libraryDataReader.Count().GetEnumerable(libraryDataReader.Get)
                .ToList()
                .Where(l => l.Activated() &&
                            IntegratedLibrary.GlobalVars.SupportedLocalLibTypes.Contains(l.Kind()) &&
                            File.Exists(l.FilePath()))
                .SelectMany(CreateComponentLibrary);
        }

        public ComponentDetails GetComponentDetail(SpecificationComponent specification)
        {
            // Checked here so that a null argument raises ArgumentNullException rather than
            // failing on GetType inside GetSpecification.
            if (specification == null)
            {
                throw new ArgumentNullException(nameof(specification));
            }

            return GetSpecification(specification).GetComponentDetail(specification);
        }

        public Task<ComponentDetails> GetComponentDetailAsync(SpecificationComponent specification)
        {
            return GetSpecification(specification).GetComponentDetailAsync(specification);
        }

        private static IEnumerable<IComponentLibrary> CreateComponentLibrary(ILibraryData libraryData)
        {
            yield return new ComponentLibrary(libraryData.GUID(), libraryData.Name(), libraryData);
        }

        private ISpecification GetSpecification(SpecificationComponent specification)
        {
            // TryGetValue matches the exact type, so a subclass of a registered specification type
            // is not found and reaches the exception below.
            if (ImplementationComponentServices.TryGetValue(specification.GetType(), out var type))
            {
                if (typeof(ISpecification).IsAssignableFrom(type))
                {
                    // A new handler is built through its parameterless constructor on every call;
                    // no instance is kept.
                    return (ISpecification) Activator.CreateInstance(type);
                }
            }

            throw new NotImplementedException($"Not found implementation by specification {specification.GetType()}");
        }
    }
}
