/*
 * Declares the COM interface of one key frame in a 3D movie. It exposes an ID, subtitle, time,
 * camera look-at point, eye rotation as a quaternion, zoom, duration and bending degree, along
 * with clone and parameter import and export. The vector and quaternion types come from D3DX9 and
 * are passed by value.
 */
using D3DX9;
using RT_PCB3DMovieMakerInterface;
using System;
using System.Runtime.InteropServices;

namespace PCB3DMovieMakerInterfaces
{
    [ComVisible(true)]
    [Guid("16A2EF6F-3A3B-4EE5-8650-92C0DC89C6E9")]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IPCB3DKeyFrame : IPCB_3DKeyFrame
    {
        Int32 GetState_ID();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_SubTitle();
        void SetState_SubTitle([In, MarshalAs(UnmanagedType.BStr)] String argName);
        Double GetState_Time();
        void SetState_Time([In] Double argTime);
        TD3DXVector3 GetState_LookAt();
        void SetState_LookAt([In] TD3DXVector3 argLookAt);
        TD3DXQuaternion GetState_EyeRotation();
        void SetState_EyeRotation([In] TD3DXQuaternion argEyeRotation);
        Double GetState_Zoom();
        void SetState_Zoom([In] Double argZoom);
        /// <summary>
        /// Duration has only a getter, unlike Time and Zoom, so it cannot be set through this
        /// interface.
        /// </summary>
        Double GetState_Duration();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_3DKeyFrame Clone([In, MarshalAs(UnmanagedType.Interface)] IPCB_3DKeyFrame argClonedFrame);
        Single GetState_BendingDegree();
        void SetState_BendingDegree(Single argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean SetState_BoardCameraFrom_KeyFrame();
        /// <summary>
        /// Import and Export take the parameter object as an untyped COM interface pointer.
        /// </summary>
        void Import_FromParameters([In, MarshalAs(UnmanagedType.Interface)] Object argParameters);
        void Export_ToParameters([In, MarshalAs(UnmanagedType.Interface)] Object argParameters);
    }
}
