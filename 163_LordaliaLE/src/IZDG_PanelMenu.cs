/*
 * Declares the COM-imported interface to a panel menu, a command bar that holds content. It
 * reports the bar's name, caption, application and parent objects, visibility, type and bar ID,
 * and lets the caller toggle visibility and docking. Its calls set the content by a CLSID string,
 * append named pages tied to a command ID, activate content, and register dialogs and controls.
 * SetContent, AppendContentPage and RegisterControl each have a matching 2 method with the same
 * parameters under a different dispatch ID.
 */
namespace Lordalia.LE {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// TypeLibType 4288 is FDispatchable (4096) plus FNonExtensible (128) plus FDual (64). The
    /// interface can be called through its vtable or through IDispatch, and its IDispatch exposes
    /// only the members in its type description.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A0D6ABC6-B0F1-11D3-A787-00A0C96E4F98")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4288)))]
    public interface IZDG_PanelMenu : IZDG_CommandBar {
        
        /// <summary>
        /// Name and Caption are read-only BSTR properties.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string Caption {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Application and Parent come back as IDispatch pointers surfaced as object, so their
        /// members are reached by casting to a known interface or by late binding.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        object Application {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        object Parent {
            [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Visible is read and written through one dispatch ID, and the setter takes the new value
        /// as an In parameter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        bool Visible {
            [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Type is a raw int with no enum attached, so its values carry no names in this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        int Type {
            [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The CLSID is passed as a BSTR string rather than a Guid, so its text form is what
        /// crosses to the native side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetContent([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string clsid);
        
        /// <summary>
        /// ActivateContent takes two ints by value, a command ID and an index, and returns nothing.
        /// A failing HRESULT reaches .NET only as an exception, because no member here uses
        /// PreserveSig.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ActivateContent([System.Runtime.InteropServices.InAttribute()] int CmdID, [System.Runtime.InteropServices.InAttribute()] int Index);
        
        /// <summary>
        /// AppendContentPage sends a command ID, a tab name and a class name, with the strings as
        /// BSTRs, and returns an int from the native side. The HRESULT is turned into an exception
        /// on failure, so the int is the call's own result value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int AppendContentPage([System.Runtime.InteropServices.InAttribute()] int CmdID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string TabName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName);
        
        /// <summary>
        /// RegisterContentDlg passes a single dialog name, the same kind of value RegisterControl
        /// takes first.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RegisterContentDlg([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bDlgName);
        
        /// <summary>
        /// RegisterControl's three strings travel as BSTRs in the order dialog name, CLSID,
        /// caption. All three are strings, so swapping two would still compile and would reach the
        /// native side in the wrong places.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874884)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RegisterControl([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bDlgName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string clsid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bCaption);
        
        /// <summary>
        /// EnableDocking can be set as well as read, both under dispatch ID 1610874885.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874885)]
        bool EnableDocking {
            [System.Runtime.InteropServices.DispIdAttribute(1610874885)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1610874885)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// IsTabLinkBar and BarID are read-only. IsTabLinkBar's dispatch ID is 1610874887, and
        /// late-bound callers use that exact value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874887)]
        bool IsTabLinkBar {
            [System.Runtime.InteropServices.DispIdAttribute(1610874887)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874888)]
        int BarID {
            [System.Runtime.InteropServices.DispIdAttribute(1610874888)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// SetContent2, AppendContentPage2 and RegisterControl2 mirror SetContent,
        /// AppendContentPage and RegisterControl in parameters and return type. They use dispatch
        /// IDs 1610874889 to 1610874891, so each is a separate native method in its own vtable
        /// slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874889)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetContent2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string clsid);
        
        /// <summary>
        /// AppendContentPage2 takes the same command ID, tab name and class name as
        /// AppendContentPage and likewise returns an int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874890)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int AppendContentPage2([System.Runtime.InteropServices.InAttribute()] int CmdID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string TabName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName);
        
        /// <summary>
        /// RegisterControl2 keeps the dialog name, CLSID, caption order of RegisterControl.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874891)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RegisterControl2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bDlgName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string clsid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bCaption);
    }
}
