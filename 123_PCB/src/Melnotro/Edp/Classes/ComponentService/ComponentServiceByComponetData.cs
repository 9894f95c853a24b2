/*
 * Builds component details from library component data that has already been read. It sorts the
 * data's models into schematic and PCB preview lists. The static builder is shared with
 * ComponentServiceByLibraryId, while the instance methods unwrap a SpecificationComponentData and
 * call it without forcing a load.
 */
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Edp.Interfaces.ComponentService;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using RT_IntegratedLibrary;

namespace Melnotro.Edp.Classes.ComponentService
{
	public class ComponentServiceByComponetData : ISpecification
	{
		/// <summary>
		/// Null data gives empty lists. Unloaded data returns the not-loaded details unless
		/// forceLoad is true, in which case Load runs first and the models are then read.
		/// </summary>
		internal static ComponentDetails CreateComponentDetails(ILibraryComponentData componentData, bool forceLoad = false)
		{
			var schlibs = new System.Collections.Generic.List<PreviewModel>();
			var pcblibs = new System.Collections.Generic.List<PreviewModel>();
			if (componentData != null)
			{
				if (!componentData.IsLoaded())
				{
					if (forceLoad)
					{
						componentData.Load();
					}
					else
					{
						return ComponentDetails.GetNotLoadedDetails();
					}
				}
				foreach (var modelData in componentData.ModelCount().GetEnumerable(i => componentData.GetModel(i)))
				{
					// Kinds are compared in upper case, so "SchLib" and "SCHLIB" match alike, and
					// any other kind is ignored. A schematic model expands into one preview per
					// part via CreateParts. A PCB model is skipped when its file path is empty.
					switch (modelData.Kind().ToUpper())
					{
						case "SCHLIB":
							var schLoc = new PreviewModelLocalLibrary(modelData) {DisplayFilePath = modelData.DisplayFilePath()};
							schlibs.AddRange(schLoc.CreateParts(componentData.PartCount()));
							break;
						case "PCBLIB":
							if(!string.IsNullOrEmpty(modelData.FilePath()))
								pcblibs.Add(new PreviewModelLocalLibrary(modelData) {DisplayFilePath = modelData.DisplayFilePath(), IsDefault = modelData.IsDefault()});
							break;
					}
				}
			}
			var componentDetails = new ComponentDetails(schlibs, pcblibs);
			return componentDetails;
		}

		public ComponentDetails GetComponentDetail(SpecificationComponent specification)
		{
			var localCollibComponent = specification as SpecificationComponentData;
			// Throws ArgumentNullException both when the specification is not
			// SpecificationComponentData and when its data is null.
			var componentData = (specification as SpecificationComponentData)?.ComponentData;
			if (componentData == null)
				throw new System.ArgumentNullException("ComponentData");

			return CreateComponentDetails(localCollibComponent.ComponentData);
		}

		public Task<ComponentDetails> GetComponentDetailAsync(SpecificationComponent specification)
		{
			// The work is scheduled on the current synchronization context rather than the thread
			// pool.
			return Task.Factory.StartInCurrentSyncContext(() => GetComponentDetail(specification));
		}
	}
}
