using SharpDX;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Conversion from System.Drawing affine matrices to SharpDX.
    /// </summary>
    static class MatrixExtensions
    {
        /// <summary>
        /// Converts System.Drawing.Matrix to SharpDX Matrix3x2
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public static Matrix3x2 ToSharpDx(this System.Drawing.Drawing2D.Matrix matrix)
        {
            // from the doc: "The elements of the matrix are ordered as follows: m11, m12, m21, m22, m31, and m32.
            return new Matrix3x2(matrix.Elements);
        }
    }
}
