/*
 * Declares the target process's command-line switches: an optional debug-to-console flag and the
 * names of the IPC pipe, the startup event and the exit event.
 */
using MELMELIA.Switches;

namespace MELMELIA.XJEase.Target
{
    class TargetSwitches : SwitchesDefBase
    {
        /// <summary>
        /// Turns on the console activity indicator and copies server log output to standard output.
        /// </summary>
        [SwitchDef(ShortSwitch = "-D", LongSwitch = "--debug", Description = "Write debugging output to the console")]
        public bool DebugToConsole { get; set; }

        [SwitchDef(ShortSwitch = "-p", LongSwitch = "--pipe", Description = "The name of the pipe to use for IPC")]
        public string PipeName { get; set; }

        [SwitchDef(ShortSwitch = "-s", LongSwitch = "--startupevent", Description = "The name of the event to signal startup completion on")]
        public string StartupEventName { get; set; }

        [SwitchDef(ShortSwitch = "-e", LongSwitch = "--exitevent", Description = "The name of the event that will signal that the process should exit")]
        public string ExitEventName { get; set; }

        /// <summary>
        /// Runs the base checks first, then rejects a missing pipe, startup or exit name with
        /// CommandLineArgsException.
        /// </summary>
        public override void Verify()
        {
            base.Verify();

            if (PipeName == null)
            {
                throw new CommandLineArgsException("No IPC pipe name specified");
            }

            if (StartupEventName == null)
            {
                throw new CommandLineArgsException("No startup event name specified");
            }

            if (ExitEventName == null)
            {
                throw new CommandLineArgsException("No exit event name specified");
            }
        }
    }
}
