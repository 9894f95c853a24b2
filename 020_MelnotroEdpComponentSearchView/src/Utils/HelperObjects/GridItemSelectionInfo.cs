/*
 * Pairs a grid item's id with its index in the grid; both are set only by the constructor and
 * exposed read-only.
 */
namespace Melnotro.Edp.ComponentSearch.View.Utils.HelperObjects
{
    public class GridItemSelectionInfo
    {
        private string itemId;
        private int indexInGrid;

        public int IndexInGrid
        {
            get { return indexInGrid; }
        }

        public string ItemId
        {
            get { return itemId; }
        }

        public GridItemSelectionInfo(string itemId, int indexInGrid)
        {
            this.itemId = itemId;
            this.indexInGrid = indexInGrid;
        }
    }
}
