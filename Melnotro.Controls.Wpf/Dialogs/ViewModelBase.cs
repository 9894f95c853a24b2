namespace Melnotro.Controls.Wpf.Dialogs
{
    /// <summary>Base of the view models shown in the library's dialogs.</summary>
    public abstract class ViewModelBase : NotifyPropertyChangedBase
    {
    }
}
