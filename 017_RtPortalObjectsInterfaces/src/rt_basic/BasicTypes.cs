using System;
using System.Runtime.InteropServices;

// Host types of rt_basic that the parts refer to; members are those the code calls.
namespace rt_basic
{
    /// <summary>
    /// Delphi IInterfaceList: a thread-safe list of interface pointers (slot order as re-declared by the lists deriving from it).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("285DEA8A-B865-11D1-AAA7-00C04FB17A72")]
    public interface IInterfaceList
    {
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object Get(int argIndex);
        int GetCapacity();
        int GetCount();
        void Put(int argIndex, [MarshalAs(UnmanagedType.IUnknown)] object argItem);
        void SetCapacity(int argNewCapacity);
        void SetCount(int argNewCount);
        void Clear();
        void Delete(int argIndex);
        void Exchange(int argIndex1, int argIndex2);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object First();
        int IndexOf([MarshalAs(UnmanagedType.IUnknown)] object argItem);
        int Add([MarshalAs(UnmanagedType.IUnknown)] object argItem);
        void Insert(int argIndex, [MarshalAs(UnmanagedType.IUnknown)] object argItem);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object Last();
        int Remove([MarshalAs(UnmanagedType.IUnknown)] object argItem);
        void Lock();
        void Unlock();
        void DoNotUse_Add_11();
        void DoNotUse_Clear_6();
        void DoNotUse_Delete_7();
        void DoNotUse_Exchange_8();
        void DoNotUse_First_9();
        void DoNotUse_GetCapacity_1();
        void DoNotUse_GetCount_2();
        void DoNotUse_Get_0();
        void DoNotUse_IndexOf_10();
        void DoNotUse_Insert_12();
        void DoNotUse_Last_13();
        void DoNotUse_Lock_15();
        void DoNotUse_Put_3();
        void DoNotUse_Remove_14();
        void DoNotUse_SetCapacity_4();
        void DoNotUse_SetCount_5();
        void DoNotUse_Unlock_16();
    }

    /// <summary>
    /// Delphi TShiftState: the shift keys and mouse buttons held, packed one bit per TShiftStateEnum member.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TShiftState
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TShiftState(params TShiftStateEnum[] values)
        {
            RawData = Basic.SetConverter<TShiftStateEnum>.SetToByteArray(values);
        }

        public static bool operator ==(TShiftState left, TShiftState right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TShiftState left, TShiftState right)
        {
            return !left.Equals(right);
        }

        public void Set(TShiftStateEnum value)
        {
            Basic.SetConverter<TShiftStateEnum>.SetValue(value, ref RawData);
        }

        public bool ContainsValue(TShiftStateEnum value)
        {
            return Basic.SetConverter<TShiftStateEnum>.ContainsValue((byte)value, RawData);
        }

        public TShiftStateEnum[] GetValues()
        {
            return Basic.SetConverter<TShiftStateEnum>.ByteArrayToSet(RawData);
        }

        /// <summary>
        /// Sets compare by their members; an unallocated set equals an empty one.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is TShiftState other && GetBits() == other.GetBits();
        }

        public override int GetHashCode()
        {
            return GetBits();
        }

        private int GetBits()
        {
            return RawData == null || RawData.Length == 0 ? 0 : RawData[0];
        }
    }

    /// <summary>
    /// Delphi TFontStyles: packed set of TFontStyle members.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TFontStyles
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TFontStyles(params TFontStyle[] values)
        {
            RawData = Basic.SetConverter<TFontStyle>.SetToByteArray(values);
        }

        public static bool operator ==(TFontStyles left, TFontStyles right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TFontStyles left, TFontStyles right)
        {
            return !left.Equals(right);
        }

        public void Set(TFontStyle value)
        {
            Basic.SetConverter<TFontStyle>.SetValue(value, ref RawData);
        }

        public bool ContainsValue(TFontStyle value)
        {
            return Basic.SetConverter<TFontStyle>.ContainsValue((byte)value, RawData);
        }

        public TFontStyle[] GetValues()
        {
            return Basic.SetConverter<TFontStyle>.ByteArrayToSet(RawData);
        }

        /// <summary>
        /// Sets compare by their members; an unallocated set equals an empty one.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is TFontStyles other && GetBits() == other.GetBits();
        }

        public override int GetHashCode()
        {
            return GetBits();
        }

        private int GetBits()
        {
            return RawData == null || RawData.Length == 0 ? 0 : RawData[0];
        }
    }

    public enum TChosenDocumentScope
    {
    }

    public enum TDuplicates
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("248DB19F-21CC-4F73-B655-D6283B21A512")]
    public interface ILocalHistoryManager
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool ApplyLabel([MarshalAs(UnmanagedType.BStr)] string argWorkingHistoryFile, object argVersion, object argNewLabel);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CopyVersion([MarshalAs(UnmanagedType.BStr)] string argCurrentFileName, int argValue1, [MarshalAs(UnmanagedType.BStr)] string argTempFileName);
        void Delete([MarshalAs(UnmanagedType.BStr)] string argFile, object argVersion, [MarshalAs(UnmanagedType.I1)] bool argIncludeLabels);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAddAutoSaves();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGlobalRepositoryPath();
        ILocalHistory GetHistory([MarshalAs(UnmanagedType.BStr)] string argFile);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetInfo([MarshalAs(UnmanagedType.BStr)] string argResult, [MarshalAs(UnmanagedType.BStr)] ref string argUserName, [MarshalAs(UnmanagedType.BStr)] ref string argComment, ref int argRevisionNumber);
        int GetStartPurgingAfter();
        void RevertToVer([MarshalAs(UnmanagedType.BStr)] string argWorkingHistoryFile, object argVersion);
        void SetAddAutoSaves([MarshalAs(UnmanagedType.I1)] bool argAddAutoSaves);
        void SetGlobalRepositoryPath([MarshalAs(UnmanagedType.BStr)] string argGlobalRepositoryPath);
        void SetStartPurgingAfter(int argNumberOfDays);
    }

    /// <summary>The backups the local history keeps of one file, oldest first.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILocalHistory
    {
        int GetBackupCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBackup(int argIndex);
    }

    public enum TStringClass
    {
    }
}
