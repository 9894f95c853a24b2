/*
 * Defines an exception that carries a second, nested exception alongside the usual inner one, plus
 * a set of fixed-size opaque value types for native interop. The exception keeps the nested
 * exception through serialization by writing and reading it under the name NestedException.
 * ToString prints the type, message, inner and nested exceptions in framed blocks. Each struct
 * declares one private field but fixes its total byte size through StructLayout, so managed code
 * can hold, copy or point to the block without seeing inside it; NativeCppClass marks each one as
 * a native C++ type. XJLinkEnumeratorCallback receives a pointer to one such block together with a
 * slot number.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

namespace d
{
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholders are {0} for the type, {1} for the message, {2} for the inner exception text
        /// and {3} for the nested exception text, each framed by start and end lines.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        private Exception m_nestedException;

        /// <summary>
        /// Used when deserialising; the key must match the one written in GetObjectData, or
        /// GetValue throws.
        /// </summary>
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        /// <summary>
        /// innerException goes to the base as the usual InnerException, while nestedException is
        /// kept separately.
        /// </summary>
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        /// <summary>
        /// Can be set after construction; null means there is no nested exception, and it prints as
        /// an empty nested block.
        /// </summary>
        public Exception NestedException
        {
            get { return m_nestedException; }
            set { m_nestedException = value; }
        }

        public override string ToString()
        {
            // A null inner or nested exception prints as an empty string, so the frame lines still
            // appear with nothing between them.
            string inner = InnerException != null ? InnerException.ToString() : string.Empty;
            string nested = NestedException != null ? NestedException.ToString() : string.Empty;
            // GetType() returns the runtime type, so a subclass prints its own type name.
            return string.Format(formatString,
                GetType(),
                Message ?? string.Empty,
                inner ?? string.Empty,
                nested ?? string.Empty);
        }

        /// <summary>
        /// Writes the base data first and then adds the nested exception under the key the
        /// deserialising constructor reads.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }
}

/// <summary>
/// Size fixes the block at 52 bytes even though only a 4-byte field is declared; the remaining
/// bytes have no managed name.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
internal struct AUTHCODE
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct CriticalSectionLock
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct FILTER_DATA
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HINSTANCE__
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HKEY__
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HMENU__
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HRSRC__
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HWND__
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICLRRuntimeHost
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICorRuntimeHost
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IUnknown
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct LookupBits
{
    private int m_value;
}

/// <summary>
/// Size 8 with a 4-byte field means the unnamed bytes are still part of the struct, so it occupies
/// all 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct PXI_FLASH_PACKET
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct PXI_FLASH_RANGE
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 6)]
[NativeCppClass]
internal struct PXI_PLXPROM_WRITE
{
    private short m_value;
}

/// <summary>
/// Public and marked as not CLS-compliant, so it may appear in public signatures that other .NET
/// languages need not support.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
[CLSCompliant(false)]
[NativeCppClass]
public struct STRINGBUF
{
    private long m_value;
}

/// <summary>
/// Explicit layout places the single field at offset 0 within the 4-byte block.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
[NativeCppClass]
internal struct SkewValueFields
{
    [FieldOffset(0)]
    private int m_value;
}

/// <summary>
/// XJLinkEnumeratorCallback below receives a pointer to one of these 896-byte blocks.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 896)]
[NativeCppClass]
internal struct XJLINK_INFO
{
    private long m_value;
}

/// <summary>
/// Must be declared unsafe because it takes a raw pointer; the slot comes as a plain int beside it.
/// </summary>
internal unsafe delegate void XJLinkEnumeratorCallback(XJLINK_INFO* info, int slot);

[StructLayout(LayoutKind.Sequential, Size = 6)]
[NativeCppClass]
internal struct MELMELIA_IIC_ACCESS
{
    private short m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct MELMELIA_IO_PACKET
{
    private short m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct MELMELIA_IO_RANGE
{
    private short m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct _DEV_BROADCAST_DEVICEINTERFACE_A
{
    private int m_value;
}

/// <summary>
/// UnsafeValueType flags this 16-byte block as holding an unmanaged buffer that could overrun.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct _GUID
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
[CLSCompliant(false)]
public struct _LINKED_LIST
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _LINKED_LIST_ITER
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
public struct _OVERLAPPED
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct _PROCESS_INFORMATION
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct _RTL_CRITICAL_SECTION
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct _SECURITY_ATTRIBUTES
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct _SP_DEVICE_INTERFACE_DATA
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _SP_DEVICE_INTERFACE_DETAIL_DATA_A
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct _SP_DEVINFO_DATA
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 104)]
[NativeCppClass]
internal struct _STARTUPINFOA
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct __s_GUID
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 116)]
[NativeCppClass]
internal struct _flex_version
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct _s__ThrowInfo
{
    private int m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 1072)]
[NativeCppClass]
internal struct config
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueNativeE
{
    private long m_value;
}

/// <summary>
/// Unlike the other opaque structs next to it, this one is public, so it can appear in public
/// signatures.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct OpaqueNativeA
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueNativeB
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueNativeC
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueNativeD
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 600)]
[NativeCppClass]
internal struct lm_handle
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 4192)]
[NativeCppClass]
internal struct lm_users
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
internal struct tagWNDCLASSA
{
    private long m_value;
}

[StructLayout(LayoutKind.Sequential, Size = 672)]
[NativeCppClass]
internal struct vendorcode7
{
    private long m_value;
}
