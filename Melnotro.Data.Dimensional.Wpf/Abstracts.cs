namespace Melnotro.Data.Dimensional.Wpf.Abstracts
{
    /// <summary>Base of the small bindable settings objects of the value editors: the framework's observable object.</summary>
    public abstract class ObservableObject : Melnotro.Infrastructure.Data.ObservableObject
    {
    }
}
