/*
 * Holds a project's fault dictionary as a list of entries, each grouping fault conditions, and
 * supports adding, replacing and deep-copying entries. Resolve links every condition to its test
 * function and gathers the lookup errors.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
    public class FaultDictionary
    {
        public SerializableList<FaultDictionaryEntry> FaultEntries { get; set; }

        public FaultDictionary()
        {
            FaultEntries = new SerializableList<FaultDictionaryEntry>();
        }

        public FaultDictionary(FaultDictionary other)
        {
            // Each entry is cloned, and each entry clones its conditions, so editing the copy's
            // lists leaves the source's lists unchanged.
            FaultEntries = new SerializableList<FaultDictionaryEntry>(other.FaultEntries.Select(f => f.Clone()));
        }

        /// <summary>
        /// Add a new FaultDictionaryEntry to the Fault Dictionary
        /// </summary>
        /// <param name="entry">The new fault dictionary entry</param>
        public void AddFault(FaultDictionaryEntry entry)
        {
            FaultEntries.Add(entry);
        }

        /// <summary>
        /// Replace an existing FaultDictionaryEntry
        /// </summary>
        /// <param name="oldIndex">The index of the entry to replace</param>
        /// <param name="newEntry">The replacement entry</param>
        public bool ReplaceFault(int oldIndex, FaultDictionaryEntry newEntry)
        {
            // An index at or beyond the end replaces nothing and returns false.
            if (FaultEntries.Count > oldIndex)
            {
                FaultEntries[oldIndex] = newEntry;
                return true;
            }

            return false;
        }

        public FaultDictionary Clone()
        {
            return new FaultDictionary(this);
        }

        internal IEnumerable<Error> Resolve(Project project)
        {
            // Clears earlier fault-dictionary errors so errors from a previous pass don't stay on
            // the project.
            project.ClearErrors(ErrorCategory.FaultDictionary);

            IEnumerable<FaultCondition> allConditions =
                project
                    .RunnerConfig
                    .FaultDictionary
                    .FaultEntries
                    .SelectMany(x => x.FaultConditions);

            // ToList makes every condition's Resolve run now, since each call sets the condition's
            // function reference; a lazy sequence would defer that until enumerated.
            return allConditions.SelectMany(c => c.Resolve(project)).ToList();
        }
    }
}
