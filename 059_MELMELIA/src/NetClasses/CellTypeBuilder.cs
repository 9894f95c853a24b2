/*
 * Gathers a cell type's name, file name, status and a 10 by 4 grid of data sources keyed by
 * context and instruction, then Build passes them to the NCCellType constructor. Status starts as
 * Custom and may be changed before Build.
 */
using System;

namespace MELMELIA.NetClasses
{
    public class CellTypeBuilder
    {
        private string m_name;

        public string Name
        {
            get
            {
                return m_name;
            }

            set
            {
                // Because the constructor assigns through this setter, constructing with a null
                // name throws too.
                if (value == null) throw new ArgumentNullException();
                m_name = value;
            }
        }

        public string FileName { get; set; }

        public NCCellTypeStatus Status { get; set; }

        /// <summary>
        /// The enum values are cast to int and used as array indexes, so a context outside 0..9 or
        /// an instruction outside 0..3 throws IndexOutOfRangeException.
        /// </summary>
        public NCCellDatasource this[NCCellContext context, NCCellInstr instruction]
        {
            get
            {
                return m_capture[(int)context, (int)instruction];
            }

            set
            {
                m_capture[(int)context, (int)instruction] = value;
            }
        }

        public CellTypeBuilder(string name)
        {
            Name = name;
            Status = NCCellTypeStatus.Custom;
        }

        public NCCellType Build()
        {
            return new NCCellType(Status, Name, FileName, m_capture);
        }

        private NCCellDatasource[,] m_capture = new NCCellDatasource[10, 4];
    }
}
