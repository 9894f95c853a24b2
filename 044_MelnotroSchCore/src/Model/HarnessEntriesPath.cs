/*
 * Immutable stack of harness entry names, each paired with a harness type, used while walking
 * nested harnesses. Pop and TryPush return new instances and leave the receiver unchanged. TryPush
 * refuses a pair already on the path, which stops loops. Equality and the hash use entry names
 * only, compared case-insensitively, and the hash is computed once at construction.
 */
namespace Melnotro.Sch.Core.Model;

using System;
using System.Collections.Generic;
using System.Linq;

using Data.Project.Harness;

public class HarnessEntriesPath : IEquatable<HarnessEntriesPath>
{
    /// <summary>
    /// Safe to share because instances never change after construction.
    /// </summary>
    public static readonly HarnessEntriesPath Empty = new();

    private readonly List<string> harnessEntries;

    private readonly List<string> harnessTypes;

    private readonly int hashCodeValue;

    private HarnessEntriesPath() : this(new List<string>(), new List<string>())
    {
    }

    public HarnessEntriesPath(IEnumerable<string> harnessEntries, IEnumerable<string> harnessTypes) :
        this(new List<string>(harnessEntries), new List<string>(harnessTypes))
    {
    }

    /// <summary>
    /// Takes the given lists without copying; the public constructor and Pop/TryPush pass fresh
    /// copies. Both lists must have equal length.
    /// </summary>
    private HarnessEntriesPath(List<string> harnessEntries, List<string> harnessTypes)
    {
        if (harnessEntries.Count != harnessTypes.Count)
        {
            throw new ArgumentException("HarnessEntriesPath can't be created using HarnessEntries' & HarnessTypes' " +
                                        "lists of a different size.");
        }

        this.harnessEntries = harnessEntries;
        this.harnessTypes = harnessTypes;

        hashCodeValue = CalculateHashCode();
    }

    public int Count => harnessEntries.Count;

    public bool IsEmpty() => Count == 0;

    public string Peek()
    {
        if (Count == 0)
        {
            throw new InvalidOperationException("HarnessEntriesPath is empty.");
        }

        return harnessEntries[Count - 1];
    }

    public HarnessEntriesPath Pop()
    {
        if (Count == 0)
        {
            throw new InvalidOperationException("HarnessEntriesPath is empty.");
        }

        // GetRange copies the ranges, so the original path keeps all its items.
        return new HarnessEntriesPath(harnessEntries.GetRange(0, Count - 1), harnessTypes.GetRange(0, Count - 1));
    }

    // Takes entry as param. Checks if entry is in the path already (meaning a loop) and returns false if true.
    // If entry is not in the path creates a new one and returns it.
    public bool TryPush(string harnessEntry, string harnessType, out HarnessEntriesPath harnessEntriesPath)
    {
        // A loop needs both the entry and its type to match; the same entry name under a different
        // type is allowed.
        for (var i = 0; i < Count; i++)
        {
            if (string.Equals(harnessEntry, harnessEntries[i], StringComparison.OrdinalIgnoreCase) &&
                string.Equals(harnessType, harnessTypes[i], StringComparison.OrdinalIgnoreCase))
            {
                harnessEntriesPath = null;
                return false;
            }
        }

        harnessEntriesPath = new HarnessEntriesPath(new List<string>(harnessEntries) { harnessEntry },
            new List<string>(harnessTypes) { harnessType });
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj is HarnessEntriesPath candidate)
        {
            return Equals(candidate);
        }

        return false;
    }

    /// <summary>
    /// Types are ignored, so two paths differing only in types are equal, consistent with the hash.
    /// </summary>
    public bool Equals(HarnessEntriesPath other) =>
        other != null && harnessEntries.SequenceEqual(other.harnessEntries, StringComparer.OrdinalIgnoreCase);

    private int CalculateHashCode()
    {
        // Worked example: a single entry x hashes to 19*31 + h(x) = 589 + h(x), where h is the
        // case-insensitive string hash.
        var hash = 19;
        foreach (var item in harnessEntries)
        {
            hash = hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(item);
        }

        return hash;
    }

    public override int GetHashCode() => hashCodeValue;

    public string this[int i] => harnessEntries[i];
}
