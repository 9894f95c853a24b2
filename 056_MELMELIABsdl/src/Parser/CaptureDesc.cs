/*
 * Bundles the context, instruction and data source that describe one capture of a boundary cell;
 * all three are set once at construction and never change.
 */
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Parser
{
    internal struct CaptureDesc
    {
        public NCCellContext Context { get; }

        public NCCellInstr Instruction { get; }

        public NCCellDatasource DataSource { get; }

        public CaptureDesc(NCCellContext context, NCCellInstr instr, NCCellDatasource source)
        {
            this.Context = context;
            this.Instruction = instr;
            this.DataSource = source;
        }
    }
}
