using Melnotro.Dxp;
using Melnotro.Dxp.Interfaces;
using RT_Library;
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// This interface is defined for IPCB_RegionShape_Utils
    /// </summary>
    [Guid("3AA8735E-A8F1-4FA2-9597-57AB7BD98A72")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_RegionShape_Utils  // Interface "IPCB_RegionShape_Utils"
    { 
		#region Other Methods

		/// <summary>
		/// Method RemoveRedundantVertices
		/// </summary>	
		void RemoveRedundantVertices();

		#endregion




    }


}
