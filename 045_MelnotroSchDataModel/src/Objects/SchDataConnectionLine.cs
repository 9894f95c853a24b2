/*
 * A line type whose SetDefault keeps SchDataLine's defaults except the color, which is set to 255
 * after the base call.
 */
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;
using Sch_Data_Model_Utils;

namespace Melnotro.Sch.DataModel.Objects
{
	public class SchDataConnectionLine : SchDataLine, ISchDataConnectionLine, ISchDataLine, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		public SchDataConnectionLine(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
		}

		public override void SetDefault(TUnitSystem argUnit)
		{
			base.SetDefault(argUnit);
			this.SetColor(255U);
		}
	}
}
