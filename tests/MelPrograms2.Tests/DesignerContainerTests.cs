using Autofac;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.DxDesigner;
using MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.Controllers;
using MELMELIA.Hwif;
using Melmelia.DesignerHostStandIn;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>The DxDesigner plug-in's (105) own container, as its tool's entry builds it.</summary>
    public class DesignerContainerTests
    {
        private static void SetDxDesigner(object application) =>
            typeof(DxDesignerApp).GetMethod("SetViewDrawComInterface").Invoke(null, new[] { application });

        /// <summary>No licensed XJLink is plugged here: the licence check refuses, asked with and without a module.</summary>
        [Fact]
        public void The_licence_check_refuses_without_a_licensed_XJLink()
        {
            try
            {
                var check = DxDesignerApp.Container.Resolve<ILicenceCheck>();

                Assert.False(check.Checkout(AuthModule.XJRunner, promptUser: false));
                Assert.False(check.Checkout(promptUser: false));
                Assert.False(check.IsAvailable(AuthModule.ProjectFlowCtrl));
            }
            finally
            {
                DxDesignerApp.DisposeContainer();
            }
        }

        /// <summary>Generate with no schematic project open in DxDesigner stops with the plug-in's own message.</summary>
        [Fact]
        public void Generate_without_a_schematic_project_reports_that_none_is_found()
        {
            // DxDesigner (stubs/DesignerHost) with no schematic project open: its project data's file path is empty.
            SetDxDesigner(ViewDrawObject.Of(new VdApp("1.18")));
            try
            {
                var controller = DxDesignerApp.Container.Resolve<DxDesignerProjectController>();

                var error = Assert.Throws<DesignerPluginException>(() => controller.OpenMelmeliaProject(null));
                Assert.Equal("No schematic project found.", error.Message);
            }
            finally
            {
                // The tool's object here is no COM object for the container's disposal to release.
                SetDxDesigner(null);
                DxDesignerApp.DisposeContainer();
            }
        }
    }
}
