/*
 * Carries the options for inserting layers into a stackup: how many layers, whether dielectric is
 * added, the layer type and the insert position. Defaults are one Signal layer with dielectric on,
 * and the enum default for the position. Only LayersCount checks its input.
 */
using Melnotro.Infrastructure.Data;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.UI.ViewModels.Stackup
{
    public class InsertLayersSettingsViewModel : ObservableObject
    {
        private int layersCount = 1;
        public int LayersCount
        {
            get
            {
                return layersCount;
            }
            set
            {
                // Non-positive counts are clamped, so setting 0 or -3 stores 1 and the count never
                // drops below one.
                if (value <= 0)
                {
                    value = 1;
                }
                SetAndNotify(ref layersCount, value);
            }
        }

        private bool addDielectric = true;
        public bool AddDielectric
        {
            get { return addDielectric; }
            set { SetAndNotify(ref addDielectric, value); }
        }

        private InsertLayerTypes layerType = InsertLayerTypes.Signal;
        public InsertLayerTypes LayerType
        {
            get { return layerType; }
            set { SetAndNotify(ref layerType, value); }
        }

        private InsertLayerPosition insertPosition;
        public InsertLayerPosition InsertLayerPosition
        {
            get { return insertPosition; }
            set { SetAndNotify(ref insertPosition, value); }
        }
    }
}
