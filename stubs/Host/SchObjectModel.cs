// Stand-in for the CAD host: the schematic server's object model (documents, components with their designators and
// parameters, the object iterator, the object factory, the robot manager and the process control) over the stand-in's
// sheets, whose components are their "[Designator]" sections, and the saving of changed parameters into the sheet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RT_ClientServerInterface;
using Rt_Schematic;

namespace Melnotro.HostStandIn
{
    public partial class SchServer
    {
        private SchRobotManager robotManager;
        private SchProcessControl processControl;

        /// <summary>
        /// The sheet of that path in the editor. The stand-in's DM_LoadDocument loads nothing into
        /// an editor, so a sheet of the workspace that the editor does not hold yet is loaded here.
        /// </summary>
        public SchSheetModel GetSchDocumentByPath(string argValue0)
        {
            var document = Documents.FirstOrDefault(d => string.Equals(d.GetFileName(), argValue0, StringComparison.OrdinalIgnoreCase));
            if (document == null && File.Exists(argValue0) && client.Workspace.DM_GetDocumentFromPath(argValue0) != null)
            {
                document = client.OpenDocumentShowOrHide(Name, argValue0, false) as SchDocument;
            }
            return document?.Model;
        }

        public SchRobotManager GetState_RobotManager()
        {
            return robotManager ?? (robotManager = new SchRobotManager());
        }

        public override IProcessControl GetProcessControl()
        {
            return HostObject.Wrap<IProcessControl>(processControl ?? (processControl = new SchProcessControl(client)));
        }

        /// <summary>A new object of that kind, in no container yet. The stand-in's sheets hold only components and their parameters.</summary>
        public SchObject SchObjectFactory(TObjectId argEParameter, TObjectCreationMode argENormal)
        {
            if (argEParameter != TObjectId.eParameter)
            {
                throw new NotSupportedException("The host stand-in's schematic editor makes no object of kind " + argEParameter + ".");
            }
            return new SchParameter(string.Empty, string.Empty);
        }

        private IEnumerable<SchDocument> Documents
        {
            get { return Enumerable.Range(0, GetDocumentCount()).Select(GetDocuments).OfType<SchDocument>(); }
        }
    }

    public partial class SchDocument
    {
        private SchSheetModel model;

        /// <summary>The sheet's objects as the editor holds them, read from the file when first asked for.</summary>
        public SchSheetModel Model
        {
            get { return model ?? (model = new SchSheetModel(this)); }
        }

        /// <summary>The sheet's parameters are written into its file; its other lines stay as they are.</summary>
        protected override bool FileSave(string argKind)
        {
            Model.Save();
            return true;
        }
    }

    /// <summary>An object of a sheet; its children are the objects it contains.</summary>
    public abstract class SchObject : IHostObject
    {
        protected SchObject(TObjectId kind)
        {
            Kind = kind;
        }

        public TObjectId Kind { get; }

        public SchObject Container { get; private set; }

        public List<SchObject> Children { get; } = new List<SchObject>();

        public abstract Type[] HostInterfaces { get; }

        public TObjectId GetState_ObjectId()
        {
            return Kind;
        }

        public SchSheetModel GetState_OwnerSchDocument()
        {
            var owner = this;
            while (owner.Container != null)
            {
                owner = owner.Container;
            }
            return owner as SchSheetModel;
        }

        public void AddSchObject(SchObject argObject)
        {
            argObject.Container = this;
            Children.Add(argObject);
        }

        public SchIterator SchIterator_Create()
        {
            return new SchIterator(this);
        }

        public void SchIterator_Destroy(ref object argIterator)
        {
            argIterator = null;
        }

        /// <summary>The stand-in draws no sheet.</summary>
        public void GraphicallyInvalidate()
        {
        }
    }

    /// <summary>
    /// A sheet: its components are its "[Designator]" sections; each one's parameters are the lines the design reads
    /// take for parameters (see DesignComponent), e.g. "MELMELIA=cpld.bsd".
    /// </summary>
    public class SchSheetModel : SchObject
    {
        public SchSheetModel(SchDocument document) : base(TObjectId.eSheet)
        {
            Document = document;
            var file = new IniFile(document.GetFileName());
            foreach (var section in file.SectionNames.Where(s => s.Length > 0))
            {
                var design = new DesignComponent(null, section, file.Values(section));
                var component = new SchComponent(section);
                for (var i = 0; i < design.DM_ParameterCount(); i++)
                {
                    component.AddSchObject(new SchParameter(design.DM_Parameters(i).DM_Name(), design.DM_Parameters(i).DM_Value()));
                }
                AddSchObject(component);
            }
        }

        public SchDocument Document { get; }

        public override Type[] HostInterfaces => new[] { typeof(ISch_Document) };

        public string GetState_DocumentName()
        {
            return Document.GetFileName();
        }

        /// <summary>The stand-in's sheets have one format, their own.</summary>
        public string GetState_LoadFormat()
        {
            return SchServer.Name;
        }

        /// <summary>Each parameter of each component as "Designator Name=Value".</summary>
        public List<string> ParameterLines()
        {
            return Children.OfType<SchComponent>()
                .SelectMany(c => c.Children.OfType<SchParameter>().Select(p => c.Designator + " " + p.Name + "=" + p.Text))
                .ToList();
        }

        /// <summary>
        /// Sets each parameter's line in its component's section, or adds it at the end of the section; writes the file
        /// only when that changes it.
        /// </summary>
        public void Save()
        {
            var path = Document.GetFileName();
            var before = File.ReadAllLines(path);
            var lines = before.ToList();
            foreach (var component in Children.OfType<SchComponent>())
            {
                foreach (var parameter in component.Children.OfType<SchParameter>().Where(p => p.Name.Length > 0))
                {
                    SetLine(lines, component.Designator, parameter.Name, parameter.Text);
                }
            }
            if (!lines.SequenceEqual(before))
            {
                File.WriteAllLines(path, lines);
            }
        }

        private static void SetLine(List<string> lines, string section, string name, string value)
        {
            var start = lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (start < 0)
            {
                return;
            }
            var end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
            end = end < 0 ? lines.Count : end;
            var last = start;
            for (var i = start + 1; i < end; i++)
            {
                var separator = lines[i].IndexOf('=');
                if (separator > 0 && string.Equals(lines[i].Substring(0, separator).Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = name + "=" + value;
                    return;
                }
                if (lines[i].Trim().Length > 0)
                {
                    last = i;
                }
            }
            lines.Insert(last + 1, name + "=" + value);
        }
    }

    public class SchComponent : SchObject
    {
        private readonly SchParameter designator;

        public SchComponent(string designator) : base(TObjectId.eSchComponent)
        {
            this.designator = new SchParameter("Designator", designator, TObjectId.eDesignator);
        }

        public string Designator => designator.Text;

        public override Type[] HostInterfaces => new[] { typeof(ISch_Component) };

        public SchParameter GetState_SchDesignator()
        {
            return designator;
        }

        /// <summary>A new parameter from the server's object factory, added to the component.</summary>
        public SchObject AddSchParameter()
        {
            var parameter = ((SchServer)GetState_OwnerSchDocument().Document.GetServerModule()).SchObjectFactory(TObjectId.eParameter, TObjectCreationMode.eCreate_Default);
            AddSchObject(parameter);
            return parameter;
        }
    }

    /// <summary>A parameter of a component (its designator is one too, of kind eDesignator).</summary>
    public class SchParameter : SchObject
    {
        public SchParameter(string name, string text, TObjectId kind = TObjectId.eParameter) : base(kind)
        {
            Name = name;
            Text = text;
        }

        public string Name { get; private set; }

        public string Text { get; private set; }

        public override Type[] HostInterfaces => new[] { Kind == TObjectId.eDesignator ? typeof(ISch_Designator) : typeof(ISch_Parameter) };

        public string GetState_Name()
        {
            return Name;
        }

        public void SetState_Name(string argS)
        {
            Name = argS;
        }

        public string GetState_Text()
        {
            return Text;
        }

        public void SetState_Text(string argValue)
        {
            Text = argValue;
        }
    }

    /// <summary>Walks the objects a container holds directly, of the kinds its filter names (all kinds without one).</summary>
    public class SchIterator : IHostObject
    {
        private readonly SchObject container;
        private readonly List<TObjectId> kinds = new List<TObjectId>();
        private int next;

        public SchIterator(SchObject container)
        {
            this.container = container;
        }

        public Type[] HostInterfaces => new[] { typeof(ISch_Iterator) };

        public void AddFilter_ObjectSet(ref TObjectSet argObjectSet)
        {
            kinds.AddRange(argObjectSet.GetValues());
        }

        public SchObject FirstSchObject()
        {
            next = 0;
            return NextSchObject();
        }

        public SchObject NextSchObject()
        {
            while (next < container.Children.Count)
            {
                var candidate = container.Children[next++];
                if (kinds.Count == 0 || kinds.Contains(candidate.Kind))
                {
                    return candidate;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The editor learns of a plug-in's changes through the robot messages: a modified object (its END_MODIFY) or a
    /// registered new one marks its sheet modified.
    /// </summary>
    public class SchRobotManager : IHostObject
    {
        public Type[] HostInterfaces => new[] { typeof(ISch_RobotManager) };

        public void SendMessage(object argSource, object argDestination, ushort argMessageId, object argMessageData)
        {
            var changed = argMessageId == ROBOT_MESSAGE.ROBOT_ENGINE_END_MODIFY ? argSource as SchObject : null;
            if (argMessageId == (ushort)ESCH_ServerEvent.eSERVER_OBJECTHASBEENREGISTERED)
            {
                changed = argMessageData as SchObject;
            }
            changed?.GetState_OwnerSchDocument()?.Document.NotifyModified();
        }
    }

    /// <summary>
    /// Brackets a plug-in's edits of a sheet: at the end of the bracket the host reports the parameters that changed
    /// ("[sch] Sheet1.SchDoc: U2 MELMELIA=cpld.bsd"), or that nothing did.
    /// </summary>
    public class SchProcessControl : IHostObject
    {
        private readonly HostClient client;
        private readonly Dictionary<SchSheetModel, List<string>> before = new Dictionary<SchSheetModel, List<string>>();

        public SchProcessControl(HostClient client)
        {
            this.client = client;
        }

        public Type[] HostInterfaces => new[] { typeof(IProcessControl) };

        public void PreProcess(object argDocument, string argParameters)
        {
            var sheet = argDocument as SchSheetModel;
            if (sheet != null)
            {
                before[sheet] = sheet.ParameterLines();
            }
        }

        public void PostProcess(object argDocument, string argParameters)
        {
            var sheet = argDocument as SchSheetModel;
            List<string> start;
            if (sheet == null || !before.TryGetValue(sheet, out start))
            {
                return;
            }
            before.Remove(sheet);
            var changes = sheet.ParameterLines().Except(start).ToList();
            var name = Path.GetFileName(sheet.GetState_DocumentName());
            client.Report("sch", name + ": " + (changes.Count > 0
                ? string.Join(", ", changes)
                : "nothing changed (its " + sheet.Children.Count + " components are joined by their pins; the sheet has no wires to colour)"));
        }
    }
}
