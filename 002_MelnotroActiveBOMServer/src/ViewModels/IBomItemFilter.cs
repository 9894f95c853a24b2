/*
 * Predicate over BOM items, with a descriptive comment attached.
 */
namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public interface IBomItemFilter
    {
        bool Accepts(BomItem item);
        string Comment { get; }
    }
}
