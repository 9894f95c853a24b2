/*
 * Virtual parameter attached to a pin. The snap point is the point reached by moving the pin's
 * length from its location along its orientation. The label is offset from that point by GapSize
 * and, for orientations other than 0, also shifted left by the label width. Any orientation other
 * than the four right angles throws ArgumentOutOfRangeException.
 */
using System;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.VirtualParameters
{
	public class SchPinVirtualParameter : SchVirtualParameter
	{
		protected SchPinVirtualParameter(SchBasicContainer owner, SchDataVirtualParameter dataObject)
			: base(owner, dataObject)
		{
		}

		public static SchVirtualParameter Create(SchBasicContainer container, string text, uint color)
		{
			var vParameter = new SchPinVirtualParameter(container, new SchDataVirtualParameter(null, TObjectId.eParameterSetVirtual));
			vParameter.Init(text, color);
			return vParameter;
		}

		protected override rt_basic.TLocation GetBeginSnapPoint()
		{
			// The owner must be a SchPin; any other owner makes the as-cast null, and
			// GetPinLocation then fails.
			return GetPinLocation(Owner as SchPin);
		}

		protected override rt_basic.TLocation GetLocation()
		{
			var pin = Owner as SchPin;
			var location = GetPinLocation(pin);

			// At 0 the label sits up and to the right of the end point. At 90 and 180 it is
			// shifted left by its width plus the gap and raised. At 270 it is shifted left and
			// lowered.
			switch (pin.GetState_Orientation())
			{
				case TRotationBy90.eRotate0:
					location.X += GapSize;
					location.Y += GapSize;
					break;

				case TRotationBy90.eRotate90:
					location.X -= GapSize + TextLabel.GetState_XSize();
					location.Y += GapSize;
					break;

				case TRotationBy90.eRotate180:
					location.X -= GapSize + TextLabel.GetState_XSize();
					location.Y += GapSize;
					break;

				case TRotationBy90.eRotate270:
					location.X -= GapSize + TextLabel.GetState_XSize();
					location.Y -= GapSize;
					break;
				default:
					throw new ArgumentOutOfRangeException(
						$"Unhandled value for pin orientation: {pin.GetState_Orientation()}");
			}

			return location;
		}

		private rt_basic.TLocation GetPinLocation(SchPin pin)
		{
			// Adds the pin length along the orientation: 0 adds to X, 90 adds to Y, 180 subtracts
			// from X and 270 subtracts from Y. For example, location (100, 50), length 30 and
			// rotation 270 give (100, 20).
			var location = pin.GetState_Location();
			var pinLength = pin.GetState_PinLength();
			var pinOrientation = pin.GetState_Orientation();

			switch (pinOrientation)
			{
				case TRotationBy90.eRotate0:
					return new rt_basic.TLocation { X = location.X + pinLength, Y = location.Y };
				case TRotationBy90.eRotate90:
					return new rt_basic.TLocation { X = location.X, Y = location.Y + pinLength };
				case TRotationBy90.eRotate180:
					return new rt_basic.TLocation { X = location.X - pinLength, Y = location.Y };
				case TRotationBy90.eRotate270:
					return new rt_basic.TLocation { X = location.X, Y = location.Y - pinLength };
				default:
					throw new ArgumentOutOfRangeException(
						$"Unhandled value for pin orientation: {pin.GetState_Orientation()}");
			}
		}
	}
}
