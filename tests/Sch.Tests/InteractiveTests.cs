using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Melnotro.HostStandIn;
using Melnotro.Sch.Core.Interactive;
using SCHInterfaces;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// An interactive command on a view of a sheet, driven by the keys the host passes on to it.
    /// </summary>
    public class InteractiveTests
    {
        [Fact]
        public void Holding_ctrl_in_a_command_gives_the_finest_snap_grid_and_releasing_it_restores_the_grid()
        {
            var sheet = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".SchDoc");
            File.WriteAllText(sheet, "Component;R1;RES;2;2\n");
            try
            {
                var server = new SchServer(new HostClient(new IniFile(null), new StringWriter()), typeof(CmdBase).Assembly.Location);
                var owner = new SchDocument(server, SchServer.Name, sheet);
                Assert.True(owner.DoFileLoad());
                var document = owner.GetIData();
                document.SetState_SnapGridSize(SchematicFixture.Grid);
                var view = Defaults<ISCH_GraphicalViewInterface>.Create(new Dictionary<string, Func<object[], object>> { ["GetOwnerDocument"] = _ => owner });
                var command = new CmdBase(view);

                command.OnKeyDown((int)Keys.ControlKey);
                Assert.Equal(100000, document.GetState_SnapGridSize());    // 1, raised to the sheet's minimum

                command.OnKeyUp((int)Keys.ControlKey);
                Assert.Equal(SchematicFixture.Grid, document.GetState_SnapGridSize());
            }
            finally
            {
                File.Delete(sheet);
            }
        }
    }
}
