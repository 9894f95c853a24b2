using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autofac;
using SourceGrid;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Controls.GridModel;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    /// <summary>
    /// Configure a DeviceFile, taking values from the Bom to populate the grid
    /// </summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    public class DeviceConfigurationController : IDeviceConfigurationController
    {
        private readonly IQueryDeviceController m_queryDeviceController;
        private readonly IBomController m_bomController;

        /// <summary>
        /// Gets or sets the source of the existing config values for devices.
        /// </summary>
        public IQueryConfigValue QueryConfig { get; set; }

        /// <summary>
        /// Initializes a new instance of <see cref="DeviceConfigurationController"/>.
        /// </summary>
        /// <param name="queryDeviceController">The query device controller.</param>
        /// <param name="bomController">The device file BOM controller.</param>
        public DeviceConfigurationController(IQueryDeviceController queryDeviceController, IBomController bomController)
        {
            m_queryDeviceController = queryDeviceController;
            m_bomController = bomController;
            QueryConfig = new NullQueryConfigValue();
        }

        /// <summary>
        /// Gets the collection of cells for the config editor grid. There is one row per variable, with columns for each device.
        /// The row consists of the name of the variable or column description at index 0, and then the device values.
        /// </summary>
        /// <param name="df">The device file being edited.</param>
        /// <param name="devices">The devices being edited.</param>
        /// <returns>A collection of cells that define the rows of the grid.</returns>
        public IEnumerable<IEnumerable<IGridCell>> GetGridCells(DeviceFile df, IEnumerable<DeviceDescriptor> devices)
        {
            // Get all the existing devices that use this device file, so the user can pick which one to copy from
            IEnumerable<DeviceDescriptor> devicesUsingFile = m_queryDeviceController.AllDeviceFiles
                .Where(file => Path.GetFileName(file.FileName.FileName).Equals(Path.GetFileName(df.FileName.FileName), StringComparison.OrdinalIgnoreCase))
                .SelectMany(file => file.Devices, (file, device) => new DeviceDescriptor(device.Board.Name, device.Reference));
    
            int deviceCount = devices.Count();
            List<IEnumerable<IGridCell>> result = new List<IEnumerable<IGridCell>>();
            // Entries are sorted by label, so the grouping produced by GetDefaultSettings
            // (default, existing devices, part numbers) is lost; the index chosen next is computed
            // against this sorted list, so the sort must happen before it.
            List<TypedControlItem<IEnumerable<ConfigValue>>> defaultConfigForCombo = GetDefaultSettings(df.Configuration, devicesUsingFile, devices).OrderBy(x => x.ToString()).ToList();
            // A result of -1 leaves the combo box with no selection; it is passed straight through
            // as SelectedIndex.
            int index = GetIndexOfMatchingConfigCollection(defaultConfigForCombo, devices, df.Configuration);
            // Row order matters to the grid: row 0 is the value-set selector, row 1 the device
            // header (empty when there is one device), and variable rows follow from row 2.
            result.Add(GetSetValuesRow(defaultConfigForCombo, deviceCount, index));
            result.Add(GetHeaderRow(devices, deviceCount));
    
            // add cells for each variable
            result.AddRange(df.Configuration.Select(v => GetCellsForVariable(v, devices, df.Configuration)));
    
            return result;
        }
    
        /// <summary>
        /// Gets the collection of cells for the config editor grid. There is one row per variable.
        /// The row consists of the name / description of the variable at index 0, and then the variable value.
        /// </summary>
        /// <param name="df">The device file being edited.</param>
        /// <returns>A collection of cells that define the variable rows of the grid.</returns>
        public IEnumerable<IEnumerable<IGridCell>> GetGridCells(DeviceFile df)
        {
            // add empty cells for each variable
            return df.Configuration.Select(v => GetCellsForVariable(v, Enumerable.Empty<DeviceDescriptor>(), df.Configuration));
        }
    
        private int GetIndexOfMatchingConfigCollection(List<TypedControlItem<IEnumerable<ConfigValue>>> config, IEnumerable<DeviceDescriptor> devices,
            ConfigurationCollection deviceFileConfig)
        {
            // If the devices already have values set, preselect them
            if (AllDevicesHaveConfigValues(devices, out IEnumerable<IEnumerable<ConfigValue>> existingConfig))
            {
                for (int i = 0; i < config.Count; i++)
                {
                    // For each set of values that might be needed
                    if (existingConfig.All(c => ConfigValuesEqual(config[i].Tag, c)))
                    {
                        // The first set that equals every device's existing values wins, so with
                        // several devices a set is only preselected when all of them hold the same
                        // values.
                        return i;
                    }
                }
            }
            else
            {
                //See if any of the devices have a part specific default
                string partNum = devices
                    .Select(d => GetPartSpecificDefault(d, deviceFileConfig).defaultName)
                    .UniqueOrDefault();
    
                //Use the name of the part number, as a default that has a matching name will have been added
                if (!string.IsNullOrEmpty(partNum))
                {
                    // Combo labels for part numbers may carry a bracketed suffix, e.g. "ABC123
                    // (rev B)"; stripping it leaves "ABC123", which is compared with the matched
                    // part number. FindIndex gives -1 when no label matches.
                    return config
                        .FindIndex(c => RemoveReference(c.ToString()) == partNum);
                }
            }
    
            // Reached when the devices have values but no offered set matches them all, or when
            // they have no values and no single part-specific default applies to all of them.
            return -1;
        }
    
        private bool AllDevicesHaveConfigValues(IEnumerable<DeviceDescriptor> devices, out IEnumerable<IEnumerable<ConfigValue>> existingConfig)
        {
            // Lazy: each later enumeration queries QueryConfig again, so the out value is
            // re-evaluated on every use by the caller.
            existingConfig = devices.Select(QueryConfig.GetConfigValues);
            // An empty device list yields false, so the part-number branch is used instead.
            return existingConfig.Any() && existingConfig.All(c => c.Any());
        }
    
        /// <summary>
        /// Get a default set of in/out values for a device.
        /// This will take the in/out values from the Bom, which requires the device file be part of a project.
        /// </summary>
        /// <param name="configCollection">The in/out values for the board.</param>
        /// <param name="device">The device the file refers to.</param>
        /// <returns>The default set of in/out values.</returns>
        public ConfigValueCollection GetDefaultConfigFromBom(ConfigurationCollection configCollection, DeviceDescriptor device)
        {
            // Part-specific values are added before the general defaults so a key already taken by
            // the part set is skipped in the loop below, giving the part set precedence.
            ConfigValueCollection result = new ConfigValueCollection();
            IEnumerable<ConfigValue> defaultSet = configCollection.GetDefaults();
            var (matchingDefault, defaultName) = GetPartSpecificDefault(device, configCollection);
    
            //Add the part specific defaults first, as they take precedence over the default set
            StringKeyCollection<ConfigValue> configMatchingVariableOrder = new StringKeyCollection<ConfigValue>();
            if (matchingDefault != null)
            {
                // Defaults are stored without a device, so each value is re-bound to this device's
                // reference before it is added.
                IEnumerable<ConfigValue> updatedReferences = matchingDefault.DefaultValues.Select(dv => dv.WithReference(device.Reference));
                configMatchingVariableOrder.AddRange(updatedReferences);
            }
    
            foreach (ConfigValue cv in defaultSet)
            {
                if (!configMatchingVariableOrder.ContainsKey(cv.Key))
                {
                    configMatchingVariableOrder.Add(cv.WithReference(device.Reference));
                }
            }
    
            // The device file is recorded before the config values for the same reference.
            result.UpdateDeviceFile(device.Reference, configCollection);
            result.UpdateDeviceConfig(device.Reference, configMatchingVariableOrder);
    
            return result;
        }
    
        private (PartSpecificDefaultsSet matchingGroup, string defaultName) GetPartSpecificDefault(DeviceDescriptor device, ConfigurationCollection collection)
        {
            // Without BOM data no part can be matched; the empty name keeps callers' IsNullOrEmpty
            // checks working.
            if (!m_bomController.HasBomInformationInProject())
            {
                return (null, "");
            }
    
            string bomDescription = m_bomController.GetDeviceBomDescription(device);
            string bomValue = m_bomController.GetDeviceBomValue(device);
            string bomPartNum = m_bomController.GetDeviceBomPartNumber(device);
    
            // Sets are tried in collection order and the first set with any matching part number
            // wins, even if a later set would match more closely.
            foreach (PartSpecificDefaultsSet defaultsSet in collection.PartSpecificDefaults)
            {
                //Check for matching part number, falling back to description and then value if it fails
                string matchingPartNum = defaultsSet.PartNumbers.Keys
                    .FirstOrDefault(pn =>
                        (Matches(bomValue, pn) || Matches(bomDescription, pn) || Matches(bomPartNum, pn)));
    
                if (matchingPartNum != null)
                {
                    return (defaultsSet, matchingPartNum);
                }
            }
    
            return (null, "");
        }
    
        private IEnumerable<TypedControlItem<IEnumerable<ConfigValue>>> GetDefaultSettings(ConfigurationCollection configCollection, IEnumerable<DeviceDescriptor> devicesUsingFile,
            IEnumerable<DeviceDescriptor> devicesBeingConfigured)
        {
            IEnumerable<ConfigValue> defaultSet = configCollection.GetDefaults();
    
            // The "Default" entry is offered only when the configuration defines at least one
            // default value.
            if (defaultSet.Any())
            {
                // add default settings
                yield return new TypedControlItem<IEnumerable<ConfigValue>>("Default", defaultSet, null);
            }
    
            // add existing values for each device
            List<TypedControlItem<IEnumerable<ConfigValue>>> existingValues = new List<TypedControlItem<IEnumerable<ConfigValue>>>();
            foreach (DeviceDescriptor device in devicesUsingFile)
            {
                // Devices currently being edited are excluded, so their own values are never
                // offered as a source to copy from.
                if (!devicesBeingConfigured.Any(desc => desc.Equals(device)))
                {
                    IEnumerable<ConfigValue> configValues = QueryConfig.GetConfigValues(device);
                    // Only values whose variable still exists in this configuration and whose
                    // stored kind matches the variable's base type are kept; values left over from
                    // an older or different layout are dropped.
                    IEnumerable<ConfigValue> matchingExistingConfigValues = configValues
                        .Select(cv => (cv, match: configCollection[cv.VariableName]))
                        .Where(b => b.match != null &&
                            ((b.match.Type.BaseType == VariableType.Integer && b.cv is IntegerConfigValue) ||
                             (b.match.Type.BaseType == VariableType.String && b.cv is StringConfigValue)))
                        .Select(b => b.cv);
    
                    if (matchingExistingConfigValues.Any())
                    {
                        // Devices with equal value sets share one entry: the old entry is replaced
                        // with one whose label lists both devices, e.g. "Same as A" becomes "Same
                        // as A, B".
                        TypedControlItem<IEnumerable<ConfigValue>> existingConfig = existingValues.FirstOrDefault(entry => ConfigValuesEqual(entry.Tag, matchingExistingConfigValues));
                        if (existingConfig != null)
                        {
                            string deviceName = existingConfig.ToString();
                            existingValues.Remove(existingConfig);
                            existingValues.Add(new TypedControlItem<IEnumerable<ConfigValue>>(deviceName + ", " + m_queryDeviceController.DisplayName(device),
                                matchingExistingConfigValues));
                        }
                        else
                        {
                            existingValues.Add(new TypedControlItem<IEnumerable<ConfigValue>>("Same as " + m_queryDeviceController.DisplayName(device),
                                matchingExistingConfigValues));
                        }
                    }
                }
            }
    
            foreach (TypedControlItem<IEnumerable<ConfigValue>> value in existingValues)
            {
                yield return value;
            }
    
            // add predefined values for each device found in the bom, if present
            foreach (PartSpecificDefaultsSet defaultsSet in configCollection.PartSpecificDefaults)
            {
                // Values are collected in the configuration's variable order, not the order stored
                // in the defaults set; variables with no default in this set are omitted.
                List<ConfigValue> defaultValues = configCollection.Select(variable => (variable, matchingDefault: defaultsSet.DefaultValues[variable.Name])).Where(b => b.matchingDefault != null).Select(b => b.matchingDefault).ToList();
                List<string> preferredLabels = new List<string>();
                foreach (KeyValuePair<string, string> keyPair in defaultsSet.PartNumbers.OrderBy(x => x.Key))
                {
                    if (!string.IsNullOrEmpty(keyPair.Value))
                    {
                        // A part number with a note is shown as "Part (note)"; RemoveReference
                        // relies on this format to recover the part number.
                        preferredLabels.Add(keyPair.Key + " (" + keyPair.Value + ")");
                    }
                    else
                    {
                        preferredLabels.Add(keyPair.Key);
                    }
                }
    
                // Every part number in a set gets its own entry, all sharing the same value list.
                foreach (string newLabel in preferredLabels)
                {
                    yield return new TypedControlItem<IEnumerable<ConfigValue>>(newLabel, defaultValues);
                }
            }
        }
    
        private bool ConfigValuesEqual(IEnumerable<ConfigValue> configValueSet1, IEnumerable<ConfigValue> configValueSet2)
        {
            // Counts are compared first because the loop below only checks that each item of the
            // first set has a match in the second; with equal counts and unique names this makes
            // the comparison symmetric.
            if (configValueSet1.Count() != configValueSet2.Count())
            {
                return false;
            }
            foreach (var cv1 in configValueSet1)
            {
                //all values in configValueSet1 must match in configValueSet2
                //check for identical name and slightly looser value match
                if (!configValueSet2.Any(cv2 => { return cv1.VariableName == cv2.VariableName && OutputFormatEquals(cv1.OutputFormat, cv2.OutputFormat); }))
                {
                    return false;
                }
            }
            return true;
        }
    
        private bool OutputFormatEquals(string first, string second)
        {
            //this null checks are unnecessary, could just call futher down with a.Equals(b),
            //but setting it out like this is more clearer for anyone maintaining this
            if (first == second)
            {
                return true;
            }
            if (first == null || second == null)
            {
                return false;
            }
    
            //equal, but different types, e.g. "0x5" and "5"
            if (IntValue.TryParseString(first, out IntValue firstValue) && IntValue.TryParseString(second, out IntValue secondValue) && firstValue.Value == secondValue.Value)
            {
                return true;
            }
            return false;
        }
    
        private IEnumerable<IGridCell> GetSetValuesRow(List<TypedControlItem<IEnumerable<ConfigValue>>> defaultConfigForCombo, int deviceCount, int selectedIndex)
        {
            // With nothing to offer, the row holds a single null cell, so the row still exists and
            // later rows keep their positions.
            if (defaultConfigForCombo.Count != 0) //if there's anything to combo in it
            {
    
                //Select a value text
                GridCellTextBox suggestValueTextBox = new GridCellTextBox()
                {
                    Text = "Select a set of values to use:",
                    ReadOnly = true,
                    Unselectable = true,
                    EditableMode = EditableMode.None
                };
                yield return suggestValueTextBox;
    
                //When there are a series of default values, you can select them via a combo box
                GridCellComboBox<TypedControlItem<IEnumerable<ConfigValue>>> comboBox = new GridCellComboBox<TypedControlItem<IEnumerable<ConfigValue>>>(defaultConfigForCombo)
                {
                    AllowNull = true,
                    SelectedIndex = selectedIndex,
                    ColumnSpan = deviceCount,
                    AutoCompleteMode = AutoCompleteMode.None,
                    DropDownStyle = ComboBoxStyle.DropDown,
                    DisallowTypingCustomValues = true
                };
                yield return comboBox;
    
                //The column spans take care of the spacing
                for (int i = 0; i < deviceCount - 1; ++i)
                {
                    yield return null;
                }
                
                yield return new GridCellButton() { Text = "Apply" };
            }
            else
            {
                yield return null;
            }
        }
    
        private IEnumerable<IGridCell> GetHeaderRow(IEnumerable<DeviceDescriptor> devices, int deviceCount)
        {
            // A single device's value cell spans two columns, so no header row (and no "All"
            // column) is produced.
            if (deviceCount == 1)
            {
                // No column header is required when editing a single device
                yield break;
            }
    
            // Blank header above the description column keeps device headers aligned with their
            // value cells.
            yield return new GridCellColumnHeader();
            foreach (DeviceDescriptor device in devices)
            {
                yield return new GridCellColumnHeader()
                {
                    Text = m_queryDeviceController.DisplayName(device),
                    Tag = device,
                    MinimalWidth = 60,
                    ColumnSpan = 1
                };
            }
    
            // Heads the extra column that CreateCells adds when more than one device is edited.
            yield return new GridCellColumnHeader()
            {
                Text = "All",
                MinimalWidth = 60
            };
        }
    
        private IEnumerable<IGridCell> GetCellsForVariable(Variable currentVariable, IEnumerable<DeviceDescriptor> devices, ConfigurationCollection configCollection)
        {
            // therefore description in column 0 and the controls are in all the indices after
            List<IGridCell> cells = new List<IGridCell>() { new GridCellTextBox() { Text = currentVariable.Description, Tag = currentVariable, ReadOnly = true } };
    
            //Cells for this row identified by our cell creator visitor
            CreateGridCellRowVisitor visitor = new CreateGridCellRowVisitor(QueryConfig, devices, currentVariable, configCollection, this);
    
            //See class below for implementation
            currentVariable.Accept(visitor);
    
            cells.AddRange(visitor.GetCells());
            return cells;
        }
    
        private static ConfigValue CreateEmptyConfigValue<T>(DeviceDescriptor device, Variable variable)
        {
            // Enum variables store the same value kind as their plain counterparts: string enums
            // as strings, integer enums as integers.
            if (typeof(T) == typeof(string) || typeof(T) == typeof(EnumMember<string>))
            {
                return new StringConfigValue(device.Reference, variable.Name, string.Empty);
            }
            if (typeof(T) == typeof(IntValue) || typeof(T) == typeof(EnumMember<IntValue>))
            {
                return IntegerConfigValue.EmptyIntegerConfigValue(device.Reference, variable.Name);
            }
            // Any other type argument has no empty value; callers receive null after the trace
            // failure.
            Trace.Fail("Invalid config value type");
            return null;
        }
    
        /// <summary>
        /// Trims the bracketed text and anything after it from a combo box label, leaving the part number at the start.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static string RemoveReference(string name) => name.Split('(', ')').First().Trim();

        /// <summary>
        /// Checks whether the input contains the pattern as literal text, ignoring case.
        /// </summary>
        internal static bool Matches(string input, string pattern) => Regex.IsMatch(input, Regex.Escape(pattern), RegexOptions.IgnoreCase);
    
        /// <summary>
        /// Needed to seperate logic of DeviceConfigurationController from our GridCell generating code,
        /// which for MANY types of config values is rather complex.
        /// 
        /// The purpose of this class is to encapuslate this functionality, so that
        /// DeviceConfigurationController.GetCellsForVariable, which is responsible for converting
        /// a variable, and its pre-existing values into GridCell's, can take a slightly more high level approach.
        /// </summary>
        private class CreateGridCellRowVisitor : IVariableListVisitor
        {
            private readonly IEnumerable<DeviceDescriptor> m_devices;
            private readonly IQueryConfigValue m_queryConfigController;
            private readonly IDeviceConfigurationController m_deviceConfigController;
            private readonly Variable m_variable;
            private readonly ConfigurationCollection m_configCollection;
            private readonly int m_deviceCount;
            private readonly List<IGridCell> m_gridCells = new List<IGridCell>();

            /// <summary> Associate a ConfigValue to a DeviceDescriptor, by finding the right one given a variable and a set of devices </summary>
            private Dictionary<DeviceDescriptor, ConfigValue> FindMatchingConfigValues()
            {
                // An existing value for the device takes precedence; the BOM-derived default is
                // only consulted when none is stored. Devices with neither get no entry.
                Dictionary<DeviceDescriptor, ConfigValue> result = new Dictionary<DeviceDescriptor, ConfigValue>();
                foreach (DeviceDescriptor device in m_devices)
                {
                    IEnumerable<ConfigValue> deviceConfigValues = m_queryConfigController.GetConfigValues(device);
                    ConfigValue existingVariableValue = deviceConfigValues.FirstOrDefault(c => c.VariableName == m_variable.Name);
                    //Find a match from the default values for the whole device file
                    if (existingVariableValue == null)
                    {
                        // Builds the whole default collection for the device just to pick one
                        // variable, once per device per variable.
                        ConfigValue bomDefault = m_deviceConfigController.GetDefaultConfigFromBom(m_configCollection, device).FirstOrDefault(c => c.VariableName == m_variable.Name);
                        if(bomDefault != null)
                            result.Add(device, bomDefault);
                    }
                    else
                        result.Add(device, existingVariableValue);
                }
                return result;
            }
    
            public CreateGridCellRowVisitor(IQueryConfigValue queryConfigController,
                IEnumerable<DeviceDescriptor> devices,
                Variable variable,
                ConfigurationCollection configCollection,
                IDeviceConfigurationController configController)
            {
                m_queryConfigController = queryConfigController;
                m_devices = devices;
                m_variable = variable;
                // Counted once here since CreateCells branches on it repeatedly.
                m_deviceCount = devices.Count();
                m_configCollection = configCollection;
                m_deviceConfigController = configController;
            }
    
            public IEnumerable<IGridCell> GetCells()
            {
                return m_gridCells;
            }
    
            /// <summary> Bool special visitor: It's capable of making a check box for our given variable </summary>
            public void VisitBoolean(Variable variable)
            {
                CreateCells<IntValue>(
                    variable,
                    configValue => new GridCellCheckBox() {
                        Checked = !(configValue as IntegerConfigValue)?.IsZero, 
                        CheckBoxAlignment = DevAge.Drawing.ContentAlignment.MiddleRight
                    }
                );
            }
    
            /// <summary> Filename special visitor: It's capable of making a browser control for our given variable </summary>
            public void VisitFileName(Variable variable)
            {
                CreateCells<string>(
                        variable,
                        configValue => new GridCellFileSelector()
                        {
                            FileName = (configValue as StringConfigValue)?.Value
                        }
                    );
            }
    
    
            /// <summary> Integer generic visitor: It's capable of making cells for integer numbers with no parameters </summary>
            public void VisitInteger(Variable variable)
            {
                CreateCells<IntValue>(
                        variable,
                        configValue => new GridCellIntegerTextBox()
                        {
                            Value = (configValue as IntegerConfigValue)?.OutputFormat
                        }
                    );
            }
    
            /// <summary> Interger enum visitor: It's capable of making combo boxes for integer number enums. </summary>
            public void VisitIntegerEnum(Variable variable, IntegerEnumVariableType type)
            {
                IEnumerable<EnumMember<IntValue>> comboBoxEntries = type.Members.Select(member => member);
    
                CreateCells<EnumMember<IntValue>>(
                    variable,
                    configValue =>
                    {
                        //Left align, allow no selected value
                        GridCellComboBox<EnumMember<IntValue>> comboBox = GridCellComboBox.Create(comboBoxEntries);
                        // -1 with AllowNull shows an empty combo for an unset value or one not
                        // among the enum members.
                        comboBox.SelectedIndex = -1;
                        comboBox.AllowNull = true;
    
                        //Set the selected value, if config value is set
                        if (configValue is IntegerConfigValue integerConfigValue)
                        {
                            IntValue valueToFind = integerConfigValue.GetValue();
                            EnumMember<IntValue> toFind = comboBoxEntries.FirstOrDefault(val => val.Value.Equals(valueToFind));
                            if (toFind != null)
                            {
                                // The index is taken from the combo's own entry list, which is
                                // assumed to hold the same members as comboBoxEntries.
                                comboBox.SelectedIndex = comboBox.Entries.ToList().IndexOf(toFind);
                            }
                        }
                        return comboBox;
                    }
                );            
            }
    
            /// <summary> String generic visitor: It's capable of making cells for string values with no parameters </summary>
            public void VisitString(Variable variable)
            {
                CreateCells<string>(
                        variable,
                        configValue => new GridCellTextBox()
                        {
                            Text = (configValue as StringConfigValue)?.Value
                        }
                    );
            }
            
            /// <summary> String enum visitor: It's capable of making combo boxes for string enums. </summary>
            public void VisitStringEnum(Variable variable, StringEnumVariableType type)
            {
                IEnumerable<EnumMember<string>> comboBoxEntries = type.Members.Select(member => member);
    
                CreateCells<EnumMember<string>>(
                    variable, 
                    configValue =>
                    {
                        GridCellComboBox<EnumMember<string>> comboBox = GridCellComboBox.Create(comboBoxEntries); //left align
                        comboBox.SelectedIndex = -1; //disable selection
                        comboBox.AllowNull = true;
                        if (configValue is StringConfigValue stringConfigValue)
                        {
                            string valueToFind = stringConfigValue.Value;
                            // String enum members match only on exact, case-sensitive value.
                            EnumMember<string> toFind = comboBoxEntries.FirstOrDefault(stringValue => stringValue.Value.Equals(valueToFind));
                            if (toFind != null)
                            {
                                comboBox.SelectedIndex = comboBox.Entries.ToList().IndexOf(toFind);
                            }
                        }
                        return comboBox;
                    }
                );
            }
    
            /// <summary> Create cells: The helper function that does most of our legwork for each case </summary>
            private void CreateCells<T>(Variable variable, Func<ConfigValue, GridCellBase> constructor)
            {
                //Find values
                Dictionary<DeviceDescriptor, ConfigValue> matchingConfigValues = FindMatchingConfigValues();
                
                //-- Make and store some cells --
    
                //Make one empty for when it has no pre-existing values
                if (m_deviceCount == 0)
                {
                    // With no devices, one cell is created whose tag is bound to an empty device
                    // descriptor, giving the device-file-only grid a single value column.
                    GridCellBase firstCell = constructor(null);
                    firstCell.Tag = CreateEmptyConfigValue<T>(new DeviceDescriptor("", ""), variable);
    
                    m_gridCells.Add(firstCell);
                }
    
                //Make one for each device bringing in the right matching values
                foreach (DeviceDescriptor device in m_devices)
                {
                    matchingConfigValues.TryGetValue(device, out ConfigValue default_);
                    GridCellBase cell = constructor(default_);
                    
                    // Every cell carries a config value in its Tag; existing values are cloned so
                    // edits in the grid do not change the stored or shared instance.
                    if (default_ == null)
                        cell.Tag = CreateEmptyConfigValue<T>(device, variable);
                    else
                        cell.Tag = default_.Clone();
                    
                    //Set the column span if it's the only cell
                    if (m_deviceCount == 1)
                        cell.ColumnSpan = 2;
    
                    m_gridCells.Add(cell);
    
                    //Add an empty cell to all row if only one device, as we're in a one column table
                    if (m_deviceCount == 1)
                        m_gridCells.Add(null);
                }
    
                //Build an about all column for copy-all-over functionality
                if (m_deviceCount > 1)
                    m_gridCells.Add(constructor(null));
            }
        }
    }
}
