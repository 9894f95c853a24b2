/*
 * Finds the smallest and largest values of an enum type, as int, once at construction. Cast<int>
 * unboxes each value, so enums with another underlying type throw, and Min or Max throws for an
 * enum with no members.
 */
using System;
using System.Linq;

namespace Melnotro.Sch.DataModel.Serialization.Types
{
    public struct EnumMaxHelper
    {
        public EnumMaxHelper(Type enumType)
        {
            var values = Enum.GetValues(enumType).Cast<int>();
            Max = (int)values.Max();
        }

        public int Max { get; }
    }

    public struct EnumMinMaxHelper
    {
        public EnumMinMaxHelper(Type enumType)
        {
            var values = Enum.GetValues(enumType).Cast<int>();
            Min = (int)values.Min();
            Max = (int)values.Max();
        }

        public int Min { get; }
        public int Max { get; }
    }
}
