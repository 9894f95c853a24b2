/*
 * Declares an IUnknown-based COM interface for one key frame: an ID, a subtitle, a time, a look-at
 * vector, an eye rotation quaternion, a zoom and a bending degree, plus a read-only duration and
 * Clone. Vector and quaternion values cross by value as D3DX9 types. Strings cross as BSTRs, which
 * the marshaller allocates and frees.
 */
using System.Runtime.InteropServices;
using D3DX9;
namespace RT_PCB3DMovieMakerInterface
{
    [Guid("DF880A84-42E0-40DF-93AD-E73B7B080939"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_3DKeyFrame
    {
        int GetState_ID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SubTitle();
        void SetState_SubTitle([MarshalAs(UnmanagedType.BStr), In] string argName);
        double GetState_Time();
        void SetState_Time([In] double argTime);
        TD3DXVector3 GetState_LookAt();
        void SetState_LookAt([In] TD3DXVector3 argLookAt);
        TD3DXQuaternion GetState_EyeRotation();
        void SetState_EyeRotation([In] TD3DXQuaternion argEyeRotation);
        double GetState_Zoom();
        void SetState_Zoom([In] double argZoom);
        double GetState_Duration();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame Clone([In, MarshalAs(UnmanagedType.Interface)] IPCB_3DKeyFrame argClonedFrame);
        float GetState_BendingDegree();
        void SetState_BendingDegree(float argValue);
    }
}
