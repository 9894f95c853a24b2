/*
 * Exposes a read-write selection flag for items that can be picked.
 */
namespace Melnotro.Edp.Search.Common.View.Abstractions
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
