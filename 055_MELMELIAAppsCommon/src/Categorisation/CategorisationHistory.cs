/*
 * Keeps a newest-first list of identifiers, capped at MaxCount, loaded from project settings on
 * construction and saved back after each Add. Loading refreshes stored library names from the
 * library query service, then converts each record to an identifier through the project IO
 * context. Add removes any entry List.Contains finds for the item, puts the item at the front,
 * trims the oldest entries and rewrites the whole list to settings. Enumeration yields the live
 * list in that order.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.DI;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.Categorisation
{
    [Lifetime(Lifetime.InstancePerLifetimeScope, LifetimeScope.Project)]
    public class CategorisationHistory : ICategorisationHistory
    {
        private readonly IProjectSettings m_projectSettings;
        private readonly ILibraryQueryService m_queryLibrary;
        private readonly RootIoContext m_io;

        private readonly List<IIdentifier> m_identifiers = new List<IIdentifier>();

        /// <summary>
        /// The default cap is 10. A new value takes effect at the next Add or PopulateFromSettings,
        /// since only those call TrimEntries.
        /// </summary>
        public int MaxCount { get; set; } = 10;

        public CategorisationHistory(RootIoContext projectIo, IProjectSettings projectSettings, ILibraryQueryService queryLibrary)
        {
            m_projectSettings = projectSettings;
            m_queryLibrary = queryLibrary;
            m_io = projectIo;
            PopulateFromSettings();
        }

        public void Add(IIdentifier item)
        {
            if (m_identifiers.Contains(item))
                m_identifiers.Remove(item);

            // Inserting at index 0 keeps the newest first, so trimming from the end drops the
            // oldest. With MaxCount 10 and 10 entries, adding a new item gives 11, and the last
            // one is removed.
            m_identifiers.Insert(0, item);
            TrimEntries();

            UpdateSettings();
        }

        public void PopulateFromSettings()
        {
            var catHistory = new CategorisationHistorySettings(m_projectSettings);

            // The library names stored in the settings may be out of date, so
            // replace them with the current names from the library query
            // service before building the identifiers.
            foreach (var identifier in catHistory.Categorisations.OfType<LibraryCategorisationRecord>())
            {
                identifier.LibraryName = m_queryLibrary.GetLibraryById(identifier.LibraryId).Name;
            }

            // Select is lazy, so records are converted only when AddRange enumerates them, after
            // the name refresh above.
            var identifiers = catHistory.Categorisations.Select(x => x.ToIdentifier(m_io));

            m_identifiers.Clear();
            m_identifiers.AddRange(identifiers);

            // Settings may hold more than MaxCount entries; trimming here changes only the
            // in-memory list, not the stored settings.
            TrimEntries();
        }

        private void TrimEntries()
        {
            while (m_identifiers.Count > MaxCount)
                m_identifiers.RemoveAt(m_identifiers.Count - 1);
        }

        private void UpdateSettings()
        {
            var categorisations = m_identifiers.Select(id => id.ToCategorisationRecord());
            var catHistory = new CategorisationHistorySettings { Categorisations = new CategorisationRecordCollection(categorisations) };
            // Each change writes a fresh settings object built from the full current list.
            m_projectSettings.AddSetting(catHistory);
        }

        public IEnumerator<IIdentifier> GetEnumerator()
        {
            return m_identifiers.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
