/*
 * COM-visible interface reporting one component parameter change: a modification kind plus target
 * and reference parameters, the latter two marshalled as COM interface pointers.
 */
using CrossInfoInterfaces;
using System;
using System.Runtime.InteropServices;

namespace DMObjectInteraction.Interfaces
{
    /// <summary>
    /// Изменение параметров компонента
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7D294A04-9686-4496-B222-9CF562311A0F")]
    public interface IComponentParametersChange
    {
        RT_Workspace.TModificationKind GetModificationKind();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IParameter GetTargetParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IParameter GetReferenceParameter();
    }

}
