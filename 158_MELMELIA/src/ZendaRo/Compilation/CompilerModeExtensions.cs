using MELMELIA.Errors;
using MELMELIA.ZendaRo.Symbols;

namespace MELMELIA.ZendaRo.Compilation
{
    internal static class CompilerModeExtensions
    {
        /// <summary>
        /// Condition and Argument both compile in test-list scope.
        /// </summary>
        public static ScopeType ToScopeType(this CompilerMode mode)
        {
            switch (mode)
            {
                case CompilerMode.Circuit:
                    return ScopeType.Circuit;
                case CompilerMode.Device:
                    return ScopeType.Device;
                case CompilerMode.Condition:
                    return ScopeType.TestList;
                case CompilerMode.Argument:
                    return ScopeType.TestList;
                default:
                    throw new System.ArgumentException("Unknown CompilerMode: " + mode.ToString());
            }
        }

        public static ErrorCategory ToErrorCategory(this CompilerMode mode)
        {
            switch (mode)
            {
                case CompilerMode.Circuit:
                    return ErrorCategory.PreambleCircuit;
                case CompilerMode.Device:
                    return ErrorCategory.PreambleData;
                case CompilerMode.Condition:
                case CompilerMode.Argument:
                    return ErrorCategory.PreambleTest;
                default:
                    throw new System.InvalidOperationException();
            }
        }
    }
}
