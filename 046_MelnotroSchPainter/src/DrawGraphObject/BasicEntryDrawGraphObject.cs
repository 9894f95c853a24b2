using System.Drawing;
using Melnotro.Dxp.Classes;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using NLog;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
	public class BasicEntryDrawGraphObject : DrawGraphObjectBase
	{
		protected override Color GetGuidlineColor( ISchPainterContext context, DrawObjectInfo obj )
		{
			// Any non-entry object falls back to the base guideline color.
			if ( !( obj.DrawObj is IBasicEntry entry ) )
				return base.GetGuidlineColor( context, obj );

			var container = entry.GetState_OwnerEntryContainer();
			if ( container != null )
			{
				// An entry inside a container takes a darker form of the container's area color,
				// so guides stay distinct from the fill.
				return ColorManager.ApplyDark(
					ColorManager.FromDelphiColor( container.GetState_AreaColor() ), 60 );
			}

			return base.GetGuidlineColor( context, obj );
		}

		public override void DrawGuideLines( DrawObjectInfo graphicalObject, ISchPainterContext context )
		{
			Rectangle bounds = graphicalObject.NonAccessibleChildrenBounds;
			PenInfo penInfo = GetGuideLinePenInfo( context, graphicalObject );

			// Guides frame the bounds including children that are not accessible, not only the
			// entry itself.
			DrawRectangle( context, penInfo, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom );
		}

		public override THitTestResult HitTest( ISchPainterContext context, DrawObjectInfo graphObject,
			ISCHHitTester hitTester, int x, int y )
		{
			if ( !( graphObject.DrawObj is IBasicEntry entry ) )
				return THitTestResult.HitTest_None;

			var result = hitTester.GetState_HitTestResult( graphObject.DrawObj, x, y );

			// A selected entry hit while in-place editing is enabled reports Special1 to start
			// editing instead of a normal hit.
			if ( result != THitTestResult.HitTest_None && entry.GetState_Selection() &&
				context.Preferences.Get_RunInPlaceEditing() )
			{
				// If shift-to-select does not apply, or this object is not in the shift set, or
				// Shift is held, editing wins. Otherwise the normal result is returned.
				if ( !context.Preferences.Get_MustHoldShiftToSelect() ||
					!context.Preferences.Get_HoldShiftToSelectObjectSet().ContainsValue( entry.GetState_ObjectId() ) ||
					ShiftPressed() )
				{
					return THitTestResult.HitTest_Special1;
				}
			}

			return result;
		}
	}
}
