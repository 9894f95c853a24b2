/*
 * Lets callers raise a change notification for a named property on demand.
 */
namespace Melnotro.PCB.DocumentViews.Models
{
    public interface IExplicitPropertyChanged
    {
        void RaisePropertyChanged(string propertyName = null);
    }
}
