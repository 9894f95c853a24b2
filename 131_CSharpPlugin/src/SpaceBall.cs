using Melnotro.Edp.Classes.Utils;

namespace CSharpPlugin
{
    /// <summary>
    /// Passes the space-ball's buttons to the 3D view of the editor form as key presses.
    /// </summary>
    public class MBASpaceBallListener : SpaceBallListener
    {
        private readonly MainForm form;

        public MBASpaceBallListener(MainForm form)
        {
            this.form = form;
        }

        public override void DoKeyDown(int keyCode)
        {
            form.OwnViewInstance?.ProcessCommand(new Command(Command.CommandType.UserInput_KeyDown, keyCode, 0));
        }

        public override void DoKeyUp(int keyCode)
        {
            form.OwnViewInstance?.ProcessCommand(new Command(Command.CommandType.UserInput_KeyUp, keyCode, 0));
        }
    }
}
