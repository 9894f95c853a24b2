// Stand-in for DevExpress.Mvvm: a view-model base raising PropertyChanged by property name.
namespace DevExpress.Mvvm
{
    public abstract class ObservableObject : BindableBase
    {
    }
}
