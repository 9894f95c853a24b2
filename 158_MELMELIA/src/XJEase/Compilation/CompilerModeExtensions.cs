/*
 * Maps each CompilerMode to the symbol scope it compiles in and to the error category its
 * diagnostics are filed under. Condition and Argument share both the TestList scope and the
 * XJEaseTestList category.
 */
using MELMELIA.Errors;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation
{
    internal static class CompilerModeExtensions
    {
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
                    // A mode without a case throws ArgumentException here, while ToErrorCategory
                    // throws InvalidOperationException for the same input.
                    throw new System.ArgumentException("Unknown CompilerMode: " + mode.ToString());
            }
        }

        public static ErrorCategory ToErrorCategory(this CompilerMode mode)
        {
            switch (mode)
            {
                case CompilerMode.Circuit:
                    return ErrorCategory.XJEaseCircuitCode;
                case CompilerMode.Device:
                    return ErrorCategory.XJEaseTestDeviceCode;
                case CompilerMode.Condition:
                case CompilerMode.Argument:
                    return ErrorCategory.XJEaseTestList;
                default:
                    throw new System.InvalidOperationException();
            }
        }
    }
}
