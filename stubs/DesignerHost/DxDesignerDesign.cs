// Stand-in for DxDesigner's automation (ViewDraw): the application object the DFT Assistant plug-in is handed (its
// version, events and project data) and the design it holds: the design file given (see DesignFile) is the project and
// its one iCDB design, whose root block holds one component per section of the file (its properties are the
// component's attributes, its Package the symbol's DEVICE attribute, its Value the Value attribute) and one net per net
// name, joined to the components' pins. Opening the project, the tool tells its add-ins (ProjectChanged); an attribute
// the plug-in sets is saved into the design file and printed, and the tool tells its add-ins (DocumentModified); the
// colours and widths the plug-in gives nets are printed when the tool redraws.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Melmelia.DesignerHostStandIn
{
    /// <summary>
    /// A ViewDraw object as the tool's automation hands it out. Its interface (ViewDraw.I + the class's name) is the
    /// plug-in's own embedded interop type, so it answers it as a proxy, by the object's public members of the same
    /// names; the application object also answers its events and late-bound calls (dynamic, through IDispatch in the
    /// tool).
    /// </summary>
    public class ViewDrawObject : RealProxy, IRemotingTypeInfo
    {
        internal static readonly Assembly Plugin = typeof(MELMELIA.DesignerPlugins.DxDesigner.DxDesignerMain).Assembly;
        private readonly object target;

        private ViewDrawObject(object target) : base(Plugin.GetType("ViewDraw.I" + target.GetType().Name, true))
        {
            this.target = target;
        }

        public static object Of(object target)
        {
            return target == null ? null : new ViewDrawObject(target).GetTransparentProxy();
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(GetProxiedType()) || (target is VdApp
                && (fromType == Plugin.GetType("ViewDraw.IVdAppEvents_Event") || fromType == typeof(IDynamicMetaObjectProvider)));
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            object result = null;
            try
            {
                if (call.MethodName == "GetMetaObject")
                {
                    result = new LateBound((Expression)call.Args[0], GetTransparentProxy(), target);
                }
                else if (call.MethodName.StartsWith("add_") || call.MethodName.StartsWith("remove_"))
                {
                    ((VdApp)target).Subscribe(call.MethodName, (Delegate)call.Args[0]);
                }
                else
                {
                    MethodInfo method = target.GetType().GetMethod(call.MethodName)
                        ?? throw new NotSupportedException("The stand-in's " + GetProxiedType().Name + " has no " + call.MethodName + ".");
                    result = method.Invoke(target, call.Args);
                    if (result != null && result.GetType().Namespace == typeof(ViewDrawObject).Namespace)
                        result = Of(result);
                }
            }
            catch (Exception e)
            {
                return new ReturnMessage((e as TargetInvocationException)?.InnerException ?? e, call);
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        /// <summary>A late-bound call on the application object, bound to the method of that name of the object.</summary>
        private class LateBound : DynamicMetaObject
        {
            public LateBound(Expression proxy, object value, object target)
                : base(proxy, BindingRestrictions.GetInstanceRestriction(proxy, value), target)
            {
            }

            public override DynamicMetaObject BindInvokeMember(InvokeMemberBinder binder, DynamicMetaObject[] args)
            {
                // The call binds to this application object only (the binder keeps its own restrictions, not ours).
                DynamicMetaObject call = binder.FallbackInvokeMember(new DynamicMetaObject(Expression.Constant(Value), Restrictions, Value), args);
                return new DynamicMetaObject(call.Expression, Restrictions.Merge(call.Restrictions));
            }
        }
    }

    /// <summary>DxDesigner's application object: its version, the project it has open (none at first) and its events.</summary>
    public class VdApp
    {
        private readonly Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();
        private readonly List<VdComp> components = new List<VdComp>();
        private readonly List<VdNet> nets = new List<VdNet>();
        private readonly List<VdNet> changedNets = new List<VdNet>();
        private bool redraw = true;

        public VdApp(string version)
        {
            Version = version;
        }

        public string Version { get; }
        public DesignFile Design { get; private set; }
        public VdView ActiveView => Design == null ? null : new VdView(this);

        public ProjectData GetProjectData() => new ProjectData(Design);

        /// <summary>
        /// Opens the design file as the project: its root block's components and nets; the add-ins are told
        /// (ProjectChanged).
        /// </summary>
        public void OpenProject(DesignFile design)
        {
            Design = design;
            nets.AddRange(design.Nets.Select((name, index) => new VdNet(this, name, index + 1)));
            var netsByName = nets.ToDictionary(n => n.Name);
            foreach (DesignFile.Part part in design.Parts)
            {
                var component = new VdComp(this, part);
                foreach (var pin in part.Pins.Where(p => p.Value != ""))
                {
                    var connection = new VdConnection
                    {
                        CompPin = new VdCmpPin { Number = pin.Key, Component = component },
                        Net = netsByName[pin.Value],
                    };
                    component.Joins.Add(connection);
                    connection.Net.Joins.Add(connection);
                }
                components.Add(component);
            }
            Raise("ProjectChanged", ViewDrawObject.Of(GetProjectData()));
        }

        /// <summary>The components of a block of the open design (answered late-bound, as through IDispatch).</summary>
        public object DesignComponents(string scope, string block) =>
            ViewDrawObject.Of(new VdObjs(block == ProjectData.RootBlock(Design) ? components : new List<VdComp>()));

        /// <summary>The nets of a block of the open design (answered late-bound, as through IDispatch).</summary>
        public object DesignNets(string scope, string block) =>
            ViewDrawObject.Of(new VdObjs(block == ProjectData.RootBlock(Design) ? nets : new List<VdNet>()));

        /// <summary>Stops drawing while false; on true the tool redraws, printing the nets changed meanwhile.</summary>
        public void SetRedraw(bool redraw)
        {
            this.redraw = redraw;
            if (redraw)
                Redraw();
        }

        internal void Redraw()
        {
            lock (changedNets)
            {
                foreach (VdNet net in changedNets)
                    Design.Output.WriteLine("[net] " + net.Name + " colour=" + net.GetObjectColor() + " width=" + net.Width);
                changedNets.Clear();
            }
        }

        internal void NetChanged(VdNet net)
        {
            lock (changedNets)
            {
                if (!changedNets.Contains(net))
                    changedNets.Add(net);
            }
            if (redraw)
                Redraw();
        }

        /// <summary>Sets a component's attribute in the design file, which the tool tells its add-ins (DocumentModified).</summary>
        internal void SetAttribute(DesignFile.Part part, string name, string value)
        {
            Design.SetProperty(part.Reference, name, value);
            Raise("DocumentModified");
        }

        /// <summary>An add-in's subscription to one of the tool's events (add_Name or remove_Name).</summary>
        public void Subscribe(string accessor, Delegate handler)
        {
            string name = accessor.Substring(accessor.IndexOf('_') + 1);
            handlers.TryGetValue(name, out Delegate subscribed);
            handlers[name] = accessor.StartsWith("add_") ? Delegate.Combine(subscribed, handler) : Delegate.Remove(subscribed, handler);
        }

        private void Raise(string name, params object[] args)
        {
            if (handlers.TryGetValue(name, out Delegate handler))
                handler?.DynamicInvoke(args);
        }
    }

    /// <summary>The open project: its file (the design file, empty without a project) and its one iCDB design.</summary>
    public class ProjectData
    {
        private readonly DesignFile design;

        public ProjectData(DesignFile design)
        {
            this.design = design;
        }

        /// <summary>The design's root block, named after the design.</summary>
        public static string RootBlock(DesignFile design) => design?.Name;

        public string GetProjectFilePath() => design?.Path ?? "";

        public StringList GetiCDBDesigns() => new StringList(design == null ? new string[0] : new[] { design.Name });

        public string GetiCDBDesignRootBlock(string iCDBDesign) => iCDBDesign == design?.Name ? RootBlock(design) : "";
    }

    /// <summary>A list of strings, counted from 1.</summary>
    public class StringList
    {
        private readonly IList<string> items;

        public StringList(IList<string> items)
        {
            this.items = items;
        }

        public string GetItem(int index) => items.ElementAtOrDefault(index - 1);
    }

    /// <summary>A collection of ViewDraw objects, counted from 1.</summary>
    public class VdObjs
    {
        private readonly IList<object> items;

        public VdObjs(IEnumerable<object> items)
        {
            this.items = items.ToList();
        }

        public int Count => items.Count;

        public object Item(int index) => items[index - 1];
    }

    /// <summary>A component: one section of a part of the design file.</summary>
    public class VdComp
    {
        private readonly VdApp app;
        private readonly DesignFile.Part part;
        public readonly List<VdConnection> Joins = new List<VdConnection>();

        public VdComp(VdApp app, DesignFile.Part part)
        {
            this.app = app;
            this.part = part;
        }

        public string Refdes => part.Reference;

        public VdObjs Attributes => new VdObjs(part.Properties.Select(p => new VdAttr(app, part, p.Key, p.Value))
            .Concat(part.Value == "" ? new VdAttr[0] : new[] { new VdAttr(app, part, "Value", part.Value) }));

        /// <summary>The symbol's block; its DEVICE attribute is the part's package.</summary>
        public VdBlock SymbolBlock => new VdBlock
        {
            Attributes = new VdObjs(part.Package == part.Reference ? new VdAttr[0]
                : new[] { new VdAttr(app, part, "DEVICE", part.Package) }),
        };

        /// <summary>Adds an attribute given as "Name=Value".</summary>
        public VdAttr AddAttribute(string text, int x, int y, object visibility)
        {
            int equals = text.IndexOf('=');
            var attribute = new VdAttr(app, part, text.Substring(0, equals), "");
            attribute.EitherValue = text.Substring(equals + 1);
            return attribute;
        }

        public VdObjs GetConnections() => new VdObjs(Joins);

        public VdAttr FindAttribute(string name) => part[name] == null ? null : new VdAttr(app, part, name, part[name]);
    }

    /// <summary>A symbol's block, with its attributes.</summary>
    public class VdBlock
    {
        public VdObjs Attributes { get; set; }
    }

    /// <summary>A component's attribute; a value set is saved into the design file.</summary>
    public class VdAttr
    {
        private readonly VdApp app;
        private readonly DesignFile.Part part;
        private string value;

        public VdAttr(VdApp app, DesignFile.Part part, string name, string value)
        {
            this.app = app;
            this.part = part;
            Name = name;
            this.value = value;
        }

        public string Name { get; }

        public string EitherValue
        {
            get => value;
            set => app.SetAttribute(part, Name, this.value = value);
        }
    }

    /// <summary>A component's pin.</summary>
    public class VdCmpPin
    {
        public string Number { get; set; }
        public VdComp Component { get; set; }
    }

    /// <summary>The join of a component's pin to a net.</summary>
    public class VdConnection
    {
        public VdCmpPin CompPin { get; set; }
        public VdNet Net { get; set; }
    }

    /// <summary>A net of the root block: its name (its one signal), the pins it joins, and how it is drawn.</summary>
    public class VdNet
    {
        private static readonly Type ColourType = ViewDrawObject.Plugin.GetType("ViewDraw.IColor", true);
        private readonly VdApp app;
        private Color colour = new Color { b = 128 };
        private int width = 1;
        public readonly List<VdConnection> Joins = new List<VdConnection>();

        public VdNet(VdApp app, string name, int id)
        {
            this.app = app;
            Name = name;
            Id = id;
        }

        public string Name { get; }
        public int Id { get; }

        public StringList GetSignals() => new StringList(new[] { Name });

        /// <summary>The pins the net joins (the filter, optional, is not given by the plug-in).</summary>
        public VdObjs Connections(object pinNameFilter = null) => new VdObjs(Joins);

        /// <summary>Colours the net (the plug-in's IColor); at first it has the sheet's net colour.</summary>
        public void SetObjectColor(object colour)
        {
            this.colour = new Color
            {
                r = (int)ColourType.GetProperty("r").GetValue(colour),
                g = (int)ColourType.GetProperty("g").GetValue(colour),
                b = (int)ColourType.GetProperty("b").GetValue(colour),
            };
            app.NetChanged(this);
        }

        public Color GetObjectColor() => colour;

        public int Width
        {
            get => width;
            set
            {
                width = value;
                app.NetChanged(this);
            }
        }
    }

    /// <summary>A net's colour (red, green, blue).</summary>
    public class Color
    {
        public int r { get; set; }
        public int g { get; set; }
        public int b { get; set; }

        public override string ToString() => r + "," + g + "," + b;
    }

    /// <summary>The active view of the design: a refresh redraws it.</summary>
    public class VdView
    {
        private readonly VdApp app;

        public VdView(VdApp app)
        {
            this.app = app;
        }

        public void Refresh() => app.Redraw();
    }
}
