using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melnotro.Sch.Core.Interactive;
using RT_ClientServerInterface;
using SCHInterfaces;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// An interactive command on a view of a sheet, driven by the keys the host passes on to it.
    /// </summary>
    public class InteractiveTests
    {
        /// <summary>The host's document of a schematic view: a server document and a schematic one.</summary>
        public interface ISchServerDocument : IServerDocument, ISCH_DocumentInterface
        {
        }

        [Fact]
        public void Holding_ctrl_in_a_command_gives_the_finest_snap_grid_and_releasing_it_restores_the_grid()
        {
            var document = (ISchDocument)new SchematicFixture(wrapInEngineObjects: true).EngineObjects[0];
            document.SetState_SnapGridSize(SchematicFixture.Grid);
            var owner = Defaults<ISchServerDocument>.Create(new Dictionary<string, Func<object[], object>> { ["GetIData"] = _ => document });
            var view = Defaults<ISCH_GraphicalViewInterface>.Create(new Dictionary<string, Func<object[], object>> { ["GetOwnerDocument"] = _ => owner });
            var command = new CmdBase(view);

            command.OnKeyDown((int)Keys.ControlKey);
            Assert.Equal(100000, document.GetState_SnapGridSize());    // 1, raised to the sheet's minimum

            command.OnKeyUp((int)Keys.ControlKey);
            Assert.Equal(SchematicFixture.Grid, document.GetState_SnapGridSize());
        }
    }
}
