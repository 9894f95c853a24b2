using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;

namespace MELMELIA.Runtime.BrokenChain
{
    /// <summary>What to report when a scan finds the chain broken, as flags.</summary>
    [Flags]
    public enum BrokenChainInformation
    {
        None = 0,
        /// <summary>Each device's instruction and scanned bits.</summary>
        Raw = 0x1,
        /// <summary>The pin states of devices in EXTEST as well.</summary>
        Verbose = 0x2,
        FormattedWithEmbeddedHtml = 0x4,
        InitalCheckMade = 0x8,
        InitialCheckRun = 0x10,
    }

    /// <summary>The state of one pin when the chain broke.</summary>
    public class PinState
    {
        public PinState(string pinNum, string name, string netName)
        {
            PinNum = pinNum;
            Name = name;
            NetName = netName;
        }

        public string PinNum { get; }
        public string Name { get; }
        public string NetName { get; }
        public DriveValue WriteValue { get; set; } = DriveValue.Invalid;
        public DriveValue ReadValue { get; set; } = DriveValue.Invalid;
    }

    /// <summary>One device of the chain when it broke: its instruction, the bits scanned out of it and its pins.</summary>
    public class ComponentState
    {
        private readonly List<PinState> m_pins = new List<PinState>();

        public ComponentState(RTComponent component, string bits, NCInstruction instruction)
        {
            Name = component.DisplayName;
            Bits = bits;
            Instruction = instruction;
        }

        public string Name { get; }
        public string Bits { get; }
        public NCInstruction Instruction { get; }
        public IReadOnlyList<PinState> Pins => m_pins;

        public void Add(PinState pin) => m_pins.Add(pin);
    }

    /// <summary>The report of a broken chain: the state of every device, in scan order.</summary>
    public class BrokenChainFormatter : IHtmlFormatter
    {
        private readonly List<ComponentState> m_states;
        private readonly BrokenChainInformation m_flags;

        public BrokenChainFormatter(IEnumerable<ComponentState> states, BrokenChainInformation flags)
        {
            m_states = states.ToList();
            m_flags = flags;
        }

        public IReadOnlyList<ComponentState> States => m_states;

        public bool Inline => false;

        public string PlainContent
        {
            get
            {
                var sb = new StringBuilder("The JTAG chain appears to be broken. Scanned data:\n");
                foreach (var state in m_states)
                {
                    sb.AppendFormat("  {0} ({1}): {2}\n", state.Name, state.Instruction, state.Bits);
                    if ((m_flags & BrokenChainInformation.Verbose) != 0)
                    {
                        foreach (var pin in state.Pins)
                            sb.AppendFormat("    {0} {1} [{2}] write {3} read {4}\n", pin.PinNum, pin.Name, pin.NetName, Format(pin.WriteValue), Format(pin.ReadValue));
                    }
                }
                return sb.ToString();
            }
        }

        public string HtmlContent => "<pre>" + WebUtility.HtmlEncode(PlainContent) + "</pre>";

        public int HtmlLines => PlainContent.Count(c => c == '\n') + 1;

        public IEnumerable<DeviceDescriptor> CircuitElementDevices => Enumerable.Empty<DeviceDescriptor>();
        public IEnumerable<PinDescriptor> CircuitElementPins => Enumerable.Empty<PinDescriptor>();
        public IEnumerable<NetDescriptor> CircuitElementNets => Enumerable.Empty<NetDescriptor>();
        public string ExtraXml => string.Empty;
        public IEnumerable<SnippetEntry> Snippets => Enumerable.Empty<SnippetEntry>();

        private static string Format(DriveValue value) => value == DriveValue.High ? "1" : value == DriveValue.Low ? "0" : "-";
    }
}

namespace MELMELIA.Runtime
{
    /// <summary>How many IR scans the next chain scan needs: none, one, or two (through a preload).</summary>
    public enum ScansRequired
    {
        None,
        OneScan,
        TwoScans,
    }
}

namespace MELMELIA.Runtime.Circuit
{
    /// <summary>What a logic constraint fixes on its node: the value, the output type, or either.</summary>
    public enum RTLogicConstraintType
    {
        DriveValueOnly,
        OutputTypeOnly,
        DriveValueOrOutput,

        // Names other parts use for the values above
        DriveValue = DriveValueOnly,
    }
}
