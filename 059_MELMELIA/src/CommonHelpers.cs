using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Collections;

namespace MELMELIA.Common
{
    /// <summary>Orders pin numbers ("1", "2", "10", "A1", "B12") in natural numeric order, ignoring case.</summary>
    public sealed class PinComparer : NumStringComparer
    {
        public static new PinComparer Instance { get; } = new PinComparer();
    }

    /// <summary>Builds messages (with linkable arguments) out of parts.</summary>
    public static class FormattableMessage
    {
        /// <summary>The parts joined in order, their arguments renumbered to follow on.</summary>
        public static FormattableString Construct(params FormattableString[] parts) => Construct((IEnumerable<FormattableString>)parts);

        public static FormattableString Construct(IEnumerable<FormattableString> parts) =>
            parts.Aggregate(FromString(""), (message, part) => message.Concat(part));

        /// <summary>Plain text as a message: braces in it are text, not placeholders.</summary>
        public static FormattableString FromString(string text) =>
            FormattableStringFactory.Create((text ?? "").Replace("{", "{{").Replace("}", "}}"));
    }

    /// <summary>The diagnostic switches, set in the application's configuration file (system.diagnostics/switches).</summary>
    public static class DiagnosticSwitches
    {
        private static readonly Dictionary<string, BooleanSwitch> s_switches = new Dictionary<string, BooleanSwitch>();

        /// <summary>The named switch; asking twice for a name gives the same switch.</summary>
        public static BooleanSwitch Get(string name, string description)
        {
            lock (s_switches)
            {
                if (!s_switches.TryGetValue(name, out var sw))
                    s_switches.Add(name, sw = new BooleanSwitch(name, description));
                return sw;
            }
        }
    }

    public static class RegexExtensions
    {
        /// <summary>This match and the ones after it, while they succeed.</summary>
        public static IEnumerable<Match> AllMatches(this Match match)
        {
            for (var m = match; m.Success; m = m.NextMatch())
                yield return m;
        }
    }

    /// <summary>
    /// Passes exceptions thrown on a UI thread to registered handlers, in priority order, until one
    /// handles it. An exception that no handler takes is a crash: <see cref="Crashing"/> is raised
    /// and the exception is thrown on.
    /// </summary>
    public static class ManagedExceptionHandler
    {
        private static readonly List<(UiThreadExceptionHandler Handler, ManagedExceptionHandlerPriority Priority)> s_handlers =
            new List<(UiThreadExceptionHandler, ManagedExceptionHandlerPriority)>();
        private static readonly List<(string File, bool Delete)> s_crashLogFiles = new List<(string, bool)>();

        [ThreadStatic]
        private static int t_installCount;

        /// <summary>Raised before an exception that no handler took ends the program.</summary>
        public static event EventHandler Crashing;

        /// <summary>Log files to put in the crash report, and whether to delete each afterwards.</summary>
        public static IReadOnlyList<(string File, bool Delete)> CrashLogFiles
        {
            get { lock (s_crashLogFiles) return s_crashLogFiles.ToList(); }
        }

        /// <summary>Installs the handling on this thread; installs nest, so each needs an uninstall.</summary>
        public static void InstallOnCurrentUiThread()
        {
            if (t_installCount++ == 0)
            {
                Application.ThreadException += OnThreadException;
            }
        }

        public static void UninstallOnCurrentUiThread()
        {
            if (t_installCount > 0 && --t_installCount == 0)
                Application.ThreadException -= OnThreadException;
        }

        public static void RegisterUiThreadExceptionHandler(UiThreadExceptionHandler handler,
            ManagedExceptionHandlerPriority priority = ManagedExceptionHandlerPriority.Normal)
        {
            lock (s_handlers)
                s_handlers.Add((handler, priority));
        }

        public static void UnregisterUiThreadExceptionHandler(UiThreadExceptionHandler handler)
        {
            lock (s_handlers)
            {
                int index = s_handlers.FindLastIndex(h => h.Handler == handler);
                if (index >= 0)
                    s_handlers.RemoveAt(index);
            }
        }

        public static void AddCrashLogFile(string filename, bool deleteAfterReport)
        {
            lock (s_crashLogFiles)
                s_crashLogFiles.Add((filename, deleteAfterReport));
        }

        /// <summary>Stops in the debugger, if one is attached.</summary>
        public static void Breakpoint()
        {
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        /// <summary>Offers the exception to the handlers; true if one of them handled it.</summary>
        public static bool Handle(Exception exception)
        {
            List<UiThreadExceptionHandler> handlers;
            lock (s_handlers)
                handlers = s_handlers.OrderBy(h => h.Priority).Select(h => h.Handler).ToList();
            return handlers.Any(h => h(exception));
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (Handle(e.Exception))
                return;
            Crashing?.Invoke(null, EventArgs.Empty);
            ExceptionDispatchInfo.Capture(e.Exception).Throw();
        }
    }

    /// <summary>Names nets linked into one (a super net or coupled nets) by their member nets.</summary>
    public sealed class LinkedNetDescriptor : IHasKey, IDescriptor, IEquatable<LinkedNetDescriptor>
    {
        public LinkedNetDescriptor(string name, IEnumerable<NetDescriptor> memberNets)
        {
            Name = name;
            MemberNets = memberNets.ToList().AsReadOnly();
        }

        public string Name { get; }

        public IReadOnlyList<NetDescriptor> MemberNets { get; }

        public string Key => Name;

        /// <summary>The board of the member nets when they are all on one board, else null.</summary>
        public string BoardName => MemberNets.Select(n => n.BoardName).Distinct().Count() == 1 ? MemberNets[0].BoardName : null;

        public string ToString(bool includeBoardName) => Name;

        public override string ToString() => Name;

        public bool Equals(LinkedNetDescriptor other) =>
            other != null && Name == other.Name && MemberNets.SequenceEqual(other.MemberNets);

        public override bool Equals(object obj) => Equals(obj as LinkedNetDescriptor);

        public override int GetHashCode() => Name?.GetHashCode() ?? 0;
    }
}

namespace MELMELIA.Collections
{
    /// <summary>The default order of T, reversed.</summary>
    public sealed class ReverseComparer<T> : IComparer<T>
    {
        public static ReverseComparer<T> Instance { get; } = new ReverseComparer<T>();

        public int Compare(T x, T y) => Comparer<T>.Default.Compare(y, x);
    }
}

namespace MELMELIA.WinForms
{
    public static class SynchronizationContextQueueExtensions
    {
        /// <summary>
        /// Drops the work queued on this UI thread's context after its message loop has failed:
        /// the context is disposed and a fresh one is installed for the thread.
        /// </summary>
        public static void TearDownUiQueues(this WindowsFormsSynchronizationContext context)
        {
            context.Dispose();
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }
    }
}

namespace MELMELIA.NetClasses
{
    using MELMELIA.Common;

    /// <summary>Orders nets by board name, then net name, in natural numeric order.</summary>
    public sealed class NCNetComparer : IComparer<NCNet>
    {
        public static NCNetComparer Instance { get; } = new NCNetComparer();

        public int Compare(NCNet x, NCNet y)
        {
            int res = NumStringComparer.Instance.Compare(x.Board?.Name, y.Board?.Name);
            return res != 0 ? res : NumStringComparer.Instance.Compare(x.Name, y.Name);
        }
    }

    /// <summary>Orders the test points of external hardware as pins are ordered: board, device, then pin number.</summary>
    public sealed class ExternalHardwareTestpointComparer : IComparer<NCPin>
    {
        public static ExternalHardwareTestpointComparer Instance { get; } = new ExternalHardwareTestpointComparer();

        private readonly NCPinComparer m_pinComparer = new NCPinComparer();

        public int Compare(NCPin x, NCPin y) => m_pinComparer.Compare(x, y);
    }

    /// <summary>Values of a component's preferred driving instruction.</summary>
    public static class PreferredDriver
    {
        /// <summary>No instruction is preferred.</summary>
        public const NCInstruction NONE = NCInstruction.None;
    }

    /// <summary>Content of the external hardware boards that the circuit fills in itself.</summary>
    public static class ExternalBoards
    {
        /// <summary>The pins of the XJLink2 connector (pins 10 and 20 are its grounds).</summary>
        public const int XJLink2PinCount = 20;

        /// <summary>Names of the boards that stand for external hardware (compared without case).</summary>
        public static HashSet<string> Boards { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "XJLINK" };

        /// <summary>Gives the XJLINK board its "PINS" device with the XJLink2 connector pins, numbered from 1.</summary>
        public static void PopulateXjlink2Board(NCBoard board)
        {
            for (int pin = 1; pin <= XJLink2PinCount; pin++)
            {
                if (board.GetComponent("PINS")?.Pins[pin.ToString()] == null)
                    NCFactory.CreatePin(board, "PINS", pin.ToString());
            }
        }
    }
}
