/*
 * Declares a read-only COM interop interface describing a design: its name and file, whether it
 * has a top circuit and that circuit's name, and the circuit and symbol names with their counts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [Guid("03F8C286-33DE-40D1-992D-D23DE8F88108")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IZDG_Design
    {
        string Name { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743808)] get; }
        string FileName { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743809)] get; }
        /// <summary>
        /// Whether a top circuit exists is reported separately from TopCircuitName.
        /// </summary>
        bool HasTopCircuit { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743810)] get; }
        string TopCircuitName { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743811)] get; }
        /// <summary>
        /// The names come back as IZDG_EnumStrings interfaces, while CircuitCount and SymbolCount
        /// are separate getters, so a count can be read without walking the names.
        /// </summary>
        IZDG_EnumStrings CircuitNames { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)][DispId(1610743812)] get; }
        int CircuitCount { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743813)] get; }
        IZDG_EnumStrings SymbolNames { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)][DispId(1610743814)] get; }
        int SymbolCount { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743815)] get; }
    }
}
