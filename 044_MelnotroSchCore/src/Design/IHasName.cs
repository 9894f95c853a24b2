/*
 * Named connection items with a location, and unnamed empty connections.
 */
namespace Melnotro.Sch.Core.Design;

public interface IConnectionItem
{
    string GetName();
    Point Location { get; }
}

public interface IConnectionEmpty
{
    Point GetLocation();
}
