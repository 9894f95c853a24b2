/*
 * Describes which of four TAP data-input pins a group uses. It stores both the PinUsage list and a
 * bit-flag summary in Group. The list constructor derives the flags. Equality, hashing, TapIndex
 * and ordering read only the flags, while ToString prints the list. Both fields are protobuf
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using MELMELIA.Common;
using MELMELIA.PinMap;

namespace MELMELIA.ProjectClasses
{
    [ProtoContract]
    public class TapGroup : IComparable<TapGroup>, IEquatable<TapGroup>
    {
        /// <summary>
        /// Each TDI pin has its own bit, so a group using TAP 1 and TAP 3 has Group = Tdi | Tdi3 =
        /// 5.
        /// </summary>
        [ProtoContract(EnumPassthru = true)]
        public enum TapGroupPins
        {
            None = 0,
            Tdi = 1,
            Tdi2 = 2,
            Tdi3 = 4,
            Tdi4 = 8
        }
        [ProtoMember(1)]
        public readonly List<PinUsage> TdiPins = new();

        [ProtoMember(2)]
        public readonly TapGroup.TapGroupPins Group;

        public bool NoPinsTapGroup => Group == TapGroupPins.None;

        public TapGroup()
        {
        }

        public TapGroup(List<PinUsage> tdiPins)
        {
            TdiPins = tdiPins;
            // Pins in the list other than the four TDI usages set no flag, but they still appear
            // in ToString.
            if (tdiPins.Contains(PinUsage.TAP_1_TDI)) { Group |= TapGroupPins.Tdi; }
            if (tdiPins.Contains(PinUsage.TAP_2_TDI)) { Group |= TapGroupPins.Tdi2; }
            if (tdiPins.Contains(PinUsage.TAP_3_TDI)) { Group |= TapGroupPins.Tdi3; }
            if (tdiPins.Contains(PinUsage.TAP_4_TDI)) { Group |= TapGroupPins.Tdi4; }
        }

        /// <summary>
        /// Maps index 0 to 3 to its flag; any other index throws ArgumentException. Example: with
        /// Group 5, TapIndex(2) is true and TapIndex(1) is false.
        /// </summary>
        public bool TapIndex(int index)
        {
            var pin = index switch
            {
                0 => TapGroupPins.Tdi,
                1 => TapGroupPins.Tdi2,
                2 => TapGroupPins.Tdi3,
                3 => TapGroupPins.Tdi4,
                _ => throw new ArgumentException("Invalid TAP index"),
            };
            return (pin & Group) == pin;
        }

        public override string ToString()
        {
            if (Group == TapGroupPins.None)
            {
                return "(None)";
            }
            return $"[{String.Join(", ", TdiPins.Select(p => OutputFormatAttribute.ToString(p)))}]";
        }

        public override int GetHashCode()
        {
            // Hashes the flags only, which matches Equals.
            return Group.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TapGroup);
        }

        /// <summary>
        /// Two groups with the same flags are equal even when their TdiPins lists differ in order
        /// or duplicates.
        /// </summary>
        public bool Equals(TapGroup other)
        {
            if (other == null)
            {
                return false;
            }

            if (Group != other.Group)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Groups with no pins sort first. Otherwise the first index 0 to 3 where the two groups
        /// differ decides, and the group that has that pin sorts first. Example: {TAP 1} comes
        /// before {TAP 2}, and {TAP 1, TAP 2} comes before {TAP 1}.
        /// </summary>
        public int CompareTo(TapGroup obj)
        {
            if (NoPinsTapGroup && obj.NoPinsTapGroup)
            {
                return 0;
            }
            else if (obj.NoPinsTapGroup)
            {
                return 1;
            }
            else if (NoPinsTapGroup)
            {
                return -1;
            }

            for (int i = 0; i < 4; i++)
            {
                if (TapIndex(i) != obj.TapIndex(i))
                {
                    return TapIndex(i) ? -1 : 1;
                }
            }

            return 0;
        }
    }
}
