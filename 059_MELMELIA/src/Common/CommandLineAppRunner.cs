/*
 * Runs an external program with its output and error streams redirected, optionally feeds its
 * standard input from a caller-supplied delegate, and returns its exit code. Execute builds the
 * start info from the configured properties and quotes arguments through BuildArgumentString and
 * Quote. Each output or error line goes to a receive handler, which appends it to that stream's
 * buffer, raises the matching event and sets a shared flag. The timed wait reads and clears that
 * flag, so the timeout limits how long the process may stay silent, not how long it may run in
 * total.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MELMELIA.Collections;

namespace MELMELIA.Common
{
    public class CommandLineAppRunner
    {
        public string Application { get; }
        public IReadOnlyList<string> Arguments { get; }

        /// <summary>
        /// Each entry is written into the child's environment variables before start, adding a new
        /// name or replacing an inherited value of the same name.
        /// </summary>
        public Dictionary<string, string> Environment { get; set; } = new Dictionary<string, string>();

        public string WorkingDir { get; set; }

        /// <summary>
        /// Applied inverted as CreateNoWindow, so the default of true lets the child get a window.
        /// </summary>
        public bool CreateWindow { get; set; } = true;

        public Encoding OutputEncoding { get; set; }

        private readonly StringBuilder m_outBuf = new StringBuilder();
        public string OutputText => m_outBuf.ToString();

        private readonly StringBuilder m_errBuf = new StringBuilder();
        public string ErrorText => m_errBuf.ToString();

        /// <summary>
        /// Zero or negative disables the limit; a positive value is the longest stretch the process
        /// may run without producing any output or error line.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        public event EventHandler<ValueEventArgs<string>> OnOutputText;
        public event EventHandler<ValueEventArgs<string>> OnErrorText;

        /// <summary>
        /// Set on the reader threads whenever a line arrives and cleared by the timeout loop; it is
        /// the only link between output activity and the kill decision.
        /// </summary>
        private bool m_seenOutput;

        public CommandLineAppRunner(string application, params string[] args)
        {
            Application = Guard.AgainstNull(application, nameof(application));
            Arguments = args.ToList().AsReadOnly();
        }

        /// <summary>
        /// Blocks until the process exits or is killed. The stdin handler runs on a pool thread so
        /// it can write while output is being drained; when it is null, stdin is not redirected at
        /// all.
        /// </summary>
        public int Execute(Action<StreamWriter> stdinHandler = null)
        {
            if (Application == null)
            {
                throw new ArgumentException("No application specified");
            }

            var appName = Path.GetFileName(Application);

            using (var proc = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = Application,
                    WorkingDirectory = WorkingDir,

                    Arguments = BuildArgumentString(Arguments),

                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    RedirectStandardInput = stdinHandler != null,
                    StandardOutputEncoding = OutputEncoding,
                    StandardErrorEncoding = OutputEncoding,

                    CreateNoWindow = !CreateWindow
                }
            })
            {
                foreach (var (k,v) in Environment)
                {
                    proc.StartInfo.EnvironmentVariables[k] = v;
                }

                proc.OutputDataReceived += (_, e) => OutputDataReceived(m_outBuf, e.Data);
                proc.ErrorDataReceived += (_, e) => ErrorDataReceived(m_errBuf, e.Data);

                try
                {
                    // Cleared before Start so a reused runner reports only this run's text in
                    // OutputText and ErrorText.
                    m_outBuf.Length = 0;
                    m_errBuf.Length = 0;

                    proc.Start();

                    // Asynchronous reading may only begin after Start; it keeps both pipes drained
                    // so the child cannot stall on a full pipe while this thread waits.
                    proc.BeginOutputReadLine();
                    proc.BeginErrorReadLine();

                    var stdinTask = stdinHandler == null
                                        ? Task.CompletedTask
                                        : Task.Run(() => stdinHandler(proc.StandardInput));

                    if (Timeout > TimeSpan.Zero)
                    {
                        var timeoutMs = (int)Timeout.TotalMilliseconds;

                        // Example: with a 5 second Timeout, a process that prints once at 3
                        // seconds and then goes silent fails the first wait at 5 seconds. The flag
                        // is cleared, the second wait fails at 10 seconds, and the process is
                        // killed.
                        while (!proc.WaitForExit(timeoutMs))
                        {
                            if (m_seenOutput)
                            {
                                m_seenOutput = false;
                                continue;
                            }

                            proc.Kill();
                            throw new CommandLineAppException("Application timed out");
                        }
                    }

                    // A zero or negative Timeout waits here with no limit. After a timed wait, the
                    // untimed wait lets the asynchronous readers finish delivering output.
                    proc.WaitForExit();

                    // An exception thrown by the stdin handler surfaces here wrapped in an
                    // AggregateException and is not converted to CommandLineAppException.
                    stdinTask.Wait();
                }
                catch (Win32Exception e)
                {
                    // Start failures such as a missing executable arrive as Win32Exception; both
                    // catches report them using the file name only, not the full path.
                    throw new CommandLineAppException($"Error running {appName}: {e.Message}", e);
                }
                catch (InvalidOperationException e)
                {
                    throw new CommandLineAppException($"Error running {appName}: {e.Message}", e);
                }

                return proc.ExitCode;
            }
        }

        private static readonly char[] WhitespaceChars = { ' ', '\t' };

        private static string BuildArgumentString(IEnumerable<string> arguments) => arguments.Select(Quote).StringJoin(" ");

        /// <summary>
        /// Quotes an argument that contains a space or tab after its first character, so my file
        /// becomes "my file" while file passes unchanged.
        /// </summary>
        private static string Quote(string s)
        {
            if (s.IndexOfAny(WhitespaceChars) > 0)
            {
                return '"' + s + '"';
            }

            return s;
        }

        private void OutputDataReceived(StringBuilder buf, string line)
        {
            // A null line marks the end of the stream, so nothing is stored for it.
            if (line == null)
            {
                return;
            }

            // The lock serializes appends to one stream so subscribers see lines in order;
            // handlers run on the reader thread while the lock is held.
            lock (buf)
            {
                buf.AppendLine(line);
                OnOutputText?.Invoke(this, ValueEventArgs.Create(line));
            }

            m_seenOutput = true;
        }

        private void ErrorDataReceived(StringBuilder buf, string line)
        {
            // Same end-of-stream rule as for standard output.
            if (line == null)
            {
                return;
            }

            lock (buf)
            {
                buf.AppendLine(line);
                OnErrorText?.Invoke(this, ValueEventArgs.Create(line));
            }

            m_seenOutput = true;
        }
    }
}
