/*
 * Routes objects the same way as the current-display-mode filter: component owners use their own
 * settings, library owners use the current component, and other owners pass. Here showHiddenFields
 * is forced to true, so hidden parameters and text frames pass. Hidden pins still follow the
 * component's setting, and the part id is -1, so every part matches.
 */
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public class SchDataIteratorFilterCurrentDisplayModePrimitivesHiddenParameters : SchDataIteratorFilterPartPrimitivesBase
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
				// A library that has no current component means none of its objects pass.
				if (currentComponent == null)
				{
					return false;
				}
				return IsObjectCurrentPartPrimitive(schDataGraphicalObject, -1, currentComponent.GetDisplayMode(), currentComponent.GetShowHiddenPins(), showHiddenFields: true);
			}
			ISchDataComponent schDataComponent = schDataGraphicalObject.GetOwnerContainer() as ISchDataComponent;
			if (schDataComponent == null)
			{
				return false;
			}
			return IsObjectCurrentPartPrimitive(schDataGraphicalObject, -1, schDataComponent.GetDisplayMode(), schDataComponent.GetShowHiddenPins(), showHiddenFields: true);
		}
	}
}
