/*
 * Copies a schematic object by visiting it. Each Visit overload builds a new instance with the
 * copy constructor of the visited type and stores it in the single schObject field. GetObject then
 * returns that copy, so the caller must visit before reading. A later Visit replaces the earlier
 * result.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Utils;
using RT_TextModels;

namespace Melnotro.Sch.Core.DesignUtils
{
    public class CopyVisitor : ISchObjectVisitor
    {
        /// <summary>
        /// Holds only the most recent copy. It stays null until some Visit runs.
        /// </summary>
        private SchematicObject schObject;

        /// <summary>
        /// Returns null if no Visit has run yet. After several visits it returns the copy from the
        /// last one.
        /// </summary>
        public SchematicObject GetObject()
        {
            return schObject;
        }

        public void Visit(Blanket blanket)
        {
            schObject = new Blanket(blanket);
        }

        public void Visit(Bus bus)
        {
            schObject = new Bus(bus);
        }

        public void Visit(BusEmpty busEmpty)
        {
            schObject = new BusEmpty(busEmpty);
        }

        public void Visit(BusEntry busEntry)
        {
            schObject = new BusEntry(busEntry);
        }

        public void Visit(CompileMask compileMask)
        {
            schObject = new CompileMask(compileMask);
        }

        public void Visit(CrossSheetConnector crossSheet)
        {
            schObject = new CrossSheetConnector(crossSheet);
        }

        public void Visit(DifferentialPair diffPair)
        {
            schObject = new DifferentialPair(diffPair);
        }

        public void Visit(HarnessConnector harnessConnector)
        {
            schObject = new HarnessConnector(harnessConnector);
        }

        public void Visit(ManualJunction manualJunction)
        {
            schObject = new ManualJunction(manualJunction);
        }

        public void Visit(Net net)
        {
            schObject = new Net(net);
        }

        /// <summary>
        /// Each type has its own overload, so the copy keeps the exact visited type. For example,
        /// visiting a NetEmpty yields a new NetEmpty, not a Net.
        /// </summary>
        public void Visit(NetEmpty netEmpty)
        {
            schObject = new NetEmpty(netEmpty);
        }

        public void Visit(NetLabel netLabel)
        {
            schObject = new NetLabel(netLabel);
        }

        public void Visit(NoErc noErc)
        {
            schObject = new NoErc(noErc);
        }

        public void Visit(ParameterSet parameterSet)
        {
            schObject = new ParameterSet(parameterSet);
        }

        public void Visit(Part part)
        {
            schObject = new Part(part);
        }

        public void Visit(Port port)
        {
            schObject = new Port(port);
        }

        public void Visit(PowerObject powerObject)
        {
            schObject = new PowerObject(powerObject);
        }

        public void Visit(Probe probe)
        {
            schObject = new Probe(probe);
        }

        public void Visit(SheetSymbol sheetSymbol)
        {
            schObject = new SheetSymbol(sheetSymbol);
        }

        public void Visit(SignalHarness signalHarness)
        {
            schObject = new SignalHarness(signalHarness);
        }

        public void Visit(SignalHarnessEmpty signalHarnessEmpty)
        {
            schObject = new SignalHarnessEmpty(signalHarnessEmpty);
        }

        public void Visit(BaseObject baseObject)
        {
            schObject = new BaseObject(baseObject);
        }

        public void Visit(Polygon polygon)
        {
            schObject = new Polygon(polygon);
        }

        public void Visit(NoErcInactive noErcInactive)
        {
            schObject = new NoErcInactive(noErcInactive);
        }

        /// <summary>
        /// Collapsed variants are copied through their own constructors, like every other type
        /// here. That keeps them from being widened to their expanded counterparts.
        /// </summary>
        public void Visit(BlanketCollapsed blanketCollapsed)
        {
            schObject = new BlanketCollapsed(blanketCollapsed);
        }

        public void Visit(CompileMaskCollapsed compileMaskCollapsed)
        {
            schObject = new CompileMaskCollapsed(compileMaskCollapsed);
        }
    }
}
