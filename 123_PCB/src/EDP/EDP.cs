/*
 * Declares a delegate type for calls returning an int and an out pointer.
 */
namespace EDP
{
    using System;

    using PCB;
    using SCH;

    using Basic;

    using RT_ClientServerInterface;

    using RT_PCB;

    internal delegate int InterfaceEntry(out IntPtr ptr);
}
