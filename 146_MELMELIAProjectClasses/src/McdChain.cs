/*
 * Holds one JTAG chain, meaning its pin numbers and its cores in chain order. The copy constructor
 * copies each core through JtagCore's own copy constructor, and equality checks only the pins and
 * the core names.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    public class McdChain
    {
        public readonly JtagPinNumbers Pins;
        public readonly List<JtagCore> Cores;

        public McdChain(JtagPinNumbers pins, IEnumerable<JtagCore> cores)
        {
            Pins = pins;
            Cores = cores.ToList();
        }

        public McdChain(JtagPinNumbers pins, params JtagCore[] cores) : this(pins, cores.AsEnumerable())
        {
        }

        public McdChain(McdChain other) : this(other.Pins, other.Cores.Select(c => new JtagCore(c)))
        {
        }

        internal void UpdateCore(JtagCore newCore)
        {
            for (var i = 0; i < Cores.Count; i++)
            {
                var core = Cores[i];
                // Every core with a matching name is replaced, not just the first; a name not in
                // the chain changes nothing.
                if (core.Name == newCore.Name)
                    Cores[i] = newCore;
            }
        }

        public bool DeepEquals(McdChain other)
        {
            if (other == null)
                return false;

            if (!Pins.Equals(other.Pins))
                return false;

            if (Cores.Count != other.Cores.Count)
                return false;

            for (var i = 0; i < Cores.Count; i++)
            {
                // Names are compared position by position, so the same cores in another order are
                // unequal.
                if (Cores[i].Name != other.Cores[i].Name)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Doubled braces print literal braces, giving text like "[A, B] {pins}".
        /// </summary>
        public override string ToString() => $"[{Cores.Select(c => c.Name).StringJoin(", ")}] {{{Pins}}}";
    }
}
