/*
 * Keeps a map from harness type name to its connector definition, read from the files that a
 * provider supplies, and reloads it when file-watcher events touch those files. The constructor
 * reads the files once. HandleNotification checks whether a changed path is among the provider's
 * current paths and, if it is, calls RefreshHarnessDefinitions. That method rereads the files in
 * AlphaNumericComparatorFast order and compares the result with the current map. It swaps the map
 * in and calls the registered callback only when the content differs. Lookups of unknown types get
 * a freshly built default definition.
 */
namespace Melnotro.Sch.Core.Model;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using NLog;

using Sch.Base.Utils;

using Data.Project.Harness;

public class HarnessDefinitions
{
    /// <summary>
    /// Invoked in the constructor and again on every refresh and notification, so the set of
    /// harness files is re-evaluated each time rather than fixed at construction.
    /// </summary>
    private readonly Func<IEnumerable<string>> harnessFilesPathsProvider;

    /// <summary>
    /// Replaced as a whole by RefreshHarnessDefinitions and never changed in place.
    /// </summary>
    private IReadOnlyDictionary<string, HarnessConnectorDef> harnessTypes;

    /// <summary>
    /// Stays null until SetNotifyAboutRefresh is called; until then, refreshes that change the map
    /// notify no one.
    /// </summary>
    private Action notifyAboutRefresh;

    public HarnessDefinitions(Func<IEnumerable<string>> harnessFilesPathsProvider)
    {
        this.harnessFilesPathsProvider = harnessFilesPathsProvider;

        harnessTypes = HarnessDefinitionsReader.CollectHarnessDefinitions(harnessFilesPathsProvider());
    }

    public bool ContainsHarnessTypeDefinition(string harnessType) => harnessTypes.ContainsKey(harnessType);

    // Never returns null, always valid definition. If the definition does not exist, it returns the default one.
    public HarnessConnectorDef GetHarnessDef(string harnessType)
    {
        if (!harnessTypes.TryGetValue(harnessType, out var harnessDef))
        {
            // The fallback is built on each call and never stored, so
            // ContainsHarnessTypeDefinition still returns false for that type.
            harnessDef = new HarnessConnectorDef(harnessType);
        }
        return harnessDef;
    }

    public void SetNotifyAboutRefresh(Action notifyAboutRefresh) => this.notifyAboutRefresh = notifyAboutRefresh;

    public void RefreshHarnessDefinitions()
    {
        var newHarnessTypes = HarnessDefinitionsReader.CollectHarnessDefinitions(
            harnessFilesPathsProvider().OrderBy(
                    harnessFilePath => harnessFilePath,
                    AlphaNumericComparatorFast.Instance));
        // Reloads that produce equal content leave the old map in place and fire no callback.
        if (!EqualsDictionaries(harnessTypes, newHarnessTypes))
        {
            harnessTypes = newHarnessTypes;
            notifyAboutRefresh?.Invoke();
        }
    } 

    public void HandleNotification(string fullPath, string oldFullPath, WatcherChangeTypes changeType)
    {
        // Paths match case-insensitively, so an event for "C:\H\a.xml" counts when the provider
        // lists "c:\h\A.xml".
        var harnessFilesPaths = new HashSet<string>(harnessFilesPathsProvider(), StringComparer.OrdinalIgnoreCase);

        switch (changeType)
        {
            // Any create, delete or change of a tracked file triggers a refresh; events for other
            // files are ignored.
            case WatcherChangeTypes.Created or WatcherChangeTypes.Deleted or WatcherChangeTypes.Changed:
                {
                    if (harnessFilesPaths.Contains(fullPath))
                    {
                        RefreshHarnessDefinitions();
                    }
                    break;
                }
            case WatcherChangeTypes.Renamed:
                {
                    if (harnessFilesPaths.Contains(fullPath))
                    {
                        // A rename into a tracked path from an untracked one refreshes; a rename
                        // where both old and new paths are tracked does not.
                        if (!harnessFilesPaths.Contains(oldFullPath))
                        {
                            RefreshHarnessDefinitions();
                        }
                    }
                    else if (harnessFilesPaths.Contains(oldFullPath))
                    {
                        RefreshHarnessDefinitions();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Equal means the same key count, every key of the first found in the second (using the
    /// second's comparer), and matching EntriesUnwind for each key.
    /// </summary>
    private static bool EqualsDictionaries(IReadOnlyDictionary<string, HarnessConnectorDef> dictionary1,
        IReadOnlyDictionary<string, HarnessConnectorDef> dictionary2)
    {
        if (dictionary1.Count != dictionary2.Count) return false;
        foreach (var keyValuePair in dictionary1)
        {
            if (!dictionary2.TryGetValue(keyValuePair.Key, out var harnessTypeDef))
            {
                return false;
            }

            if (!EqualsLists(keyValuePair.Value.EntriesUnwind, harnessTypeDef.EntriesUnwind))
            {
                return false;
            }
        }

        return true;

        // Order-insensitive containment check: each array of list1 must equal some array of list2,
        // with equal counts, but matches are not paired one to one, so [A,A,B] and [A,B,B] compare
        // equal.
        static bool EqualsLists(IReadOnlyList<HarnessEntryDef[]> list1, IReadOnlyList<HarnessEntryDef[]> list2)
        {
            if (list1.Count != list2.Count) return false;
            foreach (var array1 in list1)
            {
                var EqualsFound = false;
                foreach (var array2 in list2)
                {
                    if (EqualsArrays(array1, array2))
                    {
                        EqualsFound = true;
                        break;
                    }
                }
                if (!EqualsFound)
                {
                    return false;
                }
            }

            return true;
        }

        // Same containment rule for elements, using HarnessEntryDef.Equals, so element order
        // inside an array does not matter.
        static bool EqualsArrays(HarnessEntryDef[] array1, HarnessEntryDef[] array2)
        {
            if (array1.Length != array2.Length) return false;
            foreach (var element1 in array1)
            {
                var EqualsFound = false;
                foreach (var element2 in array2)
                {
                    if (element1.Equals(element2))
                    {
                        EqualsFound = true;
                        break;
                    }
                }
                if (!EqualsFound)
                {
                    return false;
                }
            }

            return true;
        }

    }

    /// <summary>
    /// Returns the nested type name of the first nested entry whose name matches
    /// case-insensitively. Returns null when the harness type is unknown or no nested entry
    /// matches, because it reads harnessTypes directly rather than the GetHarnessDef fallback.
    /// </summary>
    public string GetHarnessEntryType(string harnessType, string harnessEntryName)
    {
        if (harnessTypes.TryGetValue(harnessType, out var harnessDef))
        {
            foreach (var entry in harnessDef.Entries)
            {
                if (HarnessDefinitionsReader.IsHarnessEntryNest(entry))
                {
                    var name = HarnessDefinitionsReader.GetNestedHarnessEntryName(entry);
                    if (name.Equals(harnessEntryName, StringComparison.OrdinalIgnoreCase))
                    {
                        return HarnessDefinitionsReader.GetNestedHarnessTypeName(entry);
                    }
                }
            }
        }
        return null;
    }
}
