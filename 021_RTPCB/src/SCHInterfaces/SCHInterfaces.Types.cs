using System;
using System.Runtime.InteropServices;

// Host types of SCHInterfaces that the parts refer to; members are those the code calls.
namespace SCHInterfaces
{
    /// <summary>
    /// The schematic editor's graphical view of a sheet: a host view of that document (owner document, handle,
    /// notifications).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISCH_GraphicalViewInterface : RT_ClientServerInterface.IServerDocumentView
    {
        void AutopanByArrowKeys(Rt_Schematic.TCursorMove argDirection, [MarshalAs(UnmanagedType.I1)] bool argArgShiftKeyPressed);
        void BeginClickAndHoldDrag();
        void BeginClickAndHoldZoom();
        void BeginScreenUpdate([MarshalAs(UnmanagedType.I1)] bool argValue0);
        SCHInterfaces.ICmdRunner CmdRunner();
        void ContinueClickAndHoldDrag();
        void ContinueClickAndHoldZoom();
        void CursorOff(Rt_Schematic.TCursorShape argValue0);
        void CursorOn(Rt_Schematic.TCursorShape argValue0);
        void Draw(SCHInterfaces.IGraphicalObject argGraphicalObject);
        void DrawHotSpots_Inverted();
        void DrawInverted(SCHInterfaces.IGraphicalObject argObjectHandle);
        void EndClickAndHoldDrag();
        void EndClickAndHoldZoom();
        void EndScreenUpdate();
        Rt_Schematic.ISch_HitTest GetPopupMenuHitTest();
        Basic.TCoordRect GetState_ClientRect();
        rt_basic.TLocation GetState_Cursor();
        int GetState_CursorClickPositionX();
        int GetState_CursorClickPositionY();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CursorCurrentlyOn();
        int GetState_CursorX();
        int GetState_CursorY();
        int GetState_GriddedCursorX();
        int GetState_GriddedCursorY();
        int GetState_HorizontalSysFontId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PhysicalSheetName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SnapGridOn();
        int GetState_SnapGridSize();
        int GetState_VerticalSysFontId();
        Rt_Schematic.TMyRect GetState_VirtualRect();
        void GetStringMaxMin(rt_basic.TLocation argEdgeLocation1, [MarshalAs(UnmanagedType.BStr)] string argStringblock, int argValue2, ref Basic.TCoordRect argRect);
        void HidePopupHint();
        [return: MarshalAs(UnmanagedType.I1)]
        bool InMouseZoom();
        void Invalidate();
        SCHInterfaces.IObjectGraphicalEditor ObjectEditor();
        void PaintNow(rt_basic.TMsg argArgMsg);
        void ProcessMouseWheelDown();
        void ProcessMouseWheelUp();
        void Redraw();
        void SetState_CursorX(int argX);
        void SetState_CursorY(int argY);
        void SetState_HorizontalSysFontId(int argValue0);
        void SetState_HotSpotGridOn([MarshalAs(UnmanagedType.I1)] bool argValue0);
        void SetState_HotSpotGridSize(int argValue0);
        void SetState_MovableAreaMargin(int argValue0, int argValue1, int argValue2, int argValue3);
        void SetState_PhysicalCursorXY(int argX, int argY);
        void SetState_SnapGridOn([MarshalAs(UnmanagedType.I1)] bool argValue0);
        void SetState_SnapGridSize(int argValue0);
        void SetState_VerticalSysFontId(int argValue0);
        void UpdateLogicalCursorPosition();
        void UpdateNow();
        void UpdateStatusBar();
        void ZoomIn();
        void ZoomOut();
        void ZoomPan();
        int GetState_ContextMenuObjectsCount(Rt_Schematic.TObjectId argPossibleObject);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISCH_DocumentInterface
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentName();
        SCHInterfaces.ISCH_GraphicalViewInterface GetFirstGraphicalView();
        SCHInterfaces.ISchDocument GetIData();
        Rt_Schematic.ISch_Sheet GetISchSheet();
        Rt_Schematic.ISch_Sheet GetISchSheetWrapped();
        int GetLocalWindowKind();
        [return: MarshalAs(UnmanagedType.I1)]
        bool LinkDocumentToReleaseVault([MarshalAs(UnmanagedType.BStr)] string argParameters, [MarshalAs(UnmanagedType.BStr)] ref string argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ReleaseDocument([MarshalAs(UnmanagedType.BStr)] string argParameters, [MarshalAs(UnmanagedType.BStr)] ref string argErrorMsg);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOpenBusGroup
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICommentThreadNote
    {
        Basic.TCoordRect GetState_CollapseButtonRectangle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Collapsed();
        Basic.TCoordRect GetState_OwnBoundingRectangle();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectGraphicalEditor
    {
        void PlaceObject(Rt_Schematic.TObjectId argEComponent, System.Text.StringBuilder argBad, Rt_Schematic.TPlacementMode argPLACEMENT_INSERT, SCHInterfaces.ISchDocument argSchDocument, SCHInterfaces.ISCH_GraphicalViewInterface argValue, ref SCHInterfaces.IGraphicalObject argNewObj, SCHInterfaces.IGraphicalObject argSch_component, double argValue7);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISCHHitTester
    {
        Rt_Schematic.THitTestResult GetState_HitTestResult(SCHInterfaces.IGraphicalObject argDrawObj, int argX, int argY);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISCHPainter
    {
        void ClearTempGroups([MarshalAs(UnmanagedType.I1)] bool argInverted, [MarshalAs(UnmanagedType.I1)] bool argCursor, [MarshalAs(UnmanagedType.I1)] bool argOverlay);
        void GetStringWidthAndHeight(ref int argWidth, ref int argHeight, [MarshalAs(UnmanagedType.BStr)] string argS, int argFontId, [MarshalAs(UnmanagedType.I1)] bool argUseCurrentZoom);
        int ZoomCorrectCoordX(int argX);
        int ZoomCorrectCoordY(int argY);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISCHPainterFactory
    {
        SCHInterfaces.ISCHPainter CreatePainter(SCHInterfaces.IHotSpotArrayFactory argHotSpotArrayFactory, Rt_Schematic.ISch_FontManager argFontManager);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Object
    {
    }

    /// <summary>
    /// What to do with a component whose designator collides with one already on the document.
    /// </summary>
    public enum DesignatorCollisionRenamePolicy
    {
    }

    /// <summary>
    /// Message ids sent through IRobotManager.SendMessage by schematic objects.
    /// </summary>
    public static class IRobotTypes
    {
        public enum RobotMessageID : ushort
        {
            PartUpdateProcessStart = 15,
            PartUpdateProcessEnd = 16,
        }
    }

    /// <summary>
    /// A schematic library server document.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISCHLibrary_DocumentInterface
    {
        SCHInterfaces.ISchLib GetISchLibrary();
    }

    /// <summary>
    /// Placement commands of a schematic server document; the options are the command's
    /// "Name=Value|..." parameters.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISCHDocumentCommands
    {
        SCHInterfaces.IGraphicalObject PlaceIntegratedComponent(RT_ClientServerInterface.IServerDocumentView argView, System.Text.StringBuilder argOptions);
    }
}
