/*
 * Defines the shared command-line switches for recording or playing back a debug file and for
 * naming a single project file. Parse lets the base class fill the switch properties, then builds
 * one FileDebugConfig from them. Verify rejects any two of the three debug switches together and
 * more than one extra argument, and stores a single extra argument as a full path in ProjectFile.
 */
using System.IO;
using MELMELIA.FileDebug;
using MELMELIA.IO;
using MELMELIA.Switches;
using SwitchHiddenAttribute = MELMELIA.Switches.SwitchHiddenAttribute;

namespace MELMELIA.AppsCommon
{
    public abstract class AppSwitches : SwitchesDefBase
    {
        /// <summary>
        /// If present records a debug file.
        /// </summary>
        [SwitchDef(ShortSwitch = "-rec")]
        public string RecordFile { get; set; }

        /// <summary>
        /// If present opens a debug file for playback.
        /// </summary>
        [SwitchDef(ShortSwitch = "-play"), SwitchHidden]
        public string PlayFile { get; set; }

        /// <summary>
        /// If present records a debug file with sync points.
        /// </summary>
        [SwitchDef(ShortSwitch = "-recsync")]
        public string RecordSyncFile { get; set; }

        /// <summary>
        /// The FileDebugConfig, once Parse has been called.
        /// </summary>
        public FileDebugConfig FileDebug => m_fdConfig;

        /// <summary>
        /// Starts as the normal config so FileDebug has a value even before Parse runs.
        /// </summary>
        FileDebugConfig m_fdConfig = FileDebugConfig.GetNormal();

        /// <summary>
        /// The command line file specified.
        /// </summary>
        public string ProjectFile { get; private set; }

        public override void Verify()
        {
            if (RecordFile != null && PlayFile != null)
            {
                throw new CommandLineArgsException("The -rec and -play arguments cannot be specified together.");
            }

            if (RecordFile != null && RecordSyncFile != null)
            {
                throw new CommandLineArgsException("The -rec and -recsync arguments cannot be specified together.");
            }

            if (PlayFile != null && RecordSyncFile != null)
            {
                throw new CommandLineArgsException("The -recsync and -play arguments cannot be specified together.");
            }

            // Zero extra arguments is allowed and leaves ProjectFile null.
            if (ExtraArguments.Count > 1)
            {
                throw new CommandLineArgsException("Only one project may be specified on the command line.");
            }

            if (ExtraArguments.Count > 0)
            {
                var projFile = ExtraArguments[0];

                if (!PathUtils.IsPathValid(projFile))
                {
                    throw new CommandLineArgsException("The project filename '" + projFile + "' is invalid");
                }

                // A relative name resolves against the current directory, so "a.prj" run from
                // C:\work becomes C:\work\a.prj.
                ProjectFile = Path.GetFullPath(projFile);
            }

            // The base class checks run only after all of these checks pass.
            base.Verify();
        }

        public override void Parse(params string[] args)
        {
            base.Parse(args);

            // If several debug switches were given, -rec wins over -recsync, and -recsync wins
            // over -play.
            if (RecordFile != null)
            {
                m_fdConfig = FileDebugConfig.GetRecording(RecordFile, false);
            }
            else if (RecordSyncFile != null)
            {
                m_fdConfig = FileDebugConfig.GetRecording(RecordSyncFile, true);
            }
            else if (PlayFile != null)
            {
                m_fdConfig = FileDebugConfig.GetPlayback(PlayFile);
            }
            else
            {
                // Resetting here drops any config left by an earlier Parse call.
                m_fdConfig = FileDebugConfig.GetNormal();
            }
        }
    }
}
