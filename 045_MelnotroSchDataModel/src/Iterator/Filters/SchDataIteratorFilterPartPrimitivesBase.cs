/*
 * Shared test for whether a graphical object belongs to a given part and display mode, where
 * partId -1 (CIgnorePartId) means any part.
 */
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public abstract class SchDataIteratorFilterPartPrimitivesBase : SchDataIteratorFilterBase
	{
		protected const int CIgnorePartId = -1;

		protected bool IsObjectCurrentPartPrimitive(ISchDataGraphicalObject dataObject, int partId, byte displayMode, bool showHiddenPins, bool showHiddenFields)
		{
			switch (dataObject.GetObjectID())
			{
			// Parameters and text frames skip the part and mode test. They pass unless they are
			// hidden and showHiddenFields is false. One that is not an ISchDataParameter fails.
			case TObjectId.eParameterId:
			case TObjectId.eTextFrameId:
				if (dataObject is ISchDataParameter schDataParameter)
				{
					if (!schDataParameter.GetIsHidden())
					{
						return true;
					}
					return showHiddenFields;
				}
				return false;
			default:
			{
				if (dataObject.GetObjectID() != TObjectId.eSchPinId)
				{
					return dataObject.GetOwnerPartDisplayMode() == displayMode && (dataObject.GetOwnerPartId() == partId || partId == -1);
				}
				ISchDataPin obj = dataObject as ISchDataPin;
				if (obj == null || (obj.GetIsHidden() && !showHiddenPins))
				{
					return false;
				}
				// A pin whose owner part is 0 matches every part id. For example, partId 2 accepts
				// pins of part 2 and pins of part 0.
				return obj.GetOwnerPartDisplayMode() == displayMode && (obj.GetOwnerPartId() == partId || obj.GetOwnerPartId() == 0 || partId == -1);
			}
			}
		}
	}
}
