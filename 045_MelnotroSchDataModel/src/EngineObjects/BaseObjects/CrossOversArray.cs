/*
 * Keeps crossover locations for each wire segment, addressed by 1-based segment index, in a list
 * that can hold null slots for segments that never received a crossover. CreateCrossOver pads the
 * list with nulls up to the requested segment and only then allocates a LocationArray. Setters
 * that go through it therefore grow the storage, while getters answer 0 or a sentinel location for
 * unknown segments. CopyTo clears the target and rebuilds each non-null slot at the same index.
 */
using System.Collections.Generic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.BaseObjects
{
    public class CrossOversArray : ICrossOversArray
    {
        /// <summary>
        /// Slot i holds segment i+1, and a null slot means no crossovers are recorded for that
        /// segment.
        /// </summary>
        private readonly List<LocationArray> segmentCrossOvers = new List<LocationArray>();

        void ICrossOversArray.CreateCrossOver(int argSegmentIndex)
        {
            CreateCrossOver(argSegmentIndex);
        }

        public int GetState_SegmentCrossOverCount(int argSegmentIndex)
        {
            LocationArray segmentCrossOver;
            // An index below 1, an index past the end of the list, or a null slot all read as zero
            // crossovers.
            if (argSegmentIndex < 1 || (segmentCrossOver = GetSegmentCrossOver(argSegmentIndex)) == null)
                return 0;
            return segmentCrossOver.GetLocationCount();
        }

        public rt_basic.TLocation GetState_SegmentCrossOverAt(int argSegmentIndex, int argCrossOverIndex)
        {
            LocationArray segmentCrossOver;
            if (argSegmentIndex < 1 || argCrossOverIndex < 1 ||
                ((segmentCrossOver = GetSegmentCrossOver(argSegmentIndex)) == null))
                return new rt_basic.TLocation { X = int.MaxValue, Y = int.MaxValue };
            return segmentCrossOver.GetLocation(argCrossOverIndex);
        }

        public void SetState_SegmentCrossOverCount(int argSegmentIndex, int argValue)
        {
            if (argSegmentIndex < 1)
                return;

            // The slot is created before its count is set, so calling this for segment 5 on an
            // empty list adds four null slots and puts a new array in the fifth.
            CreateCrossOver(argSegmentIndex);
            GetSegmentCrossOver(argSegmentIndex).SetLocationCount(argValue);
        }

        public void SetState_SegmentCrossOverAt(int argSegmentIndex, int argCrossOverIndex, rt_basic.TLocation argValue)
        {
            if (argSegmentIndex < 1 || argCrossOverIndex < 1)
                return;
            // The slot is not created first here, so the segment must already hold an array;
            // otherwise GetSegmentCrossOver yields null and the call throws
            // NullReferenceException.
            GetSegmentCrossOver(argSegmentIndex).SetLocation(argCrossOverIndex, argValue);
        }

        public ILocationArray GetState_SegmentCrossOverArrayAt(int argSegmentIndex)
        {
            // There is no bounds or null check: the index is 1-based, and the slot returned can be
            // null.
            return segmentCrossOvers[argSegmentIndex - 1];
        }

        public void CopyTo(ICrossOversArray argCrossOversArray)
        {
            if (argCrossOversArray is CrossOversArray rxCrossOverArr)
            {
                // The target is cleared first, so any segments it held beyond this array's list do
                // not survive the copy.
                rxCrossOverArr.ResetAll();
                for (var i = 0; i < segmentCrossOvers.Count; i++)
                {
                    var locations = segmentCrossOvers[i];
                    if (locations == null) continue;

                    rxCrossOverArr.CreateCrossOver(i + 1);
                    locations.CopyTo(rxCrossOverArr.segmentCrossOvers[i]);
                }
            }
        }

        public void ResetAll()
        {
            segmentCrossOvers.Clear();
        }

        public void RemoveSegmentCrossOver(int argSegmentIndex, int argXOverIndex)
        {
            GetSegmentCrossOver(argSegmentIndex)?.RemoveLocation(argXOverIndex);
        }

        private LocationArray GetSegmentCrossOver(int index)
        {
            // Returns null past the end of the list, but callers must reject index 0 themselves,
            // because it would address element -1.
            if (index > segmentCrossOvers.Count)
                return null;
            return segmentCrossOvers[index - 1];
        }

        private void CreateCrossOver(int segmentIndex)
        {
            if (segmentIndex > segmentCrossOvers.Count)
            {
                // Padding with nulls keeps each list position aligned with its segment number.
                for (int i = segmentCrossOvers.Count; i < segmentIndex; i++)
                    segmentCrossOvers.Add(null);
            }

            if (segmentCrossOvers[segmentIndex - 1] == null)
                segmentCrossOvers[segmentIndex - 1] = new LocationArray();
        }
    }
}
