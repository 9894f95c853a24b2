using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
            builder.RegisterInstance(Answers<ILicenceCheck>.Create(("IsAvailable", a => { asked.Add((AuthModule)a[0]); return licensed; })));
            builder.RegisterInstance(Answers<IGotoAnalyserController>.Create(("get_GotoComponentAvailable", _ => true)));
            builder.RegisterInstance(Answers<IQueryDeviceController>.Create(("IsJTAGComponent", _ => true)));
            builder.RegisterInstance(Answers<IQueryNetController>.Create());
            builder.RegisterInstance(Answers<IQueryPinController>.Create());
            builder.RegisterInstance(Answers<INetClassesController>.Create());
            builder.RegisterInstance(Answers<IChainDescription>.Create());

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
