using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MELMELIA.Win32
{
    /// <summary>
    /// The explicit layout mirrors the 64-bit native input record: a 4-byte type, padding to offset
    /// 8, then the keyboard part. The total of 40 covers the largest union member.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public struct KeyboardInput
    {
        [FieldOffset(0)] public readonly uint Type;
        [FieldOffset(8)] public readonly ushort VirtualKey;
        [FieldOffset(10)] public readonly ushort ScanCode;
        [FieldOffset(12)] public readonly KeyEventFlags Flags;
        [FieldOffset(16)] public readonly uint Time;
        [FieldOffset(24)] public readonly nuint ExtraInfo;

        public static readonly uint InputKeyboard = 1;
        public static readonly int Size = Marshal.SizeOf(typeof(KeyboardInput));

        public KeyboardInput(Keys virtualKey)
        {
            this = default(KeyboardInput);
            Type = InputKeyboard;
            Time = 0;
            ExtraInfo = default;
            VirtualKey = unchecked((ushort)(int)virtualKey);
            ScanCode = unchecked((ushort)User.MapVirtualKey(VirtualKey, 4));
            // Flag 1 marks an extended key. Without it, the arrow and navigation keys can be read
            // as their numeric keypad twins.
            Flags = unchecked((KeyEventFlags)(IsExtendedKey((Keys)VirtualKey) ? 1 : 0));
        }

        public KeyboardInput(char ch)
        {
            this = default(KeyboardInput);
            Type = InputKeyboard;
            Time = 0;
            ExtraInfo = default;
            VirtualKey = 0;
            // With the Unicode flag, the virtual key stays 0 and the character travels in the scan
            // code field. Each record carries one UTF-16 unit, so a surrogate pair needs two
            // records.
            ScanCode = ch;
            Flags = KeyEventFlags.Unicode;
        }

        private KeyboardInput(ushort virtualKey, ushort scanCode, KeyEventFlags flags)
        {
            this = default(KeyboardInput);
            Type = InputKeyboard;
            Time = 0;
            ExtraInfo = default;
            VirtualKey = virtualKey;
            ScanCode = scanCode;
            Flags = flags;
        }

        /// <summary>
        /// Returns a copy. The original stays a key-down record, so the pair can be sent together
        /// as one full keystroke.
        /// </summary>
        public KeyboardInput WithKeyUp()
        {
            return new KeyboardInput(VirtualKey, ScanCode, Flags | KeyEventFlags.KeyUp);
        }

        public bool IsExtendedKey(Keys key)
        {
            switch (key)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Prior:
                case Keys.Next:
                case Keys.Home:
                case Keys.End:
                case Keys.Insert:
                case Keys.Delete:
                    return true;
                default:
                    return false;
            }
        }
    }
}
