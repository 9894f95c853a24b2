/*
 * Resolves component details from a source library name, a database table name and a design item
 * ID through the global library data reader. It then reuses ComponentServiceByComponetData to
 * build the previews. It also declares two exception types that carry only a message.
 */
using System.Threading.Tasks;
using Melnotro.Edp.Interfaces.ComponentService;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using IntegratedLibrary;

namespace Melnotro.Edp.Classes.ComponentService
{
	public class IntLibNotFoundException : System.Exception
	{
		public IntLibNotFoundException(string message)
			: base(message)
		{
		}
	}
	public class IntLibComponentDataNotFoundException : System.Exception
	{
		public IntLibComponentDataNotFoundException(string message)
			: base(message)
		{
		}
	}
	class ComponentServiceByLibraryId : ISpecification
	{
		public ComponentDetails GetComponentDetail(SpecificationComponent specification)
		{
			if (specification == null)
				throw new System.ArgumentNullException("specification");

			// A direct cast, so a specification of any other type throws InvalidCastException.
			var specificationLibraryId = (SpecificationLibraryId) specification;

			var componentData = GlobalVars.LibraryDataReader.GetComponentByDesignItemID(specificationLibraryId.SourceLibraryName, specificationLibraryId.DatabaseTableName, specificationLibraryId.DesignItemId,
				specificationLibraryId.ForceLoad);
			// Without ForceLoad, a missing component means not-loaded details. With ForceLoad, a
			// null result goes on to the builder and yields empty lists.
			if (componentData == null && !specificationLibraryId.ForceLoad)
				return ComponentDetails.GetNotLoadedDetails();

			return ComponentServiceByComponetData.CreateComponentDetails(componentData, specificationLibraryId.ForceLoad);
		}

		public Task<ComponentDetails> GetComponentDetailAsync(SpecificationComponent specification)
		{
			// Runs synchronously and wraps the result in a task that has already completed.
			return Task.FromResult(GetComponentDetail(specification));
		}
	}
}
