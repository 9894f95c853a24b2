/*
 * Builds, on a background task, a grid of library-definition suggestions with one row per device.
 * The grid starts with a header row. Each device is then checked for passive, logic and test
 * suggestions in that order, filtered by the requested type, and the first non-empty kind is used.
 * Devices with no suggestion get no row. Every row holds five cells in the header's column order.
 * Logic rows carry an empty configuration combo box and a locked, unchecked assign box, while
 * passive and test rows leave the configuration cell null and start with assign checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Common.Datastructures;
using MELMELIA.Controls.GridModel;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Library;
using MELMELIA.ProjectClasses.Logic;


namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.PerDependency)]
    public class SuggestCategorisationDialogController : ISuggestCategorisationDialogController
    {
        /// <summary>
        /// Used only to produce the read-only reference text of each row.
        /// </summary>
        private IQueryDeviceController m_queryDeviceController;
        /// <summary>
        /// Supplies the passive, logic and test suggestions for a device.
        /// </summary>
        private IDefinitionFromLibraryController m_libraryController;
        
        public SuggestCategorisationDialogController(IQueryDeviceController queryDeviceController, IDefinitionFromLibraryController libraryController)
        {
            m_queryDeviceController = queryDeviceController;
            m_libraryController = libraryController;
        }

        /// <summary>
        /// Progress receives a running count of devices processed (1, 2, 3, ...), not a percentage.
        /// Cancellation is checked only after a device finishes. Because the token is also passed
        /// to StartNew, a token cancelled before the task starts gives a cancelled task instead of
        /// rows.
        /// </summary>
        public Task<List<List<IGridCell>>> CreateSuggestions(IEnumerable<DeviceDescriptor> devices, SuggestedDeviceType deviceType, CancellationToken cancel, IProgress<int> progress)
        {
            return Task.Factory.StartNew(() =>
            {
                List<List<IGridCell>> rows = new List<List<IGridCell>>();
                // Added first so that column n of every later row lines up with header n.
                rows.Add(CreateHeaderRow().ToList());
                int i = 0;
                
                foreach (DeviceDescriptor device in devices)
                {
                    IEnumerable<IGridCell> row = CreateSuggestions(device, deviceType);
                    // Devices without suggestions are skipped, so the grid may have fewer data
                    // rows than devices. Progress still counts every device.
                    if (row.Any())
                    {
                        rows.Add(row.ToList());
                    }
                    i++;
                    progress.Report(i);
                    if (cancel.IsCancellationRequested)
                    {
                        // Returns the partial result, header included, rather than throwing.
                        return rows;
                    }
                }
                return rows;
            }, cancel);
        }

        private IEnumerable<IGridCell> CreateHeaderRow()
        {
            // The order here must match the yield order in the three CreateRowFrom methods.
            yield return new GridCellColumnHeader() {Text = "Reference"};
            yield return new GridCellColumnHeader() {Text = "Assign As"};
            yield return new GridCellColumnHeader() {Text = "Definition", MinimalWidth = 230 };
            yield return new GridCellColumnHeader() {Text = "Configuration"};
            yield return new GridCellColumnHeader() {Text = "Assign"};
        }

        /// <summary>
        /// With All, the first kind that returns anything wins. For example, a device with both
        /// passive and test suggestions gets only a passive row. A filter for one kind checks only
        /// that kind.
        /// </summary>
        private IEnumerable<IGridCell> CreateSuggestions(DeviceDescriptor device, SuggestedDeviceType suggestion)
        {
            if (suggestion == SuggestedDeviceType.All || suggestion == SuggestedDeviceType.OnlyPassive)
            {
                IEnumerable<LibraryFile> suggestedPassiveDefinitions = m_libraryController.SuggestPassive(device);
                if (suggestedPassiveDefinitions.Any())
                {
                    return CreateRowFromPassiveDefinition(device, suggestedPassiveDefinitions);
                }
            }
            if (suggestion == SuggestedDeviceType.All || suggestion == SuggestedDeviceType.OnlyLogic)
            {
                IEnumerable<LogicDeviceType> suggestedLogicDefinitions = m_libraryController.SuggestFromLogicLibrary(device);
                if (suggestedLogicDefinitions.Any())
                {
                    return CreateRowFromLogicDefinition(device, suggestedLogicDefinitions);
                }
            }
            if (suggestion == SuggestedDeviceType.All || suggestion == SuggestedDeviceType.OnlyTest)
            {
                IEnumerable<LibraryFile> suggestedXJEase = m_libraryController.SuggestXJEase(device);
                if (suggestedXJEase.Any())
                {
                    return CreateRowFromTestDefinition(device, suggestedXJEase);
                }
            }

            return Enumerable.Empty<IGridCell>();
        }

        private IEnumerable<IGridCell> CreateRowFromLogicDefinition(DeviceDescriptor device,
            IEnumerable<LogicDeviceType> suggestions)
        {
            yield return GetDisplayNameCell(device);
            yield return GetTypeCell(DeviceSettingsType.LogicDefinition.DisplayName(), MelmeliaFileType.LogicDefinition);
            // Sorts by longest key first, then alphabetically. For example, C, C0805 and C0603
            // become C0603, C0805, C.
            IOrderedEnumerable<LogicDeviceType> orderedSuggestions = suggestions.OrderByDescending(x => x.Key.Length).ThenBy(x => x.Key);
            
            int selectedEntry = -1;

            // The ordered query is deferred, so Count, First and ElementAt each enumerate and sort
            // the suggestions again.
            int count = orderedSuggestions.Count();
            // Select at index 0
            if (count == 1)
            {
                selectedEntry = 0;
            }
            // Try again at index 0 if the first two options are different lengths (e.g. C & C0805)
            else if (count > 1 && orderedSuggestions.First().Key.Length > orderedSuggestions.ElementAt(1).Key.Length)
            {
                selectedEntry = 0;
            }
            // Otherwise select nothing, since multiple equally valid options may have been suggested
            
            IEnumerable<TypedControlItem<LogicDeviceType>> entries = orderedSuggestions
                .Select(x => new TypedControlItem<LogicDeviceType>(x.Key, x));
            yield return GetComboBoxCell(entries, selectedEntry);

            // Configuration starts with no entries and no selection.
            GridCellComboBox<TypedControlItem<LogicFootPrint>> footPrintComboBox =
                GetComboBoxCell(Enumerable.Empty<TypedControlItem<LogicFootPrint>>(), -1);
            footPrintComboBox.AllowStringConversion = false;
            yield return footPrintComboBox;
            
            // The assign box for logic rows starts unchecked and cannot be toggled here.
            yield return new GridCellCheckBox() { Checked = false, ReadOnly = true };
        }

        private IEnumerable<IGridCell> CreateRowFromPassiveDefinition(DeviceDescriptor device,
            IEnumerable<LibraryFile> suggestions)
        {
            yield return GetDisplayNameCell(device);
            yield return GetTypeCell(DeviceSettingsType.PassiveDefinition.DisplayName(),
                MelmeliaFileType.PassiveDefinition);

            IEnumerable<TypedControlItem<LibraryFile>> entries = suggestions.Select(lf => new TypedControlItem<LibraryFile>(lf.Name, lf));
            // An entry is preselected only when there is exactly one candidate. With several
            // candidates, -1 leaves the choice to the user.
            yield return GetComboBoxCell(entries, suggestions.Count() == 1 ? 0 : -1);

            // Passive rows have no configuration cell. The null keeps the checkbox in the fifth
            // column.
            yield return null;
            // Checked and editable, unlike the assign box in logic rows.
            yield return new GridCellCheckBox {Checked = true, ReadOnly = false};
        }
        
        private IEnumerable<IGridCell> CreateRowFromTestDefinition(DeviceDescriptor device,
            IEnumerable<LibraryFile> suggestions)
        {
            yield return GetDisplayNameCell(device);
            yield return GetTypeCell(DeviceSettingsType.TestDefinition.DisplayName(), MelmeliaFileType.TestDefinition);

            IEnumerable<TypedControlItem<LibraryFile>> entries = suggestions.Select(lf => new TypedControlItem<LibraryFile>(lf.Name, lf));
            // Uses the same single-candidate preselection rule as passive rows.
            yield return GetComboBoxCell(entries, suggestions.Count() == 1 ? 0 : -1);

            // The null keeps the checkbox in the fifth column, as in passive rows.
            yield return null;
            yield return new GridCellCheckBox {Checked = true, ReadOnly = false};
        }

        private IGridCell GetDisplayNameCell(DeviceDescriptor device)
        {
            // The Tag keeps the device with its row, so the row can be traced back to it.
            return new GridCellTextBox() { ReadOnly = true, Text = m_queryDeviceController.DisplayName(device), Tag = device };
        }

        private IGridCell GetTypeCell(string text, MelmeliaFileType type)
        {
            // The Tag records which definition kind the row assigns.
            return new GridCellTextBox() { ReadOnly = true, Text = text, Tag = type };
        }
        
        /// <summary>
        /// Shared setup for every suggestion combo box: only listed entries are accepted, null is
        /// allowed, items are sorted, and typing auto-completes from the list.
        /// </summary>
        private GridCellComboBox<TypedControlItem<T>> GetComboBoxCell<T>(
            IEnumerable<TypedControlItem<T>> suggestions, int selectedIndex) // selectedIndex of -1 indicates nothing selected
        {
            GridCellComboBox<TypedControlItem<T>> comboBox = new GridCellComboBox<TypedControlItem<T>>();
            comboBox.SelectedIndex = selectedIndex;
            comboBox.AllowCustomValues = false;
            comboBox.AllowNull = true;
            comboBox.Entries = suggestions;
            comboBox.SortItems = true;
            comboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            comboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            return comboBox;
        }
    }
}
