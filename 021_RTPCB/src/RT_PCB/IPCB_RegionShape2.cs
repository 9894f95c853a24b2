using Melnotro.Dxp;
using Melnotro.Dxp.Interfaces;
using RT_Library;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// This interface is defined for IPCB_RegionShape2
    /// </summary>
    [Guid("ABDD7F91-0577-49C8-93C1-721B39DCED1E")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_RegionShape2  // Interface "IPCB_RegionShape2"
    { 
		#region Get State Properties

		/// <summary>
		/// Getter method for the State_EdgeCount vAdvanced property
		/// </summary>	
		int GetState_EdgeCount();

		/// <summary>
		/// This property access an edge of the overall shape.
		/// </summary>
		/// <param name="argI"> Index of the edge. </param>	
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ShapeEdge GetState_Edge(int argI);

		#endregion
	
		#region Other Methods

		/// <summary>
		/// Method Add
		/// </summary>
		/// <param name="argType"> Type of added shape edge. </param>	
		/// <returns> RT_PCB.IPCB_ShapeEdge</returns>
		/// <see cref="RT_PCB.IPCB_ShapeEdge"/>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ShapeEdge Add([In] TPCB_ShapeEdgeType argType);

		/// <summary>
		/// Method Insert
		/// </summary>
		/// <param name="argIndex"> Index where shape edge should be inserted. </param>
		/// <param name="argType"> Type of inserted shape edge. </param>	
		/// <returns> RT_PCB.IPCB_ShapeEdge</returns>
		/// <see cref="RT_PCB.IPCB_ShapeEdge"/>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ShapeEdge Insert(int argIndex, [In] TPCB_ShapeEdgeType argType);

		/// <summary>
		/// Method Delete
		/// </summary>
		/// <param name="argIndex"> Index of edge that should be deleted. </param>	
		void Delete(int argIndex);

		/// <summary>
		/// Clears all edges of the shape.
		/// </summary>	
		void ClearEdges();

		/// <summary>
		/// Method UpdateContourFromShape
		/// </summary>
		/// <param name="argConserveExistingHoles"> Conserve existing holes </param>	
		void UpdateContourFromShape([MarshalAs(UnmanagedType.I1)] bool argConserveExistingHoles);

		#endregion




    }


}
