/*
 * Pairs the document's part placements with the component placements of one edited part, or with
 * none when the part id is -1. The pair can be compared, reduced to differences, and serialized by
 * joining the two collections' strings, which is the form the operations send to the viewer.
 */
using CSharpPlugin;

namespace CSharpPlugin.Operations
{
    //Объединённый набор смещений: набор сборок и набор модулей выбранной дочерней сборки
    public class PlacementsHybridCollection
    {
        public PlacementsCollection PartsPlacements { get; private set; }
        public PlacementsCollection ComponentsPlacements { get; private set; }


        public PlacementsHybridCollection(DocumentViewInstance documentViewInstance, int editingPartUID)
        {
            PartsPlacements = documentViewInstance.Document.GetPartsPlacements();
            // An id of -1 means no part is being edited, so ComponentsPlacements stays null.
            ComponentsPlacements = (-1 == editingPartUID) ? null : documentViewInstance.Document.FindPart(editingPartUID).GetComponentsPlacements();
        }


        public PlacementsHybridCollection(PlacementsCollection partsPlacements, PlacementsCollection componentsPlacements)
        {
            PartsPlacements = partsPlacements;
            ComponentsPlacements = componentsPlacements;
        }


        public bool IsEquals(PlacementsHybridCollection equalsTo)
        {
            if (!PartsPlacements.IsEquals(equalsTo.PartsPlacements))
            {
                return false;
            }
            // When either component set is null, equality holds only if both are null. For
            // example, a snapshot taken with -1 never equals one taken for a part.
            if (ComponentsPlacements == null || equalsTo.ComponentsPlacements == null)
            {
                return ComponentsPlacements == equalsTo.ComponentsPlacements;
            }
            if (!ComponentsPlacements.IsEquals(equalsTo.ComponentsPlacements))
            {
                return false;
            }
            return true;
        }


        public PlacementsHybridCollection ExtractDiffs(PlacementsHybridCollection diffsWith)
        {
            PlacementsCollection partsDiffs = PartsPlacements.ExtractDiffs(diffsWith.PartsPlacements);
            PlacementsCollection componentsDiffs = null;
            // Component differences are computed only when both sides have components; otherwise
            // the result's components are null.
            if (ComponentsPlacements != null && diffsWith.ComponentsPlacements != null)
            {
                componentsDiffs = ComponentsPlacements.ExtractDiffs(diffsWith.ComponentsPlacements);
            }
            return new PlacementsHybridCollection(partsDiffs, componentsDiffs);
        }


        public string AsString()
        {
            string str = PartsPlacements.AsString();
            // Component placements, when present, are appended directly after the part placements
            // with no separator.
            if (ComponentsPlacements != null)
            {
                str += ComponentsPlacements.AsString();
            }
            return str;
        }
    }
}
