/*
 * Pairs two region internal UIDs with two board points.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    public class BoardRegionsMate
    {
        /// <summary>
        /// The constructor takes the region IDs before the points, the reverse of the property
        /// order, so argument order matters.
        /// </summary>
        public BoardRegionsMate(int regionA, int regionB, BoardPoint point1, BoardPoint point2)
        {
            Point1 = point1;
            Point2 = point2;
            RegionAInternalUID = regionA;
            RegionBInternalUID = regionB;
        }

        public BoardPoint Point1 { get; set; }
        public BoardPoint Point2 { get; set; }
        public int RegionAInternalUID { get; set; }
        public int RegionBInternalUID { get; set; }
    }
}
