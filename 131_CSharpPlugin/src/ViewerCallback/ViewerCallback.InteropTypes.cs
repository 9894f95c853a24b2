/*
 * Managed mirrors of structures exchanged with native viewer code, plus the integer codes carried
 * in them. Each struct uses sequential layout with one-byte packing, so fields sit back to back
 * with no padding. Their order and types must therefore match the native side exactly.
 * ImportedViewerCallback gathers results as inline values, single pointers and count-plus-pointer
 * pairs.
 */
using CSharpPlugin.PCBLoad.Legacy;
using CSharpPlugin.PCBLoad.ZoomPanControl;
using SharpDX.Mathematics.Interop;
using System;

using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.Serialization.Json;
using System.IO;
using Path = System.IO.Path;
using CSharpPlugin.Panels;

namespace CSharpPlugin.ViewerCallback
{
	/// <summary>
	/// Only SUCCESS = 0 is shared across the result enums: UNKNOWN_ERROR is 1 here, 2 in
	/// MeasureDistanceResultCode, 4 in MatingResult and 3 in ResultCode.
	/// </summary>
	public enum CheckCollisionsResultCode
	{
		SUCCESS = 0,
		UNKNOWN_ERROR = 1,
	}

	public enum MeasureDistanceResultCode
	{
		SUCCESS = 0,
		WRONG_PARTS_COUNT = 1,
		UNKNOWN_ERROR = 2,
	}

	/// <summary>
	/// Unknown takes 0 and the rest number on implicitly, so PositiveX is 1 and NegativeZ is 6.
	/// </summary>
	public enum FixedDirection
	{
		Unknown = 0,
		PositiveX,
		NegativeX,
		PositiveY,
		NegativeY,
		PositiveZ,
		NegativeZ,
	}

	/// <summary>
	/// The explicit int base keeps the value four bytes wide inside ImportedCameraState.
	/// </summary>
	public enum State : int
	{
		None,
		Rotating,
		Zooming,
		Panning
	};

	/// <summary>
	/// No member has value 0, so a zero-initialised CallbackMessage matches none of the named
	/// messages.
	/// </summary>
	public enum CallbackMessage : int
	{
		CANNOT_MAKE_MATE = 1,
		CANNOT_CANCEL_MATE = 2,
		CANNOT_TUNE_MATE = 3,
	};

	public enum MatingResult : int
	{
		SUCCESS = 0,
		WRONG_SELECTIONS_COUNT = 1,
		UNKNOWN_FACETYPE_SELECTED = 2,
		DIFFERENT_FACETYPES_SELECTED = 3,
		UNKNOWN_ERROR = 4,
	};

	public enum ResultCode : int
	{
		SUCCESS = 0,
		BEND_ERROR = 1,
		CRASH = 2,
		UNKNOWN_ERROR = 3,
	};

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedPoint3D
	{
		public double X;
		public double Y;
		public double Z;
	}

	/// <summary>
	/// Packed size is 76 bytes: three 24-byte points followed by the four-byte State.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedCameraState
	{
		public ImportedPoint3D Origin;
		public ImportedPoint3D At;
		public ImportedPoint3D Up;
		public State State;
	}

	/// <summary>
	/// The Collisions pointer carries no length of its own, so CollisionsCount must be read
	/// alongside it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedCheckCollisionsResult
	{
		public int Result;
		public int CollisionsCount;
		public IntPtr Collisions;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedCollidedItem
	{
		public int SuperassemblyUID;
		public int ComponentUID;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedCollision
	{
		public ImportedCollidedItem ItemA;
		public ImportedCollidedItem ItemB;
	}

	/// <summary>
	/// Sixteen floats laid out row by row, M00 to M03 first, 64 bytes in total.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedTransform4x4
	{
		public float M00;
		public float M01;
		public float M02;
		public float M03;
		public float M10;
		public float M11;
		public float M12;
		public float M13;
		public float M20;
		public float M21;
		public float M22;
		public float M23;
		public float M30;
		public float M31;
		public float M32;
		public float M33;
	}

	/// <summary>
	/// Packed size is 68 bytes: a four-byte UID followed directly by the 64-byte transform.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedCompTransformation
	{
		public int ComponentUID;
		public ImportedTransform4x4 Transform;
	}

	/// <summary>
	/// Size depends on pointer width: 4 + 64 + 4 + 8 = 80 bytes in a 64-bit process and 76 in a
	/// 32-bit one.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedSasTransformation
	{
		public int SasUID;
		public ImportedTransform4x4 Transform;
		public int CompTransformationsCount;
		public IntPtr CompTransformations;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedDistanceItem
	{
		public int SuperassemblyUID;
		public int ComponentUID;
		public int FaceNum;
	}

	/// <summary>
	/// Packed size is 84 bytes: an int result, two 12-byte items, the distance double and two
	/// 24-byte points.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedMeasureDistanceResult
	{
		public int Result;
		public ImportedDistanceItem ItemA;
		public ImportedDistanceItem ItemB;
		public double Distance;
		public ImportedPoint3D P0;
		public ImportedPoint3D P1;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedMatingItem
	{
		public int SuperassemblyUID;
		public int ComponentUID;
		public int FaceNum;
		public int FaceGlyphIndex;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedMatingSettings
	{
		public double XOffset;
		public double YOffset;
		public double ZOffset;
		public double Rotation;
	}

	/// <summary>
	/// The three trailing enums are declared in MatingPair, so their underlying types there decide
	/// this struct's native size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedMatingResultPair
	{
		public int MateID;
		public ImportedMatingSettings Settings;
		public ImportedMatingItem ItemA;
		public ImportedMatingItem ItemB;
		public CSharpPlugin.Parts.Matings.MatingPair.MateEnvironment Environment;
		public CSharpPlugin.Parts.Matings.MatingPair.MateType Type;
		public CSharpPlugin.Parts.Matings.MatingPair.MateOrientation Orientation;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedSelection
	{
		public int SuperassemblyUID;
		public int ComponentUID;
		public int FaceNum;
		public int FaceGlyphIndex;
		public int TypeOfSelection;
	}

	/// <summary>
	/// SasTransformations, Selections, Messages, DeletedMates and CommonIntArray each follow their
	/// count or size field. The three result pointers have no count.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ImportedViewerCallback
	{
		public int SasTransformationsCount;
		public IntPtr SasTransformations;
		public IntPtr ImportedMatingResultPair;
		public ImportedMatingSettings ImportedMatingSettings;
		public int ImportedCommonIntResultA;
		public int ImportedCommonIntResultB;
		public int ImportedCommonIntResultC;
		public double ImportedCommonDoubleResultA;
		public double ImportedCommonDoubleResultB;
		public double ImportedCommonDoubleResultC;
		public int SelectionCount;
		public IntPtr Selections;
		public IntPtr ImportedMeasureDistanceResult;
		public IntPtr ImportedCheckCollisionsResult;
		public int MessagesCount;
		public IntPtr Messages;
		/// <summary>
		/// Camera is embedded by value, so its 76 bytes sit inline rather than behind a pointer.
		/// </summary>
		public ImportedCameraState Camera;
		public int DeletedMatesCount;
		public IntPtr DeletedMates;
		public int CommonIntArraySize;
		public IntPtr CommonIntArray;
	}
}
