/*
 * Callback type that receives typed change arguments for a dependency property of type TProperty.
 */
namespace Melnotro.Edp.PartSearch.Views.Common.Infrastructure
{
    public delegate void PropertyChangedCallback<TProperty>(DependencyPropertyChangedEventArgs<TProperty> e);
}
