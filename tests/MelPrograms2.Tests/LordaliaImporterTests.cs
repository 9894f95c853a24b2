using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Lordalia.DB;
using Lordalia.DE;
using MELMELIA.DesignerPlugins.Lordalia.BusinessLayer;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>
    /// The Lordalia design editor is not here: its application object, main window, design and sheet editors are
    /// plain stand-ins answering only the members the importer reads.
    /// </summary>
    public class LordaliaImporterTests
    {
        /// <summary>Answers calls on a large editor interface by member name (get_X for properties).</summary>
        internal class StandIn : RealProxy
        {
            private readonly Dictionary<string, Func<object[], object>> m_members;

            private StandIn(Type type, Dictionary<string, Func<object[], object>> members) : base(type) { m_members = members; }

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

        internal class Objects : List<object>, IZDG_SchEnumObjects
        {
            public Objects(params object[] items) : base(items) { }
            object IZDG_SchEnumObjects.this[int index] => this[index];
        }

        private static readonly Type ComponentType = typeof(LordaliaImporter).Assembly.GetType("Lordalia.DB.IZDG_SchComponent");
        private static readonly Type PinType = typeof(LordaliaImporter).Assembly.GetType("Lordalia.DB.IZDG_SchComponentPin");
        private static readonly Type CircuitType = typeof(LordaliaImporter).Assembly.GetType("Lordalia.DB.IZDG_SchCircuit");

        /// <summary>A schematic component (or symbol) with its properties and pins.</summary>
        private class Component
        {
            public readonly Dictionary<string, string> Props = new Dictionary<string, string>();
            public readonly Objects Pins = new Objects();
            public readonly int Type;
            public readonly object Proxy;

            public Component(string reference, string partName, int type = 4)
            {
                Props["reference"] = reference;
                Props["partName"] = partName;
                Type = type;
                Proxy = StandIn.Create(ComponentType, new Dictionary<string, Func<object[], object>>
                {
                    ["get_PropertyValue"] = a => Props.TryGetValue((string)a[0], out var v) ? v : "",
                    ["get_Type"] = _ => Type,
                    ["get_Pins"] = _ => Pins,
                    ["get_IdString"] = _ => "s1." + reference,
                    ["get_HierarchyIdString"] = _ => "top/sht1." + reference,
                    ["get_BlockType"] = _ => Enum.ToObject(typeof(ZDG_SCH_BLOCK_TYPE), 0),
                });
            }

            public object AddPin(string number)
            {
                var props = new Dictionary<string, string> { ["pinNumber"] = number, ["pinLabel"] = "" };
                var pin = StandIn.Create(PinType, new Dictionary<string, Func<object[], object>>
                {
                    ["get_Owner"] = _ => Proxy,
                    ["get_PropertyValue"] = a => props.TryGetValue((string)a[0], out var v) ? v : "",
                });
                Pins.Add(pin);
                return pin;
            }
        }

        private class Segment : IZDG_SchNetSegment
        {
            public int Color => 3;
            public int LineWidth => 1;
            public string this[string name] => "";
            public string IdString => "seg";
            public string HierarchyIdString => "top/sht1.seg";
        }

        private class Net : IZDG_SchNet
        {
            public Net(string label, params object[] pins) { NetLabel = label; Connections = new Objects(pins); }
            public string NetLabel { get; }
            public int SegmentCount => 1;
            public IZDG_SchEnumObjects Segments { get; } = new Objects(new Segment());
            public IZDG_SchEnumObjects Connections { get; }
            public string IdString => "s1." + NetLabel;
            public string HierarchyIdString => "top/sht1." + NetLabel;
        }

        private class Sheet : IZDG_SchSchemaSheet
        {
            public string Name => "sht1";
            public int ComponentCount => Components.Count;
            public IZDG_SchEnumObjects Components { get; set; }
            public IZDG_SchEnumObjects Nets { get; set; }
            public string IdString => "sht1";
            public string HierarchyIdString => "top/sht1";
        }

        private class SheetNode : IZDG_SchSheetNode
        {
            public string Name => "sht1";
            public IZDG_SchEnumObjects BlockNodes { get; } = new Objects();
            public string IdString => "sht1";
            public string HierarchyIdString => "top/sht1";
        }

        private class MainWindow : IZDG_DEMainWindow
        {
            public IZDG_Editor ActiveEditor { get; set; }
            public Dictionary<string, Lordalia.LE.IZDG_DEShtEditors> Editors { get; } = new Dictionary<string, Lordalia.LE.IZDG_DEShtEditors>();
            public Lordalia.LE.IZDG_DEShtEditors this[string bCirName] => Editors[bCirName];
        }

        private class App : IZDG_DEApplication
        {
            public IZDG_DEMainWindow Window { get; set; }
            public IZDG_DEDesign Design { get; set; }
            public List<string> Commands { get; } = new List<string>();
            public void InterpretCmd(string Command) => Commands.Add(Command);
            public bool AddCommand(int dwCookie, string bName, string bdescript, object cmdInterface) => true;
            public bool AddCommandBarButton(int dwCookie, string cmdname, string cmdcaption, string cmdttip, int bitmapoffset) => true;
        }

        /// <summary>An open design whose top circuit has one sheet: an FPGA, a resistor and a power symbol.</summary>
        private static App OpenDesign()
        {
            var u1 = new Component("U1", "FPGA");
            var r1 = new Component("R1", "RES");
            var vcc = new Component("", "VCC3V3", type: 32); // power symbol: no reference
            var sheet = new Sheet
            {
                Components = new Objects(u1.Proxy, r1.Proxy, vcc.Proxy),
                Nets = new Objects(new Net("CLK", u1.AddPin("1"), r1.AddPin("1")),
                                   new Net("N$2", u1.AddPin("2"), vcc.AddPin("1")),
                                   new Net("")),
            };

            var editor = StandIn.Create<Lordalia.LE.IZDG_DEShtEditor>(new Dictionary<string, Func<object[], object>>
            {
                ["get_IsOpen"] = _ => true,
                ["get_ReadOnly"] = _ => false,
                ["get_Object"] = _ => sheet,
                ["Activate"] = _ => null,
            });
            var editorList = new List<object> { editor };
            var editors = StandIn.Create<Lordalia.LE.IZDG_DEShtEditors>(new Dictionary<string, Func<object[], object>>
            {
                ["get_Count"] = _ => editorList.Count,
                ["GetEnumerator"] = _ => editorList.GetEnumerator(),
            });
            var sheetNodes = new Objects(new SheetNode());
            var circuit = StandIn.Create(CircuitType, new Dictionary<string, Func<object[], object>> { ["get_SheetNodes"] = _ => sheetNodes });
            var design = StandIn.Create<IZDG_DEDesign>(new Dictionary<string, Func<object[], object>>
            {
                ["get_Name"] = _ => "Board1",
                ["get_ActiveTopCircuitPath"] = _ => "/designs/board1/top",
                ["get_TopCirName"] = _ => "top",
                ["get_Circuit"] = a => (string)a[0] == "/designs/board1/top" ? circuit : null,
            });

            var window = new MainWindow { ActiveEditor = editor };
            window.Editors["/designs/board1/top"] = editors;
            return new App { Window = window, Design = design };
        }

        [Fact]
        public void Import_ReadsComponentsAndNetsOfTheOpenDesign()
        {
            var importer = new LordaliaImporter(OpenDesign(), null);

            importer.GenerateDesignerBoard(null);

            var board = importer.DesignerBoard;
            Assert.Equal("Board1", board.Name);
            Assert.Equal(new[] { "R1", "U1" }, board.Components.Select(c => c.Reference).OrderBy(r => r));
            // The net joined to the power symbol takes the symbol's name and is a power net.
            Assert.Equal(new[] { "CLK", "VCC3V3" }, board.Nets.Select(n => n.Name).OrderBy(n => n));
            Assert.Equal(new[] { "R1.1", "U1.1" }, board.GetNetByName("CLK").Pins.Select(p => p.ToString()).OrderBy(p => p));
            Assert.True(board.GetNetByName("VCC3V3").IsPowerNet);
            Assert.Equal(new[] { "U1.2" }, board.GetNetByName("VCC3V3").Pins.Select(p => p.ToString()));
        }

        [Fact]
        public void Import_WithoutTheTopCircuit_Fails()
        {
            var app = OpenDesign();
            app.Design = StandIn.Create<IZDG_DEDesign>(new Dictionary<string, Func<object[], object>>
            {
                ["get_Name"] = _ => "Board1",
                ["get_ActiveTopCircuitPath"] = _ => "/designs/board1/top",
                ["get_TopCirName"] = _ => "other",
                ["get_Circuit"] = _ => null,
            });

            var ex = Assert.ThrowsAny<Exception>(() => new LordaliaImporter(app, null).GenerateDesignerBoard(null));
            Assert.Contains("/designs/board1/other", ex.Message);
        }
    }
}
