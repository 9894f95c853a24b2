// Stand-in for the host's PCB editor (server "PCB"): boards read from a plain text file, with their
// design rules and violations, offered through the PCB interfaces the panels call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using RT_ClientServerInterface;
using RT_PCB;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// The PCB editor server. Plug-ins that bring document views (classes with
    /// Initialize(IClient, IServerDocument), e.g. an EntryServerDocument) get one instance per
    /// board opened; command ShowPanel (Name=view) shows a view of the focused board.
    /// </summary>
    public partial class PcbServer : DXP.ServerModule
    {
        public const string Name = "PCB";

        private readonly HostClient client;
        private readonly List<Type> documentViewEntries;

        public PcbServer(HostClient client, IEnumerable<Type> documentViewEntries) : base(client, Name)
        {
            this.client = client;
            this.documentViewEntries = documentViewEntries.ToList();
            CommandLauncher.RegisterCommand("ShowPanel", ShowPanel);
        }

        /// <summary>The server as the host and the plug-ins see it.</summary>
        public IServerModule AsHostObject()
        {
            return HostObject.Wrap<IServerModule>(this);
        }

        /// <summary>Classes of the assembly that open views on a document the way the host does.</summary>
        public static List<Type> DocumentViewEntries(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types that cannot be loaded here (e.g. WPF views under Mono) are skipped.
                types = e.Types.Where(t => t != null).ToArray();
            }
            return types.Where(t => t.IsPublic && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                && t.GetMethod("Initialize", new[] { typeof(IClient), typeof(IServerDocument) }) != null).ToList();
        }

        /// <summary>No rule kind is obsolete in the stand-in's editor.</summary>
        public bool IsObsoleteRuleKind(TRuleKind argRuleKind)
        {
            return false;
        }

        protected override IServerDocument NewDocumentInstance(string argKind, string argFileName)
        {
            return new PcbDocument(this, argKind, argFileName);
        }

        internal void OpenDocumentViews(PcbDocument document)
        {
            foreach (var type in documentViewEntries)
            {
                try
                {
                    type.GetMethod("Initialize", new[] { typeof(IClient), typeof(IServerDocument) }).Invoke(Activator.CreateInstance(type), new object[] { client, document });
                    client.Report("views", type.FullName + " opened its views on " + Path.GetFileName(document.GetFileName()));
                }
                catch (Exception e)
                {
                    var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                    client.Report("error", type.FullName + " could not open its views: " + cause.GetType().Name + ": " + cause.Message);
                }
            }
        }

        private void ShowPanel(IServerDocumentView argContext, StringBuilder argParameters)
        {
            var parameters = argParameters.ToString();
            var name = string.Empty;
            DXP.Utils.GetParamterValue(parameters, "Name", ref name);
            var view = client.FocusedDocument?.GetViewByName(name);
            if (view == null)
            {
                client.Report("error", "The focused document has no view '" + name + "'.");
                return;
            }
            client.AddServerView(view);
            client.ShowView(name, true);
            DXP.Utils.SetParamterValue(ref parameters, "Shown", client.IsViewShown(name).ToString());
            argParameters.Clear().Append(parameters);
        }
    }

    /// <summary>A board document: the board and its views.</summary>
    public class PcbDocument : DXP.ServerDocument, PCBInterfaces.IPCBDocumentInterface
    {
        private readonly PcbServer server;

        public PcbDocument(PcbServer server, string kind, string fileName) : base(server, kind, fileName)
        {
            this.server = server;
        }

        public PcbBoard Board { get; private set; }

        public PCBInterfaces.IPCB_Board2 GetIBoard()
        {
            return HostObject.Wrap<PCBInterfaces.IPCB_Board2>(Board);
        }

        public string GetDocumentName()
        {
            return GetFileName();
        }

        /// <summary>The stand-in's editor takes no ownership lock on its board files.</summary>
        public override void AcquireFileOwnership()
        {
        }

        protected override bool FileLoad()
        {
            Board = PcbBoard.Read(GetFileName());
            if (Board != null)
            {
                server.OpenDocumentViews(this);
                NotifyViews(new PcbViewNotification(PcbViewNotification.FilterUpdate));
            }
            return Board != null;
        }
    }

    /// <summary>A view notification of the PCB editor without parameters (e.g. a full update after the board changed).</summary>
    public class PcbViewNotification : DXP.ViewNotification, PCBViewNotificationsInterface.IViewNotification_NoParameter
    {
        public const int FilterUpdate = 4;

        public PcbViewNotification(int code) : base(code)
        {
        }
    }

    /// <summary>
    /// A board as a list of design rules and their violations, read from lines
    /// "Rule;Kind;Name;Scope1;Scope2;Summary[;Off]" and "Violation;RuleName;Description[;Waived]".
    /// </summary>
    public partial class PcbBoard
    {
        public List<PcbRule> Rules { get; } = new List<PcbRule>();

        public static PcbBoard Read(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            var board = new PcbBoard { FileName = fileName };
            foreach (var fields in File.ReadAllLines(fileName).Select(l => l.Split(';')))
            {
                if (fields[0] == "Rule" && fields.Length >= 6)
                {
                    board.Rules.Add(new PcbRule((TRuleKind)Enum.Parse(typeof(TRuleKind), fields[1]), fields[2], fields[3], fields[4], fields[5], fields.Length < 7 || fields[6] != "Off"));
                }
                else if (fields[0] == "Layer" && fields.Length >= 4)
                {
                    board.AddLayerLine(fields.Skip(1).ToArray());
                }
                else if (fields[0] == "Violation" && fields.Length >= 3)
                {
                    board.Rules.First(r => r.Name == fields[1]).Violations.Add(new PcbViolation(fields[2], fields.Length > 3 && fields[3] == "Waived"));
                }
            }
            return board;
        }

        public int SortedRules_Count(TRuleKind argRuleKind)
        {
            return Rules.Count(r => r.Kind == argRuleKind);
        }

        public rt_basic.IInterfaceList SortedRules(TRuleKind argRuleKind)
        {
            return HostObject.Wrap<rt_basic.IInterfaceList>(new ItemList(Rules.Where(r => r.Kind == argRuleKind).OrderBy(r => r.Name).Select(HostObject.Wrap)));
        }

        public GraphicalInterface.IPCBGraphicalViewInterface GetState_GraphicalView()
        {
            return null;
        }
    }

    public class PcbRule
    {
        private bool enabled;
        private bool? modifiedEnabled;

        public PcbRule(TRuleKind kind, string name, string scope1, string scope2, string summary, bool enabled)
        {
            Kind = kind;
            Name = name;
            Scope1 = scope1;
            Scope2 = scope2;
            Summary = summary;
            this.enabled = enabled;
        }

        public TRuleKind Kind { get; }
        public string Name { get; }
        public string Scope1 { get; }
        public string Scope2 { get; }
        public string Summary { get; }
        public List<PcbViolation> Violations { get; } = new List<PcbViolation>();

        public TRuleKind GetState_RuleKind() => Kind;
        public string GetState_Name() => Name;
        public string GetState_Scope1Expression() => Scope1;
        public string GetState_Scope2Expression() => Scope2;
        public string GetState_DataSummaryString() => Summary;
        public bool GetState_DRCEnabled() => modifiedEnabled ?? enabled;

        /// <summary>A change made between BeginModify and EndModify is kept; CancelModify drops it.</summary>
        public void SetState_DRCEnabled(bool argValue) => modifiedEnabled = argValue;
        public void BeginModify() => modifiedEnabled = null;
        public void EndModify()
        {
            enabled = modifiedEnabled ?? enabled;
            modifiedEnabled = null;
        }
        public void CancelModify() => modifiedEnabled = null;

        public bool Violations_IsAssigned() => Violations.Count > 0;
        public int Violations_Count() => Violations.Count;
        public IPCB_Violation Violations_At(int argI) => HostObject.Wrap<IPCB_Violation>(Violations[argI]);
    }

    public class PcbViolation
    {
        public PcbViolation(string description, bool waived)
        {
            Description = description;
            Waived = waived;
        }

        public string Description { get; }
        public bool Waived { get; }

        public bool GetState_IsWaived() => Waived;
        public string GetState_DescriptorString() => Description;
    }

    /// <summary>The host's list of interfaces (rt_basic.IInterfaceList) over a list of items.</summary>
    public class ItemList
    {
        private readonly List<object> items;

        public ItemList(IEnumerable<object> items)
        {
            this.items = items.ToList();
        }

        public object Get(int argIndex) => items[argIndex];

        public int GetCount() => items.Count;
    }
}
