/*
 * Declares an IUnknown-based COM interface that reports how many errors there are and each error's
 * integer code by index.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [Guid("AC1B35DE-AB95-4CB3-BE46-9FA48AA07304"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ShapeValidationResult
    {
        int ErrorCount();
        int GetErrorCode(int argIndex);
    }
}
