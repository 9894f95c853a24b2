/*
 * Bit flags for kinds of message-queue input that can be combined, with single-bit values merged
 * into the composite masks at the end.
 */
using System;

namespace MELMELIA.Win32
{
    /// <summary>
    /// Idle detection - https://msdn.microsoft.com/en-us/library/windows/desktop/ms644950(v=vs.85).aspx
    /// </summary>
    [Flags]
    public enum QueueStatusFlags : uint
    {
        None = 0,
        Key  = 0x001,
        MouseMove = 0x0002,
        MouseButton = 0x0004,
        PostMessage = 0x0008,
        Timer = 0x00000010,
        Paint = 0x00000020,
        SendMessage = 0x00000040,
        HotKey = 0x00000080,
        AllPostMessage = 0x0100,
        RawInput = 0x0400,
        Mouse = (MouseMove | MouseButton),
        Input = (Mouse | Key | RawInput),
        /// <summary>
        /// Input is 0x0407; AllEvents adds the post, timer, paint and hot-key bits for 0x04BF, and
        /// AllInput also adds SendMessage for 0x04FF.
        /// </summary>
        AllEvents = (Input | PostMessage | Timer | Paint | HotKey),
        AllInput = (Input | PostMessage | Timer | Paint | SendMessage | Key | HotKey | MouseMove | MouseButton | RawInput)
    }

}
