/*
 * Builds a grid that suggests how each device should be categorised. The grid starts with a header
 * row, followed by one row per device in DeviceDescriptorComparer order; the work runs on a
 * background task that reports progress and honours cancellation. For each device,
 * CreateDeviceSuggestions tries the cases in a fixed order (unfitted, ignored, passive, link
 * passive, logic, test), and the first case that produces something decides the row.
 * SuggestedDeviceType.None enables every general case. Passive and test library suggestions are
 * narrowed to the library named in CreateSuggestionsAsync, whose id is kept in a field. Every row
 * has five cells matching the five headers, with null where a column has no content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.GridModel;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.AutoTests;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.FactoryScoped)]
    public class SuggestCategorisationControlController : ISuggestCategorisationControlController
    {
        public SuggestCategorisationControlController(IQueryDeviceController queryDeviceController, 
                                                      ILogicDeviceCategorisationSuggester logicSuggestioner,
                                                      ITestDeviceCategorisationSuggester testDeviceSuggester,
                                                      IPassiveDeviceCategorisationSuggester passiveSuggester,
                                                      IDeviceConfigurationController configController, 
                                                      IAutoTestListController autoTestListController, 
                                                      IDeviceFiltersController filtersController,
                                                      ILibraryQueryService libraryQueryService)
        {
            m_queryDeviceController = queryDeviceController;
            m_logicSuggester = logicSuggestioner;
            m_testDeviceSuggester = testDeviceSuggester;
            m_passiveSuggester = passiveSuggester;
            m_deviceFiltersController = filtersController;
            m_autoTestListController = autoTestListController;
            m_deviceConfigurationController = configController;
            m_libraryQueryService = libraryQueryService;
        }

        public Task<List<List<IGridCell>>> CreateSuggestionsAsync(IEnumerable<DeviceDescriptor> devices, SuggestedDeviceType deviceType, string libraryName, CancellationToken cancel, IProgress<int> progress)
        {
            // The id is stored before the task starts so that FilterSuggestions can read it while
            // rows are built; if it is Guid.Empty, no library filtering is applied.
            m_libraryId = m_libraryQueryService.GetLibraryIdByName(libraryName);
            // Passing cancel to Task.Run means that a token already cancelled before the task
            // starts yields a cancelled task instead of a partial result.
            return Task.Run(() =>
            {
                // CreateHeaderRow is an iterator, so ToList materialises the five header cells as
                // the first row.
                var result = new List<List<IGridCell>> { CreateHeaderRow().ToList() };

                var progressCount = 0;
                foreach (var device in devices.OrderBy(x => x, DeviceDescriptorComparer.Instance))
                {
                    var deviceDisplay = CreateDeviceSuggestions(device, deviceType);
                    // A device with no suggestion gives an empty sequence and gets no row, but it
                    // still counts toward progress.
                    if (deviceDisplay.Any())
                    {
                        result.Add(deviceDisplay.ToList());
                    }
                    progressCount++;

                    // Progress is the number of devices processed so far, e.g. 3 after the third
                    // device, not a percentage.
                    progress.Report(progressCount);

                    // Cancellation is checked after each device, so a cancelled run returns the
                    // header plus the rows built so far rather than throwing.
                    if (cancel.IsCancellationRequested)
                    {
                        return result;
                    }
                }

                return result;
            }
            , cancel);
        }

        public IEnumerable<LogicFootPrint> GetFootprints(DeviceDescriptor device, LogicDeviceType ldt)
        { 
            // The suggester decides which footprints are valid for this device and logic type;
            // they are only sorted here, by Key.
            return m_logicSuggester.GetValidFootprints(device, ldt).OrderBy(fp => fp.Key);
        }

        /// <summary>
        /// Loads the library file's test functions and fills in their library group names. It then
        /// derives the default configuration for this device from the file's configuration through
        /// GetDefaultConfigFromBom.
        /// </summary>
        public (DeviceFile device, ConfigValueCollection config) GetDeviceFileAndDefaultConfig(LibraryFile libFile, DeviceDescriptor device)
        {
            var devFile = m_autoTestListController.GetDeviceFileTestFunctions(libFile);
            m_autoTestListController.FillInLibraryGroupNames(devFile);
            
            var config = m_deviceConfigurationController.GetDefaultConfigFromBom(devFile.Configuration, device);
            
            return (devFile, config);
        }

        private IEnumerable<IGridCell> CreateHeaderRow()
        {
            // Five columns; every row builder below yields exactly five cells in this order.
            yield return new GridCellColumnHeader { Text = "Reference", AutomaticSortEnabled = true };
            yield return new GridCellColumnHeader { Text = "Assign As", AutomaticSortEnabled = true };
            yield return new GridCellColumnHeader { Text = "Definition", MinimalWidth = 230 };
            yield return new GridCellColumnHeader { Text = "Configuration" };
            yield return new GridCellColumnHeader { Text = "Assign", AutomaticSortEnabled = true };
        }

        public IEnumerable<IGridCell> CreateDeviceSuggestions(DeviceDescriptor device, SuggestedDeviceType suggestion)
        {
            // Unfitted is checked first, so a device matching the built-in Unfitted filter gets an
            // Unfitted row even when passive or logic suggestions exist. With OnlyUnfitted and no
            // match, every later case is skipped and an empty sequence is returned.
            if(suggestion == SuggestedDeviceType.None
            || suggestion == SuggestedDeviceType.OnlyUnfitted)
            {
                if(m_deviceFiltersController.MatchesBuiltInFilter(device, BuiltInFilterType.Unfitted))
                {
                    return CreateRowForUnfittedDevice(device);
                }
            }

            // OnlyIgnored gives every device an Ignored row without consulting any suggester.
            if(suggestion == SuggestedDeviceType.OnlyIgnored)
            {
                return CreateRowForIgnoreDevice(device);
            }

            if(suggestion == SuggestedDeviceType.None
            || suggestion == SuggestedDeviceType.OnlyPassive)
            {
                var passiveSuggestions = m_passiveSuggester.GetPassiveSuggestions(device, true);
                // Passive suggestions are limited to the chosen library; if none remain under
                // OnlyPassive, the device gets no row.
                passiveSuggestions = FilterSuggestions(passiveSuggestions);
                if(passiveSuggestions.Any())
                {
                    return CreateRowFromPassiveDefinition(device, passiveSuggestions);
                }
            }

            switch(suggestion)
            {
                case SuggestedDeviceType.OnlyPassiveForPowerNetLinks:
                case SuggestedDeviceType.OnlyPassiveForGroundNetLinks:
                case SuggestedDeviceType.OnlyPassiveForTermRefNetLinks:
                    // Link suggestions do not go through FilterSuggestions, so they are not
                    // limited to the chosen library.
                    var suggestions = m_passiveSuggester.GetLinkSuggestions(device, suggestion);
                    if(suggestions.Any())
                    {
                        return CreateRowFromPassiveDefinition(device, suggestions);
                    }
                    break;
            }


            if (suggestion == SuggestedDeviceType.None
            ||  suggestion == SuggestedDeviceType.OnlyLogic)
            {
                // Logic suggestions are LogicDeviceType values, not library files, so no library
                // filter applies to them.
                var logicSuggestions = m_logicSuggester.GetLogicDeviceSuggestions(device);
                if(logicSuggestions.Any())
                {
                    return CreateRowFromLogicDefinition(device, logicSuggestions);
                }
            }

            if (suggestion == SuggestedDeviceType.None
            || suggestion == SuggestedDeviceType.OnlyTest)
            {
                // Test suggestions are tried last; under None they are reached only when no
                // earlier case produced a row.
                var testSuggestions = m_testDeviceSuggester.GetSuggestions(device);
                testSuggestions = FilterSuggestions(testSuggestions);
                if(testSuggestions.Any())
                {
                    return CreateRowFromTestDefinition(device, testSuggestions);
                }
            }

            // An empty sequence tells CreateSuggestionsAsync to leave this device out of the grid.
            return Enumerable.Empty<IGridCell>();
        }

        private IEnumerable<IGridCell> CreateRowFromLogicDefinition(DeviceDescriptor device, IEnumerable<LogicDeviceType> suggestions)
        {
            yield return GetDisplayNameCell(device);
            yield return GetTypeCell(DeviceSettingsType.Logic.DisplayName(), AssignAsType.Logic);

            // Longest key first, with ties ordered by key; e.g. "AB", "ABC" and "XYZ" sort as ABC,
            // XYZ, AB.
            var sortedSuggestions = suggestions.OrderByDescending(x => x.Key.Length).ThenBy(x => x.Key);
            int defaultIndex = -1;
            var suggestionCount = sortedSuggestions.Count();
            if (suggestionCount == 1)
                defaultIndex = 0;
            else if (suggestionCount > 1)
            {
                // if longest is unique then default it.
                var first = sortedSuggestions.First().Key.Length;
                // This is the second entry's length. With key lengths 5 and 4, the first entry is
                // pre-selected; with 5 and 5 the longest is not unique and nothing is selected
                // (index -1).
                var shortest = sortedSuggestions.ElementAt(1).Key.Length;
                if (shortest < first)
                    defaultIndex = 0;
            }

            var suggestionOptions = sortedSuggestions.Select(x => new TypedControlItem<LogicDeviceType>(x.Key, x));
            yield return GetComboBoxCell(suggestionOptions, defaultIndex);

            // The footprint combo starts with no items and no selection.
            var footprintCell = GetComboBoxCell(Enumerable.Empty<TypedControlItem<LogicFootPrint>>(), -1);
            footprintCell.AllowStringConversion = false;
            yield return footprintCell;

            // Unlike the other row types, the last cell of a logic row is unchecked and read-only.
            yield return new GridCellCheckBox { Checked = false, ReadOnly = true }; // Config Cell
        }

        private IEnumerable<IGridCell> CreateRowFromPassiveDefinition(DeviceDescriptor device, IEnumerable<LibraryFile> suggestions)
        {
            yield return GetDisplayNameCell(device);
            yield return GetTypeCell(DeviceSettingsType.Connect.DisplayName(), AssignAsType.Passive);


            var suggestionOptions = suggestions.Select(s => CreateComboBoxEntry(s));
            // One or two suggestions pre-select index 0; three or more leave nothing selected.
            var defaultIndex = suggestions.Count() == 1 || suggestions.Count() == 2 ? 0 : -1; // by default have largest item selected (hopefully is the 'best' match)
            yield return GetComboBoxCell(suggestionOptions, defaultIndex);
            
            yield return null; // no definition to map onto

            yield return new GridCellCheckBox { Checked = true, ReadOnly = false };
        }

        private IEnumerable<IGridCell> CreateRowFromTestDefinition(DeviceDescriptor device, IEnumerable<LibraryFile> suggestions)
        {
            yield return GetDisplayNameCell(device);
            yield return GetTypeCell(DeviceSettingsType.Test.DisplayName(), AssignAsType.Test);

            var suggestionOptions = suggestions.Select(s => CreateComboBoxEntry(s));
            // Test rows pre-select only when there is exactly one suggestion.
            var defaultIndex = suggestions.Count() == 1 ? 0 : -1; // only default to ONE suggestion with libsync since test functions have no known unique identifier
            yield return GetComboBoxCell(suggestionOptions, defaultIndex);
            
            yield return null; // no definition to map onto

            yield return new GridCellCheckBox { Checked = true, ReadOnly = false };
        }

        private TypedControlItem<LibraryFile> CreateComboBoxEntry(LibraryFile lf)
        {
            // The label is the file name followed by its library's name in brackets, e.g. "R0603
            // (Passives)".
            return new TypedControlItem<LibraryFile>(lf.Name + " (" + m_libraryQueryService.GetLibraryById(lf.LibraryId).Name + ")", lf);
        }

        private IEnumerable<IGridCell> CreateRowForUnfittedDevice(DeviceDescriptor device)
        {
            return CreateRowWithNoDefinition(device, DeviceSettingsType.Unfitted, AssignAsType.Unfitted);
        }

        private IEnumerable<IGridCell> CreateRowForIgnoreDevice(DeviceDescriptor device)
        {
            return CreateRowWithNoDefinition(device, DeviceSettingsType.Ignored, AssignAsType.Ignored);
        }

        /// <summary>
        /// Unfitted and Ignored rows have no definition or configuration, so both middle cells are
        /// null.
        /// </summary>
        private IEnumerable<IGridCell> CreateRowWithNoDefinition(DeviceDescriptor device, DeviceSettingsType settings, AssignAsType type)
        {
            yield return GetDisplayNameCell(device);
            yield return GetTypeCell(settings.DisplayName(), type);
            yield return null; // no definition to map onto
            yield return null; 

            yield return new GridCellCheckBox { Checked = true, ReadOnly = false };
        }

        private IGridCell GetDisplayNameCell(DeviceDescriptor device)
        {
            return new GridCellTextBox { ReadOnly = true, Text = m_queryDeviceController.DisplayName(device), Tag = device };
        }

        private IGridCell GetTypeCell(string text, AssignAsType type) 
        {
            // The row's own type comes first and is selected at index 0. Ignored is always
            // offered, and Unfitted is appended unless the row's type is already Unfitted.
            var typeSelections = new[]
            {
                new TypedControlItem<AssignAsType>(text, type),
                new TypedControlItem<AssignAsType>(DeviceSettingsType.Ignored.DisplayName(), AssignAsType.Ignored),
            };

            if(type != AssignAsType.Unfitted)
            {
                typeSelections = typeSelections.Concat(new[] { new TypedControlItem<AssignAsType>(DeviceSettingsType.Unfitted.DisplayName(), AssignAsType.Unfitted) }).ToArray();
            }
            return new GridCellComboBox<TypedControlItem<AssignAsType>>(typeSelections)
            {
                SelectedIndex = 0, //types are Logic,Passive,Test, since selected type is the default fill it first in the list.
                AllowNull = true,
                AllowCustomValues = false,                
                Tag = type,
                AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend 
            };
        }

        private GridCellComboBox<TypedControlItem<T>> GetComboBoxCell<T>(IEnumerable<TypedControlItem<T>> suggestions, int selectedIndex)
        {
            // Shared settings for suggestion combos: items are sorted, only listed values are
            // accepted, and an empty selection is allowed.
            return new GridCellComboBox<TypedControlItem<T>>(suggestions)
            {
                SelectedIndex = selectedIndex,
                AllowNull = true,
                AllowCustomValues = false,
                SortItems = true,
                AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems,
                AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend
            };
        }

        IEnumerable<LibraryFile> FilterSuggestions(IEnumerable<LibraryFile> suggestions)
        {
            // The lambda reads m_libraryId when the sequence is enumerated, not when this method
            // is called.
            if (m_libraryId != Guid.Empty)
            {
                return suggestions.Where(s => s.LibraryId == m_libraryId);
            }
            else
            {
                return suggestions;
            }
        }

        private readonly IQueryDeviceController m_queryDeviceController;
        private readonly IDeviceFiltersController m_deviceFiltersController;
        private readonly IDeviceConfigurationController m_deviceConfigurationController;
        private readonly IAutoTestListController m_autoTestListController;
        private readonly ILogicDeviceCategorisationSuggester m_logicSuggester;
        private readonly ITestDeviceCategorisationSuggester m_testDeviceSuggester;
        private readonly IPassiveDeviceCategorisationSuggester m_passiveSuggester;
        private readonly ILibraryQueryService m_libraryQueryService;
        /// <summary>
        /// The only mutable field, replaced on each CreateSuggestionsAsync call.
        /// </summary>
        private Guid m_libraryId;
    }
}
