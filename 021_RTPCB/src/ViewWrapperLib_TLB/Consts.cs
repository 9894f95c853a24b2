/*
 * Groups integer codes into families by name prefix: a 1.0 library version, surface kinds, shape
 * kinds, orientations, curve kinds and shape-check results, plus two string constants. Each family
 * numbers its members from 0 upward without gaps, so a value means something only together with
 * the family it was taken from.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;

namespace ViewWrapperLib_TLB
{
	public class Consts
	{
		/// <summary>
		/// Major and minor parts together give version 1.0.
		/// </summary>
		public const int ViewWrapperLibMajorVersion = 1;

		public const int ViewWrapperLibMinorVersion = 0;

		/// <summary>
		/// Surface kinds run 0 to 10, with Surface_OtherSurface last; the number 0 also names
		/// Shape_COMPOUND, Orientation_FORWARD, Curve_Line and ShapeCheck_NoError, so codes from
		/// different families must not be compared with each other.
		/// </summary>
		public const int Surface_Plane = 0;

		public const int Surface_Cylinder = 1;

		public const int Surface_Cone = 2;

		public const int Surface_Sphere = 3;

		public const int Surface_Torus = 4;

		public const int Surface_BezierSurface = 5;

		public const int Surface_BSplineSurface = 6;

		public const int Surface_SurfaceOfRevolution = 7;

		public const int Surface_SurfaceOfExtrusion = 8;

		public const int Surface_OffsetSurface = 9;

		public const int Surface_OtherSurface = 10;

		/// <summary>
		/// Shape kinds run 0 to 8, ending with Shape_SHAPE.
		/// </summary>
		public const int Shape_COMPOUND = 0;

		public const int Shape_COMPSOLID = 1;

		public const int Shape_SOLID = 2;

		public const int Shape_SHELL = 3;

		public const int Shape_FACE = 4;

		public const int Shape_WIRE = 5;

		public const int Shape_EDGE = 6;

		public const int Shape_VERTEX = 7;

		public const int Shape_SHAPE = 8;

		/// <summary>
		/// The four orientation codes span 0 to 3.
		/// </summary>
		public const int Orientation_FORWARD = 0;

		public const int Orientation_REVERSED = 1;

		public const int Orientation_INTERNAL = 2;

		public const int Orientation_EXTERNAL = 3;

		/// <summary>
		/// Curve kinds run 0 to 7, with Curve_OtherCurve last.
		/// </summary>
		public const int Curve_Line = 0;

		public const int Curve_Circle = 1;

		public const int Curve_Ellipse = 2;

		public const int Curve_Hyperbola = 3;

		public const int Curve_Parabola = 4;

		public const int Curve_BezierCurve = 5;

		public const int Curve_BSplineCurve = 6;

		public const int Curve_OtherCurve = 7;

		/// <summary>
		/// Result codes run 0 to 36 and only 0 is the no-error value, so a test for success
		/// compares with ShapeCheck_NoError rather than looking for a particular failure code.
		/// </summary>
		public const int ShapeCheck_NoError = 0;

		public const int ShapeCheck_InvalidPointOnCurve = 1;

		public const int ShapeCheck_InvalidPointOnCurveOnSurface = 2;

		public const int ShapeCheck_InvalidPointOnSurface = 3;

		public const int ShapeCheck_No3DCurve = 4;

		public const int ShapeCheck_Multiple3DCurve = 5;

		public const int ShapeCheck_Invalid3DCurve = 6;

		public const int ShapeCheck_NoCurveOnSurface = 7;

		public const int ShapeCheck_InvalidCurveOnSurface = 8;

		public const int ShapeCheck_InvalidCurveOnClosedSurface = 9;

		public const int ShapeCheck_InvalidSameRangeFlag = 10;

		public const int ShapeCheck_InvalidSameParameterFlag = 11;

		public const int ShapeCheck_InvalidDegeneratedFlag = 12;

		public const int ShapeCheck_FreeEdge = 13;

		public const int ShapeCheck_InvalidMultiConnexity = 14;

		public const int ShapeCheck_InvalidRange = 15;

		public const int ShapeCheck_EmptyWire = 16;

		public const int ShapeCheck_RedundantEdge = 17;

		public const int ShapeCheck_SelfIntersectingWire = 18;

		public const int ShapeCheck_NoSurface = 19;

		public const int ShapeCheck_InvalidWire = 20;

		public const int ShapeCheck_RedundantWire = 21;

		public const int ShapeCheck_IntersectingWires = 22;

		public const int ShapeCheck_InvalidImbricationOfWires = 23;

		public const int ShapeCheck_EmptyShell = 24;

		public const int ShapeCheck_RedundantFace = 25;

		public const int ShapeCheck_InvalidImbricationOfShells = 26;

		public const int ShapeCheck_UnorientableShape = 27;

		public const int ShapeCheck_NotClosed = 28;

		public const int ShapeCheck_NotConnected = 29;

		public const int ShapeCheck_SubshapeNotInShape = 30;

		public const int ShapeCheck_BadOrientation = 31;

		public const int ShapeCheck_BadOrientationOfSubshape = 32;

		public const int ShapeCheck_InvalidPolygonOnTriangulation = 33;

		public const int ShapeCheck_InvalidToleranceValue = 34;

		public const int ShapeCheck_EnclosedRegion = 35;

		public const int ShapeCheck_CheckFail = 36;

		/// <summary>
		/// Both string constants hold the same text, "(none)".
		/// </summary>
		public const string dtlServerPage = "(none)";

		public const string dtlOcxPage = "(none)";
	}
}
