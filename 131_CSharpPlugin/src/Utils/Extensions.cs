/*
 * Converts between the viewer's ImportedTransform4x4 and a SharpDX Matrix, and prints a matrix as
 * text. Both conversions copy element for element, shifting the zero-based row and column indices
 * of ImportedTransform4x4 to SharpDX's one-based names, so a round trip returns the same sixteen
 * values.
 */
using System;
using CSharpPlugin.ViewerCallback;
using SharpDX;

namespace CSharpPlugin.Utils
{
    internal static class Extensions
    {
		public static Matrix ToMatrix(this ImportedTransform4x4 transform)
		{
			// Values go in row by row, matching the order of the SharpDX Matrix constructor: M00
			// becomes M11 and M23 becomes M34.
			return new Matrix(transform.M00, transform.M01, transform.M02, transform.M03,
				transform.M10, transform.M11, transform.M12, transform.M13,
				transform.M20, transform.M21, transform.M22, transform.M23,
				transform.M30, transform.M31, transform.M32, transform.M33);
		}

		public static ImportedTransform4x4 ToTransform4x4(this Matrix matrix)
		{
			return new ImportedTransform4x4
			{
				M00 = matrix.M11,
				M01 = matrix.M12,
				M02 = matrix.M13,
				M03 = matrix.M14,
				M10 = matrix.M21,
				M11 = matrix.M22,
				M12 = matrix.M23,
				M13 = matrix.M24,
				M20 = matrix.M31,
				M21 = matrix.M32,
				M22 = matrix.M33,
				M23 = matrix.M34,
				M30 = matrix.M41,
				M31 = matrix.M42,
				M32 = matrix.M43,
				M33 = matrix.M44
			};
		}
		
		/// <summary>
		/// Prints the sixteen values column by column (M11;M21;M31;M41;M12;...), separated by
		/// semicolons with no trailing one. Invariant culture keeps the decimal point as "." in any
		/// locale. SharpDX keeps translation in M41 to M43, so it appears as the 4th, 8th and 12th
		/// values.
		/// </summary>
		public static String AsString(this Matrix matrix)
		{
			return matrix.M11.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M21.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M31.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M41.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" +
				matrix.M12.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M22.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M32.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M42.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" +
				matrix.M13.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M23.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M33.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M43.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" +
				matrix.M14.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M24.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M34.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + matrix.M44.ToString(System.Globalization.CultureInfo.InvariantCulture);

		}
    }
}
