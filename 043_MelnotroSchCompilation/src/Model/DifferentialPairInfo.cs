/*
 * Gathers the signals that share one differential pair name and keeps at most one positive and one
 * negative member. AddSignal fills the two slots by signal type, and a typed signal can push out
 * an untyped occupant. Anything that fits nowhere goes to the ignored list, which
 * GetIgnoredSignals exposes read-only.
 */
using System.Collections.Generic;
using Melnotro.Edp.Interfaces.DxpCommon;
using Melnotro.Edp.Interfaces.WorkspaceManager;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Interfaces.CrossProbe;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.Model
{
    public class DifferentialPairInfo
    {
        public DifferentialPairInfo(string name)
        {
            Name = name;
        }

        public IReadOnlyList<DifferentialPairInfoSignal> GetIgnoredSignals() => ignoredSignals;

        public string Name { get; }

        public DifferentialPairInfoSignal PositiveSignal { get; private set; }

        public DifferentialPairInfoSignal NegativeSignal { get; private set; }

        private readonly List<DifferentialPairInfoSignal> ignoredSignals = new List<DifferentialPairInfoSignal>();

        /// <summary>
        /// Example: adding an untyped A and then a positive B gives Positive=B and Negative=A,
        /// since A is pushed into the empty negative slot; a later positive C finds a typed
        /// occupant and is ignored.
        /// </summary>
        public void AddSignal(DifferentialPairInfoSignal signal)
        {
            switch (signal.Type)
            {
                case TDiffPairNetType.DIFF_POSITIVE:
                    if (PositiveSignal == null || PositiveSignal.Type == TDiffPairNetType.DIFF_NOT)
                    {
                        // An untyped occupant that is being displaced moves to the opposite slot
                        // if that slot is empty, and is ignored otherwise.
                        if (PositiveSignal != null)
                        {
                            if (NegativeSignal == null)
                            {
                                NegativeSignal = PositiveSignal;
                            }
                            else
                            {
                                ignoredSignals.Add(PositiveSignal);
                            }
                        }

                        PositiveSignal = signal;
                        return;
                    }
                    break;

                case TDiffPairNetType.DIFF_NEGATIVE:
                    if (NegativeSignal == null || NegativeSignal.Type == TDiffPairNetType.DIFF_NOT)
                    {
                        if (NegativeSignal != null)
                        {
                            if (PositiveSignal == null)
                            {
                                PositiveSignal = NegativeSignal;
                            }
                            else
                            {
                                ignoredSignals.Add(NegativeSignal);
                            }
                        }

                        NegativeSignal = signal;
                        return;
                    }
                    break;

                // Untyped signals only fill empty slots, positive first; with both slots taken
                // they are ignored.
                case TDiffPairNetType.DIFF_NOT:
                    if (PositiveSignal == null)
                    {
                        PositiveSignal = signal;
                        return;
                    }
                    if (NegativeSignal == null)
                    {
                        NegativeSignal = signal;
                        return;
                    }
                    break;
            }

            // Reached by every signal that found no slot, including a second positive or negative
            // once a typed one holds that slot.
            ignoredSignals.Add(signal);
        }
    }
}
