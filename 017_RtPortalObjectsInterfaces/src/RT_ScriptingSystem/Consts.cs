/*
 * Defines numeric codes for breakpoint and watch changes, plus a fixed list of startup procedure
 * kinds.
 */
namespace RT_ScriptingSystem
{
    /// <summary> Constants </summary>
    public class Consts
    {
        /// <summary>
        /// Breakpoint codes run 0 to 2, and the watch codes reuse the same values, so compare each
        /// code only within its own group.
        /// </summary>
        public const int cBreakpointAdded = 0;

        public const int cBreakpointRemoved = 1;

        public const int cBreakpointChanged = 2;

        public const int cWatchAdded = 0;

        public const int cWatchRemoved = 1;

        public const int cWatchChanged = 2;

        /// <summary>
        /// Declared static readonly because C# allows no const arrays; the array holds the form,
        /// procedure and module kinds in that order.
        /// </summary>
        public static readonly TStartupProcKind[] cAllStartupProcKinds = new[]
                                                      {
                                                         TStartupProcKind.spkForm,
                                                         TStartupProcKind.spkProcedure,
                                                         TStartupProcKind.spkModule
                                                      };
    }
}
