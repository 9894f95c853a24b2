/*
 * Declares the COM contract for a line defined by a from point and a to point, which are read one
 * at a time but set together in one call.
 */
namespace RT_PCB {
    using System;
    using System.Runtime.InteropServices;
    
    
    [Guid("64EAD760-9B2C-4D47-A919-E98CBB346E4A")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_SplitBoardRegionLine {
        IntPtr I_ObjectAddress();
        TCoordPoint GetState_FromPoint();
        TCoordPoint GetState_ToPoint();
        void SetState_FromToPoints([In()] TCoordPoint argFromPoint, [In()] TCoordPoint argToPoint);
    }
}
