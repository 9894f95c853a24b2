/*
 * Pairs an XJEase value with its expression type and declared width so that the debugger can tell
 * when a read was cut short. Invalid wraps a private zero-width placeholder through the general
 * constructor, which picks Type through the value's Switch.
 */
using System;
using System.IO;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Debugger
{
    public struct DebuggerValue
    {
        public readonly ExpressionType Type;
        public readonly IXJEaseValue Value;
        public readonly uint Width;

        /// <summary>
        /// For example, a declared Width of 32 holding a 16-bit value gives true. Invalid has both
        /// widths at 0, so it gives false.
        /// </summary>
        public bool Truncated => Value.Width < Width;

        public static DebuggerValue Invalid => new DebuggerValue(InvalidXJEaseValue.Instance, 0);

        private class InvalidXJEaseValue : IXJEaseValue
        {
            public static readonly InvalidXJEaseValue Instance = new InvalidXJEaseValue();

            public uint Width => 0;

            public void WriteToStream(Stream stream)
            {
            }
        }

        public DebuggerValue(IntValue value, uint width)
        {
            Type = ExpressionType.Integer;
            Value = value;
            Width = width;
        }

        public DebuggerValue(StringValue value, uint width)
        {
            Type = ExpressionType.String;
            Value = value;
            Width = width;
        }

        /// <summary>
        /// Null is rejected. The three Switch cases map to Integer, String and Invalid in that
        /// order.
        /// </summary>
        public DebuggerValue(IXJEaseValue value, uint width)
        {
            Guard.AgainstNull(value, nameof(value));
            Type = value.Switch(_ => ExpressionType.Integer, _ => ExpressionType.String,
                _ => ExpressionType.Invalid);
            Value = value;
            Width = width;
        }
    }
}
