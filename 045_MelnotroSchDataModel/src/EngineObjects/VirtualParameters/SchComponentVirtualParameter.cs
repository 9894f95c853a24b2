/*
 * Virtual parameter placed beside a component. Its snap point is the centre of a bounding
 * rectangle of the component. Its label goes either above or to the left of that rectangle,
 * depending on whether more pins lie horizontally or vertically. The owner must be a SchComponent,
 * since both methods dereference the as-cast result.
 */
using Melnotro.Dxp.Interfaces;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.VirtualParameters
{
	public class SchComponentVirtualParameter : SchVirtualParameter
	{
		protected SchComponentVirtualParameter(SchBasicContainer owner, SchDataVirtualParameter dataObject)
			: base(owner, dataObject)
		{
		}

		public static SchVirtualParameter Create(SchBasicContainer container, string text, uint color)
		{
			// The data object is made first, then Init sets the text and colour on the finished
			// instance.
			var vParameter = new SchComponentVirtualParameter(container, new SchDataVirtualParameter(null, TObjectId.eParameterSetVirtual));
			vParameter.Init(text, color);
			return vParameter;
		}

		protected override rt_basic.TLocation GetBeginSnapPoint()
		{
			var component = Owner as SchComponent;
			var brep = new BrExcludeObjectSetAndHiddenObjects(component, new TObjectSet(
					TObjectId.eDesignator,
					TObjectId.eComment,
					TObjectId.eParameter))
				.Calculate();

			// Top minus half the height gives the vertical centre, so Top is the larger Y. For
			// example, Left 100, Width 40, Top 200 and Height 60 give (120, 170).
			return new rt_basic.TLocation
			{
				X = brep.Left + brep.Width() / 2,
				Y = brep.Top - brep.Height() / 2,
			};
		}

		protected override rt_basic.TLocation GetLocation()
		{
			var component = Owner as SchComponent;
			var objectHeight = 0;
			var objectWidth = 0;
			// Pins at 0 or 180 degrees count toward width; every other orientation counts toward
			// height.
			for (var i = 0; i < component.GetState_PinsForAllParts_ForCurrentMode_Count(); i++)
			{
				var pin = component.GetState_Pins_Pin(i);
				switch (pin.GetState_Orientation())
				{
					case TRotationBy90.eRotate0:
					case TRotationBy90.eRotate180:
						++objectWidth;
						break;
					default:
						++objectHeight;
						break;
				}
			}

			// Unlike the snap point, comments are not in the object set passed here.
			var brep = new BrExcludeObjectSetAndHiddenObjects(component, new TObjectSet(
					TObjectId.eDesignator,
					TObjectId.eParameter))
				.Calculate();

			var location = default(rt_basic.TLocation);
			// More horizontal pins put the label centred above the rectangle. A tie, including no
			// pins, puts it to the left, vertically centred. For example, three pins at 0 degrees
			// and one at 90 give width 3 over height 1, so the label goes above.
			if (objectWidth > objectHeight)
			{
				location.X = brep.Left + brep.Width() / 2 - TextLabel.GetState_XSize() / 2;
				location.Y = brep.Top + GapSize;
			}
			else
			{
				location.X = brep.Left - TextLabel.GetState_XSize() - GapSize;
				location.Y = brep.Top - brep.Height() / 2 + TextLabel.GetState_YSize() / 2;
			}

			return location;
		}
	}
}
