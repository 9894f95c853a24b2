/*
 * Sorts signals that carry a DifferentialPair object into named DifferentialPairInfo groups. It
 * also records, per signal id, which group each signal joined, so a lookup by id and an
 * enumeration of all groups return the same objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Interfaces.WorkspaceManager;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.Model
{
    public class DifferentialPairInfosCollector
    {
        /// <summary>
        /// Group names are matched ignoring case, so "CLK" and "clk" share one group.
        /// </summary>
        private readonly Dictionary<string, DifferentialPairInfo>
            differentialPairInfos =
                new Dictionary<string, DifferentialPairInfo>(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<Layer3Id, DifferentialPairInfo> signalIdToDifferentialPairInfo =
            new Dictionary<Layer3Id, DifferentialPairInfo>();

        /// <summary>
        /// Returns null for a signal id that never joined a group.
        /// </summary>
        public DifferentialPairInfo GetDifferentialPairInfo(Layer3Id signalId)
        {
            signalIdToDifferentialPairInfo.TryGetValue(signalId, out var differentialPairInfo);
            return differentialPairInfo;
        }

        public Dictionary<string, DifferentialPairInfo>.ValueCollection GetDifferentialPairInfos() =>
            differentialPairInfos.Values;

        public void AssignToDifferentialPairInfo(SignalInfo signal)
        {
            // Signals without a DifferentialPair object are skipped entirely and get no id entry.
            var diffPair = signal.Objects.FirstOrDefault(obj => obj.Value is DifferentialPair);
            if (diffPair != null)
            {
                string diffPairName;
                TDiffPairNetType diffPairType;
                if (signal.FullNameInfo.DiffPairSuffix.Length != 0)
                {
                    diffPairName = signal.FullNameInfo.DefineFullName(false);
                    // Only a "_P" suffix, in any case, marks the positive member; every other
                    // non-empty suffix counts as negative.
                    diffPairType = "_P".Equals(signal.FullNameInfo.DiffPairSuffix, StringComparison.OrdinalIgnoreCase)
                        ? TDiffPairNetType.DIFF_POSITIVE
                        : TDiffPairNetType.DIFF_NEGATIVE;
                }
                else
                {
                    diffPairName = signal.FullNameInfo.FullName;
                    diffPairType = TDiffPairNetType.DIFF_NOT;
                }

                if (!differentialPairInfos.TryGetValue(diffPairName, out var differentialPairInfo))
                {
                    differentialPairInfos.Add(diffPairName, differentialPairInfo = new DifferentialPairInfo(diffPairName));
                }

                differentialPairInfo.AddSignal(new DifferentialPairInfoSignal(signal, diffPairType, diffPair));
                // Dictionary.Add throws if the same signal id is assigned twice, so each signal
                // must pass through here at most once.
                signalIdToDifferentialPairInfo.Add(signal.Id, differentialPairInfo);
            }
        }
    }
}
