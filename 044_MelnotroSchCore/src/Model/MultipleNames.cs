/*
 * Base for names that may use a "repeat(designator,first,last)" form, expanded into a list of
 * channel values. CreateInternal parses the name and hands a designator and a value array to a
 * subclass factory. For a repeat name, each value comes from the child schematic's parent info
 * when present, otherwise first + i. Any other name is kept whole with a null array, which marks
 * the instance as not a repeat.
 */
namespace Melnotro.Sch.Core.Model;

using System.Collections.Generic;
using System.Linq;

using Design;

public abstract class MultipleNames
{
    /// <summary>
    /// Returned by GetValue for non-repeat names and out-of-range indices.
    /// </summary>
    public static readonly int NoChannel = -1;

    private readonly int[] values;

    protected MultipleNames(string designator, int[] values)
    {
        this.Designator = designator;
        this.values = values;
    }

    public string Designator { get; }

    /// <summary>
    /// Zero for a non-repeat name, even though GetNames still yields one name for it.
    /// </summary>
    public int Count { get { return this.IsRepeat ? this.values.Length : 0; } }

    public bool IsRepeat { get { return this.values != null; } }

    protected static T CreateInternal<T>(string name, Layer2Id id, SchematicEntry childSchematicEntry, System.Func<string, int[], T> instanceCreator) where T : MultipleNames
    {
        if (IsRepeatName(name, out var first, out var last, out var designator))
        {
            // Example: "repeat(U,1,3)" gives count 3 and, without schematic info, values 1, 2 and
            // 3.
            var count = last - first + 1;
            var values = new int[count];

            for (var i = 0; i < count; i++)
            {
                var schematicInfo = childSchematicEntry?.GetParentSchematicInfo(id, i);
                if (schematicInfo != null)
                {
                    // we have to check all instance appearances at this level
                    values[i] = schematicInfo.ChannelValue;
                }
                else
                {
                    values[i] = first + i;
                }
            }

            return instanceCreator.Invoke(designator, values);
        }
        return instanceCreator.Invoke(name, null);
    }

    public static bool IsRepeatName(string name, out int begin, out int end, out string designator)
    {
        var repeatStart = "repeat(";
        if (name.StartsWith(repeatStart, System.StringComparison.OrdinalIgnoreCase))
        {
            // Uses the first ')' in the whole name; text after it is ignored.
            var endBracePosition = name.IndexOf(')');
            if (endBracePosition != -1)
            {
                var names = name.Substring(repeatStart.Length, endBracePosition - repeatStart.Length).Split(',');
                // Requires exactly three comma-separated parts, two integers and last >= first.
                // "repeat(U,3,1)" fails, and the whole name then becomes the designator.
                if (names.Length == 3 && int.TryParse(names[1], out begin) && int.TryParse(names[2], out end) && end - begin >= 0)
                {
                    designator = names[0];
                    return true;
                }
            }
        }

        begin = 0;
        end = 0;
        designator = string.Empty;
        return false;
    }

    public IEnumerable<string> GetNames()
    {
        if (this.IsRepeat)
        {
            for (var i = 0; i < this.Count; i++)
            {
                yield return this.GetName(i);
            }
        }
        else
        {
            yield return this.Designator;
        }
    }

    public string GetName(int i)
    {
        // Example: designator "U" with values 1, 2, 3 gives the names "U1", "U2", "U3".
        return this.IsRepeat ? this.Designator + this.GetValue(i) : this.Designator;
    }

    public IEnumerable<int> GetValues()
    {
        return this.IsRepeat ? (IEnumerable<int>)this.values : Enumerable.Empty<int>();
    }

    public int GetValue(int i)
    {
        return this.IsRepeat && i >= 0 && i < this.Count ? this.values[i] : NoChannel;
    }

    public bool ContainsValue(int valueToCheck)
    {
        if (this.IsRepeat)
        {
            foreach (var value in this.values)
            {
                if (value == valueToCheck)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
