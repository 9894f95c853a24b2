/*
 * Base for parts that own a list of pins. Adding a pin makes this object its owner, and removing a
 * pin clears that owner. Moves, rotations and mirrors apply to the body and then to each pin from
 * GetPinsBase, which subclasses may extend with pins kept outside the list. Copy constructors
 * start with an empty list, and each derived copy fills it with its own pin clones.
 */
namespace Melnotro.Sch.Core.Design
{
	using System.Collections.Generic;
	using System.Linq;
	using Melnotro.Sch.Core.Extensions;

	/// <summary>
	/// Represents an object that has an interactive hotspot (usually body) and several attached SchData sub-objects.
	/// </summary>
	public abstract class PartBase : SchematicObject, IComplexObject<CoreObject>, IConnectionItem
	{
		private readonly List<PinBase> pins;

		protected PartBase(Layer2Id id)
			: base(id)
		{
			this.pins = new List<PinBase>();
		}

		protected PartBase(Layer2Id id, List<PinBase> pins)
			: base(id)
		{
			// The passed list is stored, not copied, so it becomes this part's pin list.
			this.pins = pins;

			foreach (PinBase pin in pins)
			{
				pin.SetOwner(this);
			}
		}

		protected PartBase(PartBase partBase)
			: base(partBase)
		{
			// This only sets the capacity; the pins are not copied here.
			this.pins = new List<PinBase>(partBase.pins.Count);
		}

		protected List<PinBase> GetPins()
		{
			return this.pins;
		}

		protected virtual PinBase? GetPinBase(System.Predicate<PinBase> predicate)
		{
			return this.pins.Find(predicate);
		}

		public virtual IEnumerable<PinBase> GetPinsBase(bool ignoreHidden = false)
		{
			// With ignoreHidden set, HiddenPin instances are filtered out.
			return ignoreHidden ? this.pins.Where(pin => pin is not HiddenPin) : this.pins;
		}

		public IEnumerable<HiddenPin> GetHiddenPins()
		{
			foreach (PinBase pin in this.pins)
			{
				if (pin is HiddenPin hiddenPin)
				{
					yield return hiddenPin;
				}
			}
		}

		public virtual CoreObject? GetObject(Layer2Id id)
		{
			foreach (PinBase pin in this.pins)
			{
				// Searches the list in order and returns null when no pin has the id.
				if (pin.Id == id)
				{
					return pin;
				}
			}

			return null;
		}

		public virtual IEnumerable<CoreObject> GetObjects()
		{
			return this.pins;
		}

		protected void AddPinBase(PinBase pin)
		{
			pin.SetOwner(this);
			this.pins.Add(pin);
		}

		protected void RemovePinBase(Layer2Id pinId)
		{
			for (int idx = 0; idx < this.pins.Count; idx++)
			{
				// Only the first pin with the id is removed, and its owner is cleared first. An
				// unknown id does nothing.
				if (this.pins[idx].Id == pinId)
				{
					this.pins[idx].SetOwner(null);
					this.pins.RemoveAt(idx);
					return;
				}
			}
		}

		/// <inheritdoc/>
		public override void MoveBy(int dx, int dy)
		{
			base.MoveBy(dx, dy);

			// Uses the virtual GetPinsBase so pins added by overrides move too.
			foreach (PinBase pin in this.GetPinsBase(false))
			{
				pin.MoveBy(dx, dy);
			}
		}

		/// <inheritdoc/>
		public override void Rotate(Point centerPoint, Rt_Schematic.TRotationBy90 rotation)
		{
			base.Rotate(centerPoint, rotation);

			foreach (PinBase pin in this.GetPinsBase(false))
			{
				pin.Rotate(centerPoint, rotation);
			}
		}

		/// <inheritdoc/>
		public override void Mirror(Point axis)
		{
			base.Mirror(axis);

			foreach (PinBase pin in this.GetPinsBase(false))
			{
				pin.Mirror(axis);
			}
		}

		/// <inheritdoc/>
		protected override void GetSnappingPoints(SCHInterfaces.IHotSpotArray array)
		{
			bool hasPins = false;
			foreach (PinBase pin in this.GetPinsBase(false))
			{
				array.AddSingleLocation(pin.Location.ToLocation());
				hasPins = true;
			}

			// Example: a part with pins at (0,0) and (10,0) snaps at those two points. With no
			// pins it snaps at its own location.
			if (!hasPins)
			{
				array.AddSingleLocation(this.Location.ToLocation());
			}
		}

		public abstract string? GetName();
	}
}
