namespace SCHInterfaces {
    using System;
    using System.Runtime.InteropServices;
    using rt_basic;
    
    
    /// <summary>
    /// Defines the available color gradients that can be used when drawing shapes.
    /// </summary>
    public enum TGradientMode : byte {
        /// <summary>
        /// Stored as a byte and numbered from zero in declaration order, so inserting or reordering
        /// members changes the meaning of values exchanged over COM.
        /// </summary>
        gmNone,
        gmLinearVert,
        gmLinearVertOpposite,
        gmLinearHorz,
        gmLinearHorzOpposite,
        gmLinearVert50,
        gmLinearVert50Opposite,
        gmLinearHorz50,
        gmLinearHorz50Opposite,
        gmLinearVertWave,
        gmLinearHorzWave,
        gmDiagonalTopLeft,
        gmDiagonalBottomLeft,
        gmDiagonalTopRight,
        gmDiagonalBottomRight,
        gmRadialCenter,
        gmRadialTopLeft,
        gmRadialTopRight,
        gmRadialBottomLeft,
        gmRadialBottomRight,
        gmRadialRectCenter,
        gmRadialRectTopLeft,
        gmRadialRectTopRight,
        gmRadialRectBottomLeft,
        gmRadialRectBottomRight,
        gmDiamond,
    }
    
    /// <summary>
    /// Sequential layout with Pack = 8 must match the native record, so field order and types
    /// cannot change without breaking marshaling.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
    public struct THotSpotLine {
        /// <summary>
        /// The coordinates of the first end of the hot spot line.
        /// </summary>
        public TLocation Location1;
        
        /// <summary>
        /// The coordinates of the second end of the hot spot line.
        /// </summary>
        public TLocation Location2;
    }
    
    /// <summary>
    /// Defines the kind of message.
    /// </summary>
    public enum TMessageKind : byte {
        /// <summary>
        /// Values run 0 to 2 in this order; a zero-initialized value reads as mkInfo.
        /// </summary>
        mkInfo,
        mkWarning,
        mkError,
        // Names the callers use for these members.
        eMessageKind_Warning = mkWarning,
    }
    
    /// <summary>
    /// Defines the network topology.
    /// </summary>
    public enum TNetTopology : byte {
        eNetTopologyXBias,
        eNetTopologyYBias,
        eNetTopologyShortest,
        eNetTopologyDaisyChain,
        eNetTopologyMinDaisyChain,
        eNetTopologyStartEndDaisy,
        eNetTopologyStartStarPoint,
    }
    
    /// <summary>
    /// Defines the possible shapes for bus lines.
    /// </summary>
    public enum TOpenBusLinkShape : byte {
        lsAuto,
        lsCustom,
        lsNormalized,
        lsFlippedNormalized,
        lsStraight,
    }
    
    public enum TRadiusMode : byte {
        rmAbsolute,
        rmPercentage,
    }
    
    /// <summary>
    /// Defines the available priority levels for routing.
    /// </summary>
    public enum TRoutePriority : byte {
        /// <summary>
        /// A lower number means a higher priority: Highest is 0 and Lowest is 4.
        /// </summary>
        eRoutePriorityHighest,
        eRoutePriorityHigh,
        eRoutePriorityMedium,
        eRoutePriorityLow,
        eRoutePriorityLowest,
    }
    
    /// <summary>
    /// Defines the types of basic shapes that can have a shape effect
    /// applied to it.
    /// </summary>
    public enum TShapeEffectType : byte {
        eShapeType_Rectangle,
        eShapeType_RoundRect,
        eShapeType_Ellipse,
        eShapeType_Polygon,
        eShapeType_Pie,
        /// <summary>
        /// None is last, with value 5, so a zero-initialized value means Rectangle, not None.
        /// </summary>
        eShapeType_None,
    }
    
    /// <summary>
    /// Defines the possible orientations for stylized bus entries.
    /// </summary>
    public enum TStyleOrientation : byte {
        soBottom,
        soRight,
        soTop,
        soLeft,
    }
}
namespace SDFInterfaces {
    using System;
    using System.Runtime.InteropServices;
    using rt_basic;
    
    
    [Guid("BA0B98D0-8123-4F48-86A1-9D952989D12C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IAxis : IPrimitive, IObjectInterface {
        /// <summary>
        /// Members are listed in vtable slot order, inherited ones included, because COM interop
        /// builds the vtable only from members declared on this interface.
        /// </summary>
        IntPtr GetProperty_IObjectHandle();
        
        /// <summary>
        /// Placeholder that keeps the later members in their vtable slots; its signature does not
        /// describe the real method, so it must not be called or removed.
        /// </summary>
        void DoNotUse_GetProperty_ViewablePrimitiveId_0();
        
        void SetProperty_BoundingRect(TRect argValue);
        
        TRect GetProperty_BoundingRect();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IChart GetProperty_ParentChartInterface();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPlot GetProperty_ParentPlot();
        
        void SetProperty_ParentPlot([MarshalAs(UnmanagedType.Interface)] IPlot argValue);
    }
    
    [Guid("5FF6999D-6E40-4E2E-88F9-5A7178909322")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IAxisList : IPrimitiveList, IInterfaceList {
        /// <summary>
        /// These placeholders fill the slots of the inherited list methods in order, so the slot of
        /// GetProperty_Primitive stays correct.
        /// </summary>
        void DoNotUse_Get_0();
        
        void DoNotUse_GetCapacity_1();
        
        void DoNotUse_GetCount_2();
        
        void DoNotUse_Put_3();
        
        void DoNotUse_SetCapacity_4();
        
        void DoNotUse_SetCount_5();
        
        void DoNotUse_Clear_6();
        
        void DoNotUse_Delete_7();
        
        void DoNotUse_Exchange_8();
        
        void DoNotUse_First_9();
        
        void DoNotUse_IndexOf_10();
        
        void DoNotUse_Add_11();
        
        void DoNotUse_Insert_12();
        
        void DoNotUse_Last_13();
        
        void DoNotUse_Remove_14();
        
        void DoNotUse_Lock_15();
        
        void DoNotUse_Unlock_16();
        
        /// <summary>
        /// Must stay after all seventeen placeholders, since its position sets the vtable slot it
        /// calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPrimitive GetProperty_Primitive(int argIndex);
    }
}
