/*
 * Path from a cell down through nested instances to the cell that owns a port; Clone copies the
 * whole chain, and ToString joins it with dots.
 */
namespace MELMELIA.NetList.Edif.Flatten
{
    internal class WInstance
    {
        public WInstance(WCell cell)
        {
            Cell = cell;
        }

        public WCell Cell { get; }
        public WInstance Next { get; set; }

        public WInstance Clone() => new WInstance(Cell) { Next = Next?.Clone() };

        public override string ToString()
        {
            return (Next == null) ? Cell.ToString() : $"{Cell}.{Next}";
        }
    }
}
