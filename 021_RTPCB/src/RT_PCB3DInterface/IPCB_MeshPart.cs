/*
 * Declares an IUnknown-based COM interface for one mesh part. It gives a face iterator and gets or
 * sets its IPCB_ShapeValidationResult through GetState_ValiationResult and
 * SetState_ValiationResult.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [Guid("C000AAB9-4C4D-4914-88C8-538E3BD984AE"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MeshPart
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MeshFaceIterator FaceIterator();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_ShapeValidationResult GetState_ValiationResult();
        void SetState_ValiationResult([MarshalAs(UnmanagedType.Interface)] IPCB_ShapeValidationResult argValue);
    }
}
