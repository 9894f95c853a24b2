/*
 * Declares the COM dual interface for a panel menu, a command bar whose content can be set from a
 * class ID string, filled with tab pages, and given registered dialogs and controls. Members are
 * listed in vtable order, lowest DispId range first, so inserting or moving one shifts every later
 * slot. SetContent, AppendContentPage and RegisterControl each have a variant ending in 2 with the
 * same signature.
 */
#pragma warning disable 1591

namespace Lordalia.DE
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Runtime.CompilerServices;
    
    
    [ComImport]
    [Guid("A0D6ABC6-B0F1-11D3-A787-00A0C96E4F98")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IZDG_PanelMenu : IZDG_CommandBar
    {
        
        [DispId(1610743808)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743808)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(1610743809)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743809)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// Application and Parent come back as raw IDispatch boxed in object, so using them needs
        /// late binding, dynamic, or a cast to a known interface.
        /// </summary>
        [DispId(1610743810)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        [DispId(1610743811)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743811)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        /// <summary>
        /// Visible is read and written under one DispId, with the setter's bool passed in by value.
        /// </summary>
        [DispId(1610743812)]
        bool Visible { 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743812)] get; 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743812)] [param: In()] set; 
        }
        
        [DispId(1610809344)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610809344)] get; }
        
        /// <summary>
        /// The class ID is passed as a BSTR string rather than a Guid, so the text format accepted
        /// is decided by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874880)]
        void SetContent([MarshalAs(UnmanagedType.BStr)] [In()] string clsid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874881)]
        void ActivateContent([In()] int CmdID, [In()] int Index);
        
        /// <summary>
        /// Takes a command ID, a tab caption and a class name, all as input values, and returns an
        /// int from the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874882)]
        int AppendContentPage([In()] int CmdID, [MarshalAs(UnmanagedType.BStr)] [In()] string TabName, [MarshalAs(UnmanagedType.BStr)] [In()] string ClassName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874883)]
        void RegisterContentDlg([MarshalAs(UnmanagedType.BStr)] [In()] string bDlgName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874884)]
        void RegisterControl([MarshalAs(UnmanagedType.BStr)] [In()] string bDlgName, [MarshalAs(UnmanagedType.BStr)] [In()] string clsid, [MarshalAs(UnmanagedType.BStr)] [In()] string bCaption);
        
        /// <summary>
        /// The getter and setter of EnableDocking share one DispId; the next member's DispId skips
        /// one value, as happens after each read-write property in IZDG_OpenDesignParam.
        /// </summary>
        [DispId(1610874885)]
        bool EnableDocking { 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874885)] get; 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874885)] [param: In()] set; 
        }
        
        [DispId(1610874887)]
        bool IsTabLinkBar { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874887)] get; }
        
        [DispId(1610874888)]
        int BarID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610874888)] get; }
        
        /// <summary>
        /// SetContent2, AppendContentPage2 and RegisterControl2 repeat the signatures of their
        /// counterparts with new DispIds, and nothing in the declarations separates them beyond
        /// that.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874889)]
        void SetContent2([MarshalAs(UnmanagedType.BStr)] [In()] string clsid);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874890)]
        int AppendContentPage2([In()] int CmdID, [MarshalAs(UnmanagedType.BStr)] [In()] string TabName, [MarshalAs(UnmanagedType.BStr)] [In()] string ClassName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874891)]
        void RegisterControl2([MarshalAs(UnmanagedType.BStr)] [In()] string bDlgName, [MarshalAs(UnmanagedType.BStr)] [In()] string clsid, [MarshalAs(UnmanagedType.BStr)] [In()] string bCaption);
    }
}

#pragma warning restore 1591
