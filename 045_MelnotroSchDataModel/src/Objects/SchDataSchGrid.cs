/*
 * A container type with no members of its own: construction passes owner and object id to
 * SchDataContainer, and all behaviour is inherited.
 */
using NLog;
using Melnotro.Sch.DataModel.Serialization.Tags;
using Melnotro.Sch.DataModel.Serialization.Types;
using Melnotro.Sch.DataModel.Interfaces;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
	public class SchDataSchGrid : SchDataContainer, ISchDataSchGrid
	{
		public SchDataSchGrid(Rt_Schematic.ISch_BasicContainer owner, Rt_Schematic.TObjectId objectId) 
			: base(owner, objectId)
		{
		}

	}
}
