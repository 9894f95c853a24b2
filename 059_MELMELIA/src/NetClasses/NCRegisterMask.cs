/*
 * Pairs a 32-bit value with a mask, which protobuf fills from the fields without a constructor, to
 * test register values on the masked bits and print the pattern.
 */
using System;
using System.Text;
using ProtoBuf;

namespace MELMELIA.NetClasses
{
	[ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
	public struct NCRegisterMask
	{
// XOD-15252 - Ignore warning about first writing to readonly fields in struct because dotnet core reading from them.
#pragma warning disable 649
        public readonly uint Value, Mask;
 #pragma warning restore 649     

        public NCRegisterMask(uint value, uint mask) :
			this()
		{
			Value = value;
			Mask = mask;
		}

		public bool Matches(uint value)
		{
			// An all-zero value and mask matches only zero, not every value.
			if (Value == 0u && Mask == 0u)
			{
				return value == 0u;
			}

			// Example: Value 1010 with Mask 0011 accepts 0110, since both give 0010.
			return ((value & Mask) == (Value & Mask));
		}

		public override string ToString()
		{
			var valueStr = Convert.ToString(Value, 2).PadLeft(32, '0');
			var maskStr = Convert.ToString(Mask, 2).PadLeft(32, '0');

			var sb = new StringBuilder();
			for (int bit = 0; bit < 32; bit++)
			{
				// Bits print most significant first, and unmasked bits show as X.
				if (maskStr[bit] == '0')
				{
					sb.Append('X');
				}
				else
				{
					sb.Append(valueStr[bit]);
				}
			}
			return sb.ToString();
		}
	}
}
