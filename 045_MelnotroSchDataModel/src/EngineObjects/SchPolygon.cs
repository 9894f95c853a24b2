/*
 * Models a polygon. Its style (line width, line style, solid fill, transparency) is kept on an
 * SchDataPolygon, and its vertices are kept in a LocationArray built over that object's vertex
 * list. Vertices are numbered from 1, and segment n runs from vertex n to vertex n+1; segment
 * count is the closing edge back to vertex 1. Selection is held in selectedVertexIndex together
 * with isSegmentSelected. Hit-tests in SetSelectionWithHitLocation move between a selected
 * segment, a selected vertex and no selection. When saving, polygons with 50 or more vertices are
 * split into extra replicas.
 */
#nullable disable

using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.InterfaceExtensions;
using Melnotro.Sch.DataModel.EngineObjects.ObjectUtilities;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using SCHInterfaces;
using rt_basic;
using Rt_Schematic;
using RT_SafeInterfaceList;
using Basic;
using TSize = Rt_Schematic.TSize;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
	public class SchPolygon : SchGraphicalObject, ISch_Polygon, ISch_GraphicalObject, ISch_BasicContainer, IPolygon, IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// 1-based index of the picked vertex, or of the first vertex of the picked segment; 0
		/// means nothing is picked.
		/// </summary>
		private int selectedVertexIndex;

		/// <summary>
		/// True when selectedVertexIndex names a segment rather than a single vertex.
		/// </summary>
		private bool isSegmentSelected;

		private bool isEditing;

		private SchDataPolygon DataObject { get; }

		protected LocationArray VertexArray { get; }

		public static SchPolygon Create(SchDataPolygon dataObject)
		{
			SchPolygon sch = new SchPolygon(dataObject);
			sch.Init();
			return sch;
		}

		protected SchPolygon(SchDataPolygon dataObject)
			: base(dataObject)
		{
			// VertexArray is built from this cast on the next line, so a data object that is not a
			// polygon makes the constructor throw.
			DataObject = base.DataObject as SchDataPolygon;
			VertexArray = new LocationArray(DataObject.GetVertices());
		}

		protected override void Init()
		{
			base.Init();
			SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
		}

		public override TObjectId GetState_ObjectId()
		{
			return TObjectId.ePolygon;
		}

		protected override bool SetFromParameters(Dictionary<string, string> parameters)
		{
			// The non-short-circuit | makes every key get processed even after an earlier one
			// returns true; the result is true if any of them applied.
			return base.SetFromParameters(parameters) | ParameterUtils.Process(parameters, "LineWidth", delegate(int v)
			{
				DataObject.SetLineWidth((TSize)v);
			}) | ParameterUtils.Process(parameters, "LineStyle", delegate(int v)
			{
				DataObject.SetLineStyle((TLineStyle)v);
			}) | ParameterUtils.Process(parameters, "AreaColor", SetState_AreaColor) | ParameterUtils.Process(parameters, "IsSolid", DataObject.SetIsSolid, DataObject.GetIsSolid) | ParameterUtils.Process(parameters, "Transparent", DataObject.SetTransparent, DataObject.GetTransparent);
		}

		protected override void CopyFieldsTo(SchBasicContainer container)
		{
			base.CopyFieldsTo(container);
			// The editing flag and the vertices are copied only when the target is also a polygon;
			// otherwise only the base fields are copied.
			if (container is SchPolygon schPolygon)
			{
				schPolygon.SetState_IsEditing(GetState_IsEditing());
				VertexArray.CopyTo(schPolygon.VertexArray);
			}
		}

		public override void AddAllToListForSave(ISafeInterfaceList oldObjectsList, ISafeInterfaceList newObjectsList)
		{
			// Below 50 vertices the normal save path is used. At or above 50, the base call is
			// skipped and newObjectsList is left untouched.
			if (VertexArray.GetLocationCount() < 50)
			{
				base.AddAllToListForSave(oldObjectsList, newObjectsList);
				return;
			}
			oldObjectsList.Add_ISafeInterfaceList(this);
			// Each replica keeps this polygon's owner index, is flagged to be ignored on load, and
			// receives vertices starting at i. For 120 vertices, i takes the values 50 and 99,
			// which gives two replicas.
			for (int i = 50; i < VertexArray.GetLocationCount(); i += 49)
			{
				SchPolygon schPolygon = (SchPolygon)Replicate_ForgetOriginal();
				schPolygon.SetState_OwnerIndexForSave(GetState_OwnerIndexForSave());
				schPolygon.SetState_IgnoreOnLoad(true);
				LocationArrayUtils.CopyPolyToVertexArray(this, schPolygon.VertexArray, i, 50);
				oldObjectsList.Add_ISafeInterfaceList(schPolygon);
			}
		}

		public override void SetState_Selection(bool b)
		{
			base.SetState_Selection(b);
			// Deselecting also forgets any picked vertex or segment.
			if (!b)
			{
				selectedVertexIndex = 0;
				isSegmentSelected = false;
			}
		}

		public override void SetState_SelectionFlag(bool b)
		{
			base.SetState_SelectionFlag(b);
			if (!b)
			{
				selectedVertexIndex = 0;
				isSegmentSelected = false;
			}
		}

		public override bool ObjectAttributesSame(IBasicContainer g, bool skipServerParameters)
		{
			if (!(g is IPolygon polygon))
			{
				return false;
			}
			// Vertices may match in the same order or in reverse order.
			return base.ObjectAttributesSame(g, skipServerParameters) && VerticesMatch(polygon);
		}

		public override int ReportAttributesDifferences(IBasicContainer g, bool ignoreSpatialAttributes, ref string diffDescription)
		{
			int result = base.ReportAttributesDifferences(g, ignoreSpatialAttributes, ref diffDescription);
			if (ignoreSpatialAttributes)
			{
				return result;
			}
			if (!(g is IPolygon p))
			{
				return result;
			}
			if (VerticesMatch(p))
			{
				return result;
			}
			// The vertex difference adds one to the count and is appended as DiffN, where N is the
			// previous count. For example, a base result of 2 becomes 3 and appends
			// "|Diff2=Vertices".
			result++;
			if (diffDescription != string.Empty)
			{
				diffDescription += "|";
			}
			diffDescription = $"{diffDescription}Diff{result - 1}=Vertices";
			return result;
		}

		public override TCoordRect GetState_OwnBoundingRectangle()
		{
			TCoordRect defaultMaxMinRect = RtSchematicExt.DefaultMaxMinRect;
			int locationCount = VertexArray.GetLocationCount();
			// Widens the default rectangle by each vertex; with no vertices, the default is
			// returned unchanged.
			for (int i = 1; i <= locationCount; i++)
			{
				TLocation location = VertexArray.GetLocation(i);
				defaultMaxMinRect.Left = Math.Min(defaultMaxMinRect.Left, location.X);
				defaultMaxMinRect.Right = Math.Max(defaultMaxMinRect.Right, location.X);
				defaultMaxMinRect.Bottom = Math.Min(defaultMaxMinRect.Bottom, location.Y);
				defaultMaxMinRect.Top = Math.Max(defaultMaxMinRect.Top, location.Y);
			}
			if (locationCount > 1)
			{
				// Inflation by the stroke width, looked up in LineWidthArrayC, happens only when
				// there are at least two vertices.
				defaultMaxMinRect = GeometryUtils.InflateRect(defaultMaxMinRect, Consts.LineWidthArrayC[DataObject.GetLineWidth()], Consts.LineWidthArrayC[DataObject.GetLineWidth()]);
			}
			return defaultMaxMinRect;
		}

		public override string GetState_IdentifierString()
		{
			TUnit ownerDocumentUnit = SchInterfaces.GetOwnerDocumentUnit(this);
			TLocation location = VertexArray.GetLocation(1);
			TLocation location2 = VertexArray.GetLocation(VertexArray.GetLocationCount());
			// The identifier is the display string of the first vertex followed by that of the
			// last vertex, in the document's unit.
			return location.GetDisplayStringFromLocation(ownerDocumentUnit) + location2.GetDisplayStringFromLocation(ownerDocumentUnit);
		}

		public override void SetState_Default(TUnitSystem unit, bool isNewObject = false, bool byDataObject = false)
		{
			base.SetState_Default(unit, isNewObject, byDataObject);
			if (!byDataObject)
			{
				// Vertices are reset only when the defaults do not come from the data object; the
				// selection state is cleared in both cases.
				VertexArray.SetState_Default(false);
			}
			selectedVertexIndex = 0;
			isSegmentSelected = false;
		}

		public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
		{
			// Rotates every vertex about the center and does not call the base implementation.
			int locationCount = VertexArray.GetLocationCount();
			for (int i = 1; i <= locationCount; i++)
			{
				TLocation location = VertexArray.GetLocation(i);
				TLocation value = GeometryUtils.RotateLocation(centerLocation, rotateBy, location);
				VertexArray.SetLocation(i, value);
			}
		}

		public override void SetSelectionWithHitLocation(bool value, TLocation location)
		{
			if (value)
			{
				base.SetSelectionWithHitLocation(value, location);
				return;
			}
			// The hit segment is found with a fixed tolerance of 300000, and the vertex is then
			// looked for only on that segment.
			int state_HitSegment = GetState_HitSegment(location, 300000);
			int state_HitVertex = GetState_HitVertex(location, state_HitSegment);
			// A miss, or a second click on the middle of the segment that is already selected,
			// passes the deselection to the base and clears the state.
			if ((isSegmentSelected && state_HitSegment == selectedVertexIndex && state_HitVertex == 0) || state_HitSegment <= 0)
			{
				base.SetSelectionWithHitLocation(value, location);
				selectedVertexIndex = 0;
				isSegmentSelected = false;
			}
			else if (isSegmentSelected && state_HitSegment == selectedVertexIndex && state_HitVertex == selectedVertexIndex)
			{
				// Clicking the selected segment's first vertex narrows the selection to that
				// vertex.
				isSegmentSelected = false;
			}
			else if (isSegmentSelected && state_HitSegment == selectedVertexIndex && state_HitVertex != selectedVertexIndex)
			{
				// Clicking the selected segment's other end selects that vertex. For example, with
				// segment 2 selected, a hit near vertex 3 selects vertex 3.
				selectedVertexIndex = state_HitVertex;
				isSegmentSelected = false;
			}
			else if (isSegmentSelected && state_HitSegment != selectedVertexIndex && state_HitVertex == 0)
			{
				// Clicking the middle of a different segment selects that segment.
				selectedVertexIndex = state_HitSegment;
				isSegmentSelected = true;
			}
			else if (isSegmentSelected && state_HitSegment != selectedVertexIndex && state_HitVertex != 0)
			{
				// Clicking near a vertex of a different segment selects that vertex.
				selectedVertexIndex = state_HitVertex;
				isSegmentSelected = false;
			}
			else if (!isSegmentSelected && state_HitVertex != 0 && state_HitVertex == selectedVertexIndex)
			{
				// Clicking the already selected vertex again deselects the whole polygon.
				base.SetSelectionWithHitLocation(value, location);
				selectedVertexIndex = 0;
				isSegmentSelected = false;
			}
			else if (!isSegmentSelected && state_HitSegment == selectedVertexIndex && state_HitVertex == 0)
			{
				// Clicking the middle of the segment that starts at the selected vertex widens the
				// selection to that segment.
				isSegmentSelected = true;
			}
			else if (!isSegmentSelected && state_HitSegment != selectedVertexIndex && state_HitVertex == 0)
			{
				selectedVertexIndex = state_HitSegment;
				isSegmentSelected = true;
			}
			else if (!isSegmentSelected && state_HitVertex != 0)
			{
				selectedVertexIndex = state_HitVertex;
				isSegmentSelected = false;
			}
			// Every branch ends with a redraw request.
			GraphicallyInvalidate();
		}

		public override void Mirror(TLocation axisLocation)
		{
			// Mirrors each vertex and does not call the base implementation.
			int locationCount = VertexArray.GetLocationCount();
			for (int i = 1; i <= locationCount; i++)
			{
				TLocation location = VertexArray.GetLocation(i);
				TLocation value = GeometryUtils.MirrorCoords(axisLocation, location);
				VertexArray.SetLocation(i, value);
			}
		}

		public bool GetState_SegmentIsSelected()
		{
			return isSegmentSelected;
		}

		public void SetState_LineWidth(TSize value)
		{
			DataObject.SetLineWidth(value);
		}

		public void SetState_IsSolid(bool value)
		{
			DataObject.SetIsSolid(value);
		}

		public void SetState_Vertex(int i, TLocation location)
		{
			// Indexes below 1 are ignored, because vertices are numbered from 1.
			if (i < 1)
			{
				return;
			}
			VertexArray.SetLocation(i, location);
		}

		public void SetState_VerticesCount(int value)
		{
			VertexArray.SetLocationCount(value);
		}

		public void SetState_Transparent(bool b)
		{
			DataObject.SetTransparent(b);
		}

		public TSize GetState_LineWidth()
		{
			return DataObject.GetLineWidth();
		}

		public bool GetState_IsSolid()
		{
			return DataObject.GetIsSolid();
		}

		public TLocation GetState_Vertex(int i)
		{
			if (i >= 1)
			{
				return VertexArray.GetLocation(i);
			}
			// An index below 1 returns a location with both coordinates at int.MaxValue instead of
			// reading the array.
			return new TLocation
			{
				X = int.MaxValue,
				Y = int.MaxValue
			};
		}

		public int GetState_VerticesCount()
		{
			return VertexArray.GetLocationCount();
		}

		public bool GetState_Transparent()
		{
			return DataObject.GetTransparent();
		}

		public virtual bool InsertVertex(int index)
		{
			// Inserts a copy of the vertex at index, so the new vertex starts out at the same
			// position.
			VertexArray.InsertLocation(index, VertexArray.GetLocation(index));
			return true;
		}

		public virtual bool RemoveVertex(ref int index)
		{
			// Fails only when the polygon has no vertices. Afterwards index is clamped to the new
			// count; for example, removing vertex 5 of 5 leaves index at 4.
			if (VertexArray.GetLocationCount() > 0)
			{
				VertexArray.RemoveLocation(index);
				if (index > VertexArray.GetLocationCount())
				{
					index = VertexArray.GetLocationCount();
				}
				return true;
			}
			return false;
		}

		protected virtual void RemoveRedundantVertex(int index)
		{
			RemoveVertex(ref index);
		}

		protected virtual void RemoveRedundantSegment(int index)
		{
			RemoveVertex(ref index);
		}

		public void ClearAllVertices()
		{
			VertexArray.SetState_Default(false);
		}

		public void SetState_LineStyle(TLineStyle value)
		{
			DataObject.SetLineStyle(value);
		}

		public void SetState_SelectedVertexIndex(int value)
		{
			selectedVertexIndex = value;
			// Setting the index to 0 also clears the segment flag, so a segment flag never
			// outlives its index.
			if (selectedVertexIndex == 0)
			{
				isSegmentSelected = false;
			}
		}

		public TLineStyle GetState_LineStyle()
		{
			return DataObject.GetLineStyle();
		}

		public int GetState_SelectedVertexIndex()
		{
			// Returns a nonzero value only when a segment is selected and its index lies within 1
			// to count.
			if (!isSegmentSelected || selectedVertexIndex <= 0 || selectedVertexIndex > VertexArray.GetLocationCount())
			{
				return 0;
			}
			return selectedVertexIndex;
		}

		public virtual int GetState_SelectedVertexIndex2()
		{
			if (!isSegmentSelected || selectedVertexIndex <= 0 || selectedVertexIndex > VertexArray.GetLocationCount())
			{
				return 0;
			}
			// The second endpoint wraps around; with 4 vertices, segment 4 ends at vertex 1.
			if (selectedVertexIndex == VertexArray.GetLocationCount())
			{
				return 1;
			}
			return selectedVertexIndex + 1;
		}

		public bool GetState_IsEditing()
		{
			return isEditing;
		}

		public void SetState_IsEditing(bool state)
		{
			isEditing = state;
		}

		public bool SameVerticesAs(IPolygon p)
		{
			if (!(p is SchPolygon schPolygon))
			{
				return false;
			}
			return VertexArray.SameAs(schPolygon.VertexArray);
		}

		public bool SameVerticesAs_Reverse(IPolygon p)
		{
			if (!(p is SchPolygon schPolygon))
			{
				return false;
			}
			return VertexArray.ReverseSameAs(schPolygon.VertexArray);
		}

		public bool VerticesMatch(IPolygon p)
		{
			// Matches the same instance, the same vertex order or the reversed order;
			// SameVerticesAs and SameVerticesAs_Reverse return false for any IPolygon that is not
			// an SchPolygon.
			if (p == null)
			{
				return false;
			}
			if (this == p)
			{
				return true;
			}
			if (SameVerticesAs(p))
			{
				return true;
			}
			return SameVerticesAs_Reverse(p);
		}

		public virtual void ReverseVertices()
		{
			VertexArray.ReverseLocationArrray();
		}

		public virtual bool ClearRedundantVertices()
		{
			int i = 1;
			bool result = false;
			// After a removal, i is not advanced, so a run of duplicates collapses to a single
			// vertex. For example, (0,0),(0,0),(0,0),(5,0) becomes (0,0),(5,0).
			while (i < VertexArray.GetLocationCount())
			{
				if (GeometryUtils.LocationsEqual(VertexArray.GetLocation(i), VertexArray.GetLocation(i + 1)))
				{
					RemoveRedundantVertex(i);
					result = true;
				}
				else
				{
					i++;
				}
			}
			// Walks backward so that removing vertex i does not shift the lower indexes still to
			// be checked. The closing edge is not examined.
			for (i = VertexArray.GetLocationCount() - 1; i > 1; i--)
			{
				int x = VertexArray.GetLocation(i - 1).X;
				int y = VertexArray.GetLocation(i - 1).Y;
				int x2 = VertexArray.GetLocation(i).X;
				int y2 = VertexArray.GetLocation(i).Y;
				int x3 = VertexArray.GetLocation(i + 1).X;
				int y3 = VertexArray.GetLocation(i + 1).Y;
				// The middle vertex is removed only when all three share an x or a y and it lies
				// between the other two. For example, (0,0),(0,5),(0,10) loses (0,5) because 10 =
				// 5 + 5, while (0,0),(0,10),(0,5) keeps all three.
				if ((x == x2 && x2 == x3 && Math.Abs(y - y3) == Math.Abs(y - y2) + Math.Abs(y2 - y3)) || (y == y2 && y2 == y3 && Math.Abs(x - x3) == Math.Abs(x - x2) + Math.Abs(x2 - x3)))
				{
					RemoveRedundantSegment(i);
					result = true;
				}
			}
			return result;
		}

		public void CheckSelectedVertex()
		{
			// Resets the selection when the index has fallen outside 0 to count, for example after
			// vertices were removed.
			if (selectedVertexIndex < 0 || selectedVertexIndex > VertexArray.GetLocationCount())
			{
				selectedVertexIndex = 0;
				isSegmentSelected = false;
			}
		}

		public virtual int GetState_HitSegment(TLocation hitLocation, int tolerance)
		{
			int locationCount = VertexArray.GetLocationCount();
			if (locationCount <= 0)
			{
				return -1;
			}
			// Open segments are tested in order and the first hit wins. Each test uses the stroke
			// width from LineWidthArrayC plus the tolerance.
			for (int i = 1; i <= locationCount - 1; i++)
			{
				if (GeometryUtils.HitLineSegment(hitLocation, VertexArray.GetLocation(i), VertexArray.GetLocation(i + 1), Consts.LineWidthArrayC[DataObject.GetLineWidth()], tolerance))
				{
					return i;
				}
			}
			// The closing edge from the last vertex back to the first is tested last. With a
			// single vertex it runs from that vertex to itself.
			if (GeometryUtils.HitLineSegment(hitLocation, VertexArray.GetLocation(locationCount), VertexArray.GetLocation(1), Consts.LineWidthArrayC[DataObject.GetLineWidth()], tolerance))
			{
				return locationCount;
			}
			return -1;
		}

		public int GetState_HitVertex(TLocation hitLocation, int hitSegment)
		{
			if (hitSegment <= 0 || hitSegment > VertexArray.GetLocationCount())
			{
				return 0;
			}
			TLocation location = VertexArray.GetLocation(hitSegment);
			TLocation location2 = ((hitSegment >= VertexArray.GetLocationCount()) ? VertexArray.GetLocation(1) : VertexArray.GetLocation(hitSegment + 1));
			int distanceBetweenLocations = GeometryUtils.GetDistanceBetweenLocations(location, location2);
			int distanceBetweenLocations2 = GeometryUtils.GetDistanceBetweenLocations(hitLocation, location);
			int distanceBetweenLocations3 = GeometryUtils.GetDistanceBetweenLocations(hitLocation, location2);
			// A hit counts as being at a vertex when it lies within a tenth of the segment length,
			// using integer division. For a segment 1000 long, (50,0) returns the start, (950,0)
			// returns the end and (500,0) returns 0. The start is checked first, and segments
			// shorter than 10 accept only exact hits.
			if (distanceBetweenLocations2 <= distanceBetweenLocations / 10)
			{
				return hitSegment;
			}
			if (distanceBetweenLocations3 > distanceBetweenLocations / 10)
			{
				return 0;
			}
			// The end of the closing segment is vertex 1.
			if (hitSegment == VertexArray.GetLocationCount())
			{
				return 1;
			}
			return hitSegment + 1;
		}

		public override void AddFieldsToHash(IList<string> parameters)
		{
			base.AddFieldsToHash(parameters);
			AddFieldToHash(parameters, "IsSolid", DataObject.GetIsSolid());
			AddFieldToHash(parameters, "Transparent", DataObject.GetTransparent());
			AddFieldToHash(parameters, "LineWidth", (int)DataObject.GetLineWidth());
			AddFieldToHash(parameters, "LineStyle", (int)DataObject.GetLineStyle());
			int state_VerticesCount = GetState_VerticesCount();
			// Each vertex is hashed under 1-based keys of the form Vertex.i.X and Vertex.i.Y.
			for (int i = 1; i <= state_VerticesCount; i++)
			{
				TLocation state_Vertex = GetState_Vertex(i);
				AddFieldToHash(parameters, $"Vertex.{i}.X", state_Vertex.X);
				AddFieldToHash(parameters, $"Vertex.{i}.Y", state_Vertex.Y);
			}
		}

		public void SynchronizeLocationCountFromInner()
		{
			// Both Synchronize methods delegate to VertexArray to align its count with the data
			// object's inner vertex list, in the direction their names state.
			VertexArray.SynchronizeLocationCountFromInner();
		}

		public void SynchronizeLocationCountToInner()
		{
			VertexArray.SynchronizeLocationCountToInner();
		}
	}
}
