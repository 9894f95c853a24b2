/*
 * Turns a device-list string into an inclusive range of positions in a JTAG chain, stored as first
 * and last chain-order indices. Parse takes either the range form "A..B" or a comma list, while
 * ParseSingleDevice accepts exactly one name, and both first run CheckLists, which demands a
 * non-null string and a complete chain. Each name goes through FindDevice, which resolves it with
 * CircuitReferenceParser and the adapter into a chain index, or reports it skipped when
 * missing-JTAG errors are suppressed for it. Any skipped device turns the whole result into -1..-1
 * and sets MissingJtagErrorsSuppressed. Scan order is chain order counted from the opposite end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Compilation;

namespace MELMELIA.XJEase {
    public class DeviceRangeParser {
        private static readonly string[] RangeSeparators = new string[] { ".." };
        private static readonly char[] ListSeparators = { ',' };

        private readonly ICircuitQueryAdapter m_adapter;
        private readonly CircuitReferenceParser m_itemParser;

        /// <summary>
        /// Null unless the adapter reported a complete chain at construction; CheckLists refuses to
        /// parse while the chain is incomplete.
        /// </summary>
        private readonly List<JtagDeviceDescriptor> m_chainOrder;
        
        /// <summary>
        /// Written only by SetRange, so after a parse the first index is never greater than the
        /// last; both are -1 when a device was skipped.
        /// </summary>
        private int m_firstDevice;
        private int m_lastDevice;

        [CanBeNull]
        public JtagDeviceDescriptor this[int index] => index < 0 || index >= m_chainOrder.Count ? null : m_chainOrder[index];

        public IEnumerable<JtagDeviceDescriptor> AllDevicesInRange {
            get {
                // Yields devices in ascending chain order, both ends inclusive.
                for (int i = FirstDeviceChainOrder; i <= LastDeviceChainOrder; i++) {
                    yield return m_chainOrder[i];
                }
            }
        }

        /// <summary>
        /// Set to true by FindDevicesFromReference and never cleared back to false here.
        /// </summary>
        public bool MissingJtagErrorsSuppressed { get; private set; }

        public DeviceRangeParser(Project project) : this(new CompiletimeCircuitQueryAdapter(project)) { }

        internal DeviceRangeParser([NotNull] ICircuitQueryAdapter adapter) {
            m_adapter = adapter;
            m_itemParser = new CircuitReferenceParser(adapter);

            // The chain is read once, so later chain changes are not seen by this instance.
            if (adapter.IsChainComplete()) {
                m_chainOrder = adapter.GetChainDevices().ToList();
            }
        }

        /// <summary>
        /// First device in chain order or -1.
        /// </summary>
        public int FirstDeviceChainOrder => m_firstDevice;
        /// <summary>
        /// Last device in chain order or -1.
        /// </summary>
        public int LastDeviceChainOrder => m_lastDevice;

        /// <summary>
        /// First device in scan order or -1.
        /// </summary>
        public int FirstDeviceScanOrder => FindScanOrder(m_firstDevice);
        /// <summary>
        /// Last device in scan order or -1.
        /// </summary>
        public int LastDeviceScanOrder => FindScanOrder(m_lastDevice);

        public void Parse([CanBeNull] string deviceList) {
            CheckLists(deviceList);

            // Any ".." selects range parsing, even when commas are also present.
            if (deviceList.Contains("..")) {
                ParseRange(deviceList);
            } else {
                ParseList(deviceList);
            }
        }

        /// <summary>
        /// Parses string into a single device.
        /// </summary>
        public void ParseSingleDevice([CanBeNull] string deviceList) {
            CheckLists(deviceList);

            // Rejects both separators so that ParseList sees exactly one name.
            if (deviceList.Contains("..") || deviceList.Contains(",")) {
                throw new ParseException("Only 1 device may be specified.");
            }

            ParseList(deviceList);
        }

        private int FindScanOrder(int chainOrder) {
            if (chainOrder < 0) {
                return -1;
            }

            // Example: in a four-device chain, chain index 0 is scan index 3 and chain index 3 is
            // scan index 0.
            return m_chainOrder.Count - chainOrder - 1;
        }

        [NotNull]
        private int FindDevice([NotNull] string reference, out bool skipped) {
            List<DeviceDescriptor> devices = FindDevicesFromReference(reference, out skipped);
            int jtagCount = devices.OfType<JtagDeviceDescriptor>().Count();
            // Ambiguity is checked before the skipped flag, so an ambiguous reference throws even
            // when errors are suppressed. Two JTAG matches, or no JTAG match among several
            // devices, is ambiguous; one JTAG device plus non-JTAG devices picks the JTAG one.
            if (jtagCount > 1 || (jtagCount == 0 && devices.Count > 1)) {
                throw new ParseException($"Ambiguous device reference: '{reference}'");
            }

            if (skipped) {
                return -1;
            }
            
            JtagDeviceDescriptor device = devices.OfType<JtagDeviceDescriptor>().FirstOrDefault();
            if (device == null) {
                throw new ParseException($"Device '{reference}' is not a JTAG device.");
            } else {
                int chainOrder = -1;
                if (m_chainOrder != null) {
                    chainOrder = m_chainOrder.IndexOf(device);
                }

                // A device outside the chain gets a more specific message when it has several
                // cores, since a core name was needed.
                if (chainOrder < 0) {
                    if (m_adapter.IsMulticoreDevice(device)) {
                        throw new ParseException($"Device '{reference}' contains multiple cores and no core name has been specified.");
                    }

                    throw new ParseException($"Device '{reference}' is not in the JTAG chain.");
                }

                return chainOrder;
            }
        }

        [NotNull, ItemNotNull]
        private List<DeviceDescriptor> FindDevicesFromReference(string reference, out bool devicesSkipped) {
            // Suppresses only when at least one core is missing and the adapter suppresses errors
            // for every missing core.
            bool ShouldSuppressErrors(ReferenceParseResult result) {
                return result.MissingCores.Any() && result.MissingCores.All(e => m_adapter.ShouldSuppressMissingJtagCoreErrors(e.Item1, e.CoreRef));
            }

            devicesSkipped = false;
            
            ReferenceParseResult result = m_itemParser.FindDevices(reference);

            List<DeviceDescriptor> allDevices = result.Devices.ToList();

            if (result.Error != null) {
                if (ShouldSuppressErrors(result)) {
                    devicesSkipped = true;
                } else {
                    throw new ParseException(result.Error);
                }
            }

            // Devices whose missing-JTAG errors the adapter suppresses are dropped, and dropping
            // any of them counts as a skip.
            List<DeviceDescriptor> keptDevices = allDevices.Where(d => !m_adapter.ShouldSuppressMissingJtagErrors(d)).ToList();
            if (keptDevices.Count != allDevices.Count) {
                devicesSkipped = true;
            }

            if (devicesSkipped) {
                MissingJtagErrorsSuppressed = true;
            }

            return keptDevices;
        }

        private void ParseRange([NotNull] string deviceList) {
            // The two parts are passed on without trimming, unlike list entries. "A..B..C" yields
            // three parts and is rejected.
            string[] range = deviceList.Split(RangeSeparators, StringSplitOptions.None);

            if (range.Length < 2) {
                throw new ParseException("Unrecognised range format.");
            }

            if (range.Length > 2) {
                throw new ParseException("Only one range of devices allowed.");
            }

            // Both ends are resolved before the skip check, so an error in either end still
            // throws.
            int start = FindDevice(range[0], out bool startSkipped);
            int end = FindDevice(range[1], out bool endSkipped);

            if (startSkipped || endSkipped) {
                SetRange(-1, -1);
            } else {
                SetRange(start, end);
            }
        }

        /// <summary>
        /// Walks the names, keeping the first resolved index as start and extending end one step at
        /// a time. Example: indices 2,3,4 give 2..4; indices 5,4 run backwards and SetRange stores
        /// 4..5.
        /// </summary>
        private void ParseList([NotNull] string deviceList) {
            string[] devices = deviceList.Split(ListSeparators);

            int start = -1;
            int end = -1;
            bool forwards = true;
            bool skipped = false;

            for (int i = 0; i < devices.Length; i++) {
                string thisDeviceName = devices[i].Trim();
                int thisDeviceNumber = FindDevice(thisDeviceName, out bool thisDeviceSkipped);

                skipped |= thisDeviceSkipped;

                if (thisDeviceSkipped) {
                    continue;
                }

                if (start == -1) {
                    start = thisDeviceNumber;
                } else {
                    if (end == -1) {
                        // Only the second device is checked for repeating the first; a later
                        // repeat fails the adjacency check instead.
                        if (thisDeviceNumber == start) {
                            throw new ParseException(string.Format("Device '{0}' specified twice.", thisDeviceName));
                        }

                        forwards = start < thisDeviceNumber;

                        // Seeding end with start makes the next check compare against the first
                        // device.
                        end = start;
                    }

                    if (forwards) {
                        if (thisDeviceNumber != end + 1) {
                            // The previous entry is quoted untrimmed and may be a skipped device.
                            throw new ParseException(string.Format("Devices '{0}' and '{1}' are not consecutive in the chain.", devices[i - 1], thisDeviceName));
                        }

                        end = thisDeviceNumber;
                    } else {
                        if (thisDeviceNumber != end - 1) {
                            throw new ParseException(string.Format("Devices '{0}' and '{1}' are not consecutive in the chain.", devices[i - 1], thisDeviceName));
                        }

                        end = thisDeviceNumber;
                    }
                }
            }

            // Skipped names were still resolved, so other errors in the list have already thrown.
            if (skipped) {
                SetRange(-1, -1);
                return;
            }

            if (start == -1) {
                throw new ParseException("No devices specified.");
            }

            // A single device gives a one-device range.
            if (end == -1) {
                end = start;
            }

            SetRange(start, end);
        }

        [ContractAnnotation("deviceList:null => halt")]
        private void CheckLists([CanBeNull] string deviceList) {
            if (deviceList == null) {
                throw new ParseException("Device not defined.");
            }

            if (!m_adapter.IsChainComplete()) {
                throw new ParseException("Chain not defined.");
            }
        }

        private void SetRange(int start, int end) {
            // Swaps reversed bounds; equal bounds give a one-device range.
            if (end > start) {
                m_firstDevice = start;
                m_lastDevice = end;
            } else {
                m_firstDevice = end;
                m_lastDevice = start;
            }
        }

    }
}
