/*
 * Declares the COM contract for a via template object, extending IPCB_PadViaTemplate. Identity
 * strings, name, description and flags are read through GetState_ members and written through the
 * matching SetState_ members, while links and primitives come back as COM interface pointers.
 * Because the interface derives from IUnknown, the runtime binds each member to a vtable slot by
 * declaration order, so members must not be reordered or inserted in the middle.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID requested through QueryInterface; IUnknown-only means callers
    /// bind early through the vtable, with no IDispatch late binding.
    /// </summary>
    [ComVisible(true), Guid("55FB7A7F-3AAA-4227-94A1-BB03A305DA6A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ViaTemplate : IPCB_PadViaTemplate
    {
        TObjectId GetState_ObjectID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LibraryID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TemplateID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_RevisionID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaTemplateLink GetState_ExternalLink();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TemplateName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TemplateDescription();
        /// <summary>
        /// I1 marshals the bool as one byte; the default four-byte BOOL would misread the native
        /// value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Internal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RemoveUnused();
        int GetState_PrimLinkCount();
        void SetState_LibraryID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TemplateID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_RevisionID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TemplateName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TemplateDescription([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Internal([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_RemoveUnused([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Returned as a raw IntPtr, so the marshaller does no conversion or reference counting on
        /// it.
        /// </summary>
        IntPtr I_ObjectAddress();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PadViaTemplateLink CreateTemplateLink();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFullTemplateID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasLocalChanges([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ObjectIDString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsBackdrill();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive CreatePrimitive();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPCB_PadViaTemplate argDest, TCopyMode argCopyMode);
    }
}
