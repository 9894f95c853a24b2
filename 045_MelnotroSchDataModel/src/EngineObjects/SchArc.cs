/*
 * Presents an arc as an engine graphical object, while its center, radius, start and end angles
 * and line width stay on an SchDataArc. Create builds the instance and then runs Init to apply
 * default state. Every getter and setter passes straight through to that data object. Mirror and
 * RotateBy90 call the base transform first and then adjust the two angles. The bounding rectangle
 * comes from the center, radius and angle span.
 */
#nullable disable

using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using SCHInterfaces;
using rt_basic;
using Rt_Schematic;
using Basic;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	public class SchArc : SchGraphicalObject, IArc, IGraphicalObject, IBasicContainer, ISch_Arc, ISch_GraphicalObject, ISch_BasicContainer
	{
		private SchDataArc DataObject { get; }

		protected SchArc(SchDataArc dataObject)
			: base(dataObject)
		{
			// When the argument is null, this falls back to the base class's data object cast to
			// an arc; if that cast also fails, the property stays null.
			DataObject = dataObject ?? (base.DataObject as SchDataArc);
		}

		public static SchArc Create(SchDataArc dataObject)
		{
			// Init runs only after the constructor has finished, so the Init override can rely on
			// DataObject being assigned.
			SchArc sch = new SchArc(dataObject);
			sch.Init();
			return sch;
		}

		protected override void Init()
		{
			base.Init();
			SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
		}

		protected override bool SetFromParameters(Dictionary<string, string> parameters)
		{
			// Each key that is processed is ORed into res, so the result is true if the base or
			// any arc key applied a value.
			bool res = base.SetFromParameters(parameters);
			res |= ParameterUtils.Process(parameters, "Radius", DataObject.SetRadius);
			res |= ParameterUtils.Process(parameters, "LineWidth", delegate(int v)
			{
				DataObject.SetLineWidth((TSize)v);
			});
			res |= ParameterUtils.Process<double>(parameters, "StartAngle", DataObject.SetStartAngle);
			res |= ParameterUtils.Process<double>(parameters, "EndAngle", DataObject.SetEndAngle);
			// A Repeat key, when present, replaces the accumulated result: "true" in any letter
			// case gives false, and any other value gives true.
			ParameterUtils.Process(parameters, "Repeat", delegate(string v)
			{
				res = !"true".Equals(v, StringComparison.OrdinalIgnoreCase);
			});
			return res;
		}

		public int GetState_Radius()
		{
			return DataObject.GetRadius();
		}

		public double GetState_StartAngle()
		{
			return DataObject.GetStartAngle();
		}

		public double GetState_EndAngle()
		{
			return DataObject.GetEndAngle();
		}

		public TSize GetState_LineWidth()
		{
			return DataObject.GetLineWidth();
		}

		public void SetState_Radius(int radius)
		{
			DataObject.SetRadius(radius);
		}

		public void SetState_StartAngle(double angle)
		{
			DataObject.SetStartAngle(angle);
		}

		public void SetState_EndAngle(double angle)
		{
			DataObject.SetEndAngle(angle);
		}

		public void SetState_LineWidth(TSize size)
		{
			DataObject.SetLineWidth(size);
		}

		public override void Mirror(TLocation axisLocation)
		{
			base.Mirror(axisLocation);
			double startAngle = DataObject.GetStartAngle();
			double endAngle = DataObject.GetEndAngle();
			// Both angles go to MirrorAngle together by ref, so it can change either one or both;
			// they are written back only after it returns.
			GeometryUtils.MirrorAngle(ref startAngle, ref endAngle);
			DataObject.SetStartAngle(startAngle);
			DataObject.SetEndAngle(endAngle);
		}

		public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
		{
			base.RotateBy90(centerLocation, rotateBy);
			double startAngle = DataObject.GetStartAngle();
			// Each angle is rotated separately by the same quarter-turn step.
			GeometryUtils.RotateAngle(ref startAngle, rotateBy);
			DataObject.SetStartAngle(startAngle);
			double endAngle = DataObject.GetEndAngle();
			GeometryUtils.RotateAngle(ref endAngle, rotateBy);
			DataObject.SetEndAngle(endAngle);
		}

		public override TCoordRect GetState_OwnBoundingRectangle()
		{
			// Equal start and end angles are treated as a full circle and stored back as 0 and
			// 360, so this getter changes the data object. For example, 45 and 45 become 0 to 360
			// before the extents are computed.
			if (GeometryUtils.DoubleEqual(DataObject.GetStartAngle(), DataObject.GetEndAngle()))
			{
				DataObject.SetStartAngle(0.0);
				DataObject.SetEndAngle(360.0);
			}
			TLocation location = DataObject.GetLocation();
			GeometryUtils.MaxMinSingleArc(location.X, location.Y, DataObject.GetRadius(), DataObject.GetStartAngle(), DataObject.GetEndAngle(), out var left, out var bottom, out var right, out var top);
			// The double extents are rounded with RoundStd and then truncated to int.
			return new TCoordRect
			{
				Left = (int)left.RoundStd(),
				Right = (int)right.RoundStd(),
				Bottom = (int)bottom.RoundStd(),
				Top = (int)top.RoundStd()
			};
		}

		public override void AddFieldsToHash(IList<string> parameters)
		{
			base.AddFieldsToHash(parameters);
			AddFieldToHash(parameters, "Radius", DataObject.GetRadius());
			AddFieldToHash(parameters, "StartAngle", DataObject.GetStartAngle());
			AddFieldToHash(parameters, "EndAngle", DataObject.GetEndAngle());
			AddFieldToHash(parameters, "LineWidth", (int)DataObject.GetLineWidth());
		}

		public override TObjectId GetState_ObjectId()
		{
			return TObjectId.eArc;
		}
	}
}
