// Stand-in for the CAD host: the nets of the design data model (RT_Workspace), the pins of the sheets' components and the
// nets that join them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// The stand-in's projects are flat: their physical documents are their sheets.
    /// </summary>
    public partial class WorkspaceProject
    {
        public int DM_PhysicalDocumentCount()
        {
            return Sheets.Count();
        }

        public WorkspaceDocument DM_PhysicalDocuments(int argIndex)
        {
            return Sheets.ElementAt(argIndex);
        }
    }

    /// <summary>
    /// A sheet's parts are its components; its nets are named by the components' pins ("Pin.&lt;number&gt;=&lt;net&gt;[,&lt;electrical
    /// type&gt;]" in a component's section), in the order the sheet first names them.
    /// </summary>
    public partial class WorkspaceDocument
    {
        private List<DesignComponent> netsOf;
        private List<DesignNet> nets = new List<DesignNet>();

        public int DM_PartCount()
        {
            return Components.Count;
        }

        public DesignComponent DM_Parts(int argIndex)
        {
            return Components[argIndex];
        }

        public int DM_NetCount()
        {
            return Nets.Count;
        }

        public DesignNet DM_Nets(int argIndex)
        {
            return Nets[argIndex];
        }

        private List<DesignNet> Nets
        {
            get
            {
                var components = Components;
                if (!ReferenceEquals(components, netsOf))
                {
                    nets = components.SelectMany(c => c.PinList)
                        .GroupBy(p => p.NetName, StringComparer.OrdinalIgnoreCase)
                        .Select(g => new DesignNet(g.Key, g.ToList()))
                        .ToList();
                    netsOf = components;
                }
                return nets;
            }
        }
    }

    public partial class DesignComponent
    {
        private readonly List<DesignPin> pins = new List<DesignPin>();

        internal IReadOnlyList<DesignPin> PinList
        {
            get { return pins; }
        }

        public int DM_PinCount()
        {
            return pins.Count;
        }

        public DesignPin DM_Pins(int argIndex)
        {
            return pins[argIndex];
        }

        public string DM_FullPhysicalDesignator()
        {
            return designator;
        }
    }

    public class DesignNet
    {
        private readonly string name;
        private readonly List<DesignPin> pins;

        public DesignNet(string name, List<DesignPin> pins)
        {
            this.name = name;
            this.pins = pins;
            foreach (var pin in pins)
            {
                pin.Net = this;
            }
        }

        public string DM_NetName() { return name; }
        public int DM_PinCount() { return pins.Count; }
        public DesignPin DM_Pins(int argIndex) { return pins[argIndex]; }
        public int DM_AllNetItemCount() { return pins.Count; }
        public DesignPin DM_AllNetItems(int argIndex) { return pins[argIndex]; }

        /// <summary>The stand-in draws no wires and places no power ports.</summary>
        public int DM_LineCount() { return 0; }
        public int DM_PowerObjectCount() { return 0; }
    }

    /// <summary>
    /// A pin of a component; its electrical type is Passive unless the sheet names another (Input, IO, Output, Power, ...).
    /// </summary>
    public class DesignPin
    {
        private readonly DesignComponent component;
        private readonly string number;
        private readonly string electrical;

        public DesignPin(DesignComponent component, string number, string netAndType)
        {
            this.component = component;
            this.number = number;
            var parts = netAndType.Split(',');
            NetName = parts[0].Trim();
            electrical = parts.Length > 1 ? parts[1].Trim() : "Passive";
        }

        internal string NetName { get; }

        internal DesignNet Net { get; set; }

        public string DM_PinNumber() { return number; }
        public string DM_PhysicalPartDesignator() { return component.DM_PhysicalDesignator(); }
        public string DM_LogicalPartDesignator() { return component.DM_LogicalDesignator(); }
        public string DM_ElectricalString() { return electrical; }
        public DesignNet DM_OwnerNetPhysical() { return Net; }
        public DesignNet DM_OwnerNetLogical() { return Net; }
    }
}
