using Melnotro.Dxp;
using Melnotro.Dxp.Interfaces;
using RT_Library;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// This interface is defined for IPCB_Region
    /// </summary>
    [Guid("DEA6A4C5-4002-4E91-B9C8-B997A0F46207")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Region  : IPCB_Primitive  // Interface "IPCB_Region"
    { 
		/// <summary>
		/// Getter method for the State_Board vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		/// <summary>
		/// Getter method for the State_ObjectID vAdvanced property
		/// </summary>	
		TObjectId GetState_ObjectID();

		/// <summary>
		/// Getter method for the State_Layer vAdvanced property
		/// </summary>	
		TV6_Layer GetState_Layer();

		/// <summary>
		/// Getter method for the State_Selected vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();

		/// <summary>
		/// Setter method for the State_Selected vAdvanced property
		/// </summary>
		/// <param name="argb"> Parameter for the Setter method </param>
		void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

		/// <summary>
		/// Getter method for the State_IsPreRoute vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();

		/// <summary>
		/// Setter method for the State_IsPreRoute vAdvanced property
		/// </summary>
		/// <param name="argb"> Parameter for the Setter method </param>
		void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

		/// <summary>
		/// Getter method for the State_InSelectionMemory vAdvanced property
		/// </summary>
		/// <param name="argIndex"> Index </param>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory(int argIndex);

		/// <summary>
		/// Setter method for the State_InSelectionMemory vAdvanced property
		/// </summary>
		/// <param name="argIndex"> Index </param>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_PadCacheRobotFlag vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();

		/// <summary>
		/// Setter method for the State_PadCacheRobotFlag vAdvanced property
		/// </summary>
		/// <param name="argValue"> Value for the Setter method </param>
		void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Enabled vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();

		/// <summary>
		/// Setter method for the State_Enabled vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Enabled_Direct vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_Direct();

		/// <summary>
		/// Setter method for the State_Enabled_Direct vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Enabled_vNet vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vNet();

		/// <summary>
		/// Setter method for the State_Enabled_vNet vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Enabled_vPolygon vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vPolygon();

		/// <summary>
		/// Setter method for the State_Enabled_vPolygon vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Enabled_vComponent vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vComponent();

		/// <summary>
		/// Setter method for the State_Enabled_vComponent vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Enabled_vCoordinate vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vCoordinate();

		/// <summary>
		/// Setter method for the State_Enabled_vCoordinate vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Enabled_vDimension vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vDimension();

		/// <summary>
		/// Setter method for the State_Enabled_vDimension vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Used vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Used();

		/// <summary>
		/// Setter method for the State_Used vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_DRCError vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DRCError();

		/// <summary>
		/// Setter method for the State_DRCError vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_MiscFlag1 vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag1();

		/// <summary>
		/// Setter method for the State_MiscFlag1 vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_MiscFlag2 vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag2();

		/// <summary>
		/// Setter method for the State_MiscFlag2 vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_MiscFlag3 vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag3();

		/// <summary>
		/// Setter method for the State_MiscFlag3 vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_EnableDraw vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();

		/// <summary>
		/// Setter method for the State_EnableDraw vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_Moveable vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Moveable();

		/// <summary>
		/// Setter method for the State_Moveable vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_UserRouted vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UserRouted();

		/// <summary>
		/// Setter method for the State_UserRouted vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_TearDrop vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_TearDrop();

		/// <summary>
		/// Setter method for the State_TearDrop vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsTenting vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting();

		/// <summary>
		/// Setter method for the State_IsTenting vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsTenting_Top vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Top();

		/// <summary>
		/// Setter method for the State_IsTenting_Top vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsTenting_Bottom vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Bottom();

		/// <summary>
		/// Setter method for the State_IsTenting_Bottom vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsTestPoint_Top vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Top();

		/// <summary>
		/// Setter method for the State_IsTestPoint_Top vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsTestPoint_Bottom vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Bottom();

		/// <summary>
		/// Setter method for the State_IsTestPoint_Bottom vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsAssyTestPoint_Top vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Top();

		/// <summary>
		/// Setter method for the State_IsAssyTestPoint_Top vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsAssyTestPoint_Bottom vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Bottom();

		/// <summary>
		/// Setter method for the State_IsAssyTestPoint_Bottom vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsKeepout vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsKeepout();

		/// <summary>
		/// Setter method for the State_IsKeepout vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_AllowGlobalEdit vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AllowGlobalEdit();

		/// <summary>
		/// Setter method for the State_AllowGlobalEdit vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_PolygonOutline vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PolygonOutline();

		/// <summary>
		/// Setter method for the State_PolygonOutline vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_InBoard vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InBoard();

		/// <summary>
		/// Setter method for the State_InBoard vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_InPolygon vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InPolygon();

		/// <summary>
		/// Setter method for the State_InPolygon vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_InComponent vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InComponent();

		/// <summary>
		/// Setter method for the State_InComponent vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_InNet vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InNet();

		/// <summary>
		/// Setter method for the State_InNet vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_InCoordinate vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InCoordinate();

		/// <summary>
		/// Setter method for the State_InCoordinate vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_InDimension vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InDimension();

		/// <summary>
		/// Setter method for the State_InDimension vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_DrawAsPreview vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DrawAsPreview();

		/// <summary>
		/// Setter method for the State_DrawAsPreview vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Getter method for the State_IsElectricalPrim vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();

		/// <summary>
		/// Setter method for the State_Board vAdvanced property
		/// </summary>
		/// <param name="argBoard"> Parameter for the Setter method </param>
		void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

		/// <summary>
		/// Setter method for the State_Layer vAdvanced property
		/// </summary>
		/// <param name="argLayer"> Parameter for the Setter method </param>
		void SetState_Layer(TV6_Layer argLayer);

		/// <summary>
		/// Getter method for the State_ObjectIDString vFundamental property
		/// </summary>	
		string GetState_ObjectIDString();

		/// <summary>
		/// Getter method for the State_Identifier vFundamental property
		/// </summary>	
		string GetState_Identifier();

		/// <summary>
		/// Getter method for the State_DescriptorString vFundamental property
		/// </summary>	
		string GetState_DescriptorString();

		/// <summary>
		/// Getter method for the State_DetailString vFundamental property
		/// </summary>	
		string GetState_DetailString();

		/// <summary>
		/// Getter method for the State_UniqueId vFundamental property
		/// </summary>	
		string GetState_UniqueId();

		/// <summary>
		/// Getter method for the State_Handle vFundamental property
		/// </summary>	
		string GetState_Handle();

		/// <summary>
		/// Setter method for the State_UniqueID vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_UniqueID([In] string argValue);

		/// <summary>
		/// Getter method for the State_Index vAdvanced property
		/// </summary>	
		ushort GetState_Index();

		/// <summary>
		/// Setter method for the State_Index vAdvanced property
		/// </summary>
		/// <param name="argIndex"> Parameter for the Setter method </param>
		void SetState_Index(ushort argIndex);

		/// <summary>
		/// Getter method for the State_UnionIndex vAdvanced property
		/// </summary>	
		int GetState_UnionIndex();

		/// <summary>
		/// Setter method for the State_UnionIndex vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_UnionIndex(int argValue);

		/// <summary>
		/// Getter method for the State_PowerPlaneConnectStyle vAdvanced property
		/// </summary>	
		TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

		/// <summary>
		/// Getter method for the State_ReliefConductorWidth vAdvanced property
		/// </summary>	
		int GetState_ReliefConductorWidth();

		/// <summary>
		/// Getter method for the State_ReliefEntries vAdvanced property
		/// </summary>	
		int GetState_ReliefEntries();

		/// <summary>
		/// Getter method for the State_ReliefAirGap vAdvanced property
		/// </summary>	
		int GetState_ReliefAirGap();

		/// <summary>
		/// Getter method for the State_PasteMaskExpansion vAdvanced property
		/// </summary>	
		int GetState_PasteMaskExpansion();

		/// <summary>
		/// Getter method for the State_SolderMaskExpansion vAdvanced property
		/// </summary>	
		int GetState_SolderMaskExpansion();

		/// <summary>
		/// Getter method for the State_PowerPlaneClearance vAdvanced property
		/// </summary>	
		int GetState_PowerPlaneClearance();

		/// <summary>
		/// Getter method for the State_PowerPlaneReliefExpansion vAdvanced property
		/// </summary>	
		int GetState_PowerPlaneReliefExpansion();

		/// <summary>
		/// Getter method for the State_Net vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Net GetState_Net();

		/// <summary>
		/// Getter method for the State_Component vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Component GetState_Component();

		/// <summary>
		/// Getter method for the State_Polygon vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Polygon GetState_Polygon();

		/// <summary>
		/// Getter method for the State_Coordinate vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Coordinate GetState_Coordinate();

		/// <summary>
		/// Getter method for the State_Dimension vAdvanced property
		/// </summary>	
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Dimension GetState_Dimension();

		/// <summary>
		/// Getter method for the State_ViewableObjectID vFundamental property
		/// </summary>	
		TViewableObjectID GetState_ViewableObjectID();

		/// <summary>
		/// Setter method for the State_Net vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

		/// <summary>
		/// Setter method for the State_Component vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

		/// <summary>
		/// Setter method for the State_Polygon vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

		/// <summary>
		/// Setter method for the State_Coordinate vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

		/// <summary>
		/// Setter method for the State_Dimension vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
		
		/// <summary>
		/// This member has no summary of its own. Because the interface is declared
		/// InterfaceIsIUnknown, its slot in the native method table comes from where it is
		/// declared, so moving, adding or removing any member above it shifts every later call to
		/// the wrong native method. The IntPtr return is passed through as a raw pointer-sized
		/// value: the interop layer does not wrap it in an object, count references to it or manage
		/// its lifetime.
		/// </summary>
		IntPtr I_ObjectAddress();

		/// <summary>
		/// Method BoundingRectangle
		/// </summary>	
		/// <returns> RT_Basic.TCoordRect</returns>
		/// <see cref="RT_Basic.TCoordRect"/>
		Basic.TCoordRect BoundingRectangle();

		/// <summary>
		/// Method BoundingRectangleForSelection
		/// </summary>	
		/// <returns> RT_Basic.TCoordRect</returns>
		/// <see cref="RT_Basic.TCoordRect"/>
		Basic.TCoordRect BoundingRectangleForSelection();

		/// <summary>
		/// Method BoundingRectangleForPainting
		/// </summary>	
		/// <returns> RT_Basic.TCoordRect</returns>
		/// <see cref="RT_Basic.TCoordRect"/>
		Basic.TCoordRect BoundingRectangleForPainting();

		/// <summary>
		/// Method IsHidden
		/// </summary>	
		/// <returns> bool</returns>
		/// <see cref="bool"/>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();

		/// <summary>
		/// Method IsFreePrimitive
		/// </summary>	
		/// <returns> bool</returns>
		/// <see cref="bool"/>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();

		/// <summary>
		/// Method IsSaveable
		/// </summary>
		/// <param name="argVer"> Parameter for the method </param>	
		/// <returns> bool</returns>
		/// <see cref="bool"/>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		/// <summary>
		/// Method MoveByXY
		/// </summary>
		/// <param name="argX"> Parameter for the method </param>
		/// <param name="argY"> Parameter for the method </param>	
		void MoveByXY(int argX, int argY);

		/// <summary>
		/// Method MoveToXY
		/// </summary>
		/// <param name="argX"> Parameter for the method </param>
		/// <param name="argY"> Parameter for the method </param>	
		void MoveToXY(int argX, int argY);

		/// <summary>
		/// Method RotateBy
		/// </summary>
		/// <param name="argngle"> Parameter for the method </param>	
		void RotateBy(double argngle);

		/// <summary>
		/// Method FlipXY
		/// </summary>
		/// <param name="argxis"> Parameter for the method </param>
		/// <param name="argMirrOp"> Parameter for the method </param>	
		void FlipXY(int argxis, TMirrorOperation argMirrOp);

		/// <summary>
		/// Method Mirror
		/// </summary>
		/// <param name="argxis"> Parameter for the method </param>
		/// <param name="argMirrOp"> Parameter for the method </param>	
		void Mirror(int argxis, TMirrorOperation argMirrOp);

		/// <summary>
		/// Method SwapLayerPairs
		/// </summary>	
		void SwapLayerPairs();

		/// <summary>
		/// Method GraphicallyInvalidate
		/// </summary>	
		void GraphicallyInvalidate();

		/// <summary>
		/// Method BeginModify
		/// </summary>	
		void BeginModify();

		/// <summary>
		/// Method EndModify
		/// </summary>	
		void EndModify();

		/// <summary>
		/// Method CancelModify
		/// </summary>	
		void CancelModify();

		/// <summary>
		/// Method Export_ToParameters
		/// </summary>
		/// <param name="argParams"> Parameter for the method </param>	
		void Export_ToParameters(
			[MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]StringBuilder argParams);

		/// <summary>
		/// Method RequiredParamterSpace
		/// </summary>	
		/// <returns> int</returns>
		/// <see cref="int"/>
		int RequiredParamterSpace();

		/// <summary>
		/// Setter method for the State_V7Layer vAdvanced property
		/// </summary>
		/// <param name="argL"> Parameter for the Setter method </param>
		void SetState_V7Layer(Basic.TV7_Layer argL);

		/// <summary>
		/// Getter method for the State_V7Layer vAdvanced property
		/// </summary>	
		Basic.TV7_Layer GetState_V7Layer();

		/// <summary>
		/// Method BoundingRectangleChildren
		/// </summary>	
		/// <returns> RT_Basic.TCoordRect</returns>
		/// <see cref="RT_Basic.TCoordRect"/>
		Basic.TCoordRect BoundingRectangleChildren();

		/// <summary>
		/// Method Replicate
		/// </summary>	
		/// <returns> RT_PCB.IPCB_Primitive</returns>
		/// <see cref="RT_PCB.IPCB_Primitive"/>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// Method SetState_Preview
		/// </summary>
		/// <param name="argEnable"> Parameter for the method </param>
		/// <param name="argColor"> Parameter for the method </param>
		/// <param name="argOpacity"> Parameter for the method </param>
		/// <param name="argz"> Parameter for the method </param>
		/// <param name="argHeight"> Parameter for the method </param>
		/// <param name="argsx"> Parameter for the method </param>
		/// <param name="argsy"> Parameter for the method </param>
		/// <param name="argSZ"> Parameter for the method </param>	
		void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz,
			int argHeight, float argsx, float argsy, float argSZ);

		/// <summary>
		/// Getter method for the State_Kind vAdvanced property
		/// </summary>	
		TRegionKind GetState_Kind();

		/// <summary>
		/// Setter method for the State_Kind vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Kind(TRegionKind argValue);

		/// <summary>
		/// Getter method for the State_Name vAdvanced property
		/// </summary>	
		string GetState_Name();

		/// <summary>
		/// Setter method for the State_Name vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_Name(string argValue);

		/// <summary>
		/// Getter method for the State_Area vAdvanced property
		/// </summary>	
		long GetState_Area();

		/// <summary>
		/// Setter method for the State_CavityHeight vAdvanced property
		/// </summary>
		/// <param name="argValue"> Parameter for the Setter method </param>
		void SetState_CavityHeight(int argValue);

		/// <summary>
		/// Getter method for the State_CavityHeight vAdvanced property
		/// </summary>	
		int GetState_CavityHeight();

		/// <summary>
		/// Method GetGeometricPolygon
		/// </summary>	
		/// <returns> RT_PCB.IPCB_GeometricPolygon</returns>
		/// <see cref="RT_PCB.IPCB_GeometricPolygon"/>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_GeometricPolygon GetGeometricPolygon();

		/// <summary>
		/// Method GetMainContour
		/// </summary>	
		/// <returns> RT_PCB.IPCB_Contour</returns>
		/// <see cref="RT_PCB.IPCB_Contour"/>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Contour GetMainContour();

		/// <summary>
		/// Method GetHoleCount
		/// </summary>	
		/// <returns> int</returns>
		/// <see cref="int"/>
		int GetHoleCount();

		/// <summary>
		/// Method GetHole
		/// </summary>
		/// <param name="argI"> Parameter for the method </param>	
		/// <returns> RT_PCB.IPCB_Contour</returns>
		/// <see cref="RT_PCB.IPCB_Contour"/>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Contour GetHole(int argI);

		/// <summary>
		/// Method SetOutlineContour
		/// </summary>
		/// <param name="argContour"> Parameter for the method </param>	
		void SetOutlineContour([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour);

		/// <summary>
		/// Method SetGeometricPolygon
		/// </summary>
		/// <param name="argGeometricPolygon"> Parameter for the method </param>	
		void SetGeometricPolygon([MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argGeometricPolygon);

		/// <summary>
		/// Method RotateAroundXY
		/// </summary>
		/// <param name="argX"> Parameter for the method </param>
		/// <param name="argY"> Parameter for the method </param>
		/// <param name="argngle"> Parameter for the method </param>	
		void RotateAroundXY(int argX, int argY, double argngle);

		/// <summary>
		/// Method IsSimpleRegion
		/// </summary>	
		/// <returns> bool</returns>
		/// <see cref="bool"/>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSimpleRegion();
    }


}
