/*
 * Builds the tree-list rows the explorer shows for one device. These are property rows (BOM data,
 * pin count, device type, note and test-specific rows), an optional busses table, a pin table, and
 * an explore tree of the device's pins. GetProperties is a lazy iterator. It clears the shared
 * warning list when enumeration starts, then yields the component properties, the busses table and
 * the pin table in that order. Building the pin table may add a warning, so Warnings is only
 * complete once the whole sequence has been enumerated. Equality, hashing and ToString all come
 * from the device descriptor.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using MELMELIA.AppsCommon.BusinessLayer.Explorer;
using MELMELIA.AppsCommon.BusinessLayer.Explorer.Components;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.Injection;
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
    [Lifetime(Lifetime.PerResolve)]
    internal class ExplorerComponent : IExplorerComponent
    {
        [NotNull]
        public DeviceDescriptor Descriptor { get; } //cannot be null

        private readonly ITestExplorerComponent m_testExplorerComponent;
        protected readonly IExplorerPinFactory m_pinFactory;
        protected readonly IQueryDeviceController m_queryDevice;
        protected readonly INetClassesController m_netClasses;
        protected readonly IQueryPinController m_queryPin;
        /// <summary>
        /// Warnings returns this live list rather than a copy, so callers see it cleared and
        /// refilled on each run of GetProperties.
        /// </summary>
        protected readonly List<string> m_warnings;

        /// <summary>
        /// Looked up again on every access and may be null; GetCommonComponentProperties checks for
        /// that before reading BOM data.
        /// </summary>
        protected NCComponent Component
        {
            get
            {
                return m_netClasses.GetNCComponent(Descriptor);
            }
        }

        public ExplorerComponent([NotNull] DeviceDescriptor device, [NotNull] IExplorerPinFactory pinFactory,
            [NotNull] IQueryDeviceController queryDevice, [NotNull] INetClassesController netClasses,
            IQueryPinController queryPin,
            ITestExplorerComponent testExplorerComponent)
        {
            Descriptor = device;
            m_pinFactory = pinFactory;
            m_queryDevice = queryDevice;
            m_netClasses = netClasses;
            m_queryPin = queryPin;
            m_testExplorerComponent = testExplorerComponent;
            m_warnings = new List<string>();
        }

        //Methods
        public IEnumerable<TreeListComboRow> GetProperties(IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services)
        {
            // Because this is an iterator, the clear runs when the caller first enumerates the
            // result, not when GetProperties is called.
            m_warnings.Clear();

            foreach (var row in GetComponentProperties(false, pinChain))
            {
                yield return row;
            }
            // The test component may have no busses table for this device; a null result is
            // skipped rather than yielded.
            var busses = m_testExplorerComponent.GetBussesTable(pinChain, Descriptor, services.PinAccess);
            if (busses != null)
            {
                yield return busses;
            }
            // The pin table comes last, so its warning is added only after every earlier row has
            // been consumed.
            yield return GetPinTree(pinChain, services);
        }

        public string PropertiesDisplayName
        {
            get
            {
                return $@"Device: {m_queryDevice.DisplayName(Descriptor)}";
            }
        }

        /// <summary>
        /// By default Pin List is sorted ascending on column 0 and expanded, BOM Details is
        /// expanded and not sortable, and JTAG Properties is collapsed. Test-component entries are
        /// appended after these.
        /// </summary>
        public virtual ExpandAndSortDataCollection GetPropertiesDefaultState()
        {
            var defaultSettings = new List<ExpandAndSortData>
            {
                new ExpandAndSortData("Pin List") {Ascending = true, CanSort = true, Column = 0, ItemExpanded = true},
                new ExpandAndSortData("BOM Details") {CanSort = false, ItemExpanded = true},
                new ExpandAndSortData("JTAG Properties") {CanSort = false, ItemExpanded = false}
            };

            //append test components settings
            return new ExpandAndSortDataCollection(defaultSettings.Concat(m_testExplorerComponent.GetPropertiesDefaultState(Descriptor)));
        }

        public bool ExistsInCircuit()
        {
            return m_queryDevice.DeviceExistsInCircuit(Descriptor);
        }

        //used by the chain
        public virtual ChainLinkType LinkType
        {
            get
            {
                return ChainLinkType.Component;
            }
        }

        /// <summary>
        /// A plain component has no logic block elements, so it reports a count of zero and an
        /// empty list.
        /// </summary>
        public IList<TreeListComboRow> GetLogicBlockElements(IEnumerable<PinDescriptor> pinChain, out int blockCount)
        {
            blockCount = 0;
            return new List<TreeListComboRow>();
        }

        /// <summary>
        /// It has no connection elements either, so the count is zero and the sequence is empty.
        /// </summary>
        public IEnumerable<TreeListComboRow> GetConnectionElements(IEnumerable<PinDescriptor> pinChain, out int connectionCount)
        {
            connectionCount = 0;
            return Enumerable.Empty<TreeListComboRow>();
        }

        public IEnumerable<TreeListComboRow> GetExploreElements(IEnumerable<PinDescriptor> pinChain, bool netFirst)
        {
            // Pins are ordered with PinDescriptorComparer before rows are built, so the initial
            // order is fixed whatever order the query returns.
            var pins = m_queryDevice.GetPinsOnDevice(Descriptor).OrderBy(p => p, PinDescriptorComparer.Instance);

            string displayName = m_queryDevice.DisplayName(Descriptor);
            var tree = new TreeListComboTable(displayName, displayName)
            {
                Tag = this,
                ExpandedHeaderFontBold = false
            };

            tree.ColumnSorters[0] = PinComparer.Instance;
            // Passing false makes each row show the raw pin key instead of the query display name.
            GetPinNodes(pins, false, pinChain).ForEach(n => tree.AddTableRow(n));

            yield return tree;
        }

        public List<string> Warnings
        {
            get { return m_warnings; }
        }

        /// <summary>
        /// The isSummary flag is not read here; it is only part of the virtual signature that
        /// subclasses override.
        /// </summary>
        public virtual IEnumerable<TreeListComboRow> GetComponentProperties(bool isSummary, IEnumerable<PinDescriptor> pinChain)
        {
            foreach (var prop in GetCommonComponentProperties())
            {
                yield return prop;
            }

            foreach (var testProp in m_testExplorerComponent.GetTestSpecificComponentSummaryNodes(pinChain, Descriptor))
            {
                yield return testProp;
            }
        }

        protected IEnumerable<TreeListComboRow> GetCommonComponentProperties()
        {
            NCComponent ncComp = Component;
            if (ncComp == null)
            {
                yield break;
            }

            BomFieldDataCollection bomFields = ncComp.Bom.BomFieldData;
            string valueOutput = ncComp.Bom.ValueOutput;

            // When there are more than two BOM fields, they are grouped in a "BOM Details" table;
            // otherwise they become top-level rows. For example, three fields give one table with
            // three rows, and two fields give two separate rows.
            if (bomFields.Count > 2)
            {
                var bomTable = new TreeListComboTable("BOM Details", "BOM Details")
                {
                    ExpandedTableColumnNames = new[] { "BOM Field", "Value" }
                };
                foreach (var bom in bomFields)
                {
                    // Fields whose data type is Value show the BOM's ValueOutput instead of the
                    // field's stored value.
                    if (bom.Field.DataType == BomDataType.Value)
                    {
                        bomTable.AddTableRow(new TreeListComboRow("BOM " + bom.Field.Name, valueOutput));
                    }
                    else
                    {
                        bomTable.AddTableRow(new TreeListComboRow("BOM " + bom.Field.Name, bom.Value));
                    }
                }
                yield return bomTable;
            }
            else
            {
                foreach (var bom in bomFields)
                {
                    if (bom.Field.DataType == BomDataType.Value)
                    {
                        yield return new TreeListComboRow("BOM " + bom.Field.Name, valueOutput);
                    }
                    else
                    {
                        // In the flat form, the label of a non-Value field comes from its data
                        // type's output format, not from the field name.
                        yield return new TreeListComboRow("BOM " + bom.Field.DataType.GetOutputFormat(), bom.Value);
                    }
                }
            }

            yield return new TreeListComboRow("Number of Pins", ncComp.Pins.Count.ToString());
            yield return new TreeListComboRow("Device Type", ncComp.ComponentType.GetName());

            string note = m_queryDevice.DeviceNote(Descriptor);
            // When the note is an empty string, no Note row is produced.
            if (note != string.Empty)
            {
                yield return new TreeListComboRow("Note", note);
            }
        }

        /// <summary>
        /// Builds a single Pin List table with one row per device pin, each produced by a pin
        /// object from the factory. Column 0 sorts with PinComparer. If one or more pins report
        /// warnings, exactly one device-level warning is added, no matter how many pins reported
        /// them.
        /// </summary>
        protected virtual TreeListComboRow GetPinTree(IEnumerable<PinDescriptor> pinChain, GetPropertiesServices services)
        {
            var tableBuilder = new TreeListComboTable("Pin List", "Pin List")
            {
                 ExpandedTableColumnNames = new[] { "Pin Number", "Net", "Access", "Disable Value", "Busses", "Net Disable Value", "Other Busses on Net" }
            };
            var pinTree = tableBuilder;
            pinTree.ColumnSorters[0] = PinComparer.Instance;

            //Get all the device pins
            var pins = m_queryDevice.GetPinsOnDevice(Descriptor);
            bool foundError = false;
            foreach(var pin in pins)
            {
                //add a pin node to the browser tree
                var node = m_pinFactory.Create(pin);
                pinTree.AddTableRow(node.GetPropertiesForDisplayOnNonJtagDevice(pinChain, services));
                if (node.Warnings.Count > 0)
                {
                    foundError = true;
                }
            }
            if (foundError)
            {
                m_warnings.Add("Problems detected analysing logic on this device. JTAG Access displayed may not be correct.");
            }
            return pinTree;
        }

        private IEnumerable<TreeListComboRow> GetPinNodes(IEnumerable<PinDescriptor> pins, bool showFullName, IEnumerable<PinDescriptor> pinChain )
        {
            //get all the pin info.
            foreach (var pin in pins)
            {
                // The full display name comes from the pin query; otherwise the short pin key is
                // used.
                string displayName = showFullName ? m_queryPin.DisplayName(pin) : pin.PinKey;
                // Each row carries a freshly created explorer pin in Tag. Pins already in the
                // current chain are dimmed.
                yield return new TreeListComboRow(displayName)
                {
                    Name = displayName,
                    Tag = m_pinFactory.Create(pin),
                    DimItem = pinChain.Contains(pin)
                };
            }
        }

        /// <summary>
        /// Equal only to another ExplorerComponent (or a subclass) with an equal descriptor. This
        /// matches GetHashCode, which also uses only the descriptor.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ExplorerComponent;
            return other != null && Descriptor.Equals(other.Descriptor);
        }

        public override int GetHashCode()
        {
            return Descriptor.GetHashCode();
        }

        public override string ToString()
        {
            return Descriptor.ToString();
        }
    }
}
