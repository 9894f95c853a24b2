using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.NetClasses;
using MELMELIA.IO;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>The DxDesigner plug-in (105); DxDesigner itself is not here.</summary>
    public class DxDesignerTests
    {
        private class Messages : IDesignerMessages
        {
            public readonly List<string> Errors = new List<string>();
            public IMainForm Parent { get; set; }
            public void DisplayErrorInDesigner(string message, string header) => Errors.Add(message);
            public void DisplayErrorInPluginMessageBox(string message, string header) => Errors.Add(message);
            public DialogResult DisplayQuestionInPluginMessageBox(string message, string header) => DialogResult.No;
        }

        private class Builder : INetlistBuilder
        {
            public IDesignerBoard DesignerBoard { get; } = new DxDesignerBoard("board", new IDesignerComponent[0], new IDesignerNet[0]);
            public void GenerateDesignerBoard(IProgress<Progress> progress) { }
            public string Build(IIoContext ioContext, IProgress<Progress> progress, bool updateBoard, bool generateNetlist) => null;
        }

        [Fact]
        public void CheckVersion_AcceptsVX21AndLaterOnly()
        {
            var main = new MELMELIA.DesignerPlugins.DxDesigner.DxDesignerMain();

            Assert.True(main.CheckVersion("1.18"));
            Assert.False(main.CheckVersion("1.17"));
            Assert.False(main.CheckVersion("VX.2.1"));
        }

        [Fact]
        public void CategoriseDevices_ReportsMissingDevicesOfOneKindInOneMessage()
        {
            var messages = new Messages();
            var controller = new DxDesignerCategorisationController(null, null, messages, null, new Builder());

            typeof(DxDesignerCategorisationController).GetMethod("CategoriseDevices", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(controller, new object[] { new[] { "R1", "R2" }, "res.pdd" });

            Assert.Equal("Unable to find devices with the physical reference: R1, R2.", Assert.Single(messages.Errors));
        }
    }
}
