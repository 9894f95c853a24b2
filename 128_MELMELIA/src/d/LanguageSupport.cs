/*
 * Holds an opaque 8-byte native C++ value marked by NativeCppClass.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace d
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
        private long m_value;
    }
}
