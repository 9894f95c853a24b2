// Stand-in for the CAD host: the design data model (RT_Workspace) of the projects, read from plain files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using RT_ClientServerInterface;
using RT_Outputs;
using RT_Workspace;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// Hands the host's workspace objects to plug-ins under every interface the real host gives
    /// them (the workspace's and the design data model's): a call is answered by the object's
    /// public method of the same name, and objects it returns are handed out the same way. A
    /// member the stand-in object lacks throws NotSupportedException.
    /// </summary>
    public sealed class HostObject : RealProxy, IRemotingTypeInfo
    {
        private static readonly Dictionary<Type, Type[]> DesignInterfaces = new Dictionary<Type, Type[]>
        {
            { typeof(Workspace), new[] { typeof(IWorkspace) } },
            { typeof(WorkspaceProject), new[] { typeof(IProject) } },
            { typeof(WorkspaceDocument), new[] { typeof(IDocument) } },
            { typeof(DiscoveryService), new[] { typeof(Rt_EDMS.IEDMS_DiscoveryServiceManager) } },
            { typeof(EnterpriseVault), new[] { typeof(Rt_EDMS.IEDMS_Vault) } },
            { typeof(FlattenedDocument), new[] { typeof(IDocument) } },
            { typeof(DesignComponent), new[] { typeof(IComponent), typeof(IPartProperties), typeof(IPart) } },
            { typeof(DesignNet), new[] { typeof(INet) } },
            { typeof(DesignPin), new[] { typeof(INetItem), typeof(IPin) } },
            { typeof(DesignParameter), new[] { typeof(IParameter) } },
            { typeof(WorkspacePreferences), new[] { typeof(IWorkspacePreferences) } },
            { typeof(PcbServer), new[] { typeof(RT_PCB.IPCB_ServerInterface), typeof(PCBInterfaces.IPCBServerModule) } },
            { typeof(SchServer), new[] { typeof(Rt_Schematic.ISch_ServerInterface) } },
            { typeof(PcbBoard), new[] { typeof(PCBInterfaces.IPCB_Board2), typeof(PCBInterfaces.IPCB_Board4) } },
            { typeof(PcbRule), new[] { typeof(RT_PCB.IPCB_Rule), typeof(PCBInterfaces.IPCB_Primitive3) } },
            { typeof(PcbViolation), new[] { typeof(RT_PCB.IPCB_Violation) } },
            { typeof(ItemList), new[] { typeof(rt_basic.IInterfaceList) } },
            { typeof(OutputJob), new[] { typeof(IOutputGenerator), typeof(IOutputGeneratorWithExtraInfo), typeof(IOutputerExtraInfo_Outputer), typeof(IOutputer), typeof(IPredefinedOutput) } },
        };

        private static readonly ConditionalWeakTable<object, object> Proxies = new ConditionalWeakTable<object, object>();
        private readonly object target;
        private readonly Type[] interfaces;

        private HostObject(object target, Type[] interfaces) : base(interfaces[0])
        {
            this.target = target;
            this.interfaces = interfaces;
        }

        public string TypeName { get; set; }

        public static T Wrap<T>(object target) where T : class
        {
            return (T)Wrap(target);
        }

        /// <summary>
        /// The same object always gives the same proxy, so plug-ins may compare what they get.
        /// </summary>
        public static object Wrap(object target)
        {
            Type[] design;
            if (target == null || RemotingServices.IsTransparentProxy(target) ||
                !DesignInterfaces.TryGetValue(target.GetType(), out design) && (design = (target as IHostObject)?.HostInterfaces) == null)
            {
                return target;
            }
            return Proxies.GetValue(target, t => new HostObject(t, t.GetType().GetInterfaces().Concat(design).ToArray()).GetTransparentProxy());
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsInstanceOfType(target) || interfaces.Any(fromType.IsAssignableFrom);
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var method = (MethodInfo)call.MethodBase;
            var types = method.GetParameters().Select(p => p.ParameterType).ToArray();
            var answer = target.GetType().GetMethod(method.Name, BindingFlags.Public | BindingFlags.Instance, null, types, null)
                ?? target.GetType().GetMethods().FirstOrDefault(m => m.Name == method.Name && m.GetParameters().Length == types.Length);
            if (answer == null)
            {
                return new ReturnMessage(new NotSupportedException("The host stand-in has no " + method.DeclaringType.Name + "." + method.Name + "."), call);
            }
            // Host objects handed back to the host are its own objects again.
            var args = call.Args.Select(a => (RemotingServices.IsTransparentProxy(a) ? RemotingServices.GetRealProxy(a) as HostObject : null)?.target ?? a).ToArray();
            try
            {
                var result = answer.Invoke(target, args);
                return new ReturnMessage(Wrap(result), args.Select(Wrap).ToArray(), args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e)
            {
                return new ReturnMessage(e.InnerException, call);
            }
        }
    }

    /// <summary>
    /// A schematic sheet of the stand-in is a plain text file: one "[Designator]" section per
    /// component with its properties LibRef, Library, Footprint, UniqueId, Kind (Standard,
    /// Mechanical, Graphical, NetTie_BOM, ...) and Pins; every other line is a parameter of the
    /// component (Comment, Description, Value, ...), except "Pin.&lt;number&gt;" lines, its pins (see DesignNets.cs).
    /// </summary>
    public partial class WorkspaceDocument
    {
        private DateTime componentsRead;
        private List<DesignComponent> components = new List<DesignComponent>();

        public string DM_FileName()
        {
            return Path.GetFileName(path);
        }

        public int DM_ComponentCount()
        {
            return Components.Count;
        }

        public DesignComponent DM_Components(int argIndex)
        {
            return Components[argIndex];
        }

        public int DM_ParameterCount()
        {
            return 0;
        }

        public DesignParameter DM_Parameters(int argIndex)
        {
            throw new ArgumentOutOfRangeException(nameof(argIndex));
        }

        public bool DM_DocumentIsLoaded()
        {
            return true;
        }

        public bool DM_LoadDocument()
        {
            return File.Exists(path);
        }

        public bool DM_NeedsScrapCompile()
        {
            return false;
        }

        public bool DM_IsInferredObject()
        {
            return false;
        }

        /// <summary>A document of the workspace, not one of a compiler's design model.</summary>
        public bool DM_IsDDMObject()
        {
            return false;
        }

        public string DM_ObjectRevisionId()
        {
            return File.Exists(path) ? File.GetLastWriteTimeUtc(path).Ticks.ToString() : string.Empty;
        }

        public IServerDocument DM_ServerDocument()
        {
            return client.GetDocumentByPath(path);
        }

        /// <summary>
        /// Read again whenever the sheet file has changed.
        /// </summary>
        public List<DesignComponent> Components
        {
            get
            {
                // Board documents hold their placed components the same way (parameters X, Y, Layer, ...).
                if (DM_DocumentKind() != "SCH" && DM_DocumentKind() != "PCB" || !File.Exists(path))
                {
                    return new List<DesignComponent>();
                }
                var written = File.GetLastWriteTimeUtc(path);
                if (written != componentsRead)
                {
                    var sheet = new IniFile(path);
                    components = sheet.SectionNames.Where(s => s.Length > 0).Select(s => new DesignComponent(this, s, sheet.Values(s))).ToList();
                    componentsRead = written;
                }
                return components;
            }
        }
    }

    /// <summary>
    /// The stand-in's projects are compiled whenever they are read: the flattened document holds
    /// the components of the project's sheets as the files are now.
    /// </summary>
    public partial class WorkspaceProject
    {
        private FlattenedDocument flattened;

        public string DM_ProjectFileName()
        {
            return Path.GetFileName(fullPath);
        }

        public string DM_ObjectKindString()
        {
            return fullPath.Length == 0 ? "Free Documents" : "Project";
        }

        public FlattenedDocument DM_DocumentFlattened()
        {
            return flattened ?? (flattened = new FlattenedDocument(this));
        }

        public bool DM_NeedsCompile()
        {
            return false;
        }

        public bool DM_InCompilation()
        {
            return false;
        }

        public void DM_Compile()
        {
        }

        public Rt_EDMS.IEDMS_Vault DM_Vault()
        {
            return null;
        }

        public string DM_GetDefaultPcbType()
        {
            return documents.Any(d => d.DM_DocumentKind() == "MultiBoardAssembly") ? "MultiBoardAssembly" : "PCB";
        }

        public int DM_ProjectVariantCount()
        {
            return variants.Count;
        }

        public ProjectVariant DM_ProjectVariants(int argIndex)
        {
            return variants[argIndex];
        }

        public IProjectVariant DM_CurrentProjectVariant()
        {
            return null;
        }

        public int DM_ParameterCount()
        {
            return parameters.Count;
        }

        public DesignParameter DM_Parameters(int argIndex)
        {
            var parameter = parameters.ElementAt(argIndex);
            return new DesignParameter(parameter.Key, parameter.Value);
        }

        /// <summary>The first sheet: the stand-in's projects are flat.</summary>
        public WorkspaceDocument DM_TopLevelLogicalDocument()
        {
            return Sheets.FirstOrDefault();
        }

        /// <summary>No project of the stand-in is released through a vault configuration.</summary>
        public IVaultConfiguration DM_GetDefaultConfiguration()
        {
            return null;
        }

        public IEnumerable<WorkspaceDocument> Sheets
        {
            get { return documents.Where(d => d.DM_DocumentKind() == "SCH"); }
        }
    }

    public class FlattenedDocument
    {
        private readonly WorkspaceProject project;

        public FlattenedDocument(WorkspaceProject project)
        {
            this.project = project;
        }

        private List<DesignComponent> Components
        {
            get { return project.Sheets.SelectMany(s => s.Components).ToList(); }
        }

        public WorkspaceProject DM_Project() { return project; }
        public string DM_FullPath() { return project.DM_ProjectFullPath(); }
        public string DM_FileName() { return project.DM_ProjectFileName(); }
        public string DM_DocumentKind() { return "SCH"; }
        public bool DM_DocumentIsLoaded() { return true; }
        public bool DM_LoadDocument() { return true; }
        public bool DM_NeedsScrapCompile() { return false; }
        public int DM_ComponentCount() { return Components.Count; }
        public DesignComponent DM_Components(int argIndex) { return Components[argIndex]; }
        public int DM_ParameterCount() { return project.DM_ParameterCount(); }
        public DesignParameter DM_Parameters(int argIndex) { return project.DM_Parameters(argIndex); }

        /// <summary>
        /// Changes whenever one of the sheets changes.
        /// </summary>
        public string DM_ObjectRevisionId()
        {
            return string.Join(";", project.Sheets.Select(s => s.DM_ObjectRevisionId()));
        }
    }

    public partial class DesignComponent
    {
        private static readonly string[] Properties = { "LibRef", "Library", "Footprint", "UniqueId", "Kind", "Pins" };
        private readonly WorkspaceDocument sheet;
        private readonly string designator;
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<DesignParameter> parameters = new List<DesignParameter>();

        public DesignComponent(WorkspaceDocument sheet, string designator, IEnumerable<KeyValuePair<string, string>> values)
        {
            this.sheet = sheet;
            this.designator = designator;
            foreach (var value in values)
            {
                if (Properties.Contains(value.Key, StringComparer.OrdinalIgnoreCase))
                {
                    properties[value.Key] = value.Value;
                }
                else if (value.Key.StartsWith("Pin.", StringComparison.OrdinalIgnoreCase))
                {
                    pins.Add(new DesignPin(this, value.Key.Substring(4), value.Value));
                }
                else
                {
                    parameters.Add(new DesignParameter(value.Key, value.Value));
                }
            }
        }

        private string Property(string name)
        {
            string value;
            return properties.TryGetValue(name, out value) ? value : string.Empty;
        }

        public string DM_LogicalDesignator() { return designator; }
        public string DM_PhysicalDesignator() { return designator; }
        public string DM_PhysicalPath() { return string.Empty; }
        public string DM_UniqueId() { return Property("UniqueId").Length > 0 ? Property("UniqueId") : designator; }
        public string DM_UniqueIdName() { return DM_UniqueId(); }
        public string DM_UniqueIdPath() { return "\\" + DM_UniqueId(); }
        public string DM_PartType() { return DM_GetStringParameterValue("Comment"); }
        public string DM_Description() { return DM_GetStringParameterValue("Description"); }
        public string DM_DesignItemID() { return Property("LibRef"); }
        public string DM_SourceLibraryName() { return Property("Library"); }
        public string DM_Footprint() { return Property("Footprint"); }
        public string DM_LibraryIdentifier() { return string.Empty; }
        public string DM_VaultGUID() { return string.Empty; }
        public string DM_ItemGUID() { return string.Empty; }
        public string DM_RevisionGUID() { return string.Empty; }
        public WorkspaceDocument DM_LogicalOwnerDocument() { return sheet; }
        public WorkspaceDocument DM_OwnerDocument() { return sheet; }
        public string DM_OwnerDocumentFullPath() { return sheet.DM_FullPath(); }
        public bool DM_IsInferredObject() { return false; }
        public TWorkspaceObjectId DM_ObjectKind() { return TWorkspaceObjectId.eIdPart; }
        public string DM_ObjectKindString() { return "Part"; }
        public int DM_SubPartCount() { return 0; }
        public int DM_ImplementationCount() { return 0; }
        public int DM_AllPinCount() { int pins; return int.TryParse(Property("Pins"), out pins) ? pins : 0; }
        public int DM_ParameterCount() { return parameters.Count; }
        public DesignParameter DM_Parameters(int argIndex) { return parameters[argIndex]; }

        /// <summary>
        /// Not placed on a board: no height, location, rotation or layer.
        /// </summary>
        public int DM_Height() { return 0; }
        public int DM_DesignatorLocationX() { return 0; }
        public int DM_DesignatorLocationY() { return 0; }

        public TComponentKind DM_ComponentKind()
        {
            TComponentKind kind;
            return Enum.TryParse("eComponentKind_" + Property("Kind"), true, out kind) ? kind : TComponentKind.eComponentKind_Standard;
        }

        public string DM_GetStringParameterValue(string argParameterName)
        {
            return parameters.FirstOrDefault(p => string.Equals(p.DM_Name(), argParameterName, StringComparison.OrdinalIgnoreCase))?.DM_Value() ?? string.Empty;
        }
    }

    public class DesignParameter
    {
        private readonly string name;
        private readonly string value;

        public DesignParameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public string DM_Name() { return name; }
        public string DM_Value() { return value; }
        public TParameterKind DM_Kind() { return TParameterKind.dkParameterPart; }
    }
}
