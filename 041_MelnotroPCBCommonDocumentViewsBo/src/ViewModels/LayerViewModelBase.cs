/*
 * Wraps a layer model and gives view models identity by the model's Id, so equality and hashing
 * both follow ModelId.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class LayerViewModelBase<T> : NotifyPropertyBase, ILayerViewModelBase
        where T : LayerModel
    {
        private readonly T model;

        public LayerViewModelBase(T model)
        {
            this.model = model;
        }

        public T Model => model;
        public uint ModelId => Model.Id;

        public override bool Equals(object obj)
        {
            // For an object that is not an ILayerViewModelBase the right side is null, so the
            // comparison is false.
            return ModelId == (obj as ILayerViewModelBase)?.ModelId;
        }

        public override int GetHashCode()
        {
            return (ModelId).GetHashCode();
        }
    }
}
