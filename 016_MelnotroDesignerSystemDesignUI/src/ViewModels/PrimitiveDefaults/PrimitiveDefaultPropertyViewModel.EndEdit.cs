namespace Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults
{
    public abstract partial class PrimitiveDefaultPropertyViewModel<TProperty, TSource>
    {
        /// <summary>Keeps the edited value: a later CancelEdit goes back to it, not to the value before.</summary>
        public void EndEdit()
        {
            oldValue = getter.Invoke(DataModel);
            IsModified = false;
        }
    }
}
