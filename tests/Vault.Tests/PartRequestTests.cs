using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Rt_ComponentLibrary;
using Xunit;

// Tests here set the host's client (DXP.GlobalVars.Client), which the whole process shares: they run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Vault.Tests
{
    public class PartRequestTests
    {
        /// <summary>A host object answering by member name (others: defaults) that casts to any host interface, as a host object does.</summary>
        private sealed class HostStub : RealProxy, IRemotingTypeInfo
        {
            private readonly Dictionary<string, Func<object[], object>> answers;

            private HostStub(Type type, Dictionary<string, Func<object[], object>> answers) : base(type)
            {
                this.answers = answers;
            }

            public static T Of<T>(params (string, Func<object[], object>)[] answers) where T : class
                => (T)new HostStub(typeof(T), answers.ToDictionary(a => a.Item1, a => a.Item2)).GetTransparentProxy();

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o) => fromType.IsInterface;

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (System.Reflection.MethodInfo)call.MethodBase;
                var result = answers.TryGetValue(method.Name, out var answer) ? answer(call.Args)
                    : method.ReturnType == typeof(string) ? string.Empty
                    : method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
                return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        private static IInterfaceList List(params object[] items)
            => HostStub.Of<IInterfaceList>(("GetCount", a => items.Length), ("Get", a => items[(int)a[0]]));

        private static IEDMS_TaskAttributeList Attributes(params (string, string)[] pairs)
            => HostStub.Of<IEDMS_TaskAttributeList>(("GetCount", a => pairs.Length),
                ("GetAttribute", a => HostStub.Of<IEDMS_TaskAttribute>(("GetGUID", b => pairs[(int)a[0]].Item1), ("GetHRID", b => pairs[(int)a[0]].Item2))));

        private static IULB_ItemRevision Revision(string guid, string contentType)
            => HostStub.Of<IULB_ItemRevision>(("GetGUID", a => guid), ("GetHRID", a => guid + "-1"), ("GetItemGUID", a => "I-" + guid), ("GetContentTypeGUID", a => contentType));

        [Fact]
        public void ComponentMadeFromRequestTakesItsParametersAndOneModelPerPart()
        {
            const string sch = "CB22DA24-E317-11DF-B822-12313F0024A2", pcb = "CB09A478-E317-11DF-B822-12313F0024A2";
            var parameters = new List<string>();
            var models = new List<string>();
            var saved = new List<string>();
            var requiredPcbModels = 0;
            // Host objects are told apart by reference (their Equals and GetHashCode go to the host).
            var choices = new List<Tuple<object, Func<string>>>();
            var links = new List<Tuple<object, string>>();

            IRequiredModel Model(string kind, string how) => HostStub.Of<IRequiredModel>(("GetID", a => kind + how));
            var definition = HostStub.Of<IComponentDefinition>(
                ("Parameters", a => HostStub.Of<IParameterList>(("Add", b => { parameters.Add(((IParameter)b[0]).GetName()); return 0; }))),
                ("ModelChoices", a => HostStub.Of<IModelChoiceList>(("Add", b => { models.Add(choices.Single(c => ReferenceEquals(c.Item1, b[0])).Item2()); return 0; }))));
            var definitions = HostStub.Of<IComponentDefinitionList>(("Count", a => 1), ("Get", a => definition));
            var set = HostStub.Of<IComponentSet>(
                ("DefaultGroup", a => HostStub.Of<IGroup>(("ComponentDefinitions", b => definitions))),
                ("RequiredParameters", a => HostStub.Of<IRequiredParameterList>(("FindOrCreate", b => HostStub.Of<IRequiredParameter>(("GetParameterName", c => b[0]))))),
                ("RequiredModels", a => HostStub.Of<IRequiredModelList>(("FindOrCreate", b => Model((string)b[0], "")), ("AddForModelKind", b => Model((string)b[0], "+" + ++requiredPcbModels)))),
                ("ModelLinks", a => HostStub.Of<IModelLinkList>(("FindOrCreate", b => { var link = HostStub.Of<IModelLink>(); links.Add(Tuple.Create((object)link, (string)b[1])); return link; }))));
            var document = HostStub.Of<IComponentLibraryDocument>(("GetComponentSet", a => set), ("DoFileSave", a => { saved.Add((string)a[0]); return null; }),
                ("CreateParameter", a => { IRequiredParameter required = null; string value = null; return HostStub.Of<IParameter>(("SetRequiredParameter", b => { required = (IRequiredParameter)b[0]; return null; }), ("SetValue", b => { value = (string)b[0]; return null; }), ("GetName", b => required.GetParameterName() + "=" + value)); }),
                ("CreateModelChoice", a =>
                {
                    IRequiredModel model = null;
                    object link = null;
                    var choice = HostStub.Of<IModelChoice>(("SetRequiredModel", b => { model = (IRequiredModel)b[0]; return null; }), ("SetModelLink", b => { link = b[0]; return null; }));
                    choices.Add(Tuple.Create((object)choice, (Func<string>)(() => model.GetID() + ":" + links.Single(l => ReferenceEquals(l.Item1, link)).Item2)));
                    return choice;
                }));
            var server = HostStub.Of<RT_ClientServerInterface.IServerModule>(("GetCurrentComponentLibrary", a => document));
            var client = DXP.GlobalVars.Client;
            DXP.GlobalVars.Client = HostStub.Of<IClient>(("GetServerModuleByName", a => server));

            var revisions = List(Revision("R-1", sch), Revision("R-2", pcb), Revision("R-3", pcb));
            var vault = HostStub.Of<IEDMS_Vault>(("GetVaultGUID", a => "V-1"), ("CreateFolder", a => HostStub.Of<IULB_Folder>()),
                ("GetItemRevisionsByGUID", a => HostStub.Of<IULB_ItemRevisionsResult>(("GetItemRevisions", b => revisions))),
                ("GetItemsByGUID", a => HostStub.Of<IULB_ItemsResult>(("GetItemRevisions", b => revisions))));
            var request = HostStub.Of<IEDMS_TaskExt>(("GetDescription", a => "Resistor 10k"),
                ("GetSystemParameters", a => Attributes(("Manufacturer", "Yageo"), ("TagGuid", "T-RES"), ("RequiredToDate", "2027-01-01"),
                    ("Parts", "[{\"Key\":\"R-1\",\"Value\":\"RES-SCH\"},{\"Key\":\"R-2\",\"Value\":\"RES-0603\"},{\"Key\":\"R-3\",\"Value\":\"RES-0805\"}]"))),
                ("GetParameters", a => Attributes(("Tolerance", "1%"))));

            var maker = Activator.CreateInstance(System.Reflection.Assembly.Load("Plugins.PartRequests").GetType("Plugins.PartRequests.ComponentMaker"), true);
            object result;
            try
            {
                result = maker.GetType().GetMethod("MakeComponent").Invoke(maker, new object[] { vault, request });
            }
            finally
            {
                DXP.GlobalVars.Client = client;
            }

            Assert.Same(document, result);
            // The request's own fields (component type, parts, due date) are not component parameters.
            Assert.Equal(new[] { "Manufacturer=Yageo", "Tolerance=1%", "Description=Resistor 10k" }, parameters);
            // The second footprint gets a required model of its own.
            Assert.Equal(new[] { "SCHLIB:R-1", "PCBLIB:R-2", "PCBLIB+1:R-3" }, models);
            Assert.Equal(new[] { "BINARY" }, saved);
        }
    }
}
