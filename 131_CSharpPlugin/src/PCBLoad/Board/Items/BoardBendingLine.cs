/*
 * Holds two board points, an integer radius and a double angle, with no serialization attributes.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    public class BoardBendingLine
    {
        public BoardPoint From { get; set; }
        public BoardPoint To { get; set; }
        public int Radius { get; set; }
        public double Angle { get; set; }
    }
}
