/*
 * Declares the COM contract through which managed code drives a PCB graphical view. The contract
 * covers the view's window, cursor, layers, zooming, hit testing, camera, dynamic primitives and
 * process state. The interface is IUnknown-based, so the runtime binds each member by its position
 * in the declaration and not by its name. For that reason the order of members is part of the
 * contract, and the DoNotUse_ placeholders hold positions between the usable members. Arguments
 * cross the boundary through the MarshalAs attributes on each parameter.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using Basic;
using RT_PCB;
using Melnotro.Dxp.Interfaces;
using ProgressInterface;
using GraphicalViewConfigurationInterface;
using D3DX9;
namespace GraphicalInterface
{
    /// <summary>
    /// ComVisible with InterfaceIsIUnknown makes this an early-bound vtable interface with no
    /// IDispatch, so late-bound scripting cannot reach it. The Guid is the identity QueryInterface
    /// uses, so it must not change while the native side still answers to it. Because the
    /// declaration has no PreserveSig, interop treats each native method as returning an HRESULT: a
    /// failing code is thrown as an exception, and a declared return value comes back through a
    /// hidden out slot.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("98884CE9-F403-45C7-B6A4-E77015455DB0")]
    public interface IPCBGraphicalViewInterface:IPCBView
    {
        /// <summary>
        /// This begins a run of DoNotUse_ placeholders. Each is a parameterless void that takes up
        /// one vtable slot, so every later member stays at its position. Deleting, reordering or
        /// inserting any member above a usable one shifts all the following slots and makes calls
        /// land on the wrong native method.
        /// </summary>
        void DoNotUse_AddGraphicalObject_0( );
        void DoNotUse_RemoveGraphicalObject_1( );
        void DoNotUse_UpdateGraphicalObject_2( );
        void DoNotUse_BeginGraphicalObjectUpdate_3( );
        void DoNotUse_EndGraphicalObjectUpdate_4( );
        void DoNotUse_ClientToPCBLocation_5( );
        void DoNotUse_GetState_ViewState_6( );
        void DoNotUse_SetState_ViewState_7( );
        /// <summary>
        /// Returns a raw window handle as IntPtr. The marshaler neither wraps nor releases it, so
        /// it is valid only while the native window exists.
        /// </summary>
        IntPtr GetState_WindowHandle( );
        [return: MarshalAs(UnmanagedType.Interface)]
        Object GetDXState( );
        [return: MarshalAs(UnmanagedType.Interface)]
        Object GetSceneManager( );
        void SetFocusTo_GraphicalView( );
        IntPtr GraphicalViewForm_Handle( );
        /// <summary>
        /// MarshalAs(UnmanagedType.I1) passes the bool as a single byte instead of the default
        /// four-byte Win32 BOOL. Every bool in this interface that carries this attribute, on a
        /// parameter or a return, must keep it to match the native layout.
        /// </summary>
        void GraphicalVIewForm_SetIgnoreWhatsThis( [MarshalAs(UnmanagedType.I1)]bool argNewValue );
        TRect GraphicalViewForm_ClientRect( );
        /// <summary>
        /// ClientToScreen and ScreenToClient take and return TPoint by value and are opposite
        /// directions of the same mapping. For example, a screen point run through ScreenToClient
        /// and then ClientToScreen should give back the original point.
        /// </summary>
        TPoint GraphicalViewForm_ClientToScreen(TPoint argPoint );
        TPoint GraphicalViewForm_ScreenToClient(TPoint argPoint );
        int  GraphicalViewForm_ClientWidth( );
        int GraphicalViewForm_ClientHeight( );
        /// <summary>
        /// The setter takes the cursor as two ints. The getter on the next line takes two ref ints,
        /// so it passes their addresses and the callee can write both. C# requires ref arguments to
        /// be definitely assigned before the call.
        /// </summary>
        void SetState_Cursor( int argX , int argY );
        void GetState_Cursor( ref int argX , ref int argY );
        void ReGridCursor( );
        int GetState_CursorX( );
        int GetState_CursorY( );
        /// <summary>
        /// Another placeholder that keeps the cursor and display members after it at their slots.
        /// </summary>
        void DoNotUse_CursorHotSpotKind_16( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckDisplayContext( );
        void ClearDisplayContext( );
        void ZoomPan( );
        /// <summary>
        /// Compare this with SetCursorPositionNoMouseMoveMessages at the end of the interface,
        /// which takes the same two ints.
        /// </summary>
        void SetCursorPosition( int argX , int argY );
        void AngularScroll( int argJumpX , int argJumpY );
        void DisplayCursorOnStatusLine( );
        void CycleSingleLayerMode( );
        void UpdateHUD( );
        void UpdateStatusBarWithCursorHitObject( [MarshalAs(UnmanagedType.I1)]bool argForceUpdate );
        /// <summary>
        /// The getter and the setter on the next line address visibility per TV7_Layer, and both
        /// marshal the flag as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayerIsVisible(TV7_Layer argLayer );
        void SetState_LayerIsVisible(TV7_Layer argLayer ,  [MarshalAs(UnmanagedType.I1)]bool argVisible );
        TV7_Layer GetState_CurrentLayer( );
        void SetState_CurrentLayer(TV7_Layer argLayer );
        TV7_Layer GetState_CurrentRoutingLayer( );
        void SetState_CurrentRoutingLayer(TV7_Layer argLayer );
        void NextLayer( );
        void PrevLayer( );
        void SetCursorFromScreenCursor( );
        /// <summary>
        /// The hit test takes an object-set filter, a layer set, an editing action and an
        /// IConsiderPrimitiveFunctor passed [In] as an interface pointer. The argForceAmbiguous
        /// byte-bool is the last argument. The result is a wrapped IPCB_Primitive, and a null
        /// native pointer comes back as null, so callers should check it before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetObjectAtXYAskUserIfAmbiguous( int argHitX , int argHity , TObjectSet argObjSet , [MarshalAs(UnmanagedType.Interface)]IPCB_LayerSet argLayerSet , TEditingAction argction , [MarshalAs(UnmanagedType.Interface), In]IConsiderPrimitiveFunctor argConsiderPrimitiveFunctor , [MarshalAs(UnmanagedType.I1)]bool argForceAmbiguous );
        void DoNotUse_GetObjectAtXYAskUserIfAmbiguous_36( );
        /// <summary>
        /// A BStr return is a string allocated natively. The marshaler copies it into a managed
        /// string and frees the native buffer. The NoQuestionsAsked variant below has an identical
        /// parameter list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHelpTopicAtXYAskUserIfAmbiguous( int argHitX , int argHity , TObjectSet argObjSet , [MarshalAs(UnmanagedType.Interface)]IPCB_LayerSet argLayerSet );
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHelpTopicAtXYNoQuestionsAsked( int argHitX , int argHity , TObjectSet argObjSet , [MarshalAs(UnmanagedType.Interface)]IPCB_LayerSet argLayerSet );
        void DoNotUse_Intersection_RayNearBoard_39( );
        /// <summary>
        /// Both ray queries take a start point and a direction as TCoordPoint3D by value, plus the
        /// same object-set and layer filters. This one returns one primitive, and
        /// GetAllObjectsAlongRay returns an IInterfaceList.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetFirstObjectAlongRay(TCoordPoint3D argRayStart ,  TCoordPoint3D argRayDir , TObjectSet argObjSet , [MarshalAs(UnmanagedType.Interface)]IPCB_LayerSet argLayerSet );
        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetAllObjectsAlongRay(TCoordPoint3D argRayStart ,  TCoordPoint3D argRayDir , TObjectSet argObjSet , [MarshalAs(UnmanagedType.Interface)]IPCB_LayerSet argLayerSet );
        int GetState_SnappedCursorX( );
        int GetState_SnappedCursorY( );
        void GraphicallyInvalidate([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive ,  [MarshalAs(UnmanagedType.I1)]bool argUpdateDynamic );
        /// <summary>
        /// ZoomOnRect takes two corner points plus smooth and front-side flags. ZoomOnRect_NoRedraw
        /// takes low and high corners and no flags.
        /// </summary>
        void ZoomOnRect( int argx1 , int argy1 , int argx2 , int argy2 , [MarshalAs(UnmanagedType.I1)]bool argSmooth , [MarshalAs(UnmanagedType.I1)]bool argFrontSide );
        void ZoomOnRect_NoRedraw( int argLx , int argLy , int argHx , int argHy );
        void ScrollBy( int argDeltaX , int argDeltaY );
        void ZoomRedraw( [MarshalAs(UnmanagedType.I1)]bool argForceRebuild , [MarshalAs(UnmanagedType.I1)]bool argRebuildColors );
        int RebuildPrims( [MarshalAs(UnmanagedType.I1)]bool argRebuildColors , TObjectSet argObjRestrict );
        void RebuildLayer( [In]TV7_Layer argL );
        void InvalidateWindow( );
        void UpdateWindow( );
        void RefreshDisplay(TRect argRect );
        void PlotHollowLine( int argx1 , int argy1 , int argx2 , int argy2 , int argWidth );
        UInt32 SetCurrentColor( UInt32 argColor );
        void SetCurrentMode(TDisplay argMode );
        TDisplay GetCurrentMode( );
        void PlotHollowArc( int argX , int argY , double argngle1 , double argngle2 , int argRadius , int argLineWidth );
        void DrawSquareHandle( int argX , int argY );
        /// <summary>
        /// Both coordinates are passed by reference, so the callee can change them in place. Any
        /// caller that still needs the input values must copy them first.
        /// </summary>
        void FixXY( ref int argx1 , ref int argy1 );
        void SetState_LastClickedX( int argValue );
        void SetState_LastClickedY( int argValue );
        int GetState_LastClickedX( );
        int GetState_LastClickedY( );
        void GetRealCursorFromScreenCursor( ref int argRx , ref int argRy );
        void Miniviewer_UpdateToggleLayers( );
        void PrevSignalLayer( );
        void NextSignalLayer( );
        void SetStateCursorAndPanIfNecessary( int argX , int argY );
        void Up10Grid( );
        void Down10Grid( );
        void Left10Grid( );
        void Right10Grid( );
        void UpGrid( );
        void DownGrid( );
        void LeftGrid( );
        void RightGrid( );
        void PlotSolidLine( int argx1 , int argy1 , int argx2 , int argy2 , int argWidth );
        void Notify_LayerTabsChanged( );
        void Export_ToScreen_CurrentLayer( );
        void ZoomExpand( );
        void ZoomLast( );
        void ProcessMouseWheelUp(TShiftState argShift );
        void ProcessMouseWheelDown(TShiftState argShift );
        void ZoomWheelContract( );
        void ZoomWheelExpand( );
        void ZoomMicroContract( );
        void ZoomMicroExpand( );
        void ZoomContract( );
        /// <summary>
        /// The zoom commands with an argParameters Object pass an interface pointer [In] only. The
        /// callee receives it, but no replacement object comes back to the caller.
        /// </summary>
        void ZoomWindow( [MarshalAs(UnmanagedType.Interface), In]Object argParameters );
        void ZoomAll( [MarshalAs(UnmanagedType.I1)]bool argRecalculateMaxmin );
        void ZoomBoard( );
        void ZoomSheet( );
        void ZoomPoint( );
        void ZoomSelected( [MarshalAs(UnmanagedType.Interface), In]Object argParameters );
        void ZoomFiltered( [MarshalAs(UnmanagedType.Interface), In]Object argParameters );
        void SetZoomOther( [MarshalAs(UnmanagedType.Interface), In]Object argParameters );
        void ResetCamera(float argxisX , float argxisY , float argxisZ , float argRotation );
        void Export_ToScreen_Show( [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive );
        void PlotSolidRect( int argx1 , int argy1 , int argx2 , int argy2 );
        void PlotFocusRect( int argx1 , int argy1 , int argx2 , int argy2 );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProperty_DoingRedraw( );
        byte GetState_FilteredObjectsBlend( );
        void SetState_FilteredObjectsBlend( byte argValue );
        void ChangeSingleObject( );
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetSelectedPrimitiveAtXYOrAskUserIfAmbiguous( int argClickedX , int argClickedY );
        int ContextMenuObjectCount(TObjectId argObjectId );
        void DoNotUse_ContextPrimitives_108( );
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetLastClickedObject(TObjectSet argObjectSet ,  TEditingAction argction , [MarshalAs(UnmanagedType.Interface), In]IConsiderPrimitiveFunctor argConsiderPrimitiveFunctor );
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetLastClickedObjectDontAskUser(TObjectSet argObjectSet ,  TEditingAction argction );
        /// <summary>
        /// Suspend and Resume are separate calls. If code between them can throw, it needs
        /// try/finally so that Resume still runs.
        /// </summary>
        void FullRedraws_Suspend( );
        void FullRedraws_Resume( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetProperty_ToggleLayers(TV7_Layer argLayer );
        void SetProperty_ToggleLayers(TV7_Layer argLayer ,  [MarshalAs(UnmanagedType.I1)]bool argValue );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_BoardFlipped( );
        /// <summary>
        /// Both flags marshal as one byte each. The second is marked [In], so nothing written to it
        /// returns to the caller.
        /// </summary>
        void SetState_BoardFlipped( [MarshalAs(UnmanagedType.I1)]bool argValue , [MarshalAs(UnmanagedType.I1), In]bool argForceFlipAroundScreenCenter );
        /// <summary>
        /// The Begin, Continue and End triples for zoom and drag are separate calls. Each Continue
        /// and End assumes a matching Begin, and InMouseZoom below reports as a one-byte bool.
        /// </summary>
        void BeginClickAndHoldZoom( );
        void ContinueClickAndHoldZoom( );
        void EndClickAndHoldZoom( );
        void BeginClickAndHoldDrag( );
        void ContinueClickAndHoldDrag( );
        void EndClickAndHoldDrag( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool InMouseZoom( );
        /// <summary>
        /// Get and set exchange an IPCBGraphicalViewConfiguration1 interface pointer. The getter's
        /// result arrives as a wrapped object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 GetState_ViewConfiguration( );
        void SetState_ViewConfiguration( [MarshalAs(UnmanagedType.Interface)]GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 argViewConfig );
        [return: MarshalAs(UnmanagedType.Interface)]
        Object HeadsUpDisplay( );
        void SetHeadsUpDeltaOrigin( [In]int argX , [In]int argY , [MarshalAs(UnmanagedType.I1), In]bool argIsClick );
        void RefreshHeadsUpDisplay( );
        void ToggleHeadsupTracking( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool ZoomMainToLensLevelAndHideLens( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool RestoreMainZoomAndShowLens( );
        void Notify_DeletePrimitive( [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive );
        void Notify_AddPrimitive( [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive );
        void Notify_ModifyPrimitive( [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive );
        void Notify_WindowExtentsChanged( );
        void Notify_InsightSingleLayerModeCycle( );
        void Notify_LayerStackChanged( );
        void Notify_BoardOutlineChanged( );
        void Notify_BoardFromToEditing( );
        void Notify_DocumentActivate( );
        void Notify_DocumentDeactivate( );
        void Notify_LayerVisibilityChanged( [In]TV7_Layer argLayer );
        void Notify_SheetChanged( );
        void Notify_InvalidateSceneData( );
        void Notify_VariantChanged( );
        void Notify_WorkInProgressChanged( );
        void RebuildColors( );
        /// <summary>
        /// Takes a raw IntPtr, not a marshaled interface, so the caller must supply a pointer the
        /// native side recognises.
        /// </summary>
        void RemoveRenderableObject(IntPtr argRenderableObject );
        void DoNotUse_DynamicPrimitives_149( );
        /// <summary>
        /// Add, Remove, Clear and Update work on dynamic primitives that are passed as interface
        /// pointers. UpdateDynamicDrawPrimitive also takes an [In] flag that selects whether
        /// descendants are included.
        /// </summary>
        void AddDynamicPrimitive( [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive );
        void RemoveDynamicPrimitive( [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argPrimitive );
        void ClearDynamicPrimitives( );
        void UpdateDynamicDrawPrimitive([MarshalAs(UnmanagedType.Interface), In]IPCB_Primitive argPrimitive ,  [MarshalAs(UnmanagedType.I1), In]bool argDoDescendents );
        [return: MarshalAs(UnmanagedType.Interface)]
        Object HotSpots( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_GCursorVisible( );
        void Set_GCursorVisible( [MarshalAs(UnmanagedType.I1), In]bool argValue );
        void UpdateInsightLensViewStateFromBoard( );
        void SetState_PositiveTopSolderMask( [MarshalAs(UnmanagedType.I1), In]bool argValue );
        void SetState_PositiveBottomSolderMask( [MarshalAs(UnmanagedType.I1), In]bool argValue );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PositiveTopSolderMask( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PositiveBottomSolderMask( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool HandleShiftKeyDown( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool HandleShiftKeyUp( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool Is3D( );
        void SetIs3D( [MarshalAs(UnmanagedType.I1)]bool argValue );
        [return: MarshalAs(UnmanagedType.I1)]
        bool Has3DVisualisation( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool VTFSupported( );
        [return: MarshalAs(UnmanagedType.Interface)]
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 SwitchBetween2D3D( );
        void FoldUnfold( );
        void FoldUnfoldNoDRC( );
        /// <summary>
        /// The camera is passed as a look-at point of three floats, an orientation quaternion in x,
        /// y, z, w order and a double zoom. Success is returned as a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_Pushed3DCameraPosition( [In]float argLookAtX , [In]float argLookAtY , [In]float argLookAtZ , [In]float argQuatX , [In]float argQuatY , [In]float argQuatZ , [In]float argQuatW , [In]double argZoom );
        /// <summary>
        /// Both out parameters are written by the callee. C# does not require them to be
        /// initialised before the call.
        /// </summary>
        void GetState_CameraRay(out TCoordPoint3D argRayStart , out TCoordPoint3D argRayDir );
        void SetState_CameraRayFromClient( [In]int argClientX , [In]int argClientY );
        /// <summary>
        /// TD3DXVector3 and TD3DXQuaternion come from the D3DX9 types. The last argument is the
        /// move duration in milliseconds, for example 500 for half a second.
        /// </summary>
        void SmoothMoveTo(TD3DXVector3 argPosition , TD3DXQuaternion argOrientation , double argZoom , int argMoveTime_MilliSeconds );
        /// <summary>
        /// GetState_Camera and SetState_Camera have the same parameter order. Values read by the
        /// getter can therefore be passed straight back to the setter to restore a camera.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Camera(out float argLookAtX , out float argLookAtY , out float argLookAtZ , out float argQuatX , out float argQuatY , out float argQuatZ , out float argQuatW , out double argZoom );
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_Camera( [In]float argLookAtX , [In]float argLookAtY , [In]float argLookAtZ , [In]float argQuatX , [In]float argQuatY , [In]float argQuatZ , [In]float argQuatW , [In]double argZoom );
        int GetState_EyeDist( );
        void SetState_ConicalCursor( [MarshalAs(UnmanagedType.I1)]bool argShow );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ConicalCursor( );
        void SetState_CrossHair( [In]TCoordPoint3D argPosition , [MarshalAs(UnmanagedType.I1)]bool argEnabled );
        void UpdateLast2D3DConfiguration( );
        /// <summary>
        /// Separate stored configurations for 2D and 3D are read and written here. Their getters
        /// and setters exchange the same configuration interface as GetState_ViewConfiguration.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 GetState_Last2DConfig( );
        [return: MarshalAs(UnmanagedType.Interface)]
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 GetState_Last3DConfig( );
        void SetState_Last2DConfig( [MarshalAs(UnmanagedType.Interface)]GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 argViewConfig );
        void SetState_Last3DConfig( [MarshalAs(UnmanagedType.Interface)]GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 argViewConfig );
        [return: MarshalAs(UnmanagedType.I1)]
        bool CameraOnTopBoardSide( );
        void DoNotUse_Effective_CoordPerPixel_187( );
        void InvalidateFloorShadow( );
        int GetFrameCount( );
        void ResetFrameCount( );
        void StatusBarPush( );
        void StatusBarPop( );
        /// <summary>
        /// The byte-bool argument is passed by value, and the answer comes back as another
        /// byte-bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool PhysicalCursorInsideClientRect( [MarshalAs(UnmanagedType.I1)]bool argCheckPhysicalCursor );
        void NotifyUser_LockedObject( );
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet VisibleLayerSet( );
        void SetVisibleLayers( [MarshalAs(UnmanagedType.Interface)]IPCB_LayerSet argLS );
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet GetVisibleLayers( );
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator VisibleLayerIterator( );
        /// <summary>
        /// Placeholders here and through the running-process members keep the surrounding slots
        /// aligned.
        /// </summary>
        void DoNotUse_DrawingOrderLayerIterator_199( );
        TPCBViewMode GetState_ViewMode( );
        void SetState_ViewMode(TPCBViewMode argValue );
        void DoNotUse_EndGraphicalObjectListUpdate_202( );
        /// <summary>
        /// SetCapture and ReleaseCapture are separate calls. Code that captures must release on
        /// every exit path.
        /// </summary>
        void SetCapture( );
        void ReleaseCapture( );
        void DoNotUse_PeekMessage_205( );
        void Windows_UpdateWindow(IntPtr argHWnd );
        void DoNotUse_DispatchMessage_207( );
        [return: MarshalAs(UnmanagedType.Interface)]
        Object GetState_SpaceBallListener( );
        void SetState_FoldingRate( float argValue );
        float GetState_FoldingRate( );
        int GetState_ActiveCursor( );
        void SetState_ActiveCursor( int argValue );
        void UpdateLayerTabs( );
        void WaitMessage( );
        /// <summary>
        /// SendMessage takes a window handle and three UInt32 message values and returns an IntPtr
        /// result. On 64-bit, wParam and lParam are narrowed to 32 bits by this signature.
        /// </summary>
        IntPtr SendMessage(IntPtr argHWnd , UInt32 argMsg , UInt32 argWParam , UInt32 argLParam );
        TShiftState GetShiftState( );
        /// <summary>
        /// Returns a packed UInt32 position. GetCursorPos below instead fills a TPoint passed by
        /// reference and reports success as a byte-bool.
        /// </summary>
        UInt32 GetMessagePos( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCursorPos( ref TPoint argPoint );
        void DoNotUse_GetSpaceNavRotationPoint_219( );
        /// <summary>
        /// Returns a float height for the given layer. The byte-bool picks which of the two values
        /// that argWantTop selects between.
        /// </summary>
        float LayerZ(TV7_Layer argLayer ,  [MarshalAs(UnmanagedType.I1)]bool argWantTop );
        void PrepareTo2D( int argState );
        void PrepareTo3D( int argState );
        void DoNotUse_SetState_GraphicalEditorHighlightMode_223( );
        void DoNotUse_GetState_GraphicalEditorHighlightMode_224( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool Allow3DRouting( );
        void DoNotUse_GetRunningGraphEditor_226( );
        void DoNotUse_AddRunningProcess_227( );
        void DoNotUse_RemoveRunningProcess_228( );
        void DoNotUse_GetRunningProcess_229( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasPausedProcess( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool InPause( );
        void Notify_DocumentClosing( );
        void AbortCurrentRunningProcess( );
        void SetState_FoldingRateWithAnimation( float argValue );
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasRunningProcess( );
        void ChangeSingleObjectUsingInspector([MarshalAs(UnmanagedType.Interface), In]IPCB_Primitive argPrimitive );
        TPoint GetScreenCursorFromRealCursor( ref int argRx , ref int argRy );
        /// <summary>
        /// Add and Remove are separate calls, and IsModalProcessRunning reports the resulting
        /// state. Each Add needs a matching Remove, or the view keeps reporting a modal process.
        /// </summary>
        void AddModalProcessRunning( );
        void RemoveModalProcessRunning( );
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsModalProcessRunning( );
        void ReleaseBoard( );
        /// <summary>
        /// Takes the same two ints as SetCursorPosition.
        /// </summary>
        void SetCursorPositionNoMouseMoveMessages( int argX , int argY );
    }
}
