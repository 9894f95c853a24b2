/*
 * Declares a COM dual interface over a native dialog that creates a design. Callers fill in the
 * design name and location, the template choice, circuit and sheet details and the destination
 * flag through read-write properties, pass names to AppendRuleRsc, and then call CreateDesign.
 * CreateDesign takes no arguments, so every input this interface supplies reaches it only through
 * that state on the object. Each member is an InternalCall stub forwarded by vtable slot or
 * DispId, and FNonExtensible marks the dispatch member set as fixed at run time.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Lordalia.DE {
    [ComImport]
    [Guid("32DAEA01-966B-445F-9352-255378128BA9")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_CreateDesignDialog : IZDG_Dialog {
        /// <summary>
        /// These five members re-declare IZDG_Dialog's with new, since a ComImport interface builds
        /// its vtable only from its own declarations. Keep them first, in this order and with the
        /// base's DispIds, or calls land in the wrong native slot.
        /// </summary>
        [DispId(1610743808)]
        new string Name { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get; }
        [DispId(1610743809)]
        new string Caption { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743809)]
            get; }
        [DispId(1610743810)]
        new object Application { [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            get; }
        [DispId(1610743811)]
        new object Parent { [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743811)]
            get; }
        /// <summary>
        /// Visible is the only re-declared member with a setter. Both accessors share one DispId,
        /// because dispatch tells a property get from a put by its invoke flags, not by its id.
        /// </summary>
        [DispId(1610743812)]
        new bool Visible {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743812)]
            get; [DispId(1610743812)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set; }
        /// <summary>
        /// String setters marshal the value as a BSTR, so the runtime allocates a native copy for
        /// the call, and a null string goes across as a null BSTR.
        /// </summary>
        [DispId(1610874880)]
        string DesignName { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874880)]
            get; [DispId(1610874880)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(1610874882)]
        string DesignLocation { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874882)]
            get; [DispId(1610874882)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(1610874884)]
        bool UseTemplate {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874884)]
            get; [DispId(1610874884)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set; }
        [DispId(1610874886)]
        string TemplateDesign { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874886)]
            get; [DispId(1610874886)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(1610874888)]
        bool FixDataPath {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874888)]
            get; [DispId(1610874888)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set; }
        [DispId(1610874890)]
        string CircuitName { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874890)]
            get; [DispId(1610874890)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(1610874892)]
        bool TopCircuit {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874892)]
            get; [DispId(1610874892)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set; }
        /// <summary>
        /// SheetName has only a getter, unlike SheetComment beside it, so managed code can read the
        /// sheet name but cannot set it through this interface.
        /// </summary>
        [DispId(1610874894)]
        string SheetName { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874894)]
            get; }
        [DispId(1610874895)]
        string SheetComment { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874895)]
            get; [DispId(1610874895)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(1610874897)]
        bool UseDestination {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874897)]
            get; [DispId(1610874897)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set; }

        /// <summary>
        /// This takes a single name as a BSTR and returns nothing, so a failing native call reaches
        /// the caller as an exception mapped from its HRESULT rather than as a return value.
        /// </summary>
        [DispId(1610874899)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AppendRuleRsc([In][MarshalAs(UnmanagedType.BStr)] string rscName);

        [DispId(1610874900)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateDesign();
    }
}
