/*
 * Holds the constructor of the partial entry class, which only forwards owner and object id to the
 * graphical base; field defaults come from SetDefault.
 */
using NLog;

using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Serialization.Tags;
using Melnotro.Sch.DataModel.Serialization.Types;
using RT_SchDataModel;


namespace Melnotro.Sch.DataModel.Objects
{
	public partial class SchDataBasicEntry : SchDataGraphicalObject, ISchDataBasicEntry
	{
		public SchDataBasicEntry(Rt_Schematic.ISch_BasicContainer owner, Rt_Schematic.TObjectId objectId) 
			: base(owner, objectId)
		{
		}
	}
}
