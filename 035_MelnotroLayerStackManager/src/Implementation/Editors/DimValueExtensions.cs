/*
 * Helpers for choosing a table entry by a dimensional value. GetEnumValueByDimValueOrDefault uses
 * IsDimValueOutOfEnumRange to decide whether to call a fallback or pick the nearest entry via
 * GetEnumValueFromRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public static class DimValueExtensions
    {
        public static bool IsDimValueOutOfEnumRange<T>(
            this IEnumerable<T> enumValues,
            Func<T, DimValue> dimValueGetter,
            DimValue weight,
            DimValue threshold)
        {
            // Materializes the sequence once so it is not enumerated twice. An empty table counts
            // as out of range, so callers get the fallback.
            var dimValues = enumValues as T[] ?? enumValues.ToArray();
            if (!dimValues.Any())
            {
                return true;
            }

            var dimValue = dimValues.Select(dimValueGetter).Max();

            // Only the upper end is checked, so values below the smallest entry always snap to it;
            // for example, 1/16 oz maps to the 1/8 oz entry.
            return (weight - dimValue) > threshold;
        }

        public static TResult GetEnumValueByDimValueOrDefault<T, TResult>(
            this IEnumerable<T> enumValues,
            Func<T, DimValue> dimValueGetter,
            DimValue dimValue,
            DimValue threshold,
            Func<DimValue, TResult> getDefaultResult,
            Func<T, TResult> resultFromEnum)
        {
            if (enumValues.IsDimValueOutOfEnumRange(dimValueGetter, dimValue, threshold))
            {
                return getDefaultResult.Invoke(dimValue);
            }

            var enumValue = enumValues.GetEnumValueFromRange(dimValueGetter, dimValue);

            return resultFromEnum.Invoke(enumValue);
        }

        public static T GetEnumValueFromRange<T>(
            this IEnumerable<T> enumValues,
            Func<T, DimValue> weightGetter,
            DimValue weight)
        {
            // Sorts entries by absolute distance to the value. OrderBy is stable, so on a tie the
            // entry earlier in the sequence wins.
            var arr = enumValues
                .Select(v => new {Weight = weightGetter(v), EnumValue = v})
                .OrderBy(x => (x.Weight - weight).Abs())
                .ToArray();

            // An empty sequence yields default(T).
            return arr.Any() ? arr.First().EnumValue : default(T);
        }

        /// <summary>
        /// Converts the value to the given unit and rounds it to a whole number in that unit.
        /// </summary>
        public static DimValue Round(this DimValue value, DimUnitId dimUnitId) =>
            new DimValue(System.Math.Round(value.ConvertTo(dimUnitId).Value), dimUnitId);
    }
}
