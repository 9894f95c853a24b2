 /*
  * Finds differential pairs among a pin table's records. For each candidate pair it asks the
  * table's DataTranslator whether the two net-name records form a pair, and it keeps every pair
  * found. Searches skip any record whose NetDiffPair is already set. On a match, each record's
  * NormalizedNetName becomes the pair name, that record's own suffix, and _P or _N. Add pairs one
  * record with the first free partner in table order. FullRefresh clears everything and re-pairs
  * all records in a single greedy pass.
  */
 using System.Collections.Generic;
using System.Linq;

namespace FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs
{
    public class NetDiffPairManager : GroupManager<DifferentialPair>
    {
        private readonly List<DifferentialPair> diffPairs = new List<DifferentialPair>();

        public NetDiffPairManager(PinTable pinTable)
            : base(pinTable)
        {            
        }

        public override IEnumerable<DifferentialPair> Items => diffPairs;
        
        private bool AddIfDiffPair(PinTableRecord record1, PinTableRecord record2)
        {
            // Null means the two records do not form a pair. On success the lines below read each
            // record's NetDiffPairInfo.Suffix, so both must have that info set by this point.
            var diffPair = DataTranslator.TryToCreateNetDiffPair(record1, record2);

            if (diffPair == null)
            {
                return false;
            }

            diffPairs.Add(diffPair);

            // Either argument may be the positive one, so the _P and _N endings follow the pair's
            // Positive reference, not argument order. For example, pair CLK with empty suffixes
            // names the positive record CLK_P and the negative record CLK_N.
            if (ReferenceEquals(record1, diffPair.Positive))
            {
                record1.NormalizedNetName = diffPair.Name + record1.NetDiffPairInfo.Suffix + "_P";
                record2.NormalizedNetName = diffPair.Name + record2.NetDiffPairInfo.Suffix + "_N";
            }
            else
            {
                record1.NormalizedNetName = diffPair.Name + record1.NetDiffPairInfo.Suffix + "_N";
                record2.NormalizedNetName = diffPair.Name + record2.NetDiffPairInfo.Suffix + "_P";
            }

            return true;
        }

        public override void Add(PinTableRecord record)
        {
            foreach (var r in PinTable.Records)
            {
                // Skips the record itself and records already in a net pair; the first successful
                // match ends the search.
                if ((r == record) || (r.NetDiffPair != null))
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
            diffPair.Positive.NetDiffPairInfo = null;
            diffPair.Negative.NetDiffPairInfo = null;
        }

        private void Remove(DifferentialPair diffPair)
        {
            diffPairs.Remove(diffPair);

            // Clears both members' info, so removing either record breaks up the whole pair. The
            // partner stays unpaired until a later Add or FullRefresh.
            ClearDiffPairRefs(diffPair);
        }

        public override void Remove(PinTableRecord record)
        {
            var diffPair = record.NetDiffPair;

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

        public override string RebuiltNetName(PinTableRecord record, string melnotroNetName)
        {
            // Only records in a net pair are rebuilt by the translator; all other names pass
            // through unchanged.
            if (record.NetDiffPair != null)
            {
                return DataTranslator.RebuiltDiffPairNetName(melnotroNetName, record);
            }

            return base.RebuiltNetName(record, melnotroNetName);
        }

        public override void FullRefresh()
        {
            Clear();

            var records = PinTable.Records.ToArray();

            // Greedy pass in table order: each unpaired record takes the first later unpaired
            // record it pairs with. If A pairs with both B and C, A-B is kept and C stays free.
            // The outer loop stops one short because the last record has no later candidate.
            for (int i = 0; i < records.Length - 1; i++)
            {
                var record1 = records[i];

                // Skips records already taken earlier in this pass as a later partner.
                if (record1.NetDiffPair != null)
                {
                    continue;
                }
                
                for (int j = i + 1; j < records.Length; j++)
                {
                    var record2 = records[j];

                    if (record2.NetDiffPair != null)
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
