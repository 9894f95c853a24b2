// Stand-in for the host's schematic editor (server "SCH"): sheets read from a plain text file of the stand-in's own,
// built through the schematic engine (its data model and object factory, created by class name as the host creates
// them) and handed to the engine's compilator, which compiles the focused project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using RT_ClientServerInterface;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// The schematic editor server. Its engine is the assembly it is registered with (by default
    /// Melnotro.Sch.Core.dll beside the host). Command Compile compiles the focused project through
    /// the engine's compilator and prints its nets and violations.
    /// </summary>
    public partial class SchServer : DXP.ServerModule
    {
        public const string Name = "SCH";
        public const string EngineFile = "Melnotro.Sch.Core.dll";
        private const string FactoryClass = "Melnotro.Sch.Core.SchDataModelFactory";
        private const string CompilatorClass = "Melnotro.Sch.Compilation.Compiler.SchCompilator, Melnotro.Sch.Compilation";

        private readonly HostClient client;
        private readonly ISchCompilator compilator;

        public SchServer(HostClient client, string engineFile) : base(client, Name)
        {
            this.client = client;
            var factory = (ISchDataModelFactory)Assembly.LoadFrom(engineFile).CreateInstance(FactoryClass);
            DataModel = factory.CreateDataModel();
            Objects = factory.CreateObjectFactory();
            // On the host's main context the compilator would also set up the host's native
            // libraries (model types, device sheets), which the stand-in does not have: it is
            // created outside any context and runs its host calls on the calling thread.
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                compilator = (ISchCompilator)Type.GetType(CompilatorClass, true).GetProperty("Instance").GetValue(null);
            }
            finally
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }
            CommandLauncher.RegisterCommand("Compile", Compile);
        }

        /// <summary>The host API declares ISchDataModel without members: its members are called by name.</summary>
        public dynamic DataModel { get; }

        public IObjectsFactory Objects { get; }

        /// <summary>The dynamic compilator (declared without members in the host API).</summary>
        internal dynamic DynamicCompilator => compilator.GetDynamicCompilator();

        public IServerModule AsHostObject()
        {
            return HostObject.Wrap<IServerModule>(this);
        }

        protected override IServerDocument NewDocumentInstance(string argKind, string argFileName)
        {
            return new SchDocument(this, argKind, argFileName);
        }

        /// <summary>The project of a sheet as the host's workspace has it; "Free Documents" when none.</summary>
        internal string ProjectOf(string sheetPath)
        {
            var project = client.Workspace.DM_GetDocumentFromPath(sheetPath)?.DM_Project()?.DM_ProjectFullPath();
            return string.IsNullOrEmpty(project) ? "Free Documents" : project;
        }

        /// <summary>The schematic document of the focused sheet.</summary>
        public ISch_Document GetCurrentSchDocument()
        {
            return (client.FocusedDocument as SchDocument)?.EngineDocument as ISch_Document;
        }

        /// <summary>
        /// Opens the focused project's sheets in the editor, compiles the project (the compilator
        /// loads and compiles it on its background compiler) and prints its nets with their pins,
        /// and its violations.
        /// </summary>
        private void Compile(IServerDocumentView argContext, StringBuilder argParameters)
        {
            var project = client.Workspace.DM_FocusedProject();
            if (project == null)
            {
                client.Report("error", "No project is open.");
                return;
            }
            var path = project.DM_ProjectFullPath();
            for (var i = 0; i < project.DM_LogicalDocumentCount(); i++)
            {
                var document = project.DM_LogicalDocuments(i);
                if (document.DM_DocumentKind() == Name)
                {
                    client.OpenDocumentShowOrHide(Name, document.DM_FullPath(), false);
                }
            }
            // As the host does, the compiler gets the host's project and is told of its settings,
            // which it then reads from the project (the hierarchy mode among them).
            compilator.SetOriginalProject(path, HostObject.Wrap<IProject>(project));
            DynamicCompilator.ProjectSettingsChanged(path);

            // The host API declares the compiled project without members.
            dynamic compiled = compilator.GetDDMProject(path);
            compiled.MainCompile(TCompileMode.eCompile_All, null, true, false);
            int violationCount = compiled.GetViolationsCount();
            IDocument flattened = compiled.GetDocumentFlattened();
            if (flattened == null)
            {
                client.Report("error", "The project " + path + " did not compile.");
                return;
            }
            for (var i = 0; i < flattened.DM_NetCount(); i++)
            {
                var net = flattened.DM_Nets(i);
                var pins = Enumerable.Range(0, net.DM_PinCount()).Select(p => net.DM_Pins(p)).Select(p => p.DM_LogicalPartDesignator() + "-" + p.DM_PinNumber());
                client.Report("net", net.DM_NetName() + ": " + string.Join(" ", pins));
            }
            for (var i = 0; i < violationCount; i++)
            {
                IViolation violation = compiled.GetViolation(i);
                client.Report("violation", violation.DM_ErrorLevel() + " " + violation.DM_ErrorKind() + ": " + violation.DM_DetailString());
            }
            var parameters = argParameters.ToString();
            DXP.Utils.SetParamterValue(ref parameters, "Nets", flattened.DM_NetCount().ToString(CultureInfo.InvariantCulture));
            DXP.Utils.SetParamterValue(ref parameters, "Violations", violationCount.ToString(CultureInfo.InvariantCulture));
            argParameters.Clear().Append(parameters);
        }
    }

    /// <summary>
    /// A schematic sheet: its data objects and the engine objects the object factory wraps them in.
    /// </summary>
    public partial class SchDocument : DXP.ServerDocument, SCHInterfaces.ISCH_DocumentInterface
    {
        private readonly SchServer server;

        public SchDocument(SchServer server, string kind, string fileName) : base(server, kind, fileName)
        {
            this.server = server;
        }

        public ISchDataSheet Sheet { get; private set; }

        /// <summary>The engine object of the sheet (the engine's schematic document).</summary>
        public ISch_BasicContainer EngineDocument { get; private set; }

        /// <summary>The stand-in's editor takes no ownership lock on its sheet files.</summary>
        public override void AcquireFileOwnership()
        {
        }

        /// <summary>
        /// Builds the sheet and its engine objects (container before children, as loading a
        /// document does) and hands the loaded sheet to the compilator.
        /// </summary>
        protected override bool FileLoad()
        {
            Sheet = SchSheetFile.Read(GetFileName(), server.DataModel);
            if (Sheet == null)
            {
                return false;
            }
            EngineDocument = Wrap(Sheet);
            server.DynamicCompilator.DocumentLoading(Sheet, server.ProjectOf(GetFileName()), GetFileName(), false);
            return true;
        }

        private ISch_BasicContainer Wrap(ISchDataObject dataObject)
        {
            var engineObject = server.Objects.CreateObjectByDataObject(dataObject, TUnitSystem.eImperial);
            (engineObject as SCHInterfaces.IPolygon)?.SynchronizeLocationCountFromInner();
            var container = dataObject as ISchDataContainer;
            for (var i = 0; container != null && i < container.Count(); i++)
            {
                Wrap(container.GetAt(i));
            }
            return engineObject;
        }

        public string GetDocumentName() => GetFileName();
        public SCHInterfaces.ISchDocument GetIData() => EngineDocument as SCHInterfaces.ISchDocument;
        public ISch_Sheet GetISchSheet() => EngineDocument as ISch_Sheet;
        public ISch_Sheet GetISchSheetWrapped() => GetISchSheet();

        /// <summary>The stand-in draws nothing: a sheet has no graphical view.</summary>
        public SCHInterfaces.ISCH_GraphicalViewInterface GetFirstGraphicalView() => null;
        public int GetLocalWindowKind() => 0;

        /// <summary>The stand-in's sheets are not released to a vault.</summary>
        public bool LinkDocumentToReleaseVault(string argParameters, ref string argErrorMsg) => false;
        public bool ReleaseDocument(string argParameters, ref string argErrorMsg) => false;
    }

    /// <summary>
    /// A sheet of the stand-in is a plain text file, one object a line, fields separated by ';',
    /// coordinates in grid units of 100 mil:
    /// "Component;Designator;LibRef;X;Y", "Pin;Designator;Number;Name;X;Y;Orientation[;Length]" (a
    /// pin of the component above it, from where it joins the body towards 0, 90, 180 or 270
    /// degrees, one grid long by default), "Wire;X1,Y1;X2,Y2[;...]", "NetLabel;Net;X;Y",
    /// "Port;Name;X;Y[;Width]" (its two ends at X and X + Width, 3 by default) and
    /// "Power;Net;X;Y". Other lines are not objects.
    /// </summary>
    public static class SchSheetFile
    {
        private const int Grid = 1000000;

        public static ISchDataSheet Read(string fileName, dynamic dataModel)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            ISchDataObject New(TObjectId kind) => (ISchDataObject)dataModel.CreateDataModelObject(null, kind);
            var sheet = (ISchDataSheet)New(TObjectId.eSheet);
            ISchDataComponent component = null;
            foreach (var fields in File.ReadAllLines(fileName).Select(l => l.Trim().Split(';')))
            {
                switch (fields[0])
                {
                    case "Component" when fields.Length >= 5:
                        component = (ISchDataComponent)New(TObjectId.eSchComponent);
                        component.GetDesignator().SetText(fields[1]);
                        component.SetLibReference(fields[2]);
                        component.SetLocation(Location(fields[3], fields[4]));
                        component.SetCurrentPartID(1);
                        sheet.AddEx(component);
                        break;
                    case "Pin" when fields.Length >= 7 && component != null && component.GetDesignator().GetText() == fields[1]:
                        var pin = (ISchDataPin)New(TObjectId.ePin);
                        pin.SetDesignator(fields[2]);
                        pin.SetName(fields[3]);
                        pin.SetLocation(Location(fields[4], fields[5]));
                        pin.SetOrientation((TRotationBy90)(int.Parse(fields[6], CultureInfo.InvariantCulture) / 90));
                        pin.SetPinLength(fields.Length > 7 ? Coordinate(fields[7]) : Grid);
                        pin.SetOwnerPartId(1);
                        component.AddEx(pin);
                        break;
                    case "Wire" when fields.Length >= 3:
                        var wire = (ISchDataWire)New(TObjectId.eWire);
                        foreach (var vertex in fields.Skip(1).Select(v => v.Split(',')))
                        {
                            wire.GetVertices().Add(Location(vertex[0], vertex[1]));
                        }
                        sheet.AddEx(wire);
                        break;
                    case "NetLabel" when fields.Length >= 4:
                        var label = (ISchDataNetLabel)New(TObjectId.eNetLabel);
                        label.SetText(fields[1]);
                        label.SetLocation(Location(fields[2], fields[3]));
                        sheet.AddEx(label);
                        break;
                    case "Port" when fields.Length >= 4:
                        var port = (ISchDataPort)New(TObjectId.ePort);
                        port.SetName(fields[1]);
                        port.SetLocation(Location(fields[2], fields[3]));
                        port.SetStyle(TPortArrowStyle.ePortLeft);
                        port.SetWidth(fields.Length > 4 ? Coordinate(fields[4]) : 3 * Grid);
                        port.SetHeight(Grid);
                        sheet.AddEx(port);
                        break;
                    case "Power" when fields.Length >= 4:
                        var power = (ISchDataPower)New(TObjectId.ePowerObject);
                        power.SetText(fields[1]);
                        power.SetLocation(Location(fields[2], fields[3]));
                        sheet.AddEx(power);
                        break;
                }
            }
            return sheet;
        }

        private static int Coordinate(string grid)
        {
            return (int)(double.Parse(grid, CultureInfo.InvariantCulture) * Grid);
        }

        private static rt_basic.TLocation Location(string x, string y)
        {
            return new rt_basic.TLocation { X = Coordinate(x), Y = Coordinate(y) };
        }
    }
}

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// The host's workspace manager server, for its command Difference (Document1, Document2):
    /// the stand-in shows no difference view; it reports the object lines that only one of the
    /// two documents holds.
    /// </summary>
    public class WorkspaceManagerServer : DXP.ServerModule
    {
        public const string Name = "WorkspaceManager";

        private readonly HostClient client;

        public WorkspaceManagerServer(HostClient client) : base(client, Name)
        {
            this.client = client;
            CommandLauncher.RegisterCommand("Difference", Difference);
        }

        private void Difference(IServerDocumentView argContext, StringBuilder argParameters)
        {
            string first = string.Empty, second = string.Empty;
            DXP.Utils.GetParamterValue(argParameters.ToString(), "Document1", ref first);
            DXP.Utils.GetParamterValue(argParameters.ToString(), "Document2", ref second);
            if (!File.Exists(first) || !File.Exists(second))
            {
                client.Report("error", "Difference needs two documents: '" + first + "', '" + second + "'.");
                return;
            }
            var firstLines = File.ReadAllLines(first);
            var secondLines = File.ReadAllLines(second);
            client.Report("difference", Path.GetFileName(first) + " and " + Path.GetFileName(second));
            foreach (var line in firstLines.Except(secondLines))
            {
                client.Report("difference", "only in " + Path.GetFileName(first) + ": " + line);
            }
            foreach (var line in secondLines.Except(firstLines))
            {
                client.Report("difference", "only in " + Path.GetFileName(second) + ": " + line);
            }
        }
    }
}
