/*
 * Passes objects whose owner container has the given ordinal attribute equal to a fixed value. A
 * container that lacks the attribute fails.
 */
using Rt_Schematic;
using SCHInterfaces;
using Melnotro.Sch.DataModel.Utils;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	internal class SchDataIteratorFilterOrdinal : SchDataIteratorFilterAbstract
	{
		private readonly TObjectAttribute attribute;

		private readonly int value;

		public SchDataIteratorFilterOrdinal(TObjectAttribute attribute, int value)
		{
			this.attribute = attribute;
			this.value = value;
		}

		protected override bool InternalObjectPassFilter(IBasicContainer container)
		{
			// A pin owned by a component is special-cased for eConnectionIndex. It counts as 1
			// when the pin is hidden and its component does not show hidden pins, and as 0
			// otherwise, so value 1 selects pins that are not shown.
			if (container.GetState_ObjectId() == TObjectId.eSchPinId && attribute == TObjectAttribute.eConnectionIndex && container is ISchPin schPin && schPin.OwnerComponent() != null)
			{
				return BoolToInt(schPin.GetState_IsHidden() && !schPin.OwnerComponent().GetShowHiddenPins()) == value;
			}
			if (ExploreObjects.GetOrdinalAttribute(container, attribute, out var ordinal))
			{
				return ordinal == value;
			}
			return false;
		}
	}
}
