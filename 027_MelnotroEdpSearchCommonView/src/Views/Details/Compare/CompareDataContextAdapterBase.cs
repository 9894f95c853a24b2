using System.Windows;

namespace Melnotro.Edp.Search.Common.View.Views.Details.Compare
{
    /// <summary>
    /// Takes the two previews to compare (Item1, Item2) and offers the compare view model made from
    /// them as CompareContext, once both are set.
    /// </summary>
    public abstract class CompareDataContextAdapterBase<T> : DependencyObject where T : class
    {
        public static readonly DependencyProperty Item1Property =
            DependencyProperty.Register("Item1", typeof(T), typeof(CompareDataContextAdapterBase<T>), new PropertyMetadata(null, OnItemChanged));

        public static readonly DependencyProperty Item2Property =
            DependencyProperty.Register("Item2", typeof(T), typeof(CompareDataContextAdapterBase<T>), new PropertyMetadata(null, OnItemChanged));

        private static readonly DependencyPropertyKey CompareContextPropertyKey =
            DependencyProperty.RegisterReadOnly("CompareContext", typeof(object), typeof(CompareDataContextAdapterBase<T>), new PropertyMetadata(null));

        public static readonly DependencyProperty CompareContextProperty = CompareContextPropertyKey.DependencyProperty;

        public T Item1
        {
            get { return (T)GetValue(Item1Property); }
            set { SetValue(Item1Property, value); }
        }

        public T Item2
        {
            get { return (T)GetValue(Item2Property); }
            set { SetValue(Item2Property, value); }
        }

        public object CompareContext => GetValue(CompareContextProperty);

        protected abstract object GetCompareContext();

        private static void OnItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var adapter = (CompareDataContextAdapterBase<T>)d;
            adapter.SetValue(CompareContextPropertyKey, adapter.Item1 != null && adapter.Item2 != null ? adapter.GetCompareContext() : null);
        }
    }
}
