/*
 * Gives an optional point, which may be null, and a direction, both computed as seen from a given
 * location.
 */
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items
{
    public interface IObservablePoint
    {
        Point? GetObservablePoint(Point lookFrom);

        Vector GetDirection(Point lookFrom);
    }
}
