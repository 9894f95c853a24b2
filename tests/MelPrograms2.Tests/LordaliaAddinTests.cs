using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Lordalia.DE;
using Lordalia.LE;
using Lordalia.StdAddin2;
using MELMELIA.DesignerPlugins.Lordalia;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>The Lordalia add-in's entry (164) with a plain stand-in of the design editor's application object.</summary>
    public class LordaliaAddinTests
    {
        /// <summary>The editor: it records the commands and buttons an add-in registers, and holds the design given.</summary>
        internal class Editor : ZDG_DEApplication, IZDG_DEMainWindow
        {
            public readonly List<string> Commands = new List<string>();
            public readonly List<string> Buttons = new List<string>();
            public object Command;

            public IZDG_DEDesign Design { get; set; }
            public IZDG_DEMainWindow Window => this;
            public IZDG_Editor ActiveEditor => null;
            public IZDG_DEShtEditors this[string bCirName] => LordaliaImporterTests.StandIn.Create<IZDG_DEShtEditors>(
                new Dictionary<string, Func<object[], object>> { ["get_Count"] = _ => 0, ["GetEnumerator"] = _ => new object[0].GetEnumerator() });
            public void InterpretCmd(string Command) { }
            public bool AddCommand(int dwCookie, string bName, string bdescript, object cmdInterface) { Commands.Add(bName); Command = cmdInterface; return true; }
            public bool AddCommandBarButton(int dwCookie, string cmdname, string cmdcaption, string cmdttip, int bitmapoffset) { Buttons.Add(cmdname); return true; }
#pragma warning disable CS0067
            public event _ZDG_DEAppEvents_MDIChildActivateEventHandler MDIChildActivate;
            public event _ZDG_DEAppEvents_MDIChildDeactivateEventHandler MDIChildDeactivate;
            public event _ZDG_DEAppEvents_DesignOpenEventHandler DesignOpen;
            public event _ZDG_DEAppEvents_DesignCloseEventHandler DesignClose;
#pragma warning restore CS0067
        }

        [Fact]
        public void OnConnection_RegistersTheAssistantCommandAndItsButton()
        {
            var editor = new Editor();

            Assert.True(new ZDG_Addin().OnConnection(editor, true, 5));

            const string name = "MelmeliaDftAssistant(11273-MELMELIA.DesignerPlugins.Lordalia.ZDG_Addin-MELMELIA.DesignerPlugins.Lordalia.LoadDftAssistantCommand)";
            Assert.Equal(name, Assert.Single(editor.Commands));
            Assert.Equal(name, Assert.Single(editor.Buttons));
            // Any state but "selected" answers "unknown" and opens nothing.
            Assert.Equal(2, ((IZDG_AddinCommand)editor.Command).DoCommand(0));
        }

        /// <summary>
        /// The view menus of the assistant's device lists open the schematic viewer, which the plug-in's container gives
        /// (without a project open, the viewer that shows nothing).
        /// </summary>
        [Fact]
        public void The_plugin_container_gives_the_schematic_viewer_the_view_menus_open()
        {
            try
            {
                var viewer = LordaliaApp.Container.Resolve<Func<MELMELIA.SchematicViewer.BusinessLayer.ISchematicDisplayController>>()();

                Assert.IsType<MELMELIA.SchematicViewer.BusinessLayer.NullSchematicDisplayController>(viewer);
            }
            finally
            {
                LordaliaApp.DisposeContainer();
            }
        }

        /// <summary>The assistant opens in a project scope of its own, which ends when its window closes.</summary>
        [Fact]
        public void Closing_the_assistant_ends_the_project_scope_it_opened_in()
        {
            var editor = new Editor();
            new ZDG_Addin().OnConnection(editor, true, 5);
            ILifetimeScope project = null;
            bool ended = false;
            LordaliaApp.Container.ChildLifetimeScopeBeginning += (sender, e) =>
            {
                project = e.LifetimeScope;
                project.CurrentScopeEnding += (s, a) => ended = true;
            };

            Assert.Equal(0, ((IZDG_AddinCommand)editor.Command).DoCommand(1));
            Form assistant = Application.OpenForms.Cast<Form>().Single(f => f.Text == "MELMELIA DFT Assistant");
            assistant.Close();

            Assert.Equal(MELMELIA.LifetimeScope.Project, project.Tag);
            Assert.True(ended);
        }
    }
}
