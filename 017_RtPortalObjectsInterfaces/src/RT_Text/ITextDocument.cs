/*
 * COM interface, reached through IUnknown, through which a caller reads and edits a text document
 * line by line, moves the cursor, marks, selects or highlights regions, and saves to a file. Text
 * crosses either as wide-character buffers or as BSTRs, depending on the method, and bool values
 * cross as single bytes. Calls are dispatched by vtable slot, so the methods must stay in the same
 * order as the native implementation.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;

using RT_ClientServerInterface;
using RT_Text;
using Basic;

namespace RT_Text
{
    [ComVisible(true)]
    [Guid("69AC64DC-4D50-48F9-9D70-590F20FCED70")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITextDocument
    {
        Int32 LineCount();

        /// <summary>
        /// The native side writes into the caller's StringBuilder as a wide-character buffer, so
        /// its capacity must already be large enough for the line.
        /// </summary>
        void GetLine(Int32 argIndex, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder /* pchar */ argValue);

        void SetLine(Int32 argIndex, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder /* pchar */ argValue);

        void SaveToFile([MarshalAs(UnmanagedType.LPWStr)] StringBuilder /* pchar */ argFileName);

        /// <summary>
        /// Slot placeholder, like the next method; deleting either would shift every later method's
        /// vtable position and misroute calls.
        /// </summary>
        void DoNotUse_SaveToStream_4();

        void DoNotUse_LoadFromStream_5();

        Int32 CurrentLineNumber();

        void ReceivePreferencesChanged();

        void SendPreferencesChanged();

        void SetFocus();

        void JumpTo(Int32 argX, Int32 argY, [MarshalAs(UnmanagedType.I1)] bool argCentered);

        void JumpToOffset(Int32 argOffset);

        void MarkWordRight();

        void MarkLine();

        void MaskBlock(Int32 argColumn, Int32 argLine, Int32 argLength, Int32 argHeight);

        void SelectBlock(Int32 argColumn, Int32 argLine, Int32 argLength, Int32 argHeight);

        void ClearMask();

        void ClearSelection();

        void ClearGraph();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetModifiedSinceAction();

        void SetModifiedSinceAction([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsReadOnly();

        void HighlightFoundRect(Int32 argX1, Int32 argY1, Int32 argX2, Int32 argY2);

        /// <summary>
        /// The style name goes in only, as a BSTR, while line text elsewhere uses wide-character
        /// buffers.
        /// </summary>
        void TempHighlightLine(Int32 argIndex, [MarshalAs(UnmanagedType.BStr)] [In] string argStyleName);

        void ReplaceText(Int32 argX, Int32 argY, Int32 argLen, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder /* pchar */ argNewText);

        /// <summary>
        /// Both coordinates come back as 32-bit integers through out parameters rather than a
        /// return value.
        /// </summary>
        void GetCursorPosition(out Int32 argPosX, out Int32 argPosY);

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder /* pchar */ GetTextAtCursor();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTextAtCursorEx([In] Basic.TSysCharSet argExcludeDelimiters);

        void ImportEditorSettingsFromTasking([MarshalAs(UnmanagedType.I1)] bool argSendNotification);

        void ImportEditorSettingsFromVisualStudio([MarshalAs(UnmanagedType.I1)] bool argSendNotification);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetLineVisibility(Int32 argIndex);

        void GetText([MarshalAs(UnmanagedType.LPWStr)] out StringBuilder /* pchar */ argData, out Int32 argDataLen);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetWideText();

        void UpdateSyntax();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSelectedTextPresent();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSelectedText();

        void BeginUpdate();

        void EndUpdate();
    }
}
