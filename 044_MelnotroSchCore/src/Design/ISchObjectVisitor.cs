/*
 * Visitor with one Visit overload per schematic object type. The overload is chosen at compile
 * time from the argument's static type. Adding a type means adding an overload here and a method
 * in every implementing class.
 */
namespace Melnotro.Sch.Core.Design;

public interface ISchObjectVisitor
{
    void Visit(Blanket blanket);
    void Visit(Bus bus);
    void Visit(BusEmpty busEmpty);
    void Visit(BusEntry busEntry);
    void Visit(CompileMask compileMask);
    void Visit(CrossSheetConnector crossSheet);
    void Visit(DifferentialPair diffPair);
    void Visit(HarnessConnector harnessConnector);
    void Visit(ManualJunction manualJunction);
    void Visit(Net net);
    void Visit(NetEmpty netEmpty);
    void Visit(NetLabel netLabel);
    void Visit(NoErc noErc);
    void Visit(ParameterSet parameterSet);
    void Visit(Part part);
    void Visit(Port port);
    void Visit(PowerObject powerObject);
    void Visit(Probe probe);
    void Visit(SheetSymbol sheetSymbol);
    void Visit(SignalHarness signalHarness);
    void Visit(SignalHarnessEmpty signalHarnessEmpty);
    /// <summary>
    /// The overload that an argument typed as BaseObject binds to.
    /// </summary>
    void Visit(BaseObject baseObject);
    void Visit(Polygon polygon);
    void Visit(NoErcInactive noErcInactive);
    void Visit(BlanketCollapsed blanketCollapsed);
    void Visit(CompileMaskCollapsed compileMaskCollapsed);
}
