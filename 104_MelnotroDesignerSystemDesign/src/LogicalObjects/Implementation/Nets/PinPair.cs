/*
 * Net of at most two pins kept in slots Pin1 and Pin2, where null means an empty slot.
 * Enumeration, counting, AddPin and RemovePin skip or fill these slots, and the indexer maps 0 and
 * 1 onto them.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets
{
    public class PinPair : BaseNet
    {
        public PinPair(int id)
            : base(id)
        {
        }

        public Pin Pin1 { get; set; }

        public Pin Pin2 { get; set; }

        public override IEnumerable<Pin> Pins
        {
            // Empty slots are skipped, so with Pin1 null and Pin2 set, only Pin2 is yielded.
            get
            {
                if (Pin1 != null)
                    yield return Pin1;
                if (Pin2 != null)
                    yield return Pin2;
            }
        }

        public override int PinCount
        {
            get
            {
                int count = 0;
                if (Pin1 != null)
                    count++;
                if (Pin2 != null)
                    count++;
                return count;
            }
        }

        /// <summary>
        /// Indexes other than 0 and 1 throw IndexOutOfRangeException; an empty slot reads as null.
        /// </summary>
        public Pin this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return Pin1;

                    case 1:
                        return Pin2;

                    default:
                        throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        Pin1 = value;
                        break;

                    case 1:
                        Pin2 = value;
                        break;

                    default:
                        throw new IndexOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Fills the first empty slot. After RemovePin clears Pin1, the next pin goes back into
        /// Pin1 even while Pin2 is set, and a third pin throws OverflowException.
        /// </summary>
        public override void AddPin(Pin pin)
        {
            if (Pin1 == null)
            {
                Pin1 = pin;
                return;
            }
            if (Pin2 == null)
            {
                Pin2 = pin;
                return;
            }
            throw new OverflowException("AddPin");
        }

        /// <summary>
        /// Clears the first slot equal to pin by ==, and throws ArgumentOutOfRangeException when
        /// neither slot matches.
        /// </summary>
        public override void RemovePin(Pin pin)
        {
            if (Pin1 == pin)
            {
                Pin1 = null;
                return;
            }
            if (Pin2 == pin)
            {
                Pin2 = null;
                return;
            }
            throw new ArgumentOutOfRangeException("RemovePin");
        }

        /// <summary>
        /// Because empty slots hold null, Contains(null) is true whenever either slot is empty.
        /// </summary>
        public override bool Contains(Pin pin)
        {
            return Pin1 == pin || Pin2 == pin;
        }

        /// <summary>
        /// Copies slot contents as they are, keeping empty slots and slot positions.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            base.Assign(source, getId);
            var pinPair = (PinPair)source;
            Pin1 = pinPair.Pin1;
            Pin2 = pinPair.Pin2;
        }

        protected override BaseLogicalObject CreateClone(int id)
        {
            return new PinPair(id);
        }
    }
}
