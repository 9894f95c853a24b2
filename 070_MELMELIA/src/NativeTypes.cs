using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Native types of the C++/CLI half of common.dll, known to managed code only by size (x64 layout).
// Only XJ_FILE_INFO has fields, because the managed file code reads and writes them.

[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] public struct _ARB_INT { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] public struct _RSA_DATA { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct _DYNAMIC_ARRAY { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 40)] [NativeCppClass] internal struct STRINGBUF { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct OpaqueHandle { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct _iobuf { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct _SECURITY_ATTRIBUTES { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 40)] [NativeCppClass] internal struct _RTL_CRITICAL_SECTION { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HKEY__ { private int m_value; }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HINSTANCE__ { private int m_value; }
[StructLayout(LayoutKind.Sequential, Size = 4)] [NativeCppClass] internal struct HWND__ { private int m_value; }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct __std_exception_data { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct StdValueHolder { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct StdPointerHolder { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct StdCountHolder { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 156)] [NativeCppClass] internal struct _devicemodeA { private int m_value; }
[StructLayout(LayoutKind.Sequential, Size = 104)] [NativeCppClass] internal struct _STARTUPINFOA { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 24)] [NativeCppClass] internal struct _PROCESS_INFORMATION { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 284)] [NativeCppClass] internal struct _OSVERSIONINFOEXW { private int m_value; }
[StructLayout(LayoutKind.Sequential, Size = 148)] [NativeCppClass] internal struct _OSVERSIONINFOA { private int m_value; }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _MINIDUMP_EXCEPTION_INFORMATION { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _MINIDUMP_USER_STREAM_INFORMATION { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _MINIDUMP_CALLBACK_INFORMATION { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 64)] [NativeCppClass] internal struct _MEMORYSTATUSEX { private long m_value; }
[StructLayout(LayoutKind.Sequential, Size = 22)] [NativeCppClass] internal struct _CONSOLE_SCREEN_BUFFER_INFO { private short m_value; }
[StructLayout(LayoutKind.Sequential, Size = 16)] [NativeCppClass] internal struct _EXCEPTION_POINTERS { private long m_value; }

internal enum _MINIDUMP_TYPE { MiniDumpNormal = 0 }
internal enum _JOBOBJECTINFOCLASS { JobObjectBasicAccountingInformation = 1 }

/// <summary>Native warning level; cast to and from the managed WarningState, so the values match.</summary>
internal enum WARNING_STATE { Normal = 0, All = 1, None = 2 }

/// <summary>
/// Native block behind an XJEase file handle. The first field points back to the block itself.
/// AccessMode: 1 append, 2 write, 4 read. FileFlags: 1 bit buffer dirty, 2 position valid, 4 error,
/// 8 append before each write. Position is in bytes, Size in bits.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
[NativeCppClass]
internal unsafe struct XJ_FILE_INFO
{
    public XJ_FILE_INFO* Self;
    public _iobuf* FileHandle;
    public int AccessMode;
    public int FileFlags;
    public long Position;
    public long Size;
    public uint BitBuffer;
    public uint BitPosition;
}
