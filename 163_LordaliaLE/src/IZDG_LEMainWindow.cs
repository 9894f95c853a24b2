using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    /// <summary>
    /// COM binds this interface by the GUID above, and .NET does not lay out a base interface's
    /// members in the vtable of a ComImport interface that derives from it. That is why the base
    /// members are declared again here, in order, ahead of this interface's own members. Because
    /// the interface is dual, callers may reach a member either by vtable slot or through IDispatch
    /// by its DispId. Declaration order and DispIds must therefore both match the component
    /// exactly: moving, adding or removing a member shifts every later slot, and calls then land on
    /// the wrong method. Strings cross as BSTRs and interface results as interface pointers, as
    /// each MarshalAs states.
    /// </summary>
    [Guid("BF233DB1-CE36-11D3-82C6-00E02932A7B8")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable |
                 TypeLibTypeFlags.FDual |
                 TypeLibTypeFlags.FNonExtensible)]
    [ComImport()]
    public interface IZDG_LEMainWindow : IZDG_DEMainWindow
    {
        // Property:Name
        //Get Property.
        [DispId(0x60030000)]
        string Name { [DispId(0x60030000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        // Property:Caption
        //Get Property.
        [DispId(0x60030001)]
        string Caption { [DispId(0x60030001)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        // Property:Application
        //Get Property.
        [DispId(0x60030002)]
        object Application { [DispId(0x60030002)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        // Property:Parent
        //Get Property.
        [DispId(0x60030003)]
        object Parent { [DispId(0x60030003)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        //Get/Set Property.
        // Property:Visible
        [DispId(0x60030004)]
        bool Visible { [DispId(0x60030004)] get; [DispId(0x60030004)] [param: In] set; }

        // Property:ActiveEditor
        //Get Property.
        [DispId(0x60060000)]
        IZDG_Editor ActiveEditor { [DispId(0x60060000)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        // Property:ShtEditors
        //Get Property.
        [DispId(0x60060001)]
        [IndexerName("ShtEditors")]
        IZDG_DEShtEditors this[[In, MarshalAs(UnmanagedType.BStr)] string bCirName] { [DispId(0x60060001)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        //Returns DE_ShtEditor interface pointer.
        [DispId(0x60060002)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_DEShtEditor get_ShtEditor([In, MarshalAs(UnmanagedType.BStr)] string bShtPath);

        // Property:CmpBrowsers
        //Get Property.
        [DispId(0x60060003)]
        IZDG_DECmpBrowsers CmpBrowsers { [DispId(0x60060003)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        //Returns DE_CmpBrowser interface pointer.
        [DispId(0x60060004)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_DECmpBrowser get_CmpBrowser([In, MarshalAs(UnmanagedType.BStr)] string bCirName);

        //Returns LE_SymbEditor interface pointer.
        [DispId(0x60060005)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_SymbEditor get_SymbEditor([In, MarshalAs(UnmanagedType.BStr)] string bSymbPath);

        // Property:DesignMgr
        //Get Property.
        [DispId(0x60060006)]
        IZDG_DEDesignMgr DesignMgr { [DispId(0x60060006)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        // Property:PanelMenus
        //Get Property.
        [DispId(0x60060007)]
        IZDG_PanelMenus PanelMenus { [DispId(0x60060007)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        // Property:PanelMenu
        //Get Property.
        [DispId(0x60060008)]
        IZDG_PanelMenu PanelMenu { [DispId(0x60060008)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        //Returns PanelMenu interface pointer.
        [DispId(0x60060009)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_PanelMenu get_PanelMenuByName([In, MarshalAs(UnmanagedType.BStr)] string bName);

        //Returns PanelMenu interface pointer.
        [DispId(0x6006000A)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_PanelMenu get_PanelMenuByChild([In, MarshalAs(UnmanagedType.BStr)] string bName);

        // Property:MessageBar
        //Get Property.
        [DispId(0x6006000B)]
        IZDG_DEMessageBar MessageBar { [DispId(0x6006000B)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        // Property:Dialogs
        //Get Property.
        [DispId(0x6006000C)]
        IZDG_Dialogs Dialogs { [DispId(0x6006000C)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        //Returns Dialog interface pointer.
        [DispId(0x6006000D)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_Dialog get_Dialog([In, MarshalAs(UnmanagedType.BStr)] string bName);

        // Property:CommandBars
        //Get Property.
        [DispId(0x6006000E)]
        IZDG_CommandBars CommandBars { [DispId(0x6006000E)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        //Returns CommandBar interface pointer.
        [DispId(0x6006000F)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_CommandBar get_CommandBar([In, MarshalAs(UnmanagedType.BStr)] string bName);

        //Executes a command.
        [DispId(0x60060010)]
        void InterpretCmd([In, MarshalAs(UnmanagedType.BStr)] string Command);

        // IZDG_LEMainWindow properties,methods,events are following.
        // Property:PartListEditor
        //Get Property.
        [DispId(0x60090000)]
        IZDG_LEPartListEditor PartListEditor { [DispId(0x60090000)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        // Property:CompListEditor
        //Get Property.
        [DispId(0x60090001)]
        IZDG_LECompListEditor CompListEditor { [DispId(0x60090001)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        //Returns object interface pointer. (Get only property)
        [DispId(0x60090002)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_LEPartEditor get_PartEditor([In, MarshalAs(UnmanagedType.BStr)] string bPartName);

        //Returns object interface pointer. (Get only property)
        [DispId(0x60090003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        //Get Indexer.
        IZDG_LECompEditor get_CompEditor([In, MarshalAs(UnmanagedType.BStr)] string bCompName);

        // Property:LibMessageBar
        //Get Property.
        [DispId(0x60090004)]
        IZDG_LibMessageBar LibMessageBar { [DispId(0x60090004)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Takes no arguments and returns nothing, so the component's failure HRESULT is the only
        /// signal and surfaces as a COMException. Its slot comes after LibMessageBar's getter, so
        /// keep it in this position.
        /// </summary>
        [DispId(0x60090005)]
        void UpdateWindow();

        // Property:RedrawCanvas
        [DispId(0x60090006)]
        bool RedrawCanvas { [DispId(0x60090006)] [param: In] set; }

        /// <summary>
        /// Declared as a method with no arguments, and its slot follows the RedrawCanvas setter.
        /// RedrawCanvas has only a setter, so giving it a getter would add a slot and misalign this
        /// method and every member after it.
        /// </summary>
        [DispId(0x60090007)]
        void UpdateSymbolList();

        // Property:SelectedPartName
        //Get Property.
        [DispId(0x60090008)]
        string SelectedPartName { [DispId(0x60090008)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        // Property:SelectedCompName
        //Get Property.
        [DispId(0x60090009)]
        string SelectedCompName { [DispId(0x60090009)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        // Property:SelectedSymbolName
        //Get Property.
        [DispId(0x6009000A)]
        string SelectedSymbolName { [DispId(0x6009000A)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
