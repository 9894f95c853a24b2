/*
 * Keeps primitives that match the display mode and hidden-pin and hidden-field settings of their
 * owning component, with part id -1 so that every part matches. An object owned by a component
 * uses that component's settings. An object owned by a library uses the library's current
 * component. An object owned by any other kind of container passes.
 */
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public class SchDataIteratorFilterCurrentDisplayModePrimitives : SchDataIteratorFilterPartPrimitivesBase
	{
		public override bool ObjectPassFilter(Objects.SchDataObject argObj)
		{
			// A non-graphical object, or one without an owner container, fails.
			ISchDataGraphicalObject schDataGraphicalObject = argObj as ISchDataGraphicalObject;
			if (schDataGraphicalObject == null || schDataGraphicalObject.GetOwnerContainer() == null)
			{
				return false;
			}
			TObjectId objectID = schDataGraphicalObject.GetOwnerContainer().GetObjectID();
			if (objectID != TObjectId.eComponentId)
			{
				if (objectID != TObjectId.eLibraryId)
				{
					return true;
				}
				ISchDataComponent currentComponent = (schDataGraphicalObject.GetOwnerContainer() as ISchDataLibrary)?.GetCurrentComponent();
				// A library that has no current component rejects all of its objects.
				if (currentComponent == null)
				{
					return false;
				}
				return IsObjectCurrentPartPrimitive(schDataGraphicalObject, -1, currentComponent.GetDisplayMode(), currentComponent.GetShowHiddenPins(), currentComponent.GetShowHiddenFields());
			}
			ISchDataComponent schDataComponent = schDataGraphicalObject.GetOwnerContainer() as ISchDataComponent;
			if (schDataComponent == null)
			{
				return false;
			}
			return IsObjectCurrentPartPrimitive(schDataGraphicalObject, -1, schDataComponent.GetDisplayMode(), schDataComponent.GetShowHiddenPins(), schDataComponent.GetShowHiddenFields());
		}
	}
}
