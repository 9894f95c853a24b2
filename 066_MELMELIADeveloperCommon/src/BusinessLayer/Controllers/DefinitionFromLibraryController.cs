/*
 * Suggests library device files and logic device types for BOM devices, and compares a file's
 * checksum with the one held in the library. Device suggestions come from BOM values, descriptions
 * and part numbers, expanded through company part number translation and looked up in a query
 * cache. Passive suggestions come from device categories and are memoised per file name. Both
 * caches are built from the current library and rebuilt when the library controller raises
 * LibraryChanged, an event subscribed to in the constructor and released in Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.Controls.Selectors;

using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.SingleInstance, LifetimeScope.Application)]
    public class DefinitionFromLibraryController : Interfaces.IDefinitionFromLibraryController, IDisposable
    {
        private readonly Interfaces.IXJEaseLibraryController m_libraryController;
        private readonly IBomController m_bomController;
        private readonly IDeviceSelectorQueryService m_deviceSelectorQuery;
        private readonly IQueryDeviceController m_queryDevice;
        private readonly IDeviceFiltersController m_deviceFiltersController;
        private readonly Interfaces.ICompanyPartNumbersController m_companyPartNumbersController;
        private readonly ILibraryQueryService m_queryLibrary;

        /// <summary>
        /// Built once in the constructor from the logic library of that moment;
        /// LibraryControllerLibraryChanged does not rebuild it.
        /// </summary>
        private readonly CompiledLogicSearchesCollection m_logicLibrarySearches;
        /// <summary>
        /// Keyed by a file name from a category's PossibleDeviceFilePaths; a stored list saves
        /// repeating the library search for that name until the library changes.
        /// </summary>
        private readonly ConcurrentDictionary<string, List<LibraryFile>> m_passiveDeviceCache = new ConcurrentDictionary<string, List<LibraryFile>>();
        /// <summary>
        /// Not readonly because LibraryControllerLibraryChanged swaps in a new cache bound to the
        /// new current library.
        /// </summary>
        private XJEaseLibraryQueryCache m_queryCache;
        private bool m_isDisposed;

        public DefinitionFromLibraryController(
            Interfaces.IXJEaseLibraryController libraryController,
            IBomController bomController,
            IDeviceSelectorQueryService deviceSelectorQuery,
            IQueryDeviceController queryDevice,
            Interfaces.ILogicLibraryController logicLibraryController,
            IDeviceFiltersController filters,
            Interfaces.ICompanyPartNumbersController companyPartNumbersController,
            ILibraryQueryService queryLibrary)
        {
            m_libraryController = libraryController;
            m_bomController = bomController;
            m_deviceSelectorQuery = deviceSelectorQuery;
            m_queryDevice = queryDevice;
            m_deviceFiltersController = filters;
            m_companyPartNumbersController = companyPartNumbersController;
            m_queryLibrary = queryLibrary;

            // With no logic library, the searches collection is built from an empty sequence, so
            // the logic suggestions have nothing to match.
            LDDFile logicLibrary = logicLibraryController.GetLogicLibrary();
            IEnumerable<LogicDeviceType> logic = (logicLibrary != null) ? logicLibrary.LogicDeviceTypes.Select(x => x.Element) : Enumerable.Empty<LogicDeviceType>();
            m_logicLibrarySearches = new CompiledLogicSearchesCollection(logic);


            // Cache all resistor pack files
            m_deviceFiltersController.SetResistorPackFiles(
                m_libraryController.Current.SearchFiles("Resistor Pack", FileType.PCD).Select(f => f.FileName));

            // Paired with the unsubscription in Dispose.
            libraryController.LibraryChanged += LibraryControllerLibraryChanged;

            m_queryCache = new XJEaseLibraryQueryCache(libraryController.Current, 200);
        }

        public void Dispose()
        {
            // Only the first Dispose call unsubscribes; later calls just set the flag again.
            if (!m_isDisposed)
            {
                m_libraryController.LibraryChanged -= LibraryControllerLibraryChanged;
            }
            m_isDisposed = true;
        }

        public IEnumerable<LibraryFile> SuggestXJEase(DeviceDescriptor device)
        {
            return SearchLibrary(device);
        }

        public IEnumerable<LibraryFile> SuggestXJEase(IEnumerable<DeviceDescriptor> devices)
        {
            // SelectMany flattens the per-device results, and Distinct removes a file suggested
            // for more than one device.
            var results = devices.Select(dev => SuggestXJEase(dev)).SelectMany(x => x);

            // We don't want duplicates
            return results.Distinct(LibraryFileEqualityComparer.Instance);
        }

        public IEnumerable<LibraryFile> SuggestPassive(DeviceDescriptor device, bool appendSeriesResistor = false)
        {
            // Collects files from every category that the device belongs to, reading each file
            // name from the passive cache or filling it on a miss.
            IEnumerable<LibraryFile> SuggestPassiveFromCategories(DeviceDescriptor m)
            {
                var suggestions = new List<LibraryFile>();

                IEnumerable<DeviceCategory> categories = m_deviceFiltersController.GetDeviceCategoriesWithFiles();
                foreach (DeviceCategory category in categories)
                {
                    if (category.ElementInCategory(m_deviceSelectorQuery, m))
                    {
                        foreach (string fileName in category.PossibleDeviceFilePaths)
                        {
                            // For example, two categories listing the same path share one library
                            // search, because the second lookup finds the stored list.
                            if (!m_passiveDeviceCache.TryGetValue(fileName, out var files))
                            {
                                files = m_libraryController.Current.SearchFiles(fileName, LibraryFileProperty.FileName, FileType.PCD).ToList();
                                m_passiveDeviceCache[fileName] = files;
                            }
                            suggestions.AddRange(files);
                        }
                    }
                }

                return suggestions;
            }

            // A file listed by several matching categories appears several times in the raw list,
            // so Distinct is applied before the optional append.
            IEnumerable<LibraryFile> results = SuggestPassiveFromCategories(device).Distinct(LibraryFileEqualityComparer.Instance);

            if (appendSeriesResistor)
            {
                results = AppendSeriesResistor(results);
            }

            return results;
        }

        private IEnumerable<LibraryFile> AppendSeriesResistor(IEnumerable<LibraryFile> suggestions)
        {
            var replaceNames = new List<string>
            {
                "Diff Term Resistor.pdd",
                "pull-resistor.pdd",
                "Bias Term Resistor.pdd"
            };

            // A lone terminating or pull resistor suggestion gets the plain resistor file added: a
            // single "pull-resistor.pdd" becomes that file followed by "resistor.pdd", while two
            // or more suggestions pass through unchanged.
            if (suggestions.Count() == 1 && replaceNames.Contains(suggestions.First().FileName))
            {
                var seriesResistorFile = m_libraryController.Current.GetFile("resistor.pdd");
                suggestions = suggestions.Append(seriesResistorFile);
            }
            return suggestions;
        }

        public IEnumerable<LogicDeviceType> SuggestFromLogicLibrary(DeviceDescriptor device)
        {
            return m_logicLibrarySearches.GetMatchesFromBomData(device, m_bomController, m_companyPartNumbersController);
        }

        public string GetSuitableBomDataForLogicDevice(DeviceDescriptor device)
        {
            return m_logicLibrarySearches.GetSuitableBomData(device, m_bomController, m_companyPartNumbersController);
        }

        /// <summary>
        /// Returns null when the file is null or either checksum is unavailable, otherwise whether
        /// the two checksum strings are equal.
        /// </summary>
        public bool? CompareCheckSumToLibrary(MelmeliaFile file)
        {
            string libChecksum = null;
            string fileChecksum = null;

            // Only calculate checksum if:
            // - Project file
            // - Device checksum exists
            // - PDD checksum exists
            bool CanCalculateChecksum() =>
                file != null &&
                m_queryLibrary.TryGetChecksumFromLibrary(file, out libChecksum) &&
                m_queryLibrary.TryCalculateFileChecksum(file, out fileChecksum);
            
            // The && chain runs in order, so the file checksum is only calculated once the library
            // checksum has been found, and both out values are written into the captured locals.
            if (!CanCalculateChecksum())
            {
                return null;
            }

            return fileChecksum == libChecksum;
        }

        private IEnumerable<LibraryFile> SearchLibrary(DeviceDescriptor device)
        {
            if (m_libraryController == null) { return Enumerable.Empty<LibraryFile>(); }

            // Devices that look like ignorable capacitors or pull resistors get no suggestions.
            if (m_queryDevice.DoesDeviceLookLikeIgnoreCapacitor(device) || m_queryDevice.DoesDeviceLookLikePullResistor(device))
            {
                return Enumerable.Empty<LibraryFile>();
            }

            // Candidate names combine every BOM value, every BOM description and the BOM part
            // number.
            IEnumerable<string> deviceNames = m_bomController.GetDeviceBomValues(device)
                .Concat(m_bomController.GetDeviceBomDescriptions(device))
                .Concat(new[] { m_bomController.GetDeviceBomPartNumber(device) });

            // Translated company part numbers come first, followed by the untranslated names, so
            // both forms are searched.
            var partNumbers = m_companyPartNumbersController.TranslatePartNumbers(deviceNames, out var error)
                .Concat(deviceNames);

            // A translation error stops the search with an exception carrying its message rather
            // than returning partial results.
            if (error != null)
            {
                throw new CompanyPartNumbersException(error.BareMessage);
            }

            // ToList runs every search now, so the count check below sees the real total.
            var files = partNumbers.SelectMany(m_queryCache.SearchByPartNumber).ToList();

            // Fallback to searching associated words in filenames.
            // Then add these to our fallback list.
            if (files.Count == 0)
            {
                // For example, a description "Red LED 0603" matches the whole-word pattern but
                // "LEDGER" does not; each matching part adds the "led" results again, and the
                // final Distinct removes the repeats.
                foreach (var part in partNumbers)
                {
                    if (Regex.IsMatch(part, @"\bLED\b", RegexOptions.IgnoreCase))
                    {
                        files.AddRange(m_queryCache.SearchByPartNumber("led"));
                    }
                }
            }

            // Files whose CompatibilityVersion is newer than the running MelmeliaVersion are
            // dropped, and the same file reached through several part numbers is returned once.
            return files.Where(l => l.CompatibilityVersion <= MelmeliaVersion.Current).Distinct(LibraryFileEqualityComparer.Instance);
        }

        private void LibraryControllerLibraryChanged(object sender, EventArgs e)
        {
            // Rebinds the query cache to the new library and empties the passive cache; the logic
            // searches and resistor pack file list set in the constructor are left as they are.
            m_queryCache = new XJEaseLibraryQueryCache(m_libraryController.Current, 200);
            m_passiveDeviceCache.Clear();
        }
    }
}
