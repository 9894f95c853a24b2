// Interfaces of the Lordalia design editor type library that the imported declarations name but do not declare.
using System.Collections;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>The design editor application: the interface the ZDG_DEApplication coclass implements.</summary>
    public interface IZDG_DEApplication
    {
        IZDG_DEMainWindow Window { get; }
        IZDG_DEDesign Design { get; }
        void InterpretCmd(string Command);
        bool AddCommand(int dwCookie, string bName, string bdescript, object cmdInterface);
        bool AddCommandBarButton(int dwCookie, string cmdname, string cmdcaption, string cmdttip, int bitmapoffset);
    }

    /// <summary>The application object as the editor hands it to add-ins, with its events.</summary>
    [CoClass(typeof(ZDG_DEApplicationClass))]
    public interface ZDG_DEApplication : IZDG_DEApplication, _ZDG_DEAppEvents_Event
    {
    }

    /// <summary>Event side of the application object; its add_/remove_ members are implemented by the event provider.</summary>
    [ComVisible(false)]
    public interface _ZDG_DEAppEvents_Event
    {
        event _ZDG_DEAppEvents_MDIChildActivateEventHandler MDIChildActivate;
        event _ZDG_DEAppEvents_MDIChildDeactivateEventHandler MDIChildDeactivate;
        event _ZDG_DEAppEvents_DesignOpenEventHandler DesignOpen;
        event _ZDG_DEAppEvents_DesignCloseEventHandler DesignClose;
    }

    /// <summary>The editor's main window: the active editor and the sheet editors of a circuit.</summary>
    public interface IZDG_DEMainWindow
    {
        IZDG_Editor ActiveEditor { get; }
        [System.Runtime.CompilerServices.IndexerName("ShtEditors")]
        IZDG_DEShtEditors this[string bCirName] { get; }
    }

    /// <summary>Base of every editor window.</summary>
    public interface IZDG_Editor
    {
        object Object { get; }
        void Activate();
    }

    public interface IZDG_Circuit { }
    public interface IZDG_Net { }
    public interface IZDG_CmpPanelProps { }
    public enum _ZDG_DE_DRC_MSGTYPE { }
    public enum _ZDG_DE_VIEWER_LOCK_FLAG { }
}

namespace Lordalia.LE
{
    /// <summary>Base of the type library's object collections: counted and enumerable.</summary>
    public interface IZDG_EnumObj : IEnumerable
    {
        object Application { get; }
        object Parent { get; }
        int Count { get; }
    }

    public interface IZDG_EnumObjects : IZDG_EnumObj { }
    public interface IZDG_EnumStrings : IEnumerable { int Count { get; } }
    public interface IZDG_EnumVertexes : IEnumerable { int Count { get; } }
    public interface IZDG_Figure { }
    public interface IZDG_Circle : IZDG_Figure { }
    public interface IZDG_DEMessageBar { }
    public interface IZDG_ExtLibRsc { }
    public interface IZDG_ClearanceResource { }
    public interface IZDG_ClearanceClassRef { }
    public interface IZDG_ClearanceClassCtgRef { }
    public interface IZDG_ENetDBGrpAppCmd { }
    public interface IZDG_ENetDBNetPropAppCmd { }

    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_CommandExecStartEventHandler([In, MarshalAs(UnmanagedType.BStr)] string cmdName);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_CommandStartEventHandler([In, MarshalAs(UnmanagedType.BStr)] string cmdName);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_EditSheetEndEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bCirPath,[In, MarshalAs(UnmanagedType.BStr)] string bShtHierId);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_EditSheetStartEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bCirPath,[In, MarshalAs(UnmanagedType.BStr)] string bShtHierId);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_SchCircuitChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bName, [In, ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_SchDataChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bName, [In, MarshalAs(UnmanagedType.BStr)] string bObjectID, [In, ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_SchSymbolChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bName, [In, ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_Sch_CircuitChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bName, [In, ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_Sch_DataChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bName, [In, MarshalAs(UnmanagedType.BStr)] string bObjectID, [In, ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_Sch_SymbolChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bName, [In, ComAliasName("Lordalia.LE.ZDG_SCH_ADVISE_STATUS")] ZDG_SCH_ADVISE_STATUS staus);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_SendMBProbeMsgEventHandler([In, MarshalAs(UnmanagedType.Struct)] object __MIDL___ZDG_DEAppEvents0002);
    [ComVisible(false)]
    public delegate void _ZDG_DEAppEvents_SendProbeMsgEventHandler([In, MarshalAs(UnmanagedType.Struct)] object __MIDL___ZDG_DEAppEvents0000);
}
