namespace MELMELIA.XJEase.Compilation
{
    /// <summary> Values that represent the operation that the compiler is to take on the current file.</summary>
    internal enum CompilerMode
    {
        /// <summary> The compiler is being used to compile an XJEase circuit and check it.</summary>
        Circuit,

        /// <summary> The compiler is being used to compile an XJEase device (hud) and check it.</summary>
        Device,

        /// <summary> The compiler is being used to compile an XJEase condition and check it.</summary>
        Condition,

        /// <summary> The compiler is being used to compile an XJEase argument and check it.</summary>
        Argument,
    }
}
