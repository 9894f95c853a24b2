// Stand-in for the design the Lordalia design editor holds open, as the editor's interfaces give it to add-ins
// (Lordalia.DE/Lordalia.LE: the design, the main window and its sheet editor; Lordalia.DB: the top circuit, its sheet,
// components, pins, nets and net segments), read from the design file given (DesignFile.cs): the design's one top
// circuit, named after the design, has one sheet ("sht1") holding the file's parts, joined by the nets of their pins. A
// part's "MELMELIA" line is its categorisation property (the editor's "melmeliaCategorisation"). The commands the
// plug-in sends the editor are printed; selecting nets and setting their colour and width, and setting components'
// properties (saved into the design file) are done on the design.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using Lordalia.DB;
using Lordalia.DE;
using Lordalia.LE;

namespace Melmelia.DesignerHostStandIn
{
    /// <summary>
    /// The editor's open design and its main window, which shows the design's one sheet in the active sheet editor.
    /// </summary>
    public class LordaliaDesign : IZDG_DEMainWindow
    {
        private const string SheetId = "sht1";
        // The add-in's Lordalia.DB interfaces that it declares as embedded interop types: answered as proxies.
        private static readonly Type ComponentType = typeof(IZDG_SchNet).Assembly.GetType("Lordalia.DB.IZDG_SchComponent", true);
        private static readonly Type PinType = typeof(IZDG_SchNet).Assembly.GetType("Lordalia.DB.IZDG_SchComponentPin", true);
        private static readonly Type CircuitType = typeof(IZDG_SchNet).Assembly.GetType("Lordalia.DB.IZDG_SchCircuit", true);

        private readonly DesignFile m_file;
        private readonly string m_circuitPath;
        private readonly Sheet m_sheet;
        private readonly IZDG_DEShtEditor m_editor;
        private readonly IZDG_DEShtEditors m_editors;
        private readonly Dictionary<string, DesignFile.Part> m_parts = new Dictionary<string, DesignFile.Part>();
        private readonly List<Net> m_selection = new List<Net>();

        public IZDG_DEDesign Design { get; }

        /// <summary>The design's one sheet is always the active editor (opening or activating it changes nothing).</summary>
        public IZDG_Editor ActiveEditor => m_editor;

        public LordaliaDesign(DesignFile file)
        {
            m_file = file;
            m_circuitPath = Path.Combine(Path.GetDirectoryName(file.Path), file.Name);
            m_sheet = new Sheet();
            // Object ids are numbered in file order: the parts, then the nets.
            var netPins = file.Nets.ToDictionary(n => n, n => new LordaliaObjects());
            foreach (DesignFile.Part part in file.Parts)
            {
                string id = (m_parts.Count + 1).ToString();
                m_parts[id] = part;
                var pins = new LordaliaObjects();
                object component = StandIn.Create(ComponentType, new Dictionary<string, Func<object[], object>>
                {
                    ["get_PropertyValue"] = a => Property(part, (string)a[0]),
                    ["get_Type"] = _ => 4, // a part (not a power, ground or connector symbol)
                    ["get_BlockType"] = _ => default(ZDG_SCH_BLOCK_TYPE), // no block instance
                    ["get_Pins"] = _ => pins,
                    ["get_IdString"] = _ => SheetId + "." + id,
                    ["get_HierarchyIdString"] = _ => SheetId + "." + id,
                });
                foreach (var number in part.Pins)
                {
                    object pin = StandIn.Create(PinType, new Dictionary<string, Func<object[], object>>
                    {
                        ["get_Owner"] = _ => component,
                        ["get_PropertyValue"] = a => (string)a[0] == "pinNumber" ? number.Key : "",
                    });
                    pins.Add(pin);
                    if (number.Value != "")
                        netPins[number.Value].Add(pin);
                }
                m_sheet.Components.Add(component);
            }
            foreach (var net in netPins)
                m_sheet.Nets.Add(new Net(net.Key, (m_parts.Count + m_sheet.Nets.Count + 1).ToString(), net.Value));

            m_editor = StandIn.Create<IZDG_DEShtEditor>(new Dictionary<string, Func<object[], object>>
            {
                ["get_IsOpen"] = _ => true,
                ["get_ReadOnly"] = _ => false,
                ["get_Object"] = _ => m_sheet,
                ["Activate"] = _ => null,
            });
            m_editors = StandIn.Create<IZDG_DEShtEditors>(new Dictionary<string, Func<object[], object>>
            {
                ["get_Count"] = _ => 1,
                ["GetEnumerator"] = _ => new[] { m_editor }.GetEnumerator(),
            });
            var sheetNodes = new LordaliaObjects { m_sheet };
            object circuit = StandIn.Create(CircuitType, new Dictionary<string, Func<object[], object>>
            {
                ["get_SheetNodes"] = _ => sheetNodes,
                ["get_SheetNode"] = a => (int)a[0] == 1 ? m_sheet : null,
            });
            Design = StandIn.Create<IZDG_DEDesign>(new Dictionary<string, Func<object[], object>>
            {
                ["get_Name"] = _ => file.Name,
                ["get_DesignFilePath"] = _ => file.Path,
                ["get_ActiveTopCircuitPath"] = _ => m_circuitPath,
                ["get_TopCirName"] = _ => file.Name,
                ["get_Circuit"] = a => (string)a[0] == m_circuitPath ? circuit : null,
            });
        }

        /// <summary>The sheet editors of a circuit: the top circuit's one sheet.</summary>
        public IZDG_DEShtEditors this[string bCirName] => bCirName == m_circuitPath ? m_editors : null;

        /// <summary>Runs a command as the editor's command line does, and prints it and what it changed.</summary>
        public void InterpretCmd(string command)
        {
            m_file.Output.WriteLine("[command] " + command);
            Match match = Regex.Match(command, @"^\(\s*(\w+)\s*(.*?)\s*\)$");
            string arguments = match.Groups[2].Value;
            switch (match.Groups[1].Value)
            {
                case "select":
                    if (arguments == "none")
                        m_selection.Clear();
                    else
                        m_selection.AddRange(m_sheet.Nets.Cast<Net>().Where(n => "objectId:" + n.Id == arguments));
                    break;
                case "set":
                    Match value = Regex.Match(arguments, @"^(color|width):(\d+)$");
                    if (!value.Success || m_selection.Count == 0)
                        break;
                    foreach (Net net in m_selection)
                    {
                        if (value.Groups[1].Value == "color")
                            net.Segment.Color = int.Parse(value.Groups[2].Value);
                        else
                            net.Segment.LineWidth = int.Parse(value.Groups[2].Value);
                    }
                    m_file.Print(string.Join(", ", m_selection.Select(n => n.NetLabel)) + " " + value.Groups[1].Value + " " + value.Groups[2].Value);
                    break;
                case "setproperty":
                    // ( setproperty <id>,<id>:"((<name> <value>)(<name> <value>))" )
                    Match set = Regex.Match(arguments, "^([^:]+):\"\\((.*)\\)\"$");
                    var references = set.Groups[1].Value.Split(',').Where(m_parts.ContainsKey).Select(id => m_parts[id].Reference).Distinct();
                    foreach (string reference in references)
                    {
                        foreach (Match property in Regex.Matches(set.Groups[2].Value, @"\((\w+) ?([^()]*)\)"))
                            m_file.SetProperty(reference, FileProperty(property.Groups[1].Value), property.Groups[2].Value.Trim());
                    }
                    break;
            }
        }

        /// <summary>A component's property as the editor names it.</summary>
        private static string Property(DesignFile.Part part, string name)
        {
            switch (name)
            {
                case "reference":
                    return part.Reference;
                case "partName":
                    return part.Package;
                case "value":
                    return part.Value;
                default:
                    return part[FileProperty(name)] ?? "";
            }
        }

        private static string FileProperty(string name) => name == "melmeliaCategorisation" ? "MELMELIA" : name;

        /// <summary>The design's sheet: its node in the circuit, and the schema sheet its editor shows.</summary>
        private class Sheet : IZDG_SchSheetNode, IZDG_SchSchemaSheet
        {
            public string Name => SheetId;
            public IZDG_SchEnumObjects BlockNodes { get; } = new LordaliaObjects();
            public int ComponentCount => Components.Count;
            public LordaliaObjects Components { get; } = new LordaliaObjects { FirstIndex = 1 };
            public LordaliaObjects Nets { get; } = new LordaliaObjects();
            IZDG_SchEnumObjects IZDG_SchSchemaSheet.Components => Components;
            IZDG_SchEnumObjects IZDG_SchSchemaSheet.Nets => Nets;
            public string IdString => SheetId;
            public string HierarchyIdString => SheetId;
        }

        /// <summary>A net of the sheet: one segment, joining the pins on it.</summary>
        private class Net : IZDG_SchNet
        {
            public readonly Segment Segment;

            public Net(string label, string id, LordaliaObjects pins)
            {
                NetLabel = label;
                Id = id;
                Connections = pins;
                Segment = new Segment { IdString = id };
            }

            public string Id { get; }
            public string NetLabel { get; }
            public int SegmentCount => 1;
            public IZDG_SchEnumObjects Segments => new LordaliaObjects { Segment };
            public IZDG_SchEnumObjects Connections { get; }
            public string IdString => SheetId + "." + Id;
            public string HierarchyIdString => IdString;
        }

        /// <summary>A net's line: its colour and width (the editor's default until the plug-in sets them).</summary>
        private class Segment : IZDG_SchNetSegment
        {
            public int Color { get; set; }
            public int LineWidth { get; set; } = 1;
            public string this[string Name] => "";
            public string IdString { get; set; }
            public string HierarchyIdString => SheetId + "." + IdString;
        }
    }

    /// <summary>A collection of schematic objects, indexed from 0, or from 1 where the editor counts so (a sheet's components).</summary>
    public class LordaliaObjects : List<object>, IZDG_SchEnumObjects
    {
        public int FirstIndex { get; set; }
        object IZDG_SchEnumObjects.this[int index] => this[index - FirstIndex];
    }

    /// <summary>Answers calls on a large editor interface by member name (get_X for properties).</summary>
    public class StandIn : RealProxy
    {
        private readonly Dictionary<string, Func<object[], object>> m_members;

        private StandIn(Type type, Dictionary<string, Func<object[], object>> members) : base(type)
        {
            m_members = members;
        }

        public static object Create(Type type, Dictionary<string, Func<object[], object>> members) => new StandIn(type, members).GetTransparentProxy();

        public static T Create<T>(Dictionary<string, Func<object[], object>> members) => (T)Create(typeof(T), members);

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            if (!m_members.TryGetValue(call.MethodName, out var member))
                throw new NotSupportedException(call.MethodName);
            return new ReturnMessage(member(call.Args), null, 0, call.LogicalCallContext, call);
        }
    }
}
