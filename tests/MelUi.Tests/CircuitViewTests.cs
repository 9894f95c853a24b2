using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Autofac;
using MELMELIA;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.CircuitView;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses;
using Xunit;

namespace MelUi.Tests
{
    public class CircuitViewTests
    {
        /// <summary>A test implementation of an interface: the answers given by member name, defaults otherwise.</summary>
        private sealed class Fake : RealProxy
        {
            private readonly Dictionary<string, Func<object[], object>> m_answers;

            private Fake(Type type, Dictionary<string, Func<object[], object>> answers) : base(type)
            {
                m_answers = answers;
            }

            public static T Create<T>(params (string Member, Func<object[], object> Answer)[] answers) =>
                (T)new Fake(typeof(T), answers.ToDictionary(a => a.Member, a => a.Answer)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                object result = m_answers.TryGetValue(call.MethodName, out var answer) ? answer(call.Args)
                    : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The circuit view's analyser plug-in (registered by CircuitViewModule) offers a JTAG device only while the
        /// analyser licence is available: refused, the device is not viewable and gets no menu entries.
        /// </summary>
        [Fact]
        public void AnalyserPluginOffersDevicesOnlyWithTheAnalyserLicence()
        {
            bool licensed = false;
            var asked = new List<AuthModule>();
            var builder = new ContainerBuilder();
            builder.RegisterModule(new CircuitViewModule(analyser: true));
            builder.RegisterInstance(Fake.Create<ILicenceCheck>(("IsAvailable", a => { asked.Add((AuthModule)a[0]); return licensed; })));
            builder.RegisterInstance(Fake.Create<IGotoAnalyserController>(("get_GotoComponentAvailable", _ => true)));
            builder.RegisterInstance(Fake.Create<IQueryDeviceController>(("IsJTAGComponent", _ => true)));
            builder.RegisterInstance(Fake.Create<IQueryNetController>());
            builder.RegisterInstance(Fake.Create<IQueryPinController>());
            builder.RegisterInstance(Fake.Create<INetClassesController>());
            builder.RegisterInstance(Fake.Create<IChainDescription>());

            using (var container = builder.Build())
            using (var scope = container.BeginLifetimeScope(LifetimeScope.Project))
            {
                var pluginType = typeof(CircuitViewModule).Assembly.GetType("MELMELIA.AppsCommon.CircuitView.IAnalyserPlugin");
                object analyser = scope.Resolve(pluginType);
                var device = new DeviceDescriptor("Board", "U1");
                bool Viewable() => (bool)pluginType.GetInterfaces()[0].GetMethod("IsDeviceViewable").Invoke(analyser, new object[] { device });
                int MenuItems() => ((IEnumerable<object>)pluginType.GetInterfaces()[0].GetMethod("GetDeviceContextMenuItems")
                    .Invoke(analyser, new object[] { new List<DeviceDescriptor> { device } })).Count();

                Assert.False(Viewable());
                Assert.Equal(0, MenuItems());
                Assert.Equal(AuthModule.XJAnalyser, asked.First());

                licensed = true;
                Assert.True(Viewable());
                Assert.Equal(1, MenuItems());
            }
        }
    }
}
