using System;
using System.Collections;
using System.Collections.Generic;

using MELMELIA.IO;
using MELMELIA.Settings;

// Common MRU list functions. Entries are stored in reverse time order, ie the most recently added entry is at the front of
// the list.

namespace MELMELIA.Common
{
    /// <summary>
    /// Entries are kept newest first and capped at m_maxEntries. Every change is persisted (where
    /// the list has a settings file) and then raises Changed.
    /// </summary>
    public abstract class MruList : IEnumerable<string>
    {
        protected readonly ISettingsFile<string[]> m_stateFile;

        protected readonly List<string> m_entries;
        protected readonly int m_maxEntries;

        public int NumEntries => m_entries.Count;
        public int MaxEntries => m_maxEntries;
        public string this[int index]
        {
            get
            {
                if (index < 0 || index >= m_entries.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                return m_entries[index];
            }
        }

        public event EventHandler Changed;

        protected MruList(int maxEntries)
        {
            m_maxEntries = maxEntries;
            // The capacity is only a hint. The cap is enforced in ListChanged.
            m_entries = new List<string>(maxEntries);
        }

        protected MruList(ISettingsStoreFolder settingsFolder, SettingsFileId settingsFileId)
            : this(settingsFolder, settingsFileId, 4)
        {
        }

        protected MruList(ISettingsStoreFolder settingsFolder, SettingsFileId settingsFileId, int maxEntries)
            : this(maxEntries)
        {
            // Only the settings constructors set m_stateFile. An instance from the maxEntries-only
            // constructor has it null, so its changes are kept in memory only.
            m_stateFile = settingsFolder.OpenFile<string[]>(settingsFileId);

            // Loaded entries are not trimmed to maxEntries until the next change.
            LoadSettings();
        }

        /// <summary>
        /// Finds an entry in the list.
        /// </summary>
        /// <param name="entryName">Name of entry to find.</param>
        /// <returns>Index of entry in the list or -1 if not found.</returns>
        public int FindIndex(string entryName)
        {
            Guard.AgainstNullOrEmptyString(entryName, "entryName");

            for (int i = 0; i < m_entries.Count; i++)
            {
                // Matching uses PathUtils.PathComparer rather than ordinal equality, so entries
                // that compare equal under that comparer count as duplicates.
                if (PathUtils.PathComparer.Equals(m_entries[i], entryName))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Add an entry to the list. If the entry already exists in the list, the existing one is moved to the top
        /// of the list.
        /// </summary>
        /// <param name="entryName">Name of entry to add.</param>
        public virtual void Add(string entryName)
        {
            Guard.AgainstNullOrEmptyString(entryName, "entryName");

            entryName = NormaliseEntry(entryName);
            // The entry is normalised before the lookup, so the search and the stored value use
            // the same form.
            int entryIndex = FindIndex(entryName);
            // It is already the most recent entry, so there is no save and no event.
            if (entryIndex == 0)
            {
                return;
            }
            if (entryIndex > 0 && m_entries.Count > 1)
            {
                m_entries.RemoveAt(entryIndex);
            }

            // When the name was not found, the entry index is -1 and nothing is removed. The new
            // entry goes to the front and may push the oldest entry past the cap.
            m_entries.Insert(0, entryName);

            ListChanged();
        }

        /// <summary>
        /// Remove an entry from the list.
        /// </summary>
        /// <param name="number">Index of entry to remove.</param>
        public void Remove(int number)
        {
            if (number >= 0 && number < m_entries.Count)
            {
                m_entries.RemoveAt(number);

                ListChanged();
            }
        }

        /// <summary>
        /// Remove an entry from the list.
        /// </summary>
        /// <param name="filename">Name of entry to remove.</param>
        public void Remove(string filename)
        {
            if (m_entries.Count > 0)
            {
                // If the name is not found, FindIndex returns -1, which the range check in
                // Remove(int) ignores.
                Remove(FindIndex(filename));
            }
        }

        /// <summary>
        /// Clear the list.
        /// </summary>
        public void Clear()
        {
            if (m_entries.Count == 0)
            {
                return;
            }

            m_entries.Clear();

            ListChanged();
        }

        /// <summary>
        /// Transforms entryName before entering in the list.
        /// </summary>
        /// <param name="entryName">Name of entry to normalise.</param>
        /// <returns>Normalised name name.</returns>
        protected virtual string NormaliseEntry (string entryName)
        {
            return entryName;
        }

        /// <summary>
        /// Common method used when entries are added or deleted.
        /// </summary>
        protected void ListChanged()
        {
            if (m_entries.Count > m_maxEntries)
            {
                // Only the oldest entries, at the tail, are dropped. For example, with 6 entries
                // and a cap of 4, entries at index 4 and 5 go.
                m_entries.RemoveRange(m_maxEntries, m_entries.Count - m_maxEntries);
            }

            SaveSettings();

            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected void LoadSettings()
        {
            m_entries.Clear();
            var entries = m_stateFile.Load();
            if (entries != null)
            {
                m_entries.AddRange(entries);
            }
        }

        private void SaveSettings()
        {
            // A fresh array is saved, so the settings store does not hold the live list.
            var data = new string[m_entries.Count];
            for (int i = 0; i < m_entries.Count; ++i)
            {
                data[i] = m_entries[i];
            }
            m_stateFile?.Save(data);
        }

        public abstract string ShortenEntryName(string entryname, int maxLength);

        IEnumerator<string> IEnumerable<string>.GetEnumerator()
        {
            return m_entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_entries.GetEnumerator();
        }
    }
}
