using System;
using System.Runtime.InteropServices;

// Host types of RT_MBA2.SDK that the parts refer to; members are those the code calls.
namespace RT_MBA2.SDK
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA2_SDK_Document
    {
        RT_MBA2.SDK.IMBA2_SDK_ArrayList AddMBAPart([MarshalAs(UnmanagedType.BStr)] string argFileName);
        RT_MBA2.SDK.IMBA2_SDK_MatingPair AddMate(RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemA, RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemB);
        RT_MBA2.SDK.IMBA2_SDK_MatingPair AddMate2(RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemA, RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemB, RT_MBA.Types.TMBAMateType argMateType);
        RT_MBA2.SDK.IMBA2_SDK_MatingPair AddMate3(RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemA, RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemB, RT_MBA.Types.TMBAMateOrientation argMateOrientation);
        RT_MBA2.SDK.IMBA2_SDK_MatingPair AddMate4(RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemA, RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemB, RT_MBA.Types.TMBAMateType argMateType, RT_MBA.Types.TMBAMateOrientation argMateOrientation);
        RT_MBA2.SDK.IMBA2_SDK_MatingPair AddMateWithSettings(RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemA, RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemB, RT_MBA.Types.TMBAMateType argMateType, RT_MBA.Types.TMBAMateOrientation argMateOrientation, RT_MBA2.SDK.TMBAMateSettings argMateSettings);
        RT_MBA2.SDK.IMBA2_SDK_Part AddPCBPart([MarshalAs(UnmanagedType.BStr)] string argFileName);
        RT_MBA2.SDK.IMBA2_SDK_Part AddSTEPPart([MarshalAs(UnmanagedType.BStr)] string argFileName);
        RT_MBA2.SDK.TMBAMateSettingsWithOrientation CalculateMateSettings(RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemA, RT_MBA2.SDK.IMBA2_SDK_MatingItem argItemB);
        RT_MBA2.SDK.TMBAVec3 ConvertLocalToWorldDirection(RT_MBA2.SDK.IMBA2_SDK_Part argPart, RT_MBA2.SDK.TMBAVec3 argDirection);
        RT_MBA2.SDK.TMBAVec3 ConvertLocalToWorldPosition(RT_MBA2.SDK.IMBA2_SDK_Part argPart, RT_MBA2.SDK.TMBAVec3 argPosition);
        RT_MBA2.SDK.TMBAVec3 ConvertWorldToLocalDirection(RT_MBA2.SDK.IMBA2_SDK_Part argPart, RT_MBA2.SDK.TMBAVec3 argDirection);
        RT_MBA2.SDK.TMBAVec3 ConvertWorldToLocalPosition(RT_MBA2.SDK.IMBA2_SDK_Part argPart, RT_MBA2.SDK.TMBAVec3 argPosition);
        RT_MBA2.SDK.IMBA2_SDK_Face FindFaceByRay(RT_MBA2.SDK.TMBAVec3 argRayOrigin, RT_MBA2.SDK.TMBAVec3 argRayDirection, double argRayRadius);
        RT_MBA2.SDK.IMBA2_SDK_Face FindFaceOfComponentByRay(RT_MBA2.SDK.IMBA2_SDK_Component argComponent, RT_MBA2.SDK.TMBAVec3 argRayOrigin, RT_MBA2.SDK.TMBAVec3 argRayDirection, double argRayRadius);
        RT_MBA2.SDK.IMBA2_SDK_Face FindFaceOfPartByRay(RT_MBA2.SDK.IMBA2_SDK_Part argPart, RT_MBA2.SDK.TMBAVec3 argRayOrigin, RT_MBA2.SDK.TMBAVec3 argRayDirection, double argRayRadius);
        RT_MBA2.SDK.IMBA2_SDK_MatingItem FindNearestMatingItemByRay(RT_MBA2.SDK.TMBAVec3 argRayOrigin, RT_MBA2.SDK.TMBAVec3 argRayDirection, double argRayRadius);
        RT_MBA2.SDK.IMBA2_SDK_MatingItem FindNearestMatingItemOfComponentByRay(RT_MBA2.SDK.IMBA2_SDK_Component argComponent, RT_MBA2.SDK.TMBAVec3 argRayOrigin, RT_MBA2.SDK.TMBAVec3 argRayDirection, double argRayRadius);
        RT_MBA2.SDK.IMBA2_SDK_MatingItem FindNearestMatingItemOfFaceByRay(RT_MBA2.SDK.IMBA2_SDK_Face argFace, RT_MBA2.SDK.TMBAVec3 argRayOrigin, RT_MBA2.SDK.TMBAVec3 argRayDirection);
        RT_MBA2.SDK.IMBA2_SDK_MatingItem FindNearestMatingItemOfPartByRay(RT_MBA2.SDK.IMBA2_SDK_Part argPart, RT_MBA2.SDK.TMBAVec3 argRayOrigin, RT_MBA2.SDK.TMBAVec3 argRayDirection, double argRayRadius);
        RT_MBA2.SDK.IMBA2_SDK_DataModel GetDataModel();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSceneData();
        double MeasureDistanceComponentToComponent(RT_MBA2.SDK.IMBA2_SDK_Component argComponentA, RT_MBA2.SDK.IMBA2_SDK_Component argComponentB);
        double MeasureDistanceComponentToFace(RT_MBA2.SDK.IMBA2_SDK_Component argComponent, RT_MBA2.SDK.IMBA2_SDK_Face argFace);
        double MeasureDistanceFaceToFace(RT_MBA2.SDK.IMBA2_SDK_Face argFaceA, RT_MBA2.SDK.IMBA2_SDK_Face argFaceB);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveMate(RT_MBA2.SDK.IMBA2_SDK_MatingPair argMate);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemovePart(RT_MBA2.SDK.IMBA2_SDK_Part argPart);
        void SetMateOrientation(RT_MBA2.SDK.IMBA2_SDK_MatingPair argMate, RT_MBA.Types.TMBAMateOrientation argMateOrientation);
        void SetMateSettings(RT_MBA2.SDK.IMBA2_SDK_MatingPair argMate, RT_MBA2.SDK.TMBAMateSettings argSettings);
        void SetMateType(RT_MBA2.SDK.IMBA2_SDK_MatingPair argMate, RT_MBA.Types.TMBAMateType argMateType);
        void SetPartTransform(RT_MBA2.SDK.IMBA2_SDK_Part argPart, RT_MBA2.SDK.TMBAMat4 argTransform);
        void UpdateAllParts();
        void UpdatePart(RT_MBA2.SDK.IMBA2_SDK_Part argPart);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA2_SDK_Part
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA2_SDK_MatingItem
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA2_SDK_MatingPair
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA2_SDK_Face
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TMBAVec3
    {
        public double X;
        public double Y;
        public double Z;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TMBAMat4
    {
        // Row-major 4x4 transform (translation in row 4), as SharpDX matrices.
        public double M11, M12, M13, M14;
        public double M21, M22, M23, M24;
        public double M31, M32, M33, M34;
        public double M41, M42, M43, M44;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TMBAMateSettings
    {
        public TMBAVec3 Offset;
        public double Rotation;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TMBAMateSettingsWithOrientation
    {
        public TMBAVec3 Offset;
        public double Rotation;
        public RT_MBA.Types.TMBAMateOrientation Orientation;
    }
}
