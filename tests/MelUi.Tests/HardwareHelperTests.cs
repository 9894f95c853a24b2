using Autofac;
using JtagController;
using MELMELIA;
using MELMELIA.AppsCommon;
using MELMELIA.Controls;
using MELMELIA.DI;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses;
using MELMELIA.Settings;
using Xunit;

namespace MelUi.Tests
{
    public class HardwareHelperTests
    {
        /// <summary>
        /// The applications' hardware helper shares one XJLink handle among its owners: an owner that will not
        /// let go keeps it, the next owner gets the same handle once it may, and releasing the handle frees the
        /// XJLink for others. The container is the designer plug-ins' (concrete types such as the XJLink dialog
        /// resolve without a registration), with a main form as an application registers its own.
        /// </summary>
        [Fact]
        public void OwnersShareOneXJLinkHandleAndAnOwnerMayRefuseToLetGo()
        {
            var builder = new ContainerBuilder();
            builder.RegisterConcreteTypeSource();
            builder.RegisterModule(new CommonModule());
            builder.RegisterModule(new ProjectModule());
            builder.RegisterModule(new ControlsModule(FolderId.Launcher));
            builder.RegisterModule(new AppsCommonModule());
            builder.RegisterInstance(Answers<IMainForm>.Create());
            var controller = new SimulatedController(4713, "Sim");
            ControllerBus.Plug(controller);
            bool firstLetsGo = false;
            var first = Answers<IHoldHardwareHandle>.Create(("CanReleaseHandle", _ => firstLetsGo));
            var second = Answers<IHoldHardwareHandle>.Create(("CanReleaseHandle", _ => true));
            try
            {
                using (var container = builder.Build())
                using (var scope = container.BeginLifetimeScope(LifetimeScope.Application))
                {
                    var helper = scope.Resolve<IHardwareHelper>();
                    helper.CurrentLink = XJLink.Find(4713);

                    HardwareHandle handle = helper.AcquireHardwareHandle(first, new HardwareConfig());
                    Assert.NotNull(handle);
                    Assert.True(controller.InUse);
                    Assert.Null(helper.AcquireHardwareHandle(second, new HardwareConfig()));
                    Assert.Same(first, helper.CurrentOwner);

                    firstLetsGo = true;
                    Assert.Same(handle, helper.AcquireHardwareHandle(second, new HardwareConfig()));
                    Assert.Same(second, helper.CurrentOwner);

                    Assert.True(helper.ReleaseHardwareHandle());
                    Assert.Null(helper.CurrentOwner);
                    Assert.False(controller.InUse);
                }
            }
            finally
            {
                ControllerBus.Unplug(controller);
            }
        }
    }
}
