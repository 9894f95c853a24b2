/*
 * Presents a layer model to a layer selector, exposing its name and a brush built from its board
 * colour.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    using System.Windows.Media;
    using Melnotro.Controls.Wpf;
    using Infra;
    using Models;

    public class LayerViewModel : LayerViewModelBase<LayerModel>, ILayerSelectorItem
    {
        public LayerViewModel(LayerModel model)
            : base(model)
        {
        }

        public Brush Color
        {
            get
            {
                // A new brush is built on every read, from the model colour converted by
                // PcbHelper.
                return new SolidColorBrush(PcbHelper.PcbToWpfColor(this.Model.Color));
            }
        }

        public string Name
        {
            get
            {
                return this.Model.Name;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
