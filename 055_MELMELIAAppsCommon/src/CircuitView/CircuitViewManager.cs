/*
 * Routes requests to show circuit nets, pins and components to plugins obtained from a
 * variant-aware provider, and builds right-click menus from what those plugins contribute. Each
 * entry point parses a descriptor string through OutputHtml and checks every parsed item against
 * the circuit captured from project state at construction. It then either picks one viewer by a
 * fixed preference or merges every plugin's menu items into one strip. The preference is Layout if
 * it can show any item, then Explorer for a single item, otherwise the first item Schematic can
 * show. HandleUrl dispatches link URLs by scheme into these same paths.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.Plugins;
using MELMELIA.Common.ProjectState;
using MELMELIA.Controls.Threading;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.CircuitView
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    [Lifetime(Lifetime.MatchingScope, MinimumLifetimeScope = LifetimeScope.Project)]
    internal class CircuitViewManager : ICircuitViewManager
    {
        private readonly IUiInvoker m_uiInvoker;
        /// <summary>
        /// Circuit taken once from the project state in the constructor; every existence check
        /// below searches this instance.
        /// </summary>
        private readonly NCCircuit m_circuit;
        private readonly string m_projectPath;
        private readonly IVariantAwarePluginProvider m_pluginProvider;
        /// <summary>
        /// Each plugin property reads the provider on every access instead of caching it, so
        /// whatever plugin the provider returns at call time is used.
        /// </summary>
        private IAnalyserPlugin Analyser => m_pluginProvider.Analyser;
        private IExplorerPlugin Explorer => m_pluginProvider.Explorer;
        private ILayoutPlugin Layout => m_pluginProvider.Layout;
        private ISchematicPlugin Schematic => m_pluginProvider.Schematic;
        /// <summary>
        /// The fixed order Explorer, Analyser, Schematic, Layout sets the order of the sections in
        /// every context menu built below.
        /// </summary>
        private IEnumerable<IPlugin> Plugins
        {
            get
            {
                yield return Explorer;
                yield return Analyser;
                yield return Schematic;
                yield return Layout;
            }
        }

        public string ProjectPath => m_projectPath;

        /// <summary>
        /// Passes straight through to the plugin provider; this class keeps no copy of the flag.
        /// </summary>
        public bool ViewInCurrentVariant
        {
            get => m_pluginProvider.ViewInCurrentVariant;
            set => m_pluginProvider.ViewInCurrentVariant = value;
        }

        public CircuitViewManager(IProjectState projectState, IUiInvoker uiInvoker, IVariantAwarePluginProvider pluginProvider)
        {
            m_uiInvoker = uiInvoker;
            m_circuit = projectState.Preamble.NCCircuit;
            m_projectPath = projectState.ProjectPath;
            m_pluginProvider = pluginProvider;
        }

        /// <summary>
        /// Returns Success false with a null Error when the text parses to no nets or when no
        /// plugin can show any of them. When a net is missing from the circuit, Success is true and
        /// Error names that net, so callers must check Error as well as Success.
        /// </summary>
        public (bool Success, Error Error) GotoNet(string netDescription)
        {
            Error error = null;

            // Parse
            List<NetDescriptor> nets = ParseNetNames(netDescription);
            if (nets.Count == 0)
            {
                return (false, error);
            }

            // Check everything exists
            if (!CheckNetsInCircuit(nets, out error))
            {
                return (true, error);
            }

            // Layout is chosen if it can show at least one net, and it then receives the whole
            // list. This call is made directly, while the Explorer and Schematic branches post
            // theirs through the UI invoker.
            if (nets.Any(n => Layout.IsNetViewable(n)))
            {
                // Open in Layout
                Layout.ViewNets(nets, false);
                return (true, error);
            }

            // Just one net? We can open that in the Explorer too.
            if (nets.Count == 1 && Explorer.IsNetViewable(nets[0]))
            {
                m_uiInvoker.Post(() => Explorer.ViewNet(nets[0]));
                return (true, error);
            }

            // Open in Schematic
            if (nets.FirstOrDefault(n => Schematic.IsNetViewable(n)) is { } net)
            {
                m_uiInvoker.Post(() => Schematic.ViewNet(net));
                return (true, error);
            }

            return (false, error);
        }

        /// <summary>
        /// Returns null with Error set when a parsed net is missing, and null with Error null when
        /// no plugin offers any item. An empty parse passes the existence check, and the plugins
        /// then receive an empty list.
        /// </summary>
        public ContextMenuStrip GetNetContextMenu(string netNames, out Error error)
        {
            error = null;

            // Parse
            List<NetDescriptor> nets = ParseNetNames(netNames);

            // Check everything exists
            if (!CheckNetsInCircuit(nets, out error))
            {
                return null;
            }

            // Each plugin contributes one section, in the order of Plugins; MakeContextMenu
            // flattens the sections and puts separators between them.
            IEnumerable<IEnumerable<ToolStripMenuItem>> menuItems = Plugins.Select(p => p.GetNetContextMenuItems(nets));

            return MakeContextMenu(menuItems);
        }

        /// <summary>
        /// Same pattern as GetNetContextMenu, applied to components; a missing component gives null
        /// plus an Error naming it.
        /// </summary>
        public ContextMenuStrip GetDeviceContextMenu(string deviceNames, out Error error)
        {
            error = null;

            // Parse
            List<DeviceDescriptor> devs = ParseDeviceNames(deviceNames);

            // Check everything exists
            if (!CheckComponentsInCircuit(devs, out error))
            {
                return null;
            }

            IEnumerable<IEnumerable<ToolStripMenuItem>> menuItems = Plugins.Select(p => p.GetDeviceContextMenuItems(devs));

            return MakeContextMenu(menuItems);
        }

        /// <summary>
        /// Same pattern as GetNetContextMenu, applied to pins; a missing pin gives null plus an
        /// Error naming it.
        /// </summary>
        public ContextMenuStrip GetPinContextMenu(string pinNames, out Error error)
        {
            error = null;

            // Parse
            List<PinDescriptor> pins = ParsePinNames(pinNames);

            // Check everything exists
            if (!CheckPinsInCircuit(pins, out error))
            {
                return null;
            }

            IEnumerable<IEnumerable<ToolStripMenuItem>> menuItems = Plugins.Select(p => p.GetPinContextMenuItems(pins));

            return MakeContextMenu(menuItems);
        }

        /// <summary>
        /// Returns null rather than an empty strip when no plugin produced an item, so callers must
        /// handle a null menu.
        /// </summary>
        private static ContextMenuStrip MakeContextMenu(IEnumerable<IEnumerable<ToolStripMenuItem>> sections)
        {
            ToolStripItem[] toolStripItems = FlattenMenus(sections).ToArray();

            if (toolStripItems.Length == 0)
            {
                return null;
            }

            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            contextMenuStrip.Items.AddRange(toolStripItems);

            return contextMenuStrip;
        }

        /// <summary>
        /// Empty sections are dropped before separators are placed, so a separator only ever sits
        /// between two non-empty sections. For example, sections [A, B], [], [C] yield A, B,
        /// separator, C.
        /// </summary>
        private static IEnumerable<ToolStripItem> FlattenMenus(IEnumerable<IEnumerable<ToolStripMenuItem>> sections)
        {
            // Each section is turned into a list so its count can be tested. The query is lazy, so
            // a plugin's items are produced only when the loop reaches its section.
            IEnumerable<List<ToolStripMenuItem>> sectionList = sections.Select(x => x.ToList()).Where(x => x.Count > 0);

            // The flag suppresses the separator before the first non-empty section.
            bool first = true;
            foreach (List<ToolStripMenuItem> items in sectionList)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    yield return new ToolStripSeparator();
                }

                foreach (ToolStripMenuItem item in items)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Dispatches a link by its URI scheme; the path part (LocalPath) carries the encoded
        /// descriptors that the parse helpers decode.
        /// </summary>
        public (bool Success, Error Error) HandleUrl(Uri url)
        {
            Error error = null;

            // Bare fragment links are accepted as handled and nothing is shown.
            if (url.ToString() == "#" || url.ToString() == "about:blank#")
            {
                return (true, error);
            }

            switch (url.Scheme)
            {
                case "net":
                    return GotoNet(url.LocalPath);

                case "pin":
                    bool handledPin = HandlePinUrl(url, out error);
                    return (handledPin, error);

                case "component":
                    bool handledComponent = HandleComponentUrl(url, out error);
                    return (handledComponent, error);

                // res links are reported as handled, but nothing is done with them here.
                case "res":
                    return (true, error);

                // Unknown schemes are reported as not handled, with a null Error.
                default:
                    return (false, error);
            }
        }

        /// <summary>
        /// Static check that needs no instance. It accepts res, which HandleUrl takes without any
        /// action.
        /// </summary>
        public static bool IsCircuitUrl(Uri url)
        {
            return m_circuitUrlSchemes.Contains(url.Scheme);
        }

        /// <summary>
        /// Uses the same viewer order as GotoNet, but the Layout call is also posted through the UI
        /// invoker. Returns true with Error set when a pin is missing, and false with a null Error
        /// when no plugin can show any pin, including when the parse is empty.
        /// </summary>
        private bool HandlePinUrl(Uri url, out Error error)
        {
            error = null;

            // Parse
            List<PinDescriptor> pins = ParsePinNames(url.LocalPath);

            // Check everything exists
            if (!CheckPinsInCircuit(pins, out error))
            {
                return true;
            }

            if (pins.Any(p => Layout.IsPinViewable(p)))
            {
                // Open in Layout
                m_uiInvoker.Post(() => Layout.ViewPins(pins, false));
                return true;
            }

            // Just one pin? We can open that in the Explorer too.
            if (pins.Count == 1 && Explorer.IsPinViewable(pins[0]))
            {
                m_uiInvoker.Post(() => Explorer.ViewPin(pins[0]));
                return true;
            }

            // Open in Schematic
            if (pins.FirstOrDefault(p => Schematic.IsPinViewable(p)) is { } schematicPin)
            {
                m_uiInvoker.Post(() => Schematic.ViewPin(schematicPin));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Component counterpart of HandlePinUrl, with the same viewer order and the same return
        /// convention.
        /// </summary>
        private bool HandleComponentUrl(Uri url, out Error error)
        {
            error = null;

            // Parse
            List<DeviceDescriptor> devices = ParseDeviceNames(url.LocalPath);

            // Check everything exists
            if (!CheckComponentsInCircuit(devices, out error))
            {
                return true;
            }

            if (devices.Any(d => Layout.IsDeviceViewable(d)))
            {
                // Open in Layout
                m_uiInvoker.Post(() => Layout.ViewDevices(devices, false));
                return true;
            }

            // Just one component? We can open that in the Explorer too.
            if (devices.Count == 1 && Explorer.IsDeviceViewable(devices[0]))
            {
                m_uiInvoker.Post(() => Explorer.ViewDevice(devices[0]));
                return true;
            }

            // Open in Schematic
            if (devices.FirstOrDefault(d => Schematic.IsDeviceViewable(d)) is { } schematicDevice)
            {
                m_uiInvoker.Post(() => Schematic.ViewDevice(schematicDevice));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stops at the first missing pin, so Error names only that pin; an empty list passes.
        /// </summary>
        private bool CheckPinsInCircuit(List<PinDescriptor> pins, out Error error)
        {
            error = null;

            foreach (PinDescriptor pin in pins)
            {
                if (!PinInCircuit(pin))
                {
                    // The message identifies the pin as board name, device reference and pin key,
                    // joined by dots.
                    error = new Error($"Pin {pin.Device.BoardName}.{pin.Device.Reference}.{pin.PinKey} does not exist in the circuit.");
                    return false;
                }
            }

            return true;
        }

        private bool PinInCircuit(PinDescriptor pin)
        {
            // Only existence matters here; the pin that is found is discarded.
            bool svdFound = m_circuit.SearchPin(pin.Device.BoardName, pin.Device.Reference, pin.PinKey, out NCPin _);

            return svdFound;
        }

        /// <summary>
        /// Stops at the first missing component, so Error names only that one; an empty list
        /// passes.
        /// </summary>
        private bool CheckComponentsInCircuit(List<DeviceDescriptor> components, out Error error)
        {
            error = null;

            foreach (DeviceDescriptor comp in components)
            {
                if (!ComponentInCircuit(comp))
                {
                    error = new Error($"Component {comp.BoardName}.{comp.Reference} does not exist in the circuit.");
                    return false;
                }
            }

            return true;
        }

        private bool ComponentInCircuit(DeviceDescriptor comp)
        {
            // The search is by board name and reference; the component that is found is discarded.
            bool compFound = m_circuit.SearchComponent(comp.BoardName, comp.Reference, out NCComponent _);

            return compFound;
        }

        /// <summary>
        /// Stops at the first missing net, so Error names only that one; an empty list passes.
        /// </summary>
        private bool CheckNetsInCircuit(List<NetDescriptor> nets, out Error error)
        {
            error = null;

            foreach (NetDescriptor net in nets)
            {
                if (!NetInCircuit(net))
                {
                    // The message uses the string form of NetDescriptor.
                    error = new Error($"Net {net} does not exist in the circuit.");
                    return false;
                }
            }

            return true;
        }

        private bool NetInCircuit(NetDescriptor net)
        {
            // The search is by board name and net name; the net that is found is discarded.
            bool netFound = m_circuit.SearchNet(net.BoardName, net.NetName, out NCNetBase _);

            return netFound;
        }

        /// <summary>
        /// Each parse result is made into a List so callers can count it, index it and enumerate it
        /// more than once.
        /// </summary>
        internal static List<NetDescriptor> ParseNetNames(string url) => OutputHtml.DecodeNetUrl(url).ToList();

        internal static List<PinDescriptor> ParsePinNames(string url) => OutputHtml.DecodePinUrl(url).ToList();

        internal static List<DeviceDescriptor> ParseDeviceNames(string url) => OutputHtml.DecodeDeviceUrl(url).ToList();

        /// <summary>
        /// The schemes IsCircuitUrl accepts; they match the named cases in HandleUrl.
        /// </summary>
        private static readonly string[] m_circuitUrlSchemes =
        {
            "net",
            "pin",
            "component",
            "res"
        };
    }
}
