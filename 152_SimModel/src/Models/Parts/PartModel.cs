/*
 * Holds a part number and an observable pin collection, so bindings see pins added or removed
 * later.
 */
using System.Collections.ObjectModel;

namespace SimModel.Models.Parts
{
    public class PartModel
    {
        public int PartNumber { get; }
        public ObservableCollection<PinModel> Pins { get; } = new ObservableCollection<PinModel>();

        public PartModel(int partNumber)
        {
            PartNumber = partNumber;
        }
    }
}
