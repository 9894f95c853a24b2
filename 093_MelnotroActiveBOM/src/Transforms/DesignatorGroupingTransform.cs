/*
 * Condenses a group component's member designators into one compact Designator string such as
 * "R1-R3, R5". Distinct non-blank member designators are collected and sorted naturally. Each is
 * split into a text prefix and a numeric suffix, and runs of consecutive numbers under the same
 * prefix are merged. Each run is then formatted in the style chosen by the grouping type.
 * Non-group components, and every component when grouping is Disabled, pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Transforms;

namespace Melnotro.ActiveBOM.Transforms
{
    internal sealed class DesignatorGroupingTransform : IBomSchemaTransform, IBomComponentTransform
    {
        private readonly DesignatorGroupingType groupingType;

        private DesignatorGroupingTransform(DesignatorGroupingType groupingType)
        {
            this.groupingType = groupingType;
        }

        public static DesignatorGroupingTransform GroupingType(DesignatorGroupingType groupingType) =>
            new DesignatorGroupingTransform(groupingType);

        public IBomSchema TransformSchema(IBomSchema schema)
        {
            if(groupingType != DesignatorGroupingType.Disabled)
            {
                // Only top-level schema components are visited here, and the Designator is changed
                // in place on each one.
                schema.Components.ForEach(c => TransformComponent(c));
            }
            return schema;
        }

        public IBomComponent TransformComponent(IBomComponent component)
        {
            // Repeats the Disabled check because callers using the IBomComponentTransform
            // interface reach this method without going through TransformSchema.
            if(groupingType == DesignatorGroupingType.Disabled)
            {
                return component;
            }

            if(!component.IsGroup())
            {
                return component;
            }

            IBomGroup group = component.AsGroup();

            // Case-insensitive set: "r1" and "R1" collapse into whichever is seen first. Blank
            // designators are skipped, so a group whose members all lack designators gets an empty
            // string.
            HashSet<string> designators = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach(IBomComponent cmp in group.Components)
            {
                string designator = (string)cmp.Parameters.StrValue["Designator"];
                if(!string.IsNullOrWhiteSpace(designator))
                {
                    designators.Add(designator);
                }
            }

            string str = string.Join(", ", GetDesignatorGroups(designators).Select(GetDesignatorRange));
            component.Parameters.StrValue["Designator"] = str;

            return component;
        }

        private string GetDesignatorRange(DesignatorGroup group)
        {
            // An empty suffix list marks a designator that had no usable number. It is printed
            // exactly as it was.
            if(group.Suffixes.Count == 0)
            {
                return group.Prefix;
            }

            // One or two numbers are listed individually, because a range adds nothing there. For
            // example, R1 and R2 give "R1, R2".
            if(group.Suffixes.Count <= 2)
            {
                return string.Join(", ", group.Suffixes.Select(suffix => $"{group.Prefix}{suffix}"));
            }

            // A run of three or more is shown as a range. For R1, R2, R3, Simple gives "R1-R3",
            // Spacing gives "R1...R3", and ConsecutiveRanges gives "R1-3", repeating the prefix
            // only once.
            string range = groupingType == DesignatorGroupingType.Spacing
                ? "..."
                : "-";

            switch(groupingType)
            {
                case DesignatorGroupingType.Simple:
                case DesignatorGroupingType.Spacing:
                    return $"{group.Prefix}{group.Suffixes[0]}{range}{group.Prefix}{group.Suffixes[group.Suffixes.Count - 1]}";

                case DesignatorGroupingType.ConsecutiveRanges:
                    return $"{group.Prefix}{group.Suffixes[0]}{range}{group.Suffixes[group.Suffixes.Count - 1]}";

                default:
                    // Only reachable for a run of three or more suffixes under a grouping type
                    // other than the three handled above. Disabled never gets here, because
                    // TransformComponent returns early for it.
                    throw new BomException($"Unknown designator grouping type: {groupingType}.");
            }
        }

        private IEnumerable<DesignatorGroup> GetDesignatorGroups(IEnumerable<string> designators)
        {
            List<string> list = designators.ToList();
            // Grouping assumes the list is sorted so that numbers under one prefix are adjacent
            // and in order.
            list.Sort(NaturalStringComparer.Default);

            DesignatorGroup group = null;
            foreach(KeyValuePair<string, int?> splittedDesignator in list.Select(SplitDesignator))
            {
                // A designator without a numeric suffix closes any open run and becomes a group of
                // its own, so it also breaks a run even when the prefixes match.
                if(!splittedDesignator.Value.HasValue)
                {
                    if(group != null)
                    {
                        yield return group;
                    }
                    group = null;
                    yield return new DesignatorGroup(splittedDesignator);
                }
                else
                {
                    if(group == null)
                    {
                        group = new DesignatorGroup(splittedDesignator);
                    }
                    else if(group.Prefix != splittedDesignator.Key
                        || group.Suffixes[group.Suffixes.Count - 1] + 1 != splittedDesignator.Value.Value)
                    {
                        yield return group;
                        group = new DesignatorGroup(splittedDesignator);
                    }
                    else
                    {
                        group.Suffixes.Add(splittedDesignator.Value.Value);
                    }
                }
            }

            // Emits the last open run, which the loop never flushes on its own.
            if(group != null)
            {
                yield return group;
            }
        }

        private KeyValuePair<string, int?> SplitDesignator(string designator)
        {
            // The prefix is everything before the first digit. The whole remainder must parse as
            // an int, so "R12" becomes ("R", 12). "R1A", "1R", digit-free strings and numbers too
            // large for an int all keep a null suffix and stay whole.
            int digitIndex = designator.IndexOfAny(Digits);
            if(digitIndex > 0 && int.TryParse(designator.Substring(digitIndex), out int i))
            {
                return new KeyValuePair<string, int?>(designator.Substring(0, digitIndex), i);
            }
            return new KeyValuePair<string, int?>(designator, null);
        }

        private class DesignatorGroup
        {
            public string Prefix { get; }

            public List<int> Suffixes { get; } = new List<int>();

            public DesignatorGroup(KeyValuePair<string, int?> pair)
            {
                Prefix = pair.Key;
                if(pair.Value.HasValue)
                {
                    Suffixes.Add(pair.Value.Value);
                }
            }
        }

        private static readonly char[] Digits = "0123456789".ToCharArray();
    }
}
