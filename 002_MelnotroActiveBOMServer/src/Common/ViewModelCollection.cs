/*
 * Keeps a read-only, observable list of view models in step with a model source. The list fills on
 * construction and again on each OnSourceChanged call. Each update calls createViewModel for every
 * model and replaces the whole contents through AssignBulk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.BOM.Common.UI.Utils;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class ViewModelCollection<TModel, TViewModel> : ReadOnlyObservableCollection<TViewModel>
        where TViewModel : INotifyPropertyChanged
    {
        private readonly Func<IEnumerable<TModel>> modelSource;
        private readonly Func<TModel, TViewModel> createViewModel;

        public ViewModelCollection(Func<IEnumerable<TModel>> modelSource, Func<TModel, TViewModel> createViewModel) : base(new ObservableCollectionEx<TViewModel>())
        {
            this.modelSource = modelSource;
            this.createViewModel = createViewModel;
            Update();
        }

        public void OnSourceChanged() => Update();

        /// <summary>
        /// Hides base.Items with a cast back to the ObservableCollectionEx passed to the base
        /// constructor, which Update needs for AssignBulk.
        /// </summary>
        protected new ObservableCollectionEx<TViewModel> Items => (ObservableCollectionEx<TViewModel>) base.Items;

        private void Update()
        {
            Items.AssignBulk(modelSource().Select(m => createViewModel(m)));
        }
    }
}
