using Melnotro.Dxp;
using Melnotro.Dxp.Interfaces;
using RT_Library;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// This interface is defined for IPCB_RegionShape
    /// </summary>
    [Guid("83C6AE49-74B8-4122-97D7-7474F9A1A700")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_RegionShape  // Interface "IPCB_RegionShape"
    { 
		/// <summary>
		/// Getter method for the State_ShapeSegmentCount vAdvanced property
		/// </summary>	
		int GetState_ShapeSegmentCount();

		/// <summary>
		/// Setter method for the State_ShapeSegmentCount vAdvanced property
		/// </summary>
		/// <param name="argValue"> Value </param>
		void SetState_ShapeSegmentCount(int argValue);

		/// <summary>
		/// Getter method for the State_ShapeSegment vAdvanced property
		/// </summary>
		/// <param name="argI"> I </param>	
		TPolySegment GetState_ShapeSegment(int argI);

		/// <summary>
		/// Setter method for the State_ShapeSegment vAdvanced property
		/// </summary>
		/// <param name="argI"> I </param>
		/// <param name="argValue"> Value </param>
		void SetState_ShapeSegment(int argI, TPolySegment argValue);

		/// <summary>
		/// Method UpdateContourFromShape
		/// </summary>
		/// <param name="argConserveExistingHoles"> Conserve existing holes </param>	
		void UpdateContourFromShape([MarshalAs(UnmanagedType.I1)] bool argConserveExistingHoles);

		/// <summary>
		/// This method triggers an update of the RegionShape.
		/// </summary>	
		void UpdateShapeFromContour();

		/// <summary>
		/// Method InsertSegmentAt
		/// </summary>
		/// <param name="argIndex"> Index at which to insert a new shape </param>	
		/// <returns> RT_PCB.TPolySegment</returns>
		/// <see cref="RT_PCB.TPolySegment"/>
		TPolySegment InsertSegmentAt([In] int argIndex);

		/// <summary>
		/// Method DeleteSegmentAt
		/// </summary>
		/// <param name="argIndex"> Index at which to delete a shape </param>	
		void DeleteSegmentAt([In] int argIndex);
    }


}
