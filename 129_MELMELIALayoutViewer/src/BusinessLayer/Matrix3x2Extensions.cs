using System.Drawing.Drawing2D;
using Matrix = System.Drawing.Drawing2D.Matrix;
using SharpDX;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Conversion from SharpDX to System.Drawing affine matrices.
    /// </summary>
    static class Matrix3x2Extensions
    {
        /// <summary>
        /// Converts SharpDX Matrix3x2 to System.Drawing.Matrix
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public static Matrix ToSystemDrawingMatrix (this Matrix3x2 matrix)
        {
            // M row three is 0,0,1 so we dont need to specificy them in ToSystemDrawingMatrix 
            return new Matrix(matrix.M11, matrix.M12, matrix.M21, matrix.M22, matrix.M31, matrix.M32);
        }
    }
}
