/*
 * Exposes to COM a result object whose state is a message string, a success flag, an execution
 * date held as a double and a list of IEPM_TestStage records. Callers can count that list, read it
 * by index, append to it, delete from it or clear it.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [Guid("FB3F9ED0-383A-4831-A8AC-226E50B651CA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult_GetEPM_TestStages : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new nint ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        new void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetMessage();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetSuccess();

        new void SetExecutionDate(double argValue);

        new double GetExecutionDate();

        new int GetRecordsCount();

        /// <summary>
        /// Reads are typed as IEPM_TestStage while AddRecords accepts any IPortalObject, so this
        /// signature alone does not restrict what may be added.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEPM_TestStage GetRecords(int argIndex);

        new void ClearRecords();

        new void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        new void DeleteRecords(int argIndex);
    }
}
