/*
 * Runs a console application's entry point inside the current process while capturing its output
 * and optionally feeding its input. Execute swaps the process-wide console writers, the
 * OutputSource print and error channels, the current directory and, on request, stdin. It invokes
 * the EntryPoint delegate and restores everything in a finally block. The Assembly constructor
 * builds that delegate by reflection and caches it per assembly. Input pushes text into the
 * redirected stdin and only works while Execute is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using MELMELIA.IO;
using MELMELIA.Win32;

namespace MELMELIA.Common
{
    public class InProcessCommandLineAppRunner
    {
        public string[] Arguments { get; set; }

        public string WorkingDir { get; set; }

        /// <summary>
        /// Defaults to TextWriter.Null, so the app's standard output is discarded unless a writer
        /// is assigned before Execute.
        /// </summary>
        public TextWriter Output
        {
            get
            {
                return m_output;
            } // get

            set
            {
                m_output = Guard.AgainstNull(value, "value");
            } // set
        } // Output

        /// <summary>
        /// Also defaults to TextWriter.Null. It receives the app's error stream and the
        /// unhandled-exception message.
        /// </summary>
        public TextWriter Error
        {
            get
            {
                return m_error;
            } // get

            set
            {
                m_error = Guard.AgainstNull(value, "value");
            } // set
        } // Error

        /// <summary>
        /// When true, Execute gives the app a fresh stdin, and Input feeds text into it.
        /// </summary>
        public bool RedirectInput { get; set; }

        public CancellationToken CancelToken { get; set; }

        public InProcessCommandLineAppRunner(EntryPoint entryPoint, params string[] args)
        {
            m_entryPoint = entryPoint;
            Arguments = args;
        } // InProcessCommandLineAppRunner

        /// <summary>
        /// Resolves the assembly's entry point through the static cache in FindEntryPoint.
        /// </summary>
        public InProcessCommandLineAppRunner(Assembly assembly, params string[] args)
            : this(FindEntryPoint(assembly), args)
        {
        } // InProcessCommandLineAppRunner

        public int Execute()
        {
            // Console streams, the current directory and the native stdin handle are process-wide.
            // They are captured here so the finally block can put them back.
            var savedWorkingDir = Directory.GetCurrentDirectory();
            var savedOutput = Console.Out;
            var savedError = Console.Error;
            var savedInput = Console.In;
            var stdinHandle = Kernel.GetStdHandle(StandardHandle.Input);
            using (var printRedirect = new OutputDest(sb => Output.Write(sb)))
            using (var errorRedirect = new OutputDest(sb => Error.Write(sb)))
            {
                // Each OutputSource configuration is saved before it is redirected, so the finally
                // block can restore it exactly.
                var originalPrintConfig = OutputSource.Print.SaveConfiguration();
                printRedirect.Redirect(OutputSource.Print, true);
                Console.SetOut(Output);
                var originalErrorConfig = OutputSource.Error.SaveConfiguration();
                errorRedirect.Redirect(OutputSource.Error, true);
                Console.SetError(Error);
                if (RedirectInput)
                {
                    m_input = new RedirectedStdin();
                    Console.SetIn(m_input.Reader);
                    // Both Console.In and the Win32 stdin handle are replaced, so reads through
                    // either path reach the redirected input.
                    Kernel.SetStdHandle(StandardHandle.Input, m_input.StdinHandle);
                    if (CancelToken.CanBeCanceled)
                    {
                        // Cancelling disposes the input. The null-conditional covers a cancel that
                        // arrives after the finally block has cleared m_input.
                        CancelToken.Register(() => m_input?.Dispose());
                    } // if
                } // if
                try
                {
                    // The directory change is inside the try, so a failure here still runs every
                    // restore step.
                    if (WorkingDir != null)
                    {
                        Directory.SetCurrentDirectory(WorkingDir);
                    } // if
                    try
                    {
                        return m_entryPoint(Arguments);
                    }
                    catch (Exception error)
                    {
                        // Entry points invoked by reflection arrive wrapped in
                        // TargetInvocationException, so the wrapper is stripped before printing.
                        // Any escaping exception becomes exit code 1.
                        Error.WriteLine("Unhandled exception: {0}", error.StripTargetInvocationException());
                        return 1;
                    } // catch
                } // try
                finally
                {
                    // The saved state is restored, then m_input is disposed and cleared so that
                    // Input throws again after the run.
                    Directory.SetCurrentDirectory(savedWorkingDir);
                    Console.SetOut(savedOutput);
                    Console.SetError(savedError);
                    Console.SetIn(savedInput);
                    Kernel.SetStdHandle(StandardHandle.Input, stdinHandle);
                    OutputSource.Print.RestoreConfiguration(originalPrintConfig);
                    OutputSource.Error.RestoreConfiguration(originalErrorConfig);
                    if (m_input != null)
                    {
                        m_input.Dispose();
                        m_input = null;
                    } // if
                } // finally
            } // using
        } // Execute

        /// <summary>
        /// Only valid during Execute with RedirectInput set, since m_input exists only then.
        /// </summary>
        public void Input(string text)
        {
            if (m_input == null)
            {
                throw new InvalidOperationException("Stdin has not been redirected");
            } // if

            m_input.Writer.Write(text);
        } // Input

        /// <summary>
        /// The cache is static and keyed by the assembly's full name, so each assembly is inspected
        /// once per process.
        /// </summary>
        private static EntryPoint FindEntryPoint(Assembly assembly)
        {
            EntryPoint entryPoint;
            if (!m_entryPoints.TryGetValue(assembly.FullName, out entryPoint))
            {
                entryPoint = LoadApplication(assembly);
                m_entryPoints[assembly.FullName] = entryPoint;
            } // if

            return entryPoint;
        } // FindEntryPoint

        private static EntryPoint LoadApplication(Assembly assembly)
        {
            try
            {
                var entryPoints = assembly.EntryPoint;
                if (entryPoints == null)
                {
                    throw new CommandLineAppException("Application has no entry point");
                } // if

                // Only a void or int entry point is accepted. Every accepted shape is adapted to
                // an EntryPoint delegate that returns an int.
                if (entryPoints.ReturnType != typeof(void) && entryPoints.ReturnType != typeof(int))
                {
                    throw new CommandLineAppException("Application entry point has invalid return type");
                } // if

                var parameters = entryPoints.GetParameters();
                if (parameters.Length == 0)
                {
                    // A parameterless entry point ignores Arguments. A void entry point reports
                    // exit code 0.
                    if (entryPoints.ReturnType == typeof(void))
                    {
                        // Entry point with no input parameters and no return value
                        return _ =>
                        {
                            entryPoints.Invoke(null, null);
                            return 0;
                        };
                    } // if
                    else
                    {
                        // Entry point with no input parameters and int return value
                        return _ => (int)entryPoints.Invoke(null, null);
                    } // else
                } // if

                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(string[]))
                {
                    if (entryPoints.ReturnType == typeof(void))
                    {
                        // Entry point with one string[] input parameter and no return value
                        return args =>
                        {
                            entryPoints.Invoke(null, new object[] { args });
                            return 0;
                        };
                    } // if
                    else
                    {
                        // Entry point with one string[] input parameter and int return value
                        return args => (int)entryPoints.Invoke(null, new object[] { args });
                    } // else
                } // if

                throw new CommandLineAppException("Application entry point has invalid input parameter(s)");
            } // try
            catch (IOException error)
            {
                // Load failures are rethrown as CommandLineAppException, keeping the original as
                // the inner exception.
                throw new CommandLineAppException(error.Message, error);
            } // catch
            catch (BadImageFormatException error)
            {
                throw new CommandLineAppException(error.Message, error);
            } // catch
            catch (SecurityException error)
            {
                throw new CommandLineAppException(error.Message, error);
            } // catch
        } // LoadApplication

        // Fields

        private readonly EntryPoint m_entryPoint;
        private RedirectedStdin m_input;
        private TextWriter m_output = TextWriter.Null;
        private TextWriter m_error = TextWriter.Null;
        /// <summary>
        /// Key equality follows PathUtils.PathComparer.
        /// </summary>
        private static readonly Dictionary<string, EntryPoint> m_entryPoints =
            new Dictionary<string, EntryPoint>(PathUtils.PathComparer);
    } // class InProcessCommandLineAppRunner
}
