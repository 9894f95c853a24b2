/*
 * Pairs a pin table's records the same way the net-pair manager does, but tracks membership
 * through PinDiffPair. TryToCreatePinDiffPair on the table's DataTranslator decides whether two
 * records form a pair. Records already holding a PinDiffPair are skipped. Unlike the net-pair
 * manager, it never rewrites NormalizedNetName and does not override RebuiltNetName, so names pass
 * through it unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs
{
    public class PinDiffPairManager : GroupManager<DifferentialPair>
    {
        private readonly List<DifferentialPair> diffPairs = new List<DifferentialPair>();

        public PinDiffPairManager(PinTable pinTable)
            : base(pinTable)
        {            
        }

        public override IEnumerable<DifferentialPair> Items => diffPairs;
        
        private bool AddIfDiffPair(PinTableRecord record1, PinTableRecord record2)
        {
            // Only the manager's list changes here; this method sets nothing on the records
            // themselves.
            var diffPair = DataTranslator.TryToCreatePinDiffPair(record1, record2);

            if (diffPair == null)
            {
                return false;
            }

            diffPairs.Add(diffPair);

            return true;
        }

        public override void Add(PinTableRecord record)
        {
            foreach (var r in PinTable.Records)
            {
                // The first eligible partner in table order wins; the record itself and records
                // already paired are skipped.
                if ((r == record) || (r.PinDiffPair != null))
                {
                    continue;
                }

                if (AddIfDiffPair(record, r))
                {
                    return;
                }
            }
        }

        private void ClearDiffPairRefs(DifferentialPair diffPair)
        {
            diffPair.Positive.PinDiffPairInfo = null;
            diffPair.Negative.PinDiffPairInfo = null;
        }

        private void Remove(DifferentialPair diffPair)
        {
            // Clears both members' info. The partner is not paired again until a later Add or
            // FullRefresh.
            diffPairs.Remove(diffPair);

            ClearDiffPairRefs(diffPair);
        }

        public override void Remove(PinTableRecord record)
        {
            var diffPair = record.PinDiffPair;

            if (diffPair != null)
            {
                Remove(diffPair);
            }
        }

        protected override void Clear()
        {
            foreach (var diffPair in diffPairs)
            {
                ClearDiffPairRefs(diffPair);
            }
            diffPairs.Clear();
        }

        public override void FullRefresh()
        {
            Clear();

            var records = PinTable.Records.ToArray();

            // Greedy pass in table order: each unpaired record takes the first later unpaired
            // partner. The outer loop stops one short because the last record has no later
            // candidate.
            for (int i = 0; i < records.Length - 1; i++)
            {
                var record1 = records[i];

                // Skips records already taken earlier in this pass as a later partner.
                if (record1.PinDiffPair != null)
                {
                    continue;
                }

                for (int j = i + 1; j < records.Length; j++)
                {
                    var record2 = records[j];

                    if (record2.PinDiffPair != null)
                    {
                        continue;
                    }

                    if (AddIfDiffPair(record1, record2))
                    {
                        break;
                    }
                }
            }
        }
    }
}
