/*
 * Schematic wire object that wraps a SchDataWire and keeps per-wire state outside the data object:
 * masked segments by index, a crossover array, virtual parameters and two editing flags. The
 * underline colour is held in the data object. The colour used for drawing may instead come from
 * the project's net colour when the net-colour override preference is on. Removing redundant
 * vertices or segments recalculates crossovers when they are displayed and clears them otherwise,
 * so those edits leave no crossovers from the old geometry. Instances come from Create, which runs
 * Init after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Dxp.Classes.Contracts;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base;
using Melnotro.Sch.DataModel.Codegen.Rtpp_Sch_DataModel.Objects;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Enums;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences.Enums;
using Melnotro.Sch.DataModel.Properties;
using Melnotro.Sch.DataModel.Services.PanelList;
using Melnotro.Sch.DataModel.Services.PanelList.Wire;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using Newtonsoft.Json;
using Newtonsoft.Json.Schema;
using NLog;
using rt_basic;
using RT_SafeInterfaceList;
using Rt_Schematic;
using SCHInterfaces;
// using DataBaseProperties = Melnotro.Sch.Base.Properties.DataBase.Properties; (unused; no such type)
using SchDataPreferences = Melnotro.Sch.DataModel.Preferences.SchDataPreferences;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	public class SchWire : SchBasicPolyline, ISch_Wire, IWire, ISchVirtualParametersContainer
	{
		/// <summary>
		/// Keyed by 1-based segment index; a missing key reads as false.
		/// </summary>
		private readonly Dictionary<int, bool> compilationMaskedSegment = new Dictionary<int, bool>();
		private readonly CrossOversArray crossOversArray = new CrossOversArray();
		private readonly BaseObjects.VirtualParameters virtualParameters = new BaseObjects.VirtualParameters();
		private bool autoWire;
		private bool editingEndPoint;

		private SchDataWire DataObject { get; }

		protected SchWire(SchDataWire dataObject)
			: base(dataObject)
		{
			// When null is passed, falls back to the data object held by the base class, cast to
			// SchDataWire.
			DataObject = dataObject ?? ((SchContainer) this).DataObject as SchDataWire;
		}

		public static SchWire Create(SchDataWire dataObject)
		{
			// Init runs only after construction completes, so DataObject is already assigned when
			// Init uses it.
			var schWire = new SchWire(dataObject);
			schWire.Init();
			return schWire;
		}

		protected override void Init()
		{
			base.Init();

			// Defaults are applied only to wires not built from an existing data object, so loaded
			// wires keep their stored width and underline colour.
			if (!CreatedByDataObject)
			{
				SetState_LineWidth(Rt_Schematic.TSize.eSmall);
				DataObject.SetUnderlineColor(0);
			}
		}

		protected override bool SetFromParameters(Dictionary<string, string> parameters)
		{
			// The non-short-circuit | makes both calls run; the result is true if either returns
			// true.
			return base.SetFromParameters(parameters) | ParameterUtils.Process(parameters, "Repeat");
		}

		public void SetState_CompilationMaskedSegment(int index, bool value)
		{
			// Indices below 1 are ignored.
			if (index < 1) return;

			// An absent entry counts as false, so clearing a segment that was never set returns
			// here without storing anything. An unchanged value also skips the redraw.
			if ((compilationMaskedSegment.TryGetValue(index, out var currValue) && currValue) == value) return;
			compilationMaskedSegment[index] = value;

			// The value is already stored even when there is no owner document to redraw.
			var document = GetOwnerDocumentExt();
			if (document == null) return;

			var vertexBegin = GetState_Vertex(index);
			var vertexEnd = GetState_Vertex(index + 1);
			// The margin is applied to the begin vertex only, so the rectangle spans at least
			// 1000000 on either side of it. For example, begin (0,0) and end (500,0) give Left
			// -1000000, Right 1000000, Bottom -1000000 and Top 1000000.
			var rect = new TCoordRect
			{
				Left = Math.Min(vertexEnd.X, vertexBegin.X - 1000000),
				Bottom = Math.Min(vertexEnd.Y, vertexBegin.Y - 1000000),
				Right = Math.Max(vertexEnd.X, vertexBegin.X + 1000000),
				Top = Math.Max(vertexEnd.Y, vertexBegin.Y + 1000000),
			};

			document.GetState_ViewNotifier().Notify_InvalidateRectangle(rect);
		}

		public bool GetState_CompilationMaskedSegment(int index)
		{
			return compilationMaskedSegment.TryGetValue(index, out var value) && value;
		}

		public void SetState_AutoWire(bool value) => autoWire = value;
		public void SetState_EditingEndPoint(bool value) => editingEndPoint = value;
		public void SetState_UnderlineColor(uint value) => DataObject.SetUnderlineColor(value);
		public bool GetState_AutoWire() => autoWire;
		public bool GetState_EditingEndPoint() => editingEndPoint;
		public virtual ICrossOversArray GetState_CrossOversArray() => crossOversArray;
		public uint GetState_UnderlineColor() => DataObject.GetUnderlineColor();

		public void OrderCrossOverArray()
		{
			WireUtils.OrderCrossOverArray(this);
		}

		public void ResetCompilationMaskedSegments()
		{
			compilationMaskedSegment.Clear();
		}

		public virtual uint GetState_UnderlineColorForDrawing()
		{
			// Falls back to the stored colour unless all of these hold: the override preference is
			// on, the wire has a handle, it has an owner project, a net name is found, and the
			// project has net info for that name.
			var color = GetState_UnderlineColor();
			if (!SchDataPreferences.Instance.GetNetColorOverride()) return color;
			if (string.IsNullOrEmpty(GetState_Handle())) return color;
			var project = ((ISch_BasicContainer) this).Sch_GetOwnerProject();
			if (project == null) return color;
			var netName = SchDataModel.Instance.Helper.GetNetNameForObject(this as ISch_GraphicalObject);
			if (string.IsNullOrEmpty(netName)) return color;
			var netInfo = project.DM_NetInfoByName(netName);
			return netInfo?.GetNetColor() ?? color;
		}

		public virtual void SetState_UnderlineColorForDrawing(uint value)
		{
			// Writes the colour to the net in the project rather than to this wire, then resets
			// the net colour caches of the project's documents. Without a project or a net name it
			// does nothing.
			var project = ((ISch_BasicContainer) this).Sch_GetOwnerProject();
			if (project == null) return;
			var netName = SchDataModel.Instance.Helper.GetNetNameForObject(this as ISch_GraphicalObject);
			if (string.IsNullOrEmpty(netName)) return;
			project.DM_SetNetColorByName(netName, value);
			SchDataModel.Instance.Helper.ResetAllDocumentsNetColorsCache(project);
		}

		protected override void CopyFieldsTo(SchBasicContainer container)
		{
			base.CopyFieldsTo(container);

			// Only the two editing flags are copied here; masked segments, crossovers and virtual
			// parameters are not.
			if (!(container is SchWire schWire)) return;
			schWire.autoWire = autoWire;
			schWire.editingEndPoint = editingEndPoint;
		}

		public override bool CanDragWires() => true;

		public override bool ObjectAttributesSame(IBasicContainer container, bool skipServerParameters)
		{
			if (!base.ObjectAttributesSame(container, skipServerParameters)
				|| !(container is IWire wire)) return false;

			var thisCrossOversArray = GetState_CrossOversArray();
			var wireCrossOversArray = wire.GetState_CrossOversArray();

			// Beyond the base attributes, crossovers must match segment by segment, using 1-based
			// indices up to this wire's vertex count. The counts must be equal and the locations
			// must be equal in the same order.
			for (var i = 1; i <= GetState_VerticesCount(); i++)
			{
				var thisNumCrossOvers = thisCrossOversArray.GetState_SegmentCrossOverCount(i);
				if (thisNumCrossOvers != wireCrossOversArray.GetState_SegmentCrossOverCount(i)) return false;
				for (var j = 1; j <= thisNumCrossOvers; j++)
				{
					var thisCrossover = thisCrossOversArray.GetState_SegmentCrossOverAt(i, j);
					var wireCrossover = wireCrossOversArray.GetState_SegmentCrossOverAt(i, j);
					if (!GeometryUtils.LocationsEqual(thisCrossover, wireCrossover)) return false;
				}
			}

			return true;
		}

		public override string GetState_IdentifierString() => string.Empty;

		public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
		{
			base.SetState_Default(unit, isNewObject, byDataObject);

			// Masked segments are cleared whenever defaults are applied.
			ResetCompilationMaskedSegments();
		}

		protected override void RemoveRedundantVertex(int index)
		{
			base.RemoveRedundantVertex(index);

			if (SchDataPreferences.Instance.GetDisplayCrossOvers())
				SchDataModel.Instance.Helper.CalculateWireCrossOvers(this);
			else GetState_CrossOversArray().ResetAll();
		}

		protected override void RemoveRedundantSegment(int index)
		{
			var lines = new SafeInterfaceList();
			// The segment is kept when any polyline other than this wire is found at the vertex
			// location.
			if (SchDataModel.Instance.Helper.gv_DocumentLineList_GetLinesByLocation(GetState_Vertex(index),
					lines, true) &&
				SafeInterfaceList.GetItems<IBasicPolyline>(lines).Any(line => this != line)) return;

			base.RemoveRedundantSegment(index);

			if (SchDataPreferences.Instance.GetDisplayCrossOvers())
				SchDataModel.Instance.Helper.CalculateWireCrossOvers(this);
			else GetState_CrossOversArray().ResetAll();
		}

		public override bool ClearRedundantVertices()
		{
			base.ClearRedundantVertices();
			// The base result is discarded and true is always returned; crossovers are reordered
			// after the vertex cleanup.
			OrderCrossOverArray();
			return true;
		}

		public override TObjectId GetState_ObjectId() => TObjectId.eWire;

		#region virtual parameters

		public void AddVirtualParameter(ISch_BasicContainer container, string text, uint color)
		{
			// A container that is not a SchBasicContainer is passed on as null.
			virtualParameters.Add(VirtualParameters.SchWireVirtualParameter.Create(
				container as SchBasicContainer, text, color));
		}

		public void RemoveVirtualParameter(string text) => virtualParameters.Remove(text);

		public void ClearVirtualParameters() => virtualParameters.Clear();

		public void RePositionVirtualParameters() => virtualParameters.RecalculatePosition();

		public int GetVirtualParametersCount() => virtualParameters.GetCount();

		public ISchVirtualParameter GetVirtualParameter(int index) => virtualParameters.Get(index);

		#endregion
	}
}
