/*
 * Declares the IUnknown-based COM interface through which managed code reads and writes a native
 * PCB view configuration: file location and load/save, per-object draw modes and layer opacities,
 * visible, active and forbidden layer sets, single-layer mode, many 2D and 3D display flags,
 * colors and opacities, and calls to copy, compare and push or pop its state. Calls bind by vtable
 * position, so member order is the contract: the inherited file members are repeated first and
 * DoNotUse placeholders hold slots unused from managed code. Booleans cross as single bytes,
 * strings as BSTRs and layer sets as interface pointers; the byte-backed TConfigCompareFlag enum
 * sits beside it.
 */
using System;
using System.Runtime.InteropServices;
using ConfigurationManagementInterface;
using RT_PCB;
using Basic;
using xPCBTypes;

namespace GraphicalViewConfigurationInterface
{
    /// <summary>
    /// Byte-backed, so its values are 0, 1 and 2 in declaration order; inserting a member anywhere
    /// but the end renumbers the later ones for any code that stores or exchanges the raw byte.
    /// </summary>
    public enum TConfigCompareFlag : byte
    {
        eConfigCompareExcludeLayerVisibility,
        eConfigCompareExcludeLayerVisibilityExceptSyntheticLayers,
        eConfigCompareDispaySpecialStringsChanged
    }

    /// <summary>
    /// This is the IID the native object answers to on QueryInterface; changing it stops the cast
    /// from the native object to this interface, so it must match the native declaration.
    /// </summary>
    [Guid("0B3E9B9B-7898-45C4-B113-C52B0D413D4B")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCBGraphicalViewConfiguration1 : IFileBasedConfiguration
    {
        //---------------------------------------------
        // IFileBasedConfiguration methods should occur at the beginning of the vtable
        // along with inherits.

        // File IO and access
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_Name();

        /// <summary>
        /// These file members, Get_Name above through SaveToFile, repeat IFileBasedConfiguration's
        /// in its order, because a COM interop interface gets vtable slots only for members it
        /// declares itself, not for inherited ones.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_Extension();

        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_Path();

        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_FullFileName();

        /// <summary>
        /// As an [In] BSTR, the string is allocated by the marshaler for the call and released
        /// after it, so the native side has to copy it if it keeps the name.
        /// </summary>
        void Set_FullFileName([In][MarshalAs(UnmanagedType.BStr)] String argValue);

        /// <summary>
        /// I1 sends the result as one byte, zero for false and anything else for true; the native
        /// signature must use a one-byte boolean too, or the caller reads the wrong width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean ExistsOnDisk();

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean LoadFromFile();

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean SaveToFile();

        //---------------------------------------------
        void DoNotUse_GetState_ConfigurationKind_0();// HACK

        /// <summary>
        /// The placeholder above is slot 0 of the block that starts after the eight redeclared file
        /// members, and each DoNotUse suffix is its slot in that count: this method is 1, and
        /// counting on, GetState_VisibleLayers is 13, so the two WorkspaceColorAlpha placeholders
        /// fall on 14 and 15 as named.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_Description();

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean PrimitiveVisible([In] IntPtr argPrimitive);

        //---------------------------------------------
        void SetState_Default();

        //---------------------------------------------
        TDrawModeEx GetState_PrimDrawMode(TObjectId argOId);

        /// <summary>
        /// The getter above and this setter key the draw mode by a TObjectId passed by value with
        /// default marshaling, so its managed layout has to match the native type.
        /// </summary>
        void SetState_PrimDrawMode(TObjectId argOId, [In] TDrawModeEx argDM);

        //---------------------------------------------
        Single GetState_LayerOpacity(TV7_Layer argLayer, TObjectId argOId);

        /// <summary>
        /// Opacity is keyed by both a layer and an object id and passed as a 32-bit float; its
        /// getter sits just above.
        /// </summary>
        void SetState_LayerOpacity(TV7_Layer argLayer, TObjectId argOId, [In] Single argAlpha);

        /// <summary>
        /// Here the setter comes before its getter, unlike the surrounding pairs; the slots follow
        /// the native order, so the two must not be swapped to look consistent.
        /// </summary>
        void SetState_2DPositiveSolderMaskColorOpacity(TV7_Layer argSolderLayer, Single argAlpha);

        Single GetState_2DPositiveSolderMaskColorOpacity(TV7_Layer argSolderLayer);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_ToggleLayers(TV7_Layer argLayer);

        void SetState_ToggleLayers(TV7_Layer argLayer, [MarshalAs(UnmanagedType.I1)] Boolean argValue);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)] Boolean SetState_VisibleLayers(
                                        [MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argValue);

        /// <summary>
        /// SetState_VisibleLayers above returns a one-byte success flag; this getter returns the
        /// set as a COM interface pointer, which the runtime wraps in a managed object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet GetState_VisibleLayers();

        //---------------------------------------------
        void DoNotUse_GetState_WorkspaceColorAlpha_14();// HACK

        /// <summary>
        /// Dropping this or any placeholder moves every later member, from LayersInSingleLayerMode
        /// on, one slot earlier, so managed calls would reach a different native method with
        /// mismatched arguments.
        /// </summary>
        void DoNotUse_SetState_WorkspaceColorAlpha_15();// HACK

        //---------------------------------------------
        IntPtr LayersInSingleLayerMode();

        /// <summary>
        /// LayersInSingleLayerMode above hands back an unmanaged pointer that the marshaler neither
        /// converts nor releases; the getter here and the setter below read and write one layer at
        /// a time through one-byte booleans.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayersInSingleLayerMode(TV7_Layer argLayer);

        void SetState_LayersInSingleLayerMode(TV7_Layer argLayer, [In][MarshalAs(UnmanagedType.I1)] bool argValue);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_MechLayerLinkedToSheet(TV7_Layer argLayer);

        void SetState_MechLayerLinkedToSheet(TV7_Layer argLayer, [In] [MarshalAs(UnmanagedType.I1)] Boolean argValue);

        //---------------------------------------------
        TV7_Layer GetState_CurrentLayer();

        TV7_Layer GetState_CurrentRoutingLayer();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_DisplaySpecialStrings();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowTestPoints();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowOriginMarker();

        int GetState_EyeDist();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowStatusInfo();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowPadNets();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowPadNumbers();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowViaNets();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowViaSpan();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_UseTransparentLayers();

        TPlaneDrawMode GetState_PlaneDrawMode();

        TDisplayNetNamesOnTracksKind GetState_DisplayNetNamesOnTracks();

        TFromToDisplayMode GetState_PadTypesDisplayMode();

        TFromToDisplayMode GetState_FromTosDisplayMode();

        TSingleLayerMode GetState_SingleLayerMode();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAnySingleLayerModeAvailable();

        /// <summary>
        /// Colors in this interface are passed as raw 32-bit unsigned values with no conversion, so
        /// the bit layout is whatever the native side uses.
        /// </summary>
        uint GetState_OriginMarkerColor();

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_ShowComponentRefPoint();

        uint GetState_ComponentRefPointColor();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_AllConnectionsInSingleLayerMode();

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_MultiColoredConnections();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowRooms3d();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_UseSysColorsFor3D();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_PositiveTopSolderMask();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_PositiveBottomSolderMask();

        /// <summary>
        /// Bodies and step models each have a boolean getter here plus a TShowModel option getter
        /// below, but only the option forms have setters in this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowComponentBodies();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowComponentStepModels();

        TShowModel GetState_ShowComponentBodiesOption();

        TShowModel GetState_ShowComponentStepModelsOption();

        TComponentModelPref GetState_ComponentModelPreference();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowComponentSnapReference();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowComponentSnapCustom();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowComponentAxes();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowBoardCore();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowBoardPrepreg();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowTopSilkScreen();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowBotSilkScreen();

        uint GetState_3DWorkspaceColor();

        uint GetState_3DBoardCoreColor();

        uint GetState_3DBoardPrepregColor();

        uint GetState_3DTopSolderMaskColor();

        uint GetState_3DBotSolderMaskColor();

        uint GetState_3DCopperColor();

        uint GetState_3DTopSilkScreenColor();

        uint GetState_3DBotSilkScreenColor();

        Single GetState_3DWorkspaceColorOpacity();

        Single GetState_3DBoardCoreColorOpacity();

        Single GetState_3DBoardPrepregColorOpacity();

        Single GetState_3DTopSolderMaskColorOpacity();

        Single GetState_3DBotSolderMaskColorOpacity();

        Single GetState_3DCopperColorOpacity();

        Single GetState_3DTopSilkScreenColorOpacity();

        Single GetState_3DBotSilkScreenColorOpacity();

        int GetState_WorkspaceLuminanceVariation();

        /// <summary>
        /// Scaling travels as a 64-bit double while the opacity members use 32-bit floats; the
        /// managed types must keep those widths to match the native signatures.
        /// </summary>
        double GetState_BoardThicknessScaling();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowMechanicalLayers();

        Single GetState_MechanicalLayersColorOpacity();

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_ShowCutouts();

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_ShowRouteToolPath();

        /// <summary>
        /// The returned BSTR is converted to a managed string and freed by the marshaler; a null
        /// BSTR arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_CameraViewName();

        //---------------------------------------------
        void DoNotUse_SetState_ConfigurationKind_83();// HACK

        /// <summary>
        /// Counting on from GetState_CameraViewName at slot 82, the placeholder above takes slot 83
        /// as its suffix says, and this setter is 84; every member added or removed above shifts
        /// that numbering.
        /// </summary>
        void SetState_Description([In][MarshalAs(UnmanagedType.BStr)] String argValue);

        //---------------------------------------------
        void SetState_CurrentLayer(TV7_Layer argValue);

        void SetState_CurrentRoutingLayer(TV7_Layer argValue);

        void SetState_DisplaySpecialStrings([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowTestPoints([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowOriginMarker([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_EyeDist(int argValue);

        void SetState_ShowStatusInfo([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowPadNets([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowPadNumbers([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowViaNets([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowViaSpan([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_UseTransparentLayers([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_PlaneDrawMode(TPlaneDrawMode argValue);

        void SetState_DisplayNetNamesOnTracks(TDisplayNetNamesOnTracksKind argValue);

        /// <summary>
        /// The setters do not mirror the getter order: PadTypes comes before FromTos among the
        /// getters, but FromTos comes first here. Each block follows the native slot order, so
        /// reordering either to match the other would send calls to the wrong method.
        /// </summary>
        void SetState_FromTosDisplayMode(TFromToDisplayMode argValue);

        void SetState_PadTypesDisplayMode(TFromToDisplayMode argValue);

        void SetState_SingleLayerMode(TSingleLayerMode argValue);

        void SetState_OriginMarkerColor(uint argValue);

        void SetState_ShowComponentRefPoint([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ComponentRefPointColor(uint argValue);

        void SetState_AllConnectionsInSingleLayerMode([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_MultiColoredConnections([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowRooms3d([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_UseSysColorsFor3D([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_PositiveTopSolderMask([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_PositiveBottomSolderMask([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowComponentBodiesOption(TShowModel argValue);

        void SetState_ShowComponentStepModelsOption(TShowModel argValue);

        void SetState_ComponentModelPreference(TComponentModelPref argValue);

        void SetState_ShowComponentSnapReference([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowComponentSnapCustom([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowComponentAxes([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowBoardCore([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowBoardPrepreg([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowTopSilkScreen([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowBotSilkScreen([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_3DWorkspaceColor(uint argValue);

        void SetState_3DBoardCoreColor(uint argValue);

        void SetState_3DBoardPrepregColor(uint argValue);

        void SetState_3DTopSolderMaskColor(uint argValue);

        void SetState_3DBotSolderMaskColor(uint argValue);

        void SetState_3DCopperColor(uint argValue);

        void SetState_3DTopSilkScreenColor(uint argValue);

        void SetState_3DBotSilkScreenColor(uint argValue);

        void SetState_3DWorkspaceColorOpacity(Single argValue);

        void SetState_3DBoardCoreColorOpacity(Single argValue);

        void SetState_3DBoardPrepregColorOpacity(Single argValue);

        void SetState_3DTopSolderMaskColorOpacity(Single argValue);

        void SetState_3DBotSolderMaskColorOpacity(Single argValue);

        void SetState_3DCopperColorOpacity(Single argValue);

        void SetState_3DTopSilkScreenColorOpacity(Single argValue);

        void SetState_3DBotSilkScreenColorOpacity(Single argValue);

        void SetState_WorkspaceLuminanceVariation(int argValue);

        void SetState_BoardThicknessScaling(double argValue);

        void SetState_ShowMechanicalLayers([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_MechanicalLayersColorOpacity(Single argValue);

        void SetState_ShowCutouts([In][MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_ShowRouteToolPath([In][MarshalAs(UnmanagedType.I1)] Boolean argValue);

        void SetState_CameraViewName([MarshalAs(UnmanagedType.BStr)] String argValue);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetShowDifferenceObjects();

        //---------------------------------------------
        void Export_ToParameters([In][MarshalAs(UnmanagedType.Interface)] Object argParameters);

        /// <summary>
        /// Both parameter calls pass an untyped object marshaled as a COM interface pointer, so
        /// whatever is passed must be a COM-visible object the native side can query.
        /// </summary>
        void Import_FromParameters([In][MarshalAs(UnmanagedType.Interface)] Object argParameters);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_ViewConfigAsString([MarshalAs(UnmanagedType.BStr)] out String argConfigType,
                                            [MarshalAs(UnmanagedType.BStr)] out String argConfig);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCBGraphicalViewConfiguration1 Replicate();

        //---------------------------------------------
        void CopyTo([In][MarshalAs(UnmanagedType.Interface)] IPCBGraphicalViewConfiguration1 argViewConfig);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean CompareTo([In][MarshalAs(UnmanagedType.Interface)] IPCBGraphicalViewConfiguration1 argConfig, 
                            [In] TConfigCompareFlags argCompareFlags);

        //---------------------------------------------
        void PushState();

        //---------------------------------------------
        void PopState();

        /// <summary>
        /// This check takes the compare flags by value, while HasChanged_CheckLastState below takes
        /// none; both report through a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean HasChanged([In] TConfigCompareFlags argCompareFlags);

        [return:MarshalAs(UnmanagedType.I1)]
        Boolean HasChanged_CheckLastState();

        //---------------------------------------------
        void ClearLastState();

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean DisplaySpecialStringsChanged();

        //---------------------------------------------
        void CycleSingleLayerMode();

        void ResetSingleLayerMode();

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Is3D();

        //---------------------------------------------
        void SetState_DrawModeAllFinal([In] TV7_Layer argLayer);

        void SetState_DrawModeAllDraft([In] TV7_Layer argLayer);

        void SetState_DrawModeAllHidden([In] TV7_Layer argLayer);

        void SetState_DrawModeShownFinal([In] TV7_Layer argLayer);

        void SetState_DrawModeShownDraft([In] TV7_Layer argLayer);

        void SetState_DrawModeShownToggle([In] TV7_Layer argLayer);

        //---------------------------------------------
        TPCBViewMode GetState_ViewMode();

        void SetState_ViewMode([In] TPCBViewMode argValue);

        //---------------------------------------------
        void DisableSpecialStringConversion([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_ToggleLayerAllowed([In] TV7_Layer argLayer);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)] 
        Boolean IsEqualLayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);

        //---------------------------------------------
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetState_IsPerspective();

        void SetState_IsPerspective([In][MarshalAs(UnmanagedType.I1)] Boolean argValue);

        /// <summary>
        /// Active and forbidden layer sets each have a setter taking an [In] interface pointer and
        /// a getter returning one, declared in set-then-get order.
        /// </summary>
        void SetState_ActiveLayers([In][MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);

        [return:MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerSet GetState_ActiveLayers();

        void SetState_ForbiddenLayers([In][MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);

        [return: MarshalAs(UnmanagedType.Interface)] 
        IPCB_LayerSet GetState_ForbiddenLayers();

        /// <summary>
        /// From here each getter and setter pair sits on adjacent lines with no separators, but
        /// every line is still its own vtable slot in sequence.
        /// </summary>
        uint GetState_ComponentBodyRefPointColor();
        void SetState_ComponentBodyRefPointColor(uint argValue);

        uint GetState_ComponentBodySnapPointColor();
        void SetState_ComponentBodySnapPointColor(uint argValue);

        uint GetState_WorkspaceBeginColor();
        void SetState_WorkspaceBeginColor(uint argValue);

        uint GetState_WorkspaceEndColor();
        void SetState_WorkspaceEndColor(uint argValue);
        void Update3DWorkspaceColors();

        [return: MarshalAs(UnmanagedType.I1)] Boolean GetState_ShowSpecialStringsHandles();
        void SetState_ShowSpecialStringsHandles([MarshalAs(UnmanagedType.I1)] Boolean argValue);

        //---------------------------------------------
        TDrawModeEx GetState_KeepoutsDrawMode();

        void SetState_KeepoutsDrawMode([In] TDrawModeEx argDM);

        Single GetState_KeepoutsOpacity();

        void SetState_KeepoutsOpacity([In] Single argAlpha);

        /// <summary>
        /// This is the last slot, so new members belong after it; inserting one anywhere earlier
        /// shifts every later slot and breaks calls against the native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet GetAllowedLayers();
        
    } // interface IPCBGraphicalViewConfiguration1
}
