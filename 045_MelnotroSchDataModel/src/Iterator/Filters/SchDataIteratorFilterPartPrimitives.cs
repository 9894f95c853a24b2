/*
 * Passes graphical objects of a fixed part id and display mode, with hidden pins and fields always
 * shown. Part id -1 matches every part. Non-graphical objects fail.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public class SchDataIteratorFilterPartPrimitives : SchDataIteratorFilterPartPrimitivesBase
	{
		private readonly byte displayMode;

		private readonly int partId;

		public SchDataIteratorFilterPartPrimitives(int partId, byte displayMode)
		{
			this.partId = partId;
			this.displayMode = displayMode;
		}

		public int GetPartId()
		{
			return partId;
		}

		public override bool ObjectPassFilter(Objects.SchDataObject argObj)
		{
			if (argObj is ISchDataGraphicalObject dataObject)
			{
				return IsObjectCurrentPartPrimitive(dataObject, partId, displayMode, showHiddenPins: true, showHiddenFields: true);
			}
			return false;
		}
	}
}
