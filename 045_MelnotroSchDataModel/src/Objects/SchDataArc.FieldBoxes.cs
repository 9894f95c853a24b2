/*
 * Holds an arc's start and end angles, radius and line width on top of the shared graphical object
 * state, through get/set pairs that store values with no checks. CopyFieldsTo and SetDefault each
 * run the base version first and then apply the arc fields, so base state is in place before the
 * arc values are written.
 */
using Melnotro.Sch.DataModel.Serialization.Tags;
using Melnotro.Sch.DataModel.Serialization.Types;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
	// Arc is a member of containment handling - which means it has to explicitly implement ISchDataContainer interface, even if there are no children
	public class SchDataArc : SchDataGraphicalObject, ISchDataArc
	{
		/// <summary>
		/// Angles are kept as doubles exactly as given; the setters neither normalize them nor
		/// require start to be below end.
		/// </summary>
		private double startAngle;
		private double endAngle;
		private int radius;
		private Rt_Schematic.TSize lineWidth;

		public SchDataArc(Rt_Schematic.ISch_BasicContainer owner, Rt_Schematic.TObjectId objectId) 
			: base(owner, objectId)
		{
		}


		#region Implementation of ISchDataArc

		// GetEndAngle
		public double GetEndAngle()
		{
			return endAngle;
		}

		// GetRadius
		public int GetRadius()
		{
			return radius;
		}

		// GetStartAngle
		public double GetStartAngle()
		{
			return startAngle;
		}

		// SetEndAngle
		public void SetEndAngle(double argValue)
		{
			endAngle = argValue;
		}

		// SetRadius
		public void SetRadius(int argValue)
		{
			radius = argValue;
		}

		// SetStartAngle
		public void SetStartAngle(double argValue)
		{
			startAngle = argValue;
		}

		public Rt_Schematic.TSize GetLineWidth()
		{
			return lineWidth;
		}

		public void SetLineWidth(Rt_Schematic.TSize argValue)
		{
			lineWidth = argValue;
		}

		#endregion

		public override void CopyFieldsTo(ISchDataObject argDataObject)
		{
			base.CopyFieldsTo(argDataObject);

			var dataObject = argDataObject as ISchDataArc;
			// A target of another kind still keeps the base fields copied above but gets none of
			// the arc ones.
			if (dataObject == null)
			{
				return;
			}
			dataObject.SetStartAngle(startAngle);
			dataObject.SetEndAngle(endAngle);
			dataObject.SetRadius(radius);
			dataObject.SetLineWidth(lineWidth);
		}

		public override void SetDefault(Rt_Schematic.TUnitSystem argUnit)
		{
			base.SetDefault(argUnit);

			// The default radius is looked up by the unit system passed in, while the angle and
			// width defaults below are fixed.
			radius = Rt_Schematic.Consts.cDefaultArcRadius[argUnit];
			startAngle = 30;
			endAngle = 330;
			lineWidth = Rt_Schematic.TSize.TSize_Small;
		}


	}
}
