/*
 * Groups parameters under one graphical object. Parameters are added and removed as contained
 * objects, the first immediate child parameter with a given text can be looked up, and
 * save-ordering calls pass through to base helpers. Create runs Init after construction.
 */
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Objects;
using SCHInterfaces;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	public class SchParameterList : SchGraphicalObject
	{
		protected SchParameterList(SchDataParameterList dataObject) : base(dataObject)
		{
		}
		public static SchParameterList Create(SchDataParameterList dataObject)
		{
			SchParameterList result = new SchParameterList(dataObject);
			result.Init();
			return result;
		}

		public override TObjectId GetState_ObjectId()
		{
			return TObjectId.eParameterList;
		}
		public override string GetState_Text()
		{
			return "Parameter List";
		}
		public void AddParameter(ISchParameter parameter)
		{
			AddContainedObject(parameter);
		}
		public override void RemoveParameter(ISchParameter parameter)
		{
			RemoveContainedObject(parameter);
		}
		/// <summary>
		/// Always returns null; this list does no lookup by name.
		/// </summary>
		public override ISchParameter GetState_ParameterByName(string parameterName)
		{
			return null;
		}
		/// <summary>
		/// Searches only immediate child parameters, compares text case-insensitively, and returns
		/// the first match in iteration order, or null if none matches.
		/// </summary>
		public ISchParameter GetState_FirstParameterByText(string parameterText)
		{
			foreach (ISchParameter schParameter in SchIterator.GetObjects<ISchParameter>(base.DataObject, TLookupDepth.eImmediateChildren, TObjectId.eParameter))
			{
				if (string.Equals(schParameter.GetState_Text(), parameterText, System.StringComparison.OrdinalIgnoreCase))
				{
					return schParameter;
				}
			}
			return null;
		}
		public void SetOwnerIndexForSave(int index)
		{
			SetState_OwnerIndexForSave(index);
		}
		public void AddAllForSave(ISafeInterfaceList oldList, ISafeInterfaceList newList)
		{
			AddAllToListForSave(oldList, newList);
		}
	}
}
