/*
 * Keeps only primitives of the owner's current part and display mode, using its hidden-pin and
 * hidden-field settings. A component owner supplies its own current part. A library owner supplies
 * the current part of its current component, and a library without one rejects the object. Any
 * other owner passes everything. Unlike the display-mode filters, a real part id is passed here,
 * so primitives of other parts are dropped.
 */
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public class SchDataIteratorFilterCurrentPartPrimitives : SchDataIteratorFilterPartPrimitivesBase
	{
		public override bool ObjectPassFilter(Objects.SchDataObject argObj)
		{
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
				if (currentComponent == null)
				{
					return false;
				}
				return IsObjectCurrentPartPrimitive(schDataGraphicalObject, currentComponent.GetCurrentPartID(), currentComponent.GetDisplayMode(), currentComponent.GetShowHiddenPins(), currentComponent.GetShowHiddenFields());
			}
			ISchDataComponent schDataComponent = schDataGraphicalObject.GetOwnerContainer() as ISchDataComponent;
			if (schDataComponent == null)
			{
				return false;
			}
			return IsObjectCurrentPartPrimitive(schDataGraphicalObject, schDataComponent.GetCurrentPartID(), schDataComponent.GetDisplayMode(), schDataComponent.GetShowHiddenPins(), schDataComponent.GetShowHiddenFields());
		}
	}
}
