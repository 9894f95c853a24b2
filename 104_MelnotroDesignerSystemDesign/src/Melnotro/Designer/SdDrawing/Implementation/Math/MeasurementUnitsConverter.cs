/*
 * Converts millimetres to WPF device-independent points at 96 per inch. For example, 25.4 mm gives
 * 96 points, and PointsInMm is about 3.78.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Math
{
    /// <see cref="Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers.MeasurementUnitsHelper"/>
    public static class MeasurementUnitsConverter
    {
        #region Consts

        private const double MmsInInch = 25.4;

        private const double MilsInInch = 1000;
        private const double CoordsInMil = 10000;

        /// <summary>
        /// This works out to 10,000,000 coords per inch.
        /// </summary>
        private const double CoordsInInch = MilsInInch * CoordsInMil;

        private const double PointsInInch = 96;
        private const double PdfPtsInInch = 72;

        public const double PointsInMm = PointsInInch / MmsInInch;

        #endregion


        /// <see cref="Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers.MeasurementUnitsHelper.MmsToPoints"/>
        public static double MmsToPoints(double mms)
        {
            return mms / MmsInInch * PointsInInch;
        }
    }
}
