using System;
using System.Text;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;
namespace PCBInterfaces {
/// <summary>
/// Exposed to COM as an IUnknown-only interface, so callers bind through the vtable. Late-bound
/// callers that rely on IDispatch cannot reach these members.
/// </summary>
[ComVisible(true),
 InterfaceType(ComInterfaceType.InterfaceIsIUnknown),                // regitration
 Guid("4AFF0DA9-046D-4C51-A5EF-572D1D17405E")]                         // Universal unique ID
public interface IPCB_Polygon2 : IPCB_Polygon {
    
    
        // Summary:
        //     Provides a mechanism to obtain a reference to the IPCB_Board interface for
        //     the specified fragment. This interface node can then be interrogated for its
        //     properties and actions can be called to manipulate its state.
        [return: MarshalAs(UnmanagedType.Interface)]         
		 IPCB_Board GetState_Board();
        
        //   Summary:
        //     Returns a TObjectId type which is an enumerated value representing the type
        //     of Fragment this is.
        TObjectId GetState_ObjectID();
        
        //   Summary:
        //     Access to the layer property
        TV6_Layer GetState_Layer();
        
        //   Summary:
        //     Returns the state of the selected flag.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Selected();
        
        // Summary:
        //     Sets the state of the selected flag.
        void SetState_Selected(
		  [MarshalAs(UnmanagedType.I1)] 
		bool argb);
        
        // Summary:
        //     Access to flag to determine if the primitive is generated during the Pre_route
        //     activity and thus will not be deleted during the automatic clean up phase prior
        //     to generating manufacturing outputs.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsPreRoute();
        
        // Summary:
        //     Access to flag to determine if the primitive is generated during the Pre_route
        //     activity and thus will not be deleted during the automatic clean up phase prior
        //     to generating manufacturing outputs.
        void SetState_IsPreRoute(
		  [MarshalAs(UnmanagedType.I1)] 
		bool argb);
        
        // Summary:
        //     Access to state of the pseudo flag built in selection memory entry.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_InSelectionMemory(
		  int argIndex);
        
        // Summary:
        //     Access to state of the pseudo flag built in selection memory entry.
        void SetState_InSelectionMemory(
		  int argIndex, 
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to internally managed flag for pad cache management
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_PadCacheRobotFlag();
        
        // Summary:
        //     Access to internally managed flag for pad cache management
        void SetState_PadCacheRobotFlag(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Global primitive enabled flag. This flag is part of the collection of global
        //     event flags which enable those event types. The individual event types can
        //     also be controlled
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Enabled();
        
        // Summary:
        //     Global primitive enabled flag. This flag is part of the collection of global
        //     event flags which enable those event types. The individual event types can
        //     also be controlled
        void SetState_Enabled(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Direct access to the "Enabled flag" flag for this primitive.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Enabled_Direct();
        
        // Summary:
        //     Direct access to the "Enabled flag" flag for this primitive.
        void SetState_Enabled_Direct(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the notification to enabled the net fragment notifications
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Enabled_vNet();
        
        // Summary:
        //     Access to the notification to enabled the net fragment notifications
        void SetState_Enabled_vNet(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the notification enabled for the vPolygon
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Enabled_vPolygon();
        
        // Summary:
        //     Access to the notification enabled for the vPolygon
        void SetState_Enabled_vPolygon(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the notification enabled for the vComponent
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Enabled_vComponent();
        
        // Summary:
        //     Access to the notification enabled for the vComponent
        void SetState_Enabled_vComponent(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the notification enabled for the vCoordinate
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Enabled_vCoordinate();
        
        // Summary:
        //     Access to the notification enabled for the vCoordinate
        void SetState_Enabled_vCoordinate(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the notification enabled for the vDimension
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Enabled_vDimension();
        
        // Summary:
        //     Access to the notification enabled for the vDimension
        void SetState_Enabled_vDimension(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the flag to specify if object is in use. Allows internal robot to
        //     keep track of whether an object needs deleting after all references to it have
        //     been deleted. This property is set when the IPCB_Primitive interface instance
        //     is created and is cleared when it is destroyed. This property is provided
        //     as an aid for applications that have complex ownership issues. Don't use this
        //     unless you have a strong reason to do so.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Used();
        
        // Summary:
        //     Access to the flag to specify if object is in use. Allows internal robot to
        //     keep track of whether an object needs deleting after all references to it have
        //     been deleted. This property is set when the IPCB_Primitive interface instance
        //     is created and is cleared when it is destroyed. This property is provided
        //     as an aid for applications that have complex ownership issues. Don't use this
        //     unless you have a strong reason to do so.
        void SetState_Used(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Get the flag to specify if object has a DRC error alerted to the user.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_DRCError();
        
        // Summary:
        //     Get the flag to specify if object has a DRC error alerted to the user.
        void SetState_DRCError(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the flag to specify if prim is considered along with other miscellaneous
        //     primitives of its type. e.g PCBTexts with PCBObj field visible On, are assigned
        //     this flag True in PCB RT layer. If this flag is set double click on strings
        //     open a dialog with additional control of the tolerance levels and Help button
        //     mapped to "Electrical Interface". Important to make sure to reset when no
        //     longer relevant.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_MiscFlag1();
        
        // Summary:
        //     Access to the flag to specify if prim is considered along with other miscellaneous
        //     primitives of its type. e.g PCBTexts with PCBObj field visible On, are assigned
        //     this flag True in PCB RT layer. If this flag is set double click on strings
        //     open a dialog with additional control of the tolerance levels and Help button
        //     mapped to "Electrical Interface". Important to make sure to reset when no
        //     longer relevant.
        void SetState_MiscFlag1(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to the flag to specify if prim is considered along with other miscellaneous
        //     primitives of its type. Important to make sure to reset when no longer relevant.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_MiscFlag2();
        
        // Summary:
        //     Access to the flag to specify if prim is considered along with other miscellaneous
        //     primitives of its type. Important to make sure to reset when no longer relevant.
        void SetState_MiscFlag2(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the flag to specify if prim is considered along with other miscellaneous
        //     primitives of its type. Dimensions and Coordinates are always considered in
        //     designator manager and race checking count for determining 'Shorting Tracks',
        //     'Tenting' etc. If this is flag is set, this option is overridden and dimension
        //     or coordinate is not considered. Please don't set this flag unless absolutely
        //     sure or its absolutely necessary else primitive may not be live for the handlers
        //     that bank on it. Important to make sure to reset when no longer relevant.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_MiscFlag3();
        
        // Summary:
        //     Access to the flag to specify if prim is considered along with other miscellaneous
        //     primitives of its type. Dimensions and Coordinates are always considered in
        //     designator manager and race checking count for determining 'Shorting Tracks',
        //     'Tenting' etc. If this is flag is set, this option is overridden and dimension
        //     or coordinate is not considered. Please don't set this flag unless absolutely
        //     sure or its absolutely necessary else primitive may not be live for the handlers
        //     that bank on it. Important to make sure to reset when no longer relevant.
        void SetState_MiscFlag3(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the flag to enable the primitive to be drawable, will be drawn on
        //     screen as a primitive if true and will be not be drawn if false Useful to the
        //     primitives that are used as electrical tools with the live on graphics mode.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_EnableDraw();
        
        // Summary:
        //     Access to the flag to enable the primitive to be drawable, will be drawn on
        //     screen as a primitive if true and will be not be drawn if false Useful to the
        //     primitives that are used as electrical tools with the live on graphics mode.
        void SetState_EnableDraw(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the state of the flag to determine if the primitive can be moved.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Moveable();
        
        // Summary:
        //     Access to the state of the flag to determine if the primitive can be moved.
        void SetState_Moveable(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to internally managed flag for electrical modification management. If
        //     clear then the electrical connection restorer can reshape the entity if possible.
        //     If set then the connection restorer will not modify the state of the electrical
        //     connections.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_UserRouted();
        
        // Summary:
        //     Access to internally managed flag for electrical modification management. If
        //     clear then the electrical connection restorer can reshape the entity if possible.
        //     If set then the connection restorer will not modify the state of the electrical
        //     connections.
        void SetState_UserRouted(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to the TearDrop property. Default is false.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_TearDrop();
        
        // Summary:
        //     Access to the TearDrop property. Default is false.
        void SetState_TearDrop(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     This flag indicates if tenting options for Top and Bottom are the same or
        //     different.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsTenting();
        
        //   Summary:
        //     This flag indicates if tenting options for Top and Bottom are the same or
        //     different.
        void SetState_IsTenting(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue); 
        
        //   Summary:
        //     Access to the Tenting Top option. The default is false. This property is
        //     ignored if IsTenting is false.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsTenting_Top();
        
        //   Summary:
        //     Access to the Tenting Top option. The default is false. This property is
        //     ignored if IsTenting is false.
        void SetState_IsTenting_Top(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to the Tenting Bottom option. The default is false. This property
        //     is ignored if IsTenting is false.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsTenting_Bottom(); 
        
        //   Summary:
        //     Access to the Tenting Bottom option. The default is false. This property
        //     is ignored if IsTenting is false.
        void SetState_IsTenting_Bottom(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to the Top testpoint property. Default is false.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsTestPoint_Top();
        
        //   Summary:
        //     Access to the Top testpoint property. Default is false.
        void SetState_IsTestPoint_Top(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to the Bottom testpoint property. Default is false.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsTestPoint_Bottom();
        
        //   Summary:
        //     Access to the Bottom testpoint property. Default is false.
        void SetState_IsTestPoint_Bottom(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to the Assembly Testpoint Top property. Default is false.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsAssyTestPoint_Top();
        
        //   Summary:
        //     Access to the Assembly Testpoint Top property. Default is false.
        void SetState_IsAssyTestPoint_Top(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to the IsAssyTestPoint Bottom property. Default is false.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsAssyTestPoint_Bottom();
        
        //  Summary:
        //     Access to the IsAssyTestPoint Bottom property. Default is false.
        void SetState_IsAssyTestPoint_Bottom(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to the flag to specify if object is in use. This flag is no longer
        //     used, see IPCB_Method_ClassicPadInternalData.GetPrimitiveFlag() for details.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IsKeepout();
        
        //   Summary:
        //     Access to the flag to specify if object is in use. This flag is no longer
        //     used, see IPCB_Method_ClassicPadInternalData.GetPrimitiveFlag() for details.
        void SetState_IsKeepout(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        //   Summary:
        //     Access to the flag to prevent the primitive from having the "Global Edit"
        //     in its right-click menu.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_AllowGlobalEdit();
        
        //   Summary:
        //     Access to the flag to prevent the primitive from having the "Global Edit"
        //     in its right-click menu.
        void SetState_AllowGlobalEdit(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to flag used to specify whether to draw polygon edges
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_PolygonOutline();
        
        //   Summary:
        //     Access to flag used to specify whether to draw polygon edges
        void SetState_PolygonOutline(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Access to flag to indicate the primitive is physically within the Boundary
        //     of the board shape. Used to determine whether primitive has partial or full
        //     containment within the board space. This flag can change at any time and whilst
        //     it is possible for a document level event handler to catch and handle the changes
        //     for specific object types it is preferred to make use of Live On functionality
        //     to keep primitives and their relationship to the object model up to date.
        //     Of course, this flag can be used in user programs as well.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_InBoard();
		
        // Summary:
        //     Sets the flag indicating the primitive is within the Boundary of the board shape.
		void SetState_InBoard(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
		
        
        // Summary:
        //   Access to the flag to indicate the primitive is physically within the
        //     Boundary of a Polygon shape. Used to determine whether primitive has partial
        //     or full containment within the Polygon space. This flag can change at any
        //     time and whilst it is possible for a document level event handler to catch
        //     and handle the changes for specific object types it is preferred to make use
        //     of Live On functionality to keep primitives and their relationship to the
        //     object model up to date. Of course, this flag can be used in user programs
        //     as well.
		 
        
		 
		 
		[return: MarshalAs(UnmanagedType.I1)]   
		 bool GetState_InPolygon();
		 
        // Summary:
        //     Sets the flag indicating the primitive is within the Boundary of a Polygon shape.
		void SetState_InPolygon(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
		 
		 
        // Summary:
        //  Access to the flag to indicate the primitive is physically within the
        //     Boundary of a Component Filter. Used to filter primitives within a Polygon
        //     shape. This flag can change at any time and whilst it is possible for a document
        //     level event handler to catch and handle the changes for specific object types
        //     it is preferred to make use of Live On functionality to keep primitives and
        //     their relationship to the object model up to date. Of course, this flag can
        //     be used in user programs as well.
		
		[return: MarshalAs(UnmanagedType.I1)]   
		 bool GetState_InComponent(); 
		 
        // Summary:
        //     Sets the flag indicating the primitive is within the Boundary of a Component Filter.
		void SetState_InComponent(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //    Access to the flag to indicate the primitive is physically within the Boundary
        //     of a Net Filter Geometric Polygon. Used to filter primitives within a Polygon
        //     shape. This flag can change at any time and whilst it is possible for a document
        //     level event handler to catch and handle the changes for specific object types
        //     it is preferred to make use of Live On functionality to keep primitives and
        //     their relationship to the object model up to date. Of course, this flag can
        //     be used in user programs as well.
		
		[return: MarshalAs(UnmanagedType.I1)]   
		 bool GetState_InNet(); 
		 
        // Summary:
        //     Sets the flag indicating the primitive is within the Boundary of a Net Filter.
		void SetState_InNet(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
		 
		
        // Summary:
        //     Access to the flag to indicate the primitive is physically within the Boundary
        //     of a Coordinate Component. Used to collect  within a Polygon shape. This flag
        //     can change at any time and whilst it is possible for a document level event
        //     handler to catch and handle the changes for specific object types it is preferred
        //     to make use of Live On functionality to keep primitives and their relationship
        //     to the object model up to date. Of course, this flag can be used in user programs
        //     as well.
			
		[return: MarshalAs(UnmanagedType.I1)]   
		 bool GetState_InCoordinate(); 
		 
        // Summary:
        //     Sets the flag indicating the primitive is within the Boundary of a Coordinate.
		void SetState_InCoordinate(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
		 
		// Summary:
        //     Access to the flag to indicate the primitive is physically within the Boundary
        //     of a Dimesnion Component. Used to filter primitives within a Polygon shape.
        //     This flag can change at any time and whilst it is possible for a document
        //     level event handler to catch and handle the changes for specific object types
        //     it is preferred to make use of Live On functionality to keep primitives and
        //     their relationship to the object model up to date. Of course, this flag can
        //     be used in user programs as well.
		
		[return: MarshalAs(UnmanagedType.I1)]   
		 bool GetState_InDimension(); 
		 
        // Summary:
        //     Sets the flag indicating the primitive is within the Boundary of a Dimension.
		void SetState_InDimension(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
		 
        
        // Summary:
        //     Access to the flag to indicate that a transient preview is required for this
        //     object when drawing. Previews are used to display updated information during
        //     an operation after which, with justifiable cause, this preview flag is cleared
        //     and a full update performed. For example, during a drag operation. This allows
        //     repeated (re)draw operations to be performed quickly without the heavy overhead
        //     of a complete (up to date) object model update each cycle.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_DrawAsPreview();        
        
        // Summary:
        //     Access to the flag to indicate that a transient preview is required for this
        //     object when drawing. Previews are used to display updated information during
        //     an operation after which, with justifiable cause, this preview flag is cleared
        //     and a full update performed. For example, during a drag operation. This allows
        //     repeated (re)draw operations to be performed quickly without the heavy overhead
        //     of a complete (up to date) object model update each cycle.
        void SetState_DrawAsPreview(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);        
        
        
        // Summary:
        //     Access to the flag indicates whether this prim is used by the electrical connection
        //     manager, controls visibility in connections.
	         
		 
        [return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_IsElectricalPrim();
		 
        
        
        // Summary:
        //     Allows the Board to be set for the owner of this primitive.
        void SetState_Board(
		   [MarshalAs(UnmanagedType.Interface)] 
		 IPCB_Board argBoard);
        
        // Summary:
        //     Direct setting of the primitive's layer (NOTE: This function should only
        //     be used once by Live On initialization with a layer field is inserted). Outside
        //     of the initialise loop, use SetState_Layer which handles the event processing
        //     and object notifications automatically
        void SetState_Layer(
		   TV6_Layer argLayer);
        // Summary:
        //     Return a string version of the Fragment's ID this is.
        
        string GetState_ObjectIDString();
        
        // Summary:
        //     Get the identifying text for the Object.
        
        string GetState_Identifier();
        
        // Summary:
        //     Get the descriptive text for the primitive.
        
        string GetState_DescriptorString();
        
        // Summary:
        //     Get the detailed text for the object
        
        string GetState_DetailString();
        
        // Summary:
        //     Returns the unique ID value of this object. This value is mapped to UniqueId
        //     primitive (V7_Layer.eV7_Layer_MechanicalKind).
        
        string GetState_UniqueId();
        
        // Summary:
        //     Returns the system identity of this object.
        
        string GetState_Handle();
        
        // Summary:
        //     Creates a new Unique ID for this primitive and stores it in the primitive's
        //     V7_Layer.eV7_Layer_MechanicalKind primitive Access to the Unique ID for this
        //     entity. This value is mapped to the V7_Layer.eV7_Layer_MechanicalKind primitives
        //     Unique ID. 
        void SetState_UniqueID(
		   [In] string argValue);
        
        // Summary:
        //     Access to the ushort "Index" for this entity.
        
        ushort GetState_Index();
        
        // Summary:
        //     Access to the ushort "Index" for this entity.
        void SetState_Index(
		   ushort argIndex);
        
        // Summary:
        //     Access to an identifier for the union this entity is a member of. Unions are
        //     defined in the design space and are used as a means of identifying design
        //     fragments that are grouped into a single or collective manipulating object
        //     for delete, move, copy & paste etc.
        
        int GetState_UnionIndex();
        
        // Summary:
        //     Access to an identifier for the union this entity is a member of. Unions are
        //     defined in the design space and are used as a means of identifying design
        //     fragments that are grouped into a single or collective manipulating object
        //     for delete, move, copy & paste etc.
        void SetState_UnionIndex(
		   int argValue);
        
        // Summary:
        //     Access to Plane Connect Style enumerated value.
        
		 TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        
        // Summary:
        //     Access to Int32 value of relief duct width.
        int GetState_ReliefConductorWidth();
        
        // Summary:
        //     Access to Int32 value of the number of relief ducts.
        
        int GetState_ReliefEntries();
        
        // Summary:
        //     Access to Int32 value of relief foam size.
        int GetState_ReliefAirGap();
        
        // Summary:
        //     Access to Int32 value of paste layer expansion.
        int GetState_PasteMaskExpansion();
        
        // Summary:
        //     Access to Int32 value of solder layer expansion.
        int GetState_SolderMaskExpansion();
        
        // Summary:
        //     Access to Int32 value of Power plane clearance.
        int GetState_PowerPlaneClearance();
        
        // Summary:
        //     Returns expansion between clearance and relief for power plane.
		int GetState_PowerPlaneReliefExpansion();
        
        
        // Summary:
        //     Net to which this primitive belongs, if this cannot be determined, a null
        //     is returned. Such as the case of Pads that are parents.
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_Net();
        
       // Summary:
        //     Component in this primitive sits, if this cannot be determined, a null is
        //     returned.
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Component GetState_Component();
        
        // Summary:
        //     Polygon within which this primitive sits, if this cannot be determined, a
        //     null is returned.
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();
        
        // Summary:
        //     Coordinate within which this primitive sits, if this cannot be determined,
        //     a null is returned.
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();
        
        // Summary:
        //     Dimension within which this primitive sits, if this cannot be determined,
        //     a null is returned.
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();
        
        // Summary:
        //     Access to the View able object id for this entity.
         TViewableObjectID GetState_ViewableObjectID();
        
        // Summary:
        //     Direct assignment of the net to which this entity belongs.
        
        void SetState_Net(
		   [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Net  argValue);
        
        // Summary:
        //     Direct assignment of the Component under which this entity sits.
        void SetState_Component(
		   [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Component  argValue);
        
        // Summary:
        //     Direct assignment of the Polygon under which this entity sits.
        void SetState_Polygon(
		   [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Polygon  argValue);
        
        // Summary:
        //     Direct assignment of the Coordinate under which this entity sits.
        void SetState_Coordinate(
		   [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Coordinate  argValue);
        
        // Summary:
        //     Direct assignment of the Dimension under which this entity sits.
        void SetState_Dimension(
		   [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Dimension  argValue);
        
        // Summary:
        //     Returns the address of the primitive in memory as an integer. Stupid interface
        //     makes it difficult to implement dependencies using the pointer as a key. Generally
        //     a more managed approach should be used and this call prevents us from using
        //     that.
        
        IntPtr I_ObjectAddress();
        
        //   Summary:
        //     Returns the bounding rectangle for the constraint area and text of this object.
        //     The bounding rectangle reflects the space for the primitive and will be updated
        //     according to its current state, location and rotation.
        TCoordRect BoundingRectangle();
        
        // Summary:
        //     Returns the bounding rectangle for enclosure of primitive and text region
        //     for selection. If the primitive is re_noded to the current location, geometry
        //     text contents and settings are the same, the rectangle returned should be
        //     the same as previous results from this method
        TCoordRect BoundingRectangleForSelection();
        
        // Summary:
        //     Returns the screen update rectangle for this primitive. This method should
        //     be used in conjunction with the BoundingRectangle method and GraphicallyInvalidate
        //     or region invalidation calls on the rendering framework. This allows regions
        //     that encroach upon the primitive's bounding rectangle to be updated or invalidated
        //     when necessary.
        TCoordRect BoundingRectangleForPainting();
        
        // Summary:
        //     Determines if this object is in a hidden state indicating it should not be
        //     drawn.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool IsHidden();
        
        // Summary:
        //     Checks the state of this (possibly child) primitive object. If "yes", it can
        //     be saved as a Free Primitive. Optional argument determines compatibility
        //     See TAdvPCBFileFormatVersion.
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool IsFreePrimitive();
        
        // Summary:
        //     Checks the state of this object. If "yes", it can be saved. Optional argument
        //     determines compatibility
        
         [return: MarshalAs(UnmanagedType.I1)] 
		 bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        
        // Summary:
        //     Move the entity by the specified ammount
        void MoveByXY(
		  int argX, 
		   int argY);
        
        // Summary:
        //     Moves the entity to the specified location
        void MoveToXY(
		  int argX, 
		   int argY);
        /// <summary>
        /// Rotate the primitive about the origin. Angle unit is degree.
        /// </summary>
        void RotateBy(
		   double argngle);
        
        // Summary:
        //     Flips the primitive about the Axis specified
        void FlipXY(
		  int argxis, 
		   TMirrorOperation argMirrOp);
        
        // Summary:
        //     Mirror the primitive about the Axis specified
        void Mirror(
		  int argxis, 
		   TMirrorOperation argMirrOp);
        
        // Summary:
        //     Called when a swap pair operation takes place
        void SwapLayerPairs();
        
        // Summary:
        //     Informs the parent document of changes to this entity. This method should
        //     be used sparingly.
        void GraphicallyInvalidate();
        
        // Summary:
        //     Called to prepare the primitive for a complex modification
        void BeginModify();
        
        // Summary:
        //     Called when a modification has finished
        void EndModify();
        
        // Summary:
        //     Called to discard any speculative changes made to the primitive
        void CancelModify();
        // Summary:
        //     Called to retrieve the non-specific name value pairs for the object. This
        //     allows the object authority to enumertate a variable amount of customized
        //     data values that can be interrogated by external processes
        void Export_ToParameters(
		   [MarshalAs(UnmanagedType.LPWStr)] 
		 System.Text.StringBuilder argParams);
        
        // Summary:
        //     Returns the number of parameter key-value structures this object will export
        //     to the values via the Export_ToParameters method. This is required to allow
        //     the client to define a buffer large enough to store the parameter string
        //     via the IWideStringView interface.
        int RequiredParamterSpace();
        
        // Summary:
        //     Low level access to the host PCB_Document layer value for this object. Generally
        //     this value used in conjunction with a matching boolean selector function for
        //     storing the supported electrical layers only. Non-electrical layer values
        //     are accessed through the V6_Layer enumerated value.
        void SetState_V7Layer(
		   TV7_Layer argL);
        
        // Summary:
        //     Returns the non-electrical layer type that this object exists upon. If the
        //     primitive type supports only electrical layers then the eV7_Invalid is returned.
        //     In this case then the electrical layer is accessed through the V6_Layer enumerated
        //     value.
        TV7_Layer GetState_V7Layer();
        
         
         
        
        // Summary:
        //     Returns the enclosing rectangle of the object and its child objects (if it
        //     has any) Returns True if child objects exist.
        TCoordRect BoundingRectangleChildren();
        
        // Summary:
        //     Replicate the object and returns a new universally unique id.
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        
        // Summary:
        //     Controls the drawing overlays above existing designs and pads to allow certain
        //     primitive types to provide an improved live view of their behaviour while
        //     editing. Please take note.
        void SetState_Preview(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argEnable, 
		   uint argColor, 
		   float argOpacity, 
		   int argz, 
		   int argHeight, 
		   float argsx, 
		   float argsy, 
		   float argSZ);

		
		// Summary:
		//     This determines the object's X-Location. This value corresponds to the user
		//     interface named X-Location. Units are in PCB internal coordinate system.		
		int GetState_XLocation();
		
		// Summary:
		//     This determines the object's Y-Location. This value corresponds to the user
		//     interface named Y-Location. Units are in PCB internal coordinate system.	
		int GetState_YLocation();

        // Summary:
        //     This flag indicates the lock state of the object. It is directly mapped to
        //     the object inspector's Lock value. When this flag is set, the object is not
        //     available to records that filter on unlocked records. For example, the robot
        //     lasso operation will not hit test with objects that have this flag set.
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_PrimitiveLock();


        // Summary:
        //     Layer usage utility
        
		[return: MarshalAs(UnmanagedType.I1)]
		 bool GetState_LayerUsed(
		  TV6_Layer argL);

        // Summary:
        //     This determines the object's X-Location. This value corresponds to the user
        //     interface named X-Location. Units are in PCB internal coordinate system.
		
		void SetState_XLocation(
		  int argX);
        
        // Summary:
        //     This determines the object's Y-Location. This value corresponds to the user
        //     interface named Y-Location. Units are in PCB internal coordinate system.
		
		void SetState_YLocation(
		  int argY);


        // Summary:
        //     This flag indicates the lock state of the object. It is directly mapped to
        //     the object inspector's Lock value. When this flag is set, the object is not
        //     available to records that filter on unlocked records. For example, the robot
        //     lasso operation will not hit test with objects that have this flag set.
        
		void SetState_PrimitiveLock(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);

        // Summary:
        //     Layer usage utility
        
		void SetState_LayerUsed(
		  TV6_Layer argL, 
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);

        // Summary:
        //     Free all primitives that are no longer referenced by other entities. Normally
        //     primitives only get deleted when the document is destroyed. However, things
        //     like Polygon repours and other state changes mean many primitives can end
        //     up as orphan entities in the heap. Calling this function will release memory
        //     from any entities that are no longer in use.
        void FreePrimitives();

        // Summary:
        //     Returns the primitive at the specified index or Null is none exists.
        [return: MarshalAs(UnmanagedType.Interface)]
		 IPCB_Primitive GetPrimitiveAt(
		  int argI, 
		  TObjectId argObjectId);

        // Summary:
        //     This function cannot be accessed directly. Call FindPrimitiveList instead.
        
 
		int GetPrimitiveCount(
		  TObjectSet argObjectSet);

        // Summary:
        //     Direct assignment values ignoring notifications etc
        
        [return: MarshalAs(UnmanagedType.I1)] 
		bool SetState_XSizeYSize();

        // Summary:
        //     Direct assignment values ignoring notifications etc
        
        [return: MarshalAs(UnmanagedType.I1)] 
        bool FastSetState_XSizeYSize();

        // Summary:
        //     Direct assignment values ignoring notifications etc
        
		void SetState_LayersUsedArray();

        // Summary:
        //     This interface creates a IPCB_GroupIterator for object of the specific primitive
        //     types. Once created the iterator object must be destroyed.
        //     <postcondition name="Null">If iterator parameters are invalid</postcondition>
        [return: MarshalAs(UnmanagedType.Interface)]        
         IPCB_GroupIterator GroupIterator_Create();

        // Summary:
        //     This interface destroys a IPCB_GroupIterator object that was created. The
        //     object provided as a parameter will become invalidated.
        void GroupIterator_Destroy(
          [MarshalAs(UnmanagedType.Interface)] 
         ref  IPCB_GroupIterator argIterator);

        // Summary:
        //     Adds the new group object to the group. The object will be tagged as belonging
        //     to the group. Make sure that each object is added to the right group.
        void AddPCBObject(
		   [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Primitive argPCBObject);

        // Summary:
        //     Removes the objects from the group. The object will be untagged. Make sure
        //     that each object is only removed from its group.
        void RemovePCBObject(
		   [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Primitive argPCBObject);

        // Summary:
        //     Replicate the object plus the child entities and returns a new universally
        //     unique id.
        [return: MarshalAs(UnmanagedType.Interface)]
		 IPCB_Primitive ReplicateWithChildren();

		 /// <summary>
		 /// Returned as a plain double, which marshals by value without an attribute. This is the
		 /// first of the polygon-specific getters, and its position in the slot order must be kept
		 /// relative to the members above it.
		 /// </summary>
		 double GetState_AreaSize();
        
        // Summary:
        //     Access to polygon type
         TPolygonType GetState_PolygonType();
        
        // Summary:
        //     Access to flag to delete primitives below a certain size
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_RemoveDead();
        
        // Summary:
        //     Access to flag to cause polygon to use octagonal shapes
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_UseOctagons();
        
        // Summary:
        //     Access to flag to cause polygon snap to avoid connections to the edges of
        //     coordinates, dimensions and the board outline.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_AvoidObsticles();
        
        // Summary:
        //     Get the enum value that encodes how the polygon is allowed to pour over existing
        //     objects.
         TPolygonPourOver GetState_PourOver();
        
        // Summary:
        //     Get the grid size.
        int GetState_Grid();
        
        // Summary:
        //     access to the expected track width for sizing gaps and approximating clearance
        //         shape by bounding shapes
        int GetState_TrackSize();
        
        
        // Summary:
        //     Specifies the minimum track width to generate in the shape.
        int GetState_MinTrack();
        
        // Summary:
        //     Access to property to hold total used segment data for shape
        int GetState_PointCount();
        
        // Summary:
        //     access to each segment description within the defined boundary area
         TPolySegment GetState_Segments(
		  int argI);
        
        
        // Summary:
        //     The hatch style of the polygon outline.
         TPolyHatchStyle GetState_PolyHatchStyle();
        
        // Summary:
        //     The trace width for the polygon outline.
        int GetState_BorderWidth();
        
        
        // Summary:
        //     Expand the polygon outlines to maximum size.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_ExpandOutline();
        
        // Summary:
        //     Remove islands with total copper area smaller than this threshold.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_RemoveIslandsByArea();
        
        // Summary:
        //     The area threshold below which islands will be removed if the setting option
        //     is enabled.
 		 double GetState_IslandAreaThreshold();
        
        // Summary:
        //     Remove neck pinches which create small copper neck area in the polygon.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_RemoveNarrowNecks();
        
        // Summary:
        //     The threshold value for pinch neck removal.
        int GetState_NeckWidthThreshold();
        
        // Summary:
        //     Clip approximation to acute angled corners instead of doing reflections.
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_ClipAcuteCorners();
        
        // Summary:
        //     Remove polygon corner effects.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_MitreCorners();
        
        // Summary:
        //     Force the polygon pour to produce an outline around the necks removed in the
        //     process. This helps identify the areas and may be the only way to help the
        //     user without preventing removal.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_DrawRemovedNecks();
        
        // Summary:
        //     Force the polygon pour to produce an outline around the islands removed in
        //     the process. This helps identify the areas and may be the only way to help
        //     the user without preventing removal.
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_DrawRemovedIslands();
        
        // Summary:
        //     Produces an outline around dead pieces of copper such that the user can identify
        //     unwanted copper. The setting is quite often in use internally during a polygon
        //     pour execution to draw the shapes before they are needed.
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_DrawDeadCopper();
        
        // Summary:
        //     Angle approximation for arc shapes - should be controlled with IPCB_Board
        //     arc approximation.
        int GetState_ArcApproximation();
        
        // Summary:
        //     Ignore all DRC violations during the pour.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_IgnoreViolations();
        
        // Summary:
        //     Access to internally used identifier to relate back to original creator
        
        int GetState_PourIndex();
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
        
		void SetState_AreaSize(
		  double argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
		
		void SetState_PolygonType(
		  TPolygonType argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_RemoveDead(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_UseOctagons(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_AvoidObsticles(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
		
		void SetState_PourOver(
		  TPolygonPourOver argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_Grid(
		  int argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_TrackSize(
		  int argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_MinTrack(
		  int argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_PointCount(
		  int argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_Segments(
		  int argI, 
		   TPolySegment argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
		
		void SetState_PolyHatchStyle(
		  TPolyHatchStyle argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_BorderWidth(
		  int argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_ExpandOutline(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_RemoveIslandsByArea(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_IslandAreaThreshold(
		  double argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_RemoveNarrowNecks(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_NeckWidthThreshold(
		  int argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_ClipAcuteCorners(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_MitreCorners(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_DrawRemovedNecks(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_DrawRemovedIslands(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_DrawDeadCopper(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_ArcApproximation(
		  int argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_IgnoreViolations(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Allow setting in case something else drives the shape rather than the object
        
		void SetState_PourIndex(
		  int argValue);
        
        // Summary:
        //     This functions returns if the given primitive is within the polygon clear
        //     area.
        
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_HitPrimitive(
		   [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Primitive argPrimitive);

        // Summary:
        //     Is the primitive inside the polygon shape? Tests the polygon shape. Hit tests
        //     use the primitive and it's set up and may not be completely accurate for tight
        //     areas or small arcs.
        
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool PrimitiveInsidePoly(
		  [MarshalAs(UnmanagedType.Interface)] 
		IPCB_Primitive argPrimitive);

        // Summary:
        //     Rebuild the Polygon shape. Rebuilding requires the shape be repoured. Rebuilding
        //     is not overly intelligent or quick and if you require more control of the system
        //     it's worth using the 'Repour' function which does the rebuild and then the
        //     shape validation as a single operation.
        void Rebuild();

        // Summary:
        //     Set the X -size, Y - size. The Polygon shape is generated opposing the orientation
        //     taking the Plane in both X and Y directions. The Pad shape is generated in
        //     the orientation of the pad and positively taking the XSize and YSize. So when
        //     the shape is square and the orientation changes, the X and Y size does not
        //     change.
        
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool SetState_XSizeYSize_IPCB_Polygon();

        //   Summary:
        //     Trigger an update of the layer state as one step in order to prevent multiple
        //     updates and resource overuse
        
		void SetState_CopperPourInvalid();

        //   Summary:
        //     Trigger a valid copper pour state
        
		void SetState_CopperPourValid();

        //   Summary:
        //     This function is used by the pour mechanism
        
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_CopperPourInvalid();

        //   Summary:
        //     This function is used by the pour mechanism
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_InRepour();

        //   Summary:
        //     Return the valid state of the polygon
        void CopperPourValidate();

        //   Summary:
        //     Can the primitive draw on a certain layer
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool AcceptsLayer(
		  TV6_Layer argLayer);

        // Summary:
        //     This function returns true if the given point is inside the polygon region.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool PointInPolygon(
		  int argHitX, 
		  int argHitY);

        // Summary:
        //     Returns the bounding rectangle for the constraint area and text of this object.
        //     The bounding rectangle reflects the space for the primitive and will be updated
        //     according to its current state, location and rotation.
        
         TCoordRect xBoundingRectangle();

        // Summary:
        //     This function returns true if the given point is inside the polygon region.
        //     This uses the polygon lines, so may be slightly away (less than half the track
        //     width approximately) away, but should compensate for the broken pieces properly.
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_StrictHitTest(
		  int argHitX, 
		  int argHitY);

        // Summary:
        //     Grow or shrink the polygon.
        
		void GrowPolyshape(
		  int argDist);

        // Summary:
        //     Rotate the primitive about the axis. Angle unit is degree.
        void RotateAroundXY(
		  int argX, 
		  int argY, 
		   double argngle);

        // Summary:
        //     Name to use for the polygon - has to be saved
        
        
		string GetState_Name();

        // Summary:
        //     Name to use for the polygon - has to be saved
		
		void SetState_Name(
		  string argName);

        // Summary:
        //     Indicates if the polygon shape has been poured
        
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Poured();

        // Summary:
        //     Direct access to set poured flag in case necessary
        
		void SetState_Poured(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);

        // Summary:
        //     Indicates if the polygon name should be auto_generated
        
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_AutoGenerateName();

        // Summary:
        //     Indicates if the polygon name should be auto_generated
		
		void SetState_AutoGenerateName(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        
        // Summary:
        //     Trigger an auto_name invalidation.
        
		void SetState_AutoNameInvalidate();

        // Summary:
        //     Get the name that would be used for this polygon
        
		 string GetDefaultName();

        // Summary:
        //     This is the arc pour mode for the polygon. If this is set arcs are drawn around
        //     the polygon edges. This is a departure from subtraction because it doesn't
        //     fit the whole box. This renders an approximation to the shape. Simple arcs
        //     for corners, shortened arcs for polygon intersections. Probably not suitable
        //     for use with large coordinates, childish otherwise.
         
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_ArcPourMode();
        
        
        
        // Summary:
        //     Changes the arc pour mode of the polygon.
        void SetState_ArcPourMode(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        
        // Summary:
        //     This is an optimal void rotation to allow more usage of one hardware pour unit
        //     in certain combinations. This may not lead to the fastest pour in every case
        //     but seems to be fast in most. It is set by default but if it causes problems
        //     it can be unset. It is exposed in the API for reference.
         
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_OptimalVoidRotation();
        
        
        // Summary:
        //     Set optimal void rotation flag controlling orientation of repouring hatch
        
        void SetState_OptimalVoidRotation(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argValue);
        
        // Summary:
        //     Indicates if the polygon pour can be scheduled but removed from the work list
        //      Special aim to avoid problems when dysfunctional polygons are affecting design
        //      process plus can be used by MCAD Routing Loader in sequences where it may be
        //      more appropriate to execute individual polygons when required to save time
        
        [return: MarshalAs(UnmanagedType.I1)] 
		 bool GetState_Shelved();
        
        
        
        // Summary:
        //     Set  shelved state of pour no shelved
        void SetState_Shelved(
		   [MarshalAs(UnmanagedType.I1)] 
		bool argShelved);
        
        
        // Summary:
        //     Reset polygon state to defaults: Outline (if not 4 vertices) = board outline,
        //     hatch style = hatch 90 degree, remove dead copper, remove islands and sharp
        //     corners, use octagons ,connect to net, hatch style = 90 degrees, grid size
        //     to 1mil(internal), track width to 3mil(internal).
        void ResetPolygonState();
        /// <summary>
        /// This function is used to set the  name according to the net name
        /// </summary>

        void UpdateAutoName();

}
}
