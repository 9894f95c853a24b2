using Melmelia.DesignerHostStandIn;
using MELMELIA.DesignerPlugins.Lordalia;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>The Lordalia add-in's entry (164), connected to the design editor stand-in (stubs/DesignerHost).</summary>
    public class LordaliaAddinTests
    {
        [Fact]
        public void OnConnection_RegistersTheAssistantCommandAndItsButton()
        {
            var editor = new LordaliaEditor();

            Assert.True(new ZDG_Addin().OnConnection(editor, true, 5));

            const string name = "MelmeliaDftAssistant(11273-MELMELIA.DesignerPlugins.Lordalia.ZDG_Addin-MELMELIA.DesignerPlugins.Lordalia.LoadDftAssistantCommand)";
            Assert.Equal(name, Assert.Single(editor.Commands).Key);
            Assert.Equal(name, Assert.Single(editor.Buttons));
            // Any state but "selected" answers "unknown" and opens nothing.
            Assert.Equal(2, editor.Commands[name].DoCommand(0));
        }
    }
}
