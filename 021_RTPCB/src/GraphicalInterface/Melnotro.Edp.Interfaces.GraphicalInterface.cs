/*
 * Declares the COM contracts through which callers drive a PCB graphical view. They cover cursor
 * and layer state, zoom and camera control in 2D and 3D, hit-testing of primitives, redraw and
 * change notifications, and export. All three interfaces are IUnknown-based, so each method is
 * reached through a fixed vtable whose slots follow declaration order after the three IUnknown
 * slots. IPCBGraphicalViewInterface2 repeats IPCBView's eight placeholder slots at its head so the
 * two layouts line up. Its DoNotUse_ entries keep slot positions with bare void signatures.
 * IPCBView_Graphite stands on its own and is reached by a separate cast.
 */
namespace GraphicalInterface
{
    /// <summary>
    /// InterfaceIsIUnknown gives this interface vtable binding instead of IDispatch name lookup, so
    /// every method is called by its position. Inserting, removing or reordering any declaration
    /// below shifts each later slot, and calls then land on a different method on the other side.
    /// The GUID is the IID requested by QueryInterface, so it must stay paired with exactly this
    /// layout.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("44D7C268-5D46-4C9D-BB43-7577A7ADD9CD")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IPCBGraphicalViewInterface2 : GraphicalInterface.IPCBGraphicalViewInterface, GraphicalInterface.IPCBView
    {
        /// <summary>
        /// COM interop does not place inherited interface members into a derived interface's
        /// vtable, so the base list above adds no slots. Each slot this interface needs is declared
        /// again in its own body, starting with these eight, which mirror IPCBView one for one and
        /// in the same order. Their parameterless void signatures only reserve the positions and
        /// carry no usable call.
        /// </summary>
        void DoNotUse_AddGraphicalObject_0();
        void DoNotUse_RemoveGraphicalObject_1();
        void DoNotUse_UpdateGraphicalObject_2();
        void DoNotUse_BeginGraphicalObjectUpdate_3();
        void DoNotUse_EndGraphicalObjectUpdate_4();
        void DoNotUse_ClientToPCBLocation_5();
        void DoNotUse_GetState_ViewState_6();
        void DoNotUse_SetState_ViewState_7();
        /// <summary>
        /// Window handles return as IntPtr, so they keep pointer width in both 32-bit and 64-bit
        /// processes. GraphicalViewForm_Handle below returns its handle the same way.
        /// </summary>
        System.IntPtr GetState_WindowHandle();
        /// <summary>
        /// UnmanagedType.Interface on an object return marshals the result as a plain IUnknown
        /// pointer. The caller gets an untyped object and must cast it to a specific interface
        /// before use; that cast performs a QueryInterface and throws InvalidCastException if the
        /// interface is not supported. HeadsUpDisplay, HotSpots and GetState_SpaceBallListener
        /// return their results the same way.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object GetDXState();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object GetSceneManager();
        void SetFocusTo_GraphicalView();
        System.IntPtr GraphicalViewForm_Handle();
        /// <summary>
        /// Every bool parameter and return in these interfaces carries MarshalAs I1, so it crosses
        /// as one byte instead of the four-byte Win32 BOOL the marshaler uses by default. Dropping
        /// the attribute on any one of them would make the marshaler read or write four bytes where
        /// the other side uses one.
        /// </summary>
        void GraphicalVIewForm_SetIgnoreWhatsThis([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argNewValue);
        /// <summary>
        /// No method here is marked PreserveSig, so on the COM side each one returns an HRESULT and
        /// a declared result such as this TRect travels as a trailing out parameter. A failing
        /// HRESULT therefore surfaces in managed code as an exception, not as a returned value.
        /// </summary>
        rt_basic.TRect GraphicalViewForm_ClientRect();
        Basic.TPoint GraphicalViewForm_ClientToScreen(Basic.TPoint argPoint);
        Basic.TPoint GraphicalViewForm_ScreenToClient(Basic.TPoint argPoint);
        int GraphicalViewForm_ClientWidth();
        int GraphicalViewForm_ClientHeight();
        void SetState_Cursor(int argX, int argY);
        /// <summary>
        /// Both coordinates are ref int, marshaled as pointers to 32-bit integers. Their values are
        /// copied in before the call and back after it. C# requires the caller's variables to be
        /// definitely assigned before the call, even though the method is named as a getter.
        /// </summary>
        void GetState_Cursor(ref int argX, ref int argY);
        void ReGridCursor();
        int GetState_CursorX();
        int GetState_CursorY();
        void DoNotUse_CursorHotSpotKind_16();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckDisplayContext();
        void ClearDisplayContext();
        void ZoomPan();
        void SetCursorPosition(int argX, int argY);
        void AngularScroll(int argJumpX, int argJumpY);
        void DisplayCursorOnStatusLine();
        void CycleSingleLayerMode();
        void UpdateHUD();
        void UpdateStatusBarWithCursorHitObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argForceUpdate);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_LayerIsVisible(Basic.TV7_Layer argLayer);
        void SetState_LayerIsVisible(Basic.TV7_Layer argLayer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argVisible);
        Basic.TV7_Layer GetState_CurrentLayer();
        void SetState_CurrentLayer(Basic.TV7_Layer argLayer);
        Basic.TV7_Layer GetState_CurrentRoutingLayer();
        void SetState_CurrentRoutingLayer(Basic.TV7_Layer argLayer);
        void NextLayer();
        void PrevLayer();
        void SetCursorFromScreenCursor();
        /// <summary>
        /// The seven arguments cross strictly in this order. The layer set and the functor go as
        /// interface pointers, and the trailing argForceAmbiguous goes as a one-byte bool. In on
        /// the functor means only the reference is passed in and nothing is marshaled back for it.
        /// Passing null for an interface argument sends a null pointer across.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetObjectAtXYAskUserIfAmbiguous(int argHitX, int argHity, RT_PCB.TObjectSet argObjSet,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayerSet, RT_PCB.TEditingAction argction, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GraphicalInterface.IConsiderPrimitiveFunctor argConsiderPrimitiveFunctor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argForceAmbiguous);
        /// <summary>
        /// This placeholder sits between two real methods. Removing it would move
        /// GetHelpTopicAtXYAskUserIfAmbiguous and every method after it up one slot, so each later
        /// call would reach its neighbour's implementation.
        /// </summary>
        void DoNotUse_GetObjectAtXYAskUserIfAmbiguous_36();
        /// <summary>
        /// The help topic comes back as a BSTR. The marshaler turns it into a managed string and
        /// frees the native copy, so the implementing side must allocate it with the COM BSTR
        /// allocator. A null BSTR arrives as a null string. GetHelpTopicAtXYNoQuestionsAsked below
        /// takes the same four arguments and returns its result the same way.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHelpTopicAtXYAskUserIfAmbiguous(int argHitX, int argHity, RT_PCB.TObjectSet argObjSet,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayerSet);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHelpTopicAtXYNoQuestionsAsked(int argHitX, int argHity, RT_PCB.TObjectSet argObjSet,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayerSet);
        void DoNotUse_Intersection_RayNearBoard_39();
        /// <summary>
        /// The two ray queries share one parameter list: start point, direction, object set and
        /// layer set. They differ only in the result, which is a single primitive interface here
        /// and an rt_basic.IInterfaceList in GetAllObjectsAlongRay.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetFirstObjectAlongRay(RT_PCB.TCoordPoint3D argRayStart, RT_PCB.TCoordPoint3D argRayDir, RT_PCB.TObjectSet argObjSet,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayerSet);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetAllObjectsAlongRay(RT_PCB.TCoordPoint3D argRayStart, RT_PCB.TCoordPoint3D argRayDir, RT_PCB.TObjectSet argObjSet,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayerSet);
        int GetState_SnappedCursorX();
        int GetState_SnappedCursorY();
        void GraphicallyInvalidate(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argUpdateDynamic);
        /// <summary>
        /// ZoomOnRect takes two corners plus two one-byte flags, while ZoomOnRect_NoRedraw takes
        /// only four corner values under different names. Parameter names never cross the COM
        /// boundary, so only position and type matter when either declaration is edited.
        /// </summary>
        void ZoomOnRect(int argx1, int argy1, int argx2, int argy2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argSmooth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argFrontSide);
        void ZoomOnRect_NoRedraw(int argLx, int argLy, int argHx, int argHy);
        void ScrollBy(int argDeltaX, int argDeltaY);
        void ZoomRedraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argForceRebuild, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRebuildColors);
        int RebuildPrims([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRebuildColors, RT_PCB.TObjectSet argObjRestrict);
        void RebuildLayer(
        [System.Runtime.InteropServices.In()] Basic.TV7_Layer argL);
        void InvalidateWindow();
        void UpdateWindow();
        void RefreshDisplay(rt_basic.TRect argRect);
        void PlotHollowLine(int argx1, int argy1, int argx2, int argy2, int argWidth);
        uint SetCurrentColor(uint argColor);
        void SetCurrentMode(RT_PCB.TDisplay argMode);
        RT_PCB.TDisplay GetCurrentMode();
        void PlotHollowArc(int argX, int argY, double argngle1, double argngle2, int argRadius, int argLineWidth);
        void DrawSquareHandle(int argX, int argY);
        /// <summary>
        /// Both coordinates are passed by reference, so the callee can rewrite the caller's
        /// variables in place. GetRealCursorFromScreenCursor uses the same pattern for its pair.
        /// </summary>
        void FixXY(ref int argx1, ref int argy1);
        void SetState_LastClickedX(int argValue);
        void SetState_LastClickedY(int argValue);
        int GetState_LastClickedX();
        int GetState_LastClickedY();
        void GetRealCursorFromScreenCursor(ref int argRx, ref int argRy);
        void Miniviewer_UpdateToggleLayers();
        void PrevSignalLayer();
        void NextSignalLayer();
        void SetStateCursorAndPanIfNecessary(int argX, int argY);
        void Up10Grid();
        void Down10Grid();
        void Left10Grid();
        void Right10Grid();
        void UpGrid();
        void DownGrid();
        void LeftGrid();
        void RightGrid();
        void PlotSolidLine(int argx1, int argy1, int argx2, int argy2, int argWidth);
        void Notify_LayerTabsChanged();
        void Export_ToScreen_CurrentLayer();
        void ZoomExpand();
        void ZoomLast();
        void ProcessMouseWheelUp(rt_basic.TShiftState argShift);
        void ProcessMouseWheelDown(rt_basic.TShiftState argShift);
        void ZoomWheelContract();
        void ZoomWheelExpand();
        void ZoomMicroContract();
        void ZoomMicroExpand();
        void ZoomContract();
        /// <summary>
        /// argParameters is an untyped object marked In and marshaled as an IUnknown pointer. The
        /// declaration fixes no interface for it, so any object crosses as IUnknown and nothing is
        /// marshaled back. ZoomSelected, ZoomFiltered and SetZoomOther take their argument the same
        /// way.
        /// </summary>
        void ZoomWindow(
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] object argParameters);
        void ZoomAll([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRecalculateMaxmin);
        void ZoomBoard();
        void ZoomSheet();
        void ZoomPoint();
        void ZoomSelected(
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] object argParameters);
        void ZoomFiltered(
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] object argParameters);
        void SetZoomOther(
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] object argParameters);
        void ResetCamera(float argxisX, float argxisY, float argxisZ, float argRotation);
        void Export_ToScreen_Show(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
        void PlotSolidRect(int argx1, int argy1, int argx2, int argy2);
        void PlotFocusRect(int argx1, int argy1, int argx2, int argy2);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetProperty_DoingRedraw();
        /// <summary>
        /// The blend value is a byte, so getter and setter share the range 0 to 255; a larger int
        /// cannot reach this slot without an explicit conversion that truncates it.
        /// </summary>
        byte GetState_FilteredObjectsBlend();
        void SetState_FilteredObjectsBlend(byte argValue);
        void ChangeSingleObject();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetSelectedPrimitiveAtXYOrAskUserIfAmbiguous(int argClickedX, int argClickedY);
        int ContextMenuObjectCount(RT_PCB.TObjectId argObjectId);
        void DoNotUse_ContextPrimitives_108();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetLastClickedObject(RT_PCB.TObjectSet argObjectSet, RT_PCB.TEditingAction argction,
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GraphicalInterface.IConsiderPrimitiveFunctor argConsiderPrimitiveFunctor);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetLastClickedObjectDontAskUser(RT_PCB.TObjectSet argObjectSet, RT_PCB.TEditingAction argction);
        void FullRedraws_Suspend();
        void FullRedraws_Resume();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetProperty_ToggleLayers(Basic.TV7_Layer argLayer);
        void SetProperty_ToggleLayers(Basic.TV7_Layer argLayer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_BoardFlipped();
        void SetState_BoardFlipped(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argForceFlipAroundScreenCenter);
        /// <summary>
        /// Click-and-hold zoom and click-and-hold drag are each split into three parameterless
        /// slots: begin, continue and end. Nothing passes between the three calls in arguments, so
        /// any state that links them lives on the implementing side.
        /// </summary>
        void BeginClickAndHoldZoom();
        void ContinueClickAndHoldZoom();
        void EndClickAndHoldZoom();
        void BeginClickAndHoldDrag();
        void ContinueClickAndHoldDrag();
        void EndClickAndHoldDrag();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool InMouseZoom();
        /// <summary>
        /// View configurations cross as the typed IPCBGraphicalViewConfiguration1 interface rather
        /// than object. Callers can use the result directly, without the cast needed for the
        /// object-returning members. SwitchBetween2D3D and the Last2D/Last3D accessors exchange the
        /// same type.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 GetState_ViewConfiguration();
        void SetState_ViewConfiguration(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 argViewConfig);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object HeadsUpDisplay();
        void SetHeadsUpDeltaOrigin(
        [System.Runtime.InteropServices.In()] int argX, [System.Runtime.InteropServices.In()] int argY, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsClick);
        void RefreshHeadsUpDisplay();
        void ToggleHeadsupTracking();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ZoomMainToLensLevelAndHideLens();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RestoreMainZoomAndShowLens();
        void Notify_DeletePrimitive(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
        void Notify_AddPrimitive(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
        void Notify_ModifyPrimitive(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
        void Notify_WindowExtentsChanged();
        void Notify_InsightSingleLayerModeCycle();
        void Notify_LayerStackChanged();
        void Notify_BoardOutlineChanged();
        void Notify_BoardFromToEditing();
        void Notify_DocumentActivate();
        void Notify_DocumentDeactivate();
        void Notify_LayerVisibilityChanged(
        [System.Runtime.InteropServices.In()] Basic.TV7_Layer argLayer);
        void Notify_SheetChanged();
        void Notify_InvalidateSceneData();
        void Notify_VariantChanged();
        void Notify_WorkInProgressChanged();
        void RebuildColors();
        /// <summary>
        /// The renderable object crosses as a raw pointer-sized value, not as an interface. No
        /// reference counting or interface marshaling takes place, and the value reaches the callee
        /// exactly as given.
        /// </summary>
        void RemoveRenderableObject(System.IntPtr argRenderableObject);
        void DoNotUse_DynamicPrimitives_149();
        void AddDynamicPrimitive(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
        void RemoveDynamicPrimitive(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
        void ClearDynamicPrimitives();
        void UpdateDynamicDrawPrimitive(
        [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argDoDescendents);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object HotSpots();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Get_GCursorVisible();
        void Set_GCursorVisible([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void UpdateInsightLensViewStateFromBoard();
        void SetState_PositiveTopSolderMask([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_PositiveBottomSolderMask([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PositiveTopSolderMask();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PositiveBottomSolderMask();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HandleShiftKeyDown();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HandleShiftKeyUp();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Is3D();
        void SetIs3D([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Has3DVisualisation();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool VTFSupported();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 SwitchBetween2D3D();
        void FoldUnfold();
        void FoldUnfoldNoDRC();
        /// <summary>
        /// A camera pose is passed as seven floats, a look-at point X, Y, Z followed by quaternion
        /// components X, Y, Z, W, and then a double zoom. GetState_Camera and SetState_Camera below
        /// use the same order, so the eight values read by one can be handed straight to the other.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_Pushed3DCameraPosition([System.Runtime.InteropServices.In()] float argLookAtX, [System.Runtime.InteropServices.In()] float argLookAtY, [System.Runtime.InteropServices.In()] float argLookAtZ, [System.Runtime.InteropServices.In()] float argQuatX, [System.Runtime.InteropServices.In()] float argQuatY, [System.Runtime.InteropServices.In()] float argQuatZ, [System.Runtime.InteropServices.In()] float argQuatW, [System.Runtime.InteropServices.In()] double argZoom);
        /// <summary>
        /// Out parameters need no initialization by the caller; the marshaler copies the callee's
        /// values back after the call. Under the HRESULT convention a failure raises an exception
        /// instead of returning, so the caller does not read these outputs after a failure.
        /// </summary>
        void GetState_CameraRay(out RT_PCB.TCoordPoint3D argRayStart, out RT_PCB.TCoordPoint3D argRayDir);
        void SetState_CameraRayFromClient([System.Runtime.InteropServices.In()] int argClientX, [System.Runtime.InteropServices.In()] int argClientY);
        /// <summary>
        /// Unlike the float-based camera setters, position and orientation here arrive as D3DX9
        /// vector and quaternion values. Zoom is a double and the move time is an int in
        /// milliseconds.
        /// </summary>
        void SmoothMoveTo(
        D3DX9.TD3DXVector3 argPosition,
        D3DX9.TD3DXQuaternion argOrientation, double argZoom, int argMoveTime_MilliSeconds);
        /// <summary>
        /// All eight outputs follow the same look-at, quaternion and zoom order as SetState_Camera.
        /// The one-byte bool result is returned alongside them.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Camera(out float argLookAtX, out float argLookAtY, out float argLookAtZ, out float argQuatX, out float argQuatY, out float argQuatZ, out float argQuatW, out double argZoom);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_Camera([System.Runtime.InteropServices.In()] float argLookAtX, [System.Runtime.InteropServices.In()] float argLookAtY, [System.Runtime.InteropServices.In()] float argLookAtZ, [System.Runtime.InteropServices.In()] float argQuatX, [System.Runtime.InteropServices.In()] float argQuatY, [System.Runtime.InteropServices.In()] float argQuatZ, [System.Runtime.InteropServices.In()] float argQuatW, [System.Runtime.InteropServices.In()] double argZoom);
        int GetState_EyeDist();
        void SetState_ConicalCursor([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argShow);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_ConicalCursor();
        void SetState_CrossHair([System.Runtime.InteropServices.In()] RT_PCB.TCoordPoint3D argPosition, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnabled);
        void UpdateLast2D3DConfiguration();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 GetState_Last2DConfig();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 GetState_Last3DConfig();
        void SetState_Last2DConfig(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 argViewConfig);
        void SetState_Last3DConfig(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GraphicalViewConfigurationInterface.IPCBGraphicalViewConfiguration1 argViewConfig);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CameraOnTopBoardSide();
        void DoNotUse_Effective_CoordPerPixel_187();
        void InvalidateFloorShadow();
        int GetFrameCount();
        void ResetFrameCount();
        void StatusBarPush();
        void StatusBarPop();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PhysicalCursorInsideClientRect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argCheckPhysicalCursor);
        void NotifyUser_LockedObject();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_LayerSet VisibleLayerSet();
        void SetVisibleLayers(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLS);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_LayerSet GetVisibleLayers();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_LayerIterator VisibleLayerIterator();
        void DoNotUse_DrawingOrderLayerIterator_199();
        RT_PCB.TPCBViewMode GetState_ViewMode();
        void SetState_ViewMode(RT_PCB.TPCBViewMode argValue);
        void DoNotUse_EndGraphicalObjectListUpdate_202();
        void SetCapture();
        void ReleaseCapture();
        void DoNotUse_PeekMessage_205();
        void Windows_UpdateWindow(System.IntPtr argHWnd);
        void DoNotUse_DispatchMessage_207();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        object GetState_SpaceBallListener();
        void SetState_FoldingRate(float argValue);
        float GetState_FoldingRate();
        int GetState_ActiveCursor();
        void SetState_ActiveCursor(int argValue);
        void UpdateLayerTabs();
        void WaitMessage();
        /// <summary>
        /// The window handle and the result are pointer-sized, but both message parameters are
        /// declared uint. Values passed through this slot are limited to 32 bits.
        /// </summary>
        System.IntPtr SendMessage(System.IntPtr argHWnd, uint argMsg, uint argWParam, uint argLParam);
        rt_basic.TShiftState GetShiftState();
        uint GetMessagePos();
        /// <summary>
        /// The point is passed by reference, so the caller supplies an initialized TPoint variable
        /// and reads the position from that same variable after the call.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCursorPos(ref Basic.TPoint argPoint);
        void DoNotUse_GetSpaceNavRotationPoint_219();
        float LayerZ(Basic.TV7_Layer argLayer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argWantTop);
        void PrepareTo2D(int argState);
        void PrepareTo3D(int argState);
        void DoNotUse_SetState_GraphicalEditorHighlightMode_223();
        void DoNotUse_GetState_GraphicalEditorHighlightMode_224();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Allow3DRouting();
        void DoNotUse_GetRunningGraphEditor_226();
        void DoNotUse_AddRunningProcess_227();
        void DoNotUse_RemoveRunningProcess_228();
        void DoNotUse_GetRunningProcess_229();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasPausedProcess();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool InPause();
        void Notify_DocumentClosing();
        void AbortCurrentRunningProcess();
        void SetState_FoldingRateWithAnimation(float argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasRunningProcess();
        void ChangeSingleObjectUsingInspector(
        [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
        /// <summary>
        /// The method both returns a TPoint and takes argRx and argRy by reference, so the callee
        /// can hand back a point and rewrite the caller's two integers in one call.
        /// </summary>
        Basic.TPoint GetScreenCursorFromRealCursor(ref int argRx, ref int argRy);
        void AddModalProcessRunning();
        void RemoveModalProcessRunning();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsModalProcessRunning();
        void ReleaseBoard();
        void SetCursorPositionNoMouseMoveMessages(int argX, int argY);
        /// <summary>
        /// The numeric suffixes on these placeholders are part of the names only. The slot each one
        /// holds is set by its position in the list, not by the number, so renaming one changes
        /// nothing across the boundary.
        /// </summary>
        void DoNotUse_GraphicallyInvalidate_AfterMove_0();
        void DoNotUse_UpdateDynamicDrawPrimitive_AfterMove_1();
        void DoNotUse_GetLiveObstaclesInterface_2();
        void DoNotUse_RebuildBendingGraph_3();
        void DoNotUse_PushHeadsUpDisplay_4();
        void DoNotUse_PopHeadsUpDisplay_5();
        void DoNotUse_UpdateInternalPlaneDrawing_6();
        void DoNotUse_InternalPlaneIsPoured_7();
        void DoNotUse_ClearDynamicInternalPlanes_8();
        /// <summary>
        /// Trailing placeholders still occupy slots, so a method appended after this line takes the
        /// slot that follows all ten of them.
        /// </summary>
        void DoNotUse_CoordsPerPixelsFor3DNav_9();
    }

    /// <summary>
    /// IPCBView declares only placeholder slots, so through its own GUID it offers no operation
    /// with parameters or results. Its eight entries are repeated verbatim at the head of
    /// IPCBGraphicalViewInterface2 to keep both vtables aligned.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("1FAA0910-C379-4628-9ABB-DA2DAB8F7A10")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IPCBView
    {
        void DoNotUse_AddGraphicalObject_0();
        void DoNotUse_RemoveGraphicalObject_1();
        void DoNotUse_UpdateGraphicalObject_2();
        void DoNotUse_BeginGraphicalObjectUpdate_3();
        void DoNotUse_EndGraphicalObjectUpdate_4();
        void DoNotUse_ClientToPCBLocation_5();
        void DoNotUse_GetState_ViewState_6();
        void DoNotUse_SetState_ViewState_7();
    }

    /// <summary>
    /// No interface in this namespace inherits IPCBView_Graphite, so it has its own GUID and a
    /// two-slot vtable. It is obtained by casting the implementing object to it, which issues a
    /// QueryInterface and throws InvalidCastException if the object does not support it.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("3AED408A-DABD-482C-B663-C3A4DBC7B3A2")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IPCBView_Graphite
    {
        /// <summary>
        /// The file name crosses as a BSTR that the marshaler allocates for the call and frees
        /// afterwards, and the compression flag crosses as one byte. The bool result comes back
        /// through the same one-byte marshaling as elsewhere.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ExportToGraphite([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argFilename, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argCompressed);
        /// <summary>
        /// This method keeps the first two arguments of ExportToGraphite and appends
        /// argMetaFilename as a third BSTR. Callers moving between the two methods only need to add
        /// the trailing argument.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ExportToGraphiteWithVariants([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argFilename, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argCompressed, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argMetaFilename);
    }
}
