/*
 * Declares vector, bounding-box, triangle, line, plane and 4x4 matrix structs that are passed by
 * value to native code. Each struct uses sequential layout with Pack = 1, so its fields sit back
 * to back in declaration order with no padding. Any native definition of these structs must use
 * the same layout.
 */
using System.Runtime.InteropServices;

namespace F3Dutils
{
	/// <summary>
	/// Unsuffixed vectors use 4-byte floats. The S, I, B and D suffixes switch the components to
	/// 2-byte short, 4-byte int, 1-byte byte and 8-byte double, so this struct is 8 bytes and
	/// TVecB2 is 2.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVec2
	{
		[MarshalAs(UnmanagedType.R4)]
		public float x;

		[MarshalAs(UnmanagedType.R4)]
		public float y;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVec3
	{
		[MarshalAs(UnmanagedType.R4)]
		public float x;

		[MarshalAs(UnmanagedType.R4)]
		public float y;

		[MarshalAs(UnmanagedType.R4)]
		public float z;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVec4
	{
		[MarshalAs(UnmanagedType.R4)]
		public float x;

		[MarshalAs(UnmanagedType.R4)]
		public float y;

		[MarshalAs(UnmanagedType.R4)]
		public float z;

		[MarshalAs(UnmanagedType.R4)]
		public float w;
	}

	/// <summary>
	/// Each component holds only -32768 to 32767, so values taken from int or float sources must be
	/// range-checked before assignment.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecS2
	{
		[MarshalAs(UnmanagedType.I2)]
		public short x;

		[MarshalAs(UnmanagedType.I2)]
		public short y;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecS3
	{
		[MarshalAs(UnmanagedType.I2)]
		public short x;

		[MarshalAs(UnmanagedType.I2)]
		public short y;

		[MarshalAs(UnmanagedType.I2)]
		public short z;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecS4
	{
		[MarshalAs(UnmanagedType.I2)]
		public short x;

		[MarshalAs(UnmanagedType.I2)]
		public short y;

		[MarshalAs(UnmanagedType.I2)]
		public short z;

		[MarshalAs(UnmanagedType.I2)]
		public short w;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecI2
	{
		[MarshalAs(UnmanagedType.I4)]
		public int x;

		[MarshalAs(UnmanagedType.I4)]
		public int y;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecI3
	{
		[MarshalAs(UnmanagedType.I4)]
		public int x;

		[MarshalAs(UnmanagedType.I4)]
		public int y;

		[MarshalAs(UnmanagedType.I4)]
		public int z;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecI4
	{
		[MarshalAs(UnmanagedType.I4)]
		public int x;

		[MarshalAs(UnmanagedType.I4)]
		public int y;

		[MarshalAs(UnmanagedType.I4)]
		public int z;

		[MarshalAs(UnmanagedType.I4)]
		public int w;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecB2
	{
		[MarshalAs(UnmanagedType.U1)]
		public byte x;

		[MarshalAs(UnmanagedType.U1)]
		public byte y;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecB3
	{
		[MarshalAs(UnmanagedType.U1)]
		public byte x;

		[MarshalAs(UnmanagedType.U1)]
		public byte y;

		[MarshalAs(UnmanagedType.U1)]
		public byte z;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecB4
	{
		[MarshalAs(UnmanagedType.U1)]
		public byte x;

		[MarshalAs(UnmanagedType.U1)]
		public byte y;

		[MarshalAs(UnmanagedType.U1)]
		public byte z;

		[MarshalAs(UnmanagedType.U1)]
		public byte w;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecD3
	{
		[MarshalAs(UnmanagedType.R8)]
		public double x;

		[MarshalAs(UnmanagedType.R8)]
		public double y;

		[MarshalAs(UnmanagedType.R8)]
		public double z;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TVecD4
	{
		[MarshalAs(UnmanagedType.R8)]
		public double x;

		[MarshalAs(UnmanagedType.R8)]
		public double y;

		[MarshalAs(UnmanagedType.R8)]
		public double z;

		[MarshalAs(UnmanagedType.R8)]
		public double w;
	}

	/// <summary>
	/// The nested TVec3 fields are stored inline, making the struct 24 bytes, with min at offset 0
	/// and max at offset 12.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TAABB
	{
		public TVec3 min;
		public TVec3 max;
	};

	/// <summary>
	/// The three vertices are stored inline at offsets 0, 12 and 24, for 36 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TTriangle
	{
		public TVec3 vect0;
		public TVec3 vect1;
		public TVec3 vect2;
	};

	/// <summary>
	/// dir lies at offset 0 and pnt at offset 12. Swapping the two declarations would exchange them
	/// for any native reader without a compile error.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TLine
	{
		public TVec3 dir;
		public TVec3 pnt;
	};

	/// <summary>
	/// Four floats at offsets 0, 4, 8 and 12, 16 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TPlane
	{
		[MarshalAs(UnmanagedType.R4)]
		public float A;

		[MarshalAs(UnmanagedType.R4)]
		public float B;

		[MarshalAs(UnmanagedType.R4)]
		public float C;

		[MarshalAs(UnmanagedType.R4)]
		public float D;
	};

	/// <summary>
	/// Sixteen floats, 64 bytes, stored in declaration order _00, _01, _02, _03, _10 and so on.
	/// Field _rc therefore sits at byte offset (4*r + c)*4, e.g. _23 at (8 + 3)*4 = 44.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMat4
	{
		[MarshalAs(UnmanagedType.R4)]
		public float _00;

		[MarshalAs(UnmanagedType.R4)]
		public float _01;

		[MarshalAs(UnmanagedType.R4)]
		public float _02;

		[MarshalAs(UnmanagedType.R4)]
		public float _03;

		[MarshalAs(UnmanagedType.R4)]
		public float _10;

		[MarshalAs(UnmanagedType.R4)]
		public float _11;

		[MarshalAs(UnmanagedType.R4)]
		public float _12;

		[MarshalAs(UnmanagedType.R4)]
		public float _13;

		[MarshalAs(UnmanagedType.R4)]
		public float _20;

		[MarshalAs(UnmanagedType.R4)]
		public float _21;

		[MarshalAs(UnmanagedType.R4)]
		public float _22;

		[MarshalAs(UnmanagedType.R4)]
		public float _23;

		[MarshalAs(UnmanagedType.R4)]
		public float _30;

		[MarshalAs(UnmanagedType.R4)]
		public float _31;

		[MarshalAs(UnmanagedType.R4)]
		public float _32;

		[MarshalAs(UnmanagedType.R4)]
		public float _33;
	};
}
