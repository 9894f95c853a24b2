/*
 * Tracks which numbered slots are taken, numbering from 1, with slot n kept at list index n - 1
 * and true meaning taken. Taking or releasing a number beyond the current count first grows the
 * list with free slots. GetEmptySlotSequence returns 0, the DefaultSlot value, when no run fits,
 * while GetEmptySlotIndex appends a free slot instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.Infrastructure.SlotMachine
{
    public class SlotsMachine
    {
        private readonly List<bool> slots;
        /// <summary>
        /// Starts with count free slots; count must not be negative.
        /// </summary>
        public SlotsMachine(int count)
        {
            slots = new List<bool>(count);
            for (var i = 1; i <= count; i++)
            {
                ExpandSlots(i);
            }
        }

        /// <summary>
        /// Returns the lowest free number. When all slots are taken it appends a free slot and
        /// returns its number without marking it taken, so a caller still has to take it.
        /// </summary>
        public int GetEmptySlotIndex()
        {
            for (var index = 1; index <= slots.Count; index++)
            {
                if (!slots[index - 1])
                {
                    return index;
                }
            }
            slots.Add(false);
            return slots.Count;
        }

        /// <summary>
        /// Returns the start number of the first run of slotsCount free slots, or 0 if there is
        /// none; any taken slot inside a run rejects it. For example, with slots taken, free, free
        /// and slotsCount 2, start 1 is rejected and 2 is returned.
        /// </summary>
        public int GetEmptySlotSequence(int slotsCount = 1)
        {
            if (slots.Count < slotsCount)
            {
                return 0;
            }
            for (var slotIndex = 0; slotIndex < slots.Count; slotIndex++)
            {
                if (slotIndex + slotsCount > slots.Count)
                {
                    break;
                }
                var hasEmpty = false;
                for (var sequenceIndex = 0; sequenceIndex < slotsCount; sequenceIndex++)
                {
                    if (slots[slotIndex + sequenceIndex])
                    {
                        hasEmpty = true;
                    }
                }
                if (!hasEmpty)
                {
                    return slotIndex + 1;
                }
            }
            return 0;
        }

        public int GetEmptySlotsCount()
        {
            return GetEmptySlotsCount(1, slots.Count);
        }

        /// <summary>
        /// Counts free slots among length slots starting at number; number must be at least 1 and
        /// number + length - 1 must not exceed SlotCount.
        /// </summary>
        public int GetEmptySlotsCount(int number, int length)
        {
            if (number <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            var count = 0;
            for (var index = number - 1; index < length + number - 1; index++)
            {
                if (!slots[index])
                {
                    count++;
                }
            }           
            return count;
        }


        private void ExpandSlots(int number)
        {
            if (number > SlotCount)
            {
                var count = number - SlotCount;
                slots.AddRange(new bool[count]);
            }
        }

        public void TakeSlot(int number)
        {
            ExpandSlots(number);
            slots[number - 1] = true;
        }

        public void TakeSlots(params int[] numbers)
        {
            foreach (var number in numbers)
            {
                ExpandSlots(number);
                slots[number - 1] = true;
            }
        }

        public bool HasEmptySlotsSequence(int slotsCount = 1)
        {
            return GetEmptySlotSequence(slotsCount) != 0;
        }

        public bool IsSlotEmpty(int number)
        {
            if (slots.Count < number)
            {
                return true;
            }
            return !slots[number - 1];
        }

        public bool IsSlotsEmpty(params int[] numbers)
        {
            return numbers.All(IsSlotEmpty);
        }

        public void ReleaseSlot(int number)
        {
            // 0 is DefaultSlot, meaning no slot, so it is ignored instead of reaching index -1.
            if (number == 0)
            {
                return;
            }
            ExpandSlots(number);
            slots[number - 1] = false;
        }

        public void AddSlot()
        {
            slots.Add(false);
        }

        public void AddSlots(int count)
        {
            slots.AddRange(new bool[count]);
        }

        /// <summary>
        /// Drops the last slot whether it is taken or not.
        /// </summary>
        public void RemoveSlot()
        {
            slots.RemoveAt(slots.Count - 1);
        }

        public int SlotCount
        {
            get { return slots.Count; }
        }

        public const int DefaultSlot = 0;
    }
}
