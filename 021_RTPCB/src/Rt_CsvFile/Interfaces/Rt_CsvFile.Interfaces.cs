using System;
using System.Runtime.InteropServices;

// Host types of Rt_CsvFile.Interfaces that the parts refer to; members are those the code calls.
namespace Rt_CsvFile.Interfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICsvBase
    {
        void SetCommentChar(char argValue);
        void SetDelimiter([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetQuoteChar(char argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICsvField
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAsString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        void SetAsString([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICsvWriter : ICsvBase
    {
        void Open();
        void Close();
        void DefineFields([MarshalAs(UnmanagedType.Interface)] RT_CommonInterfaces.IStrings argFieldNames);
        [return: MarshalAs(UnmanagedType.Interface)]
        ICsvField FieldByName([MarshalAs(UnmanagedType.BStr)] string argFieldName);
        void AddRow();
        void WriteRow();
        void WriteLine([MarshalAs(UnmanagedType.BStr)] string argValue);
    }
}
