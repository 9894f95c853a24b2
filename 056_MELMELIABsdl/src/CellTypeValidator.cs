/*
 * Checks a cell type's capture description against fixed tables of allowed data sources, chosen by
 * spec version. Both public entry points skip a cell type whose status is Invalid. Otherwise they
 * wrap the cell's context/instruction indexer in a GetDataSource delegate, so one private check
 * serves both finished NCCellType objects and CellTypeBuilder objects. That check picks one
 * ValidSources set for the version, walks every context and instruction pair, and stops at the
 * first source that is not allowed. All tables are static readonly objects built with collection
 * initialisers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl
{
	internal static class CellTypeValidator
	{
		/// <summary>
		/// Returns null both when the cell type is already Invalid and when every pair passes, so a
		/// null result does not tell those two cases apart; an Error comes back only for a
		/// capture-description violation.
		/// </summary>
		public static Error CellSemanticCheck(NCCellType cell, SpecVersion spec)
		{
			if (cell.Type == NCCellTypeStatus.Invalid)
			{
				return null;
			}
			return CellSemanticCheck((NCCellContext ctxt, NCCellInstr instr) => cell[ctxt, instr], cell.Name, spec);
		}

		/// <summary>
		/// Same check for a CellTypeBuilder; the lambda captures the builder and reads its indexer
		/// only while the private check runs.
		/// </summary>
		public static Error CellSemanticCheck(CellTypeBuilder cell, SpecVersion spec)
		{
			if (cell.Status == NCCellTypeStatus.Invalid)
			{
				return null;
			}
			return CellSemanticCheck((NCCellContext ctxt, NCCellInstr instr) => cell[ctxt, instr], cell.Name, spec);
		}

		/// <summary>
		/// Adapter shared by both public overloads: for a context and an instruction it yields the
		/// data source recorded for that pair.
		/// </summary>
		private delegate NCCellDatasource GetDataSource(NCCellContext context, NCCellInstr instruction);

		/// <summary>
		/// Returns the first violation or null. Example: under Std_1149_1_1990, a cell whose
		/// OBSERVE_ONLY/SAMPLE entry is ZERO fails, because that row of m_isValidObserveOnly_1990
		/// allows only NONE and PI. The same cell passes under Std_1149_1_2013, whose observe-only
		/// SAMPLE row also allows ZERO, ONE and X.
		/// </summary>
		private static Error CellSemanticCheck(GetDataSource getter, string name, SpecVersion spec)
		{
			ValidSources captureDesc;
			// 1990 and 1994 share one set, 2001 and 1149.6-2003 share another, and 2013 and
			// 1149.6-2015 share the third; the sets differ only in their output and observe-only
			// tables.
			switch (spec)
			{
				case SpecVersion.Std_1149_1_1990:
				case SpecVersion.Std_1149_1_1994:
					captureDesc = m_captureDesc1990;
					break;
				case SpecVersion.Std_1149_1_2001:
				case SpecVersion.Std_1149_6_2003:
					captureDesc = m_captureDesc2001;
					break;
				case SpecVersion.Std_1149_1_2013:
				case SpecVersion.Std_1149_6_2015:
					captureDesc = m_captureDesc2013;
					break;
				// Any other SpecVersion value is checked against the 2001 tables rather than
				// rejected.
				default:
					captureDesc = m_captureDesc2001;
					break;
			}

			// Iteration is context-major, so when several pairs are invalid, the one reported is
			// in the first failing context, at its first failing instruction, in the order these
			// sequences yield them.
			foreach (NCCellContext ctxt in NCCellType.Contexts) {
				foreach (NCCellInstr instr in NCCellType.Instructions) {
					// The lookup indexes arrays by the enums' integer values: a context outside
					// 0-9, an instruction outside 0-3 or a source outside 0-7 throws
					// IndexOutOfRangeException.
					if (!captureDesc[ctxt, instr, getter(ctxt, instr)]) {
						return new Error($"Invalid capture description for cell type {name} (context {ctxt}, instruction {instr})");
					}
				}
			}

			// Every pair passed, so the description is accepted.
			return null;
		}

		/// <summary>
		/// One context's table: a grid with one row per instruction and one column per data source,
		/// where true means that source is allowed.
		/// </summary>
		private class ContextValidSources : System.Collections.IEnumerable
		{
			/// <summary>
			/// The setter is private, so the grid can only be filled through Add, which the
			/// initialisers below call.
			/// </summary>
			public bool this[NCCellInstr instruction, NCCellDatasource source]
			{
				get { return m_values[(int)instruction, (int)source]; }
				private set { m_values[(int)instruction, (int)source] = value; }
			}

			/// <summary>
			/// Fills one whole row. The instr argument picks the row, not the entry's position in
			/// the initialiser, so a repeated instruction overwrites the earlier row. Any row never
			/// passed to Add stays all false.
			/// </summary>
			public void Add(NCCellInstr instr, bool none, bool pi, bool po,
					bool capture, bool update, bool zero, bool one, bool x)
			{
				this[instr, NCCellDatasource.NONE]       = none;
				this[instr, NCCellDatasource.PI]  = pi;
				this[instr, NCCellDatasource.PO] = po;
				this[instr, NCCellDatasource.CAP]       = capture;
				this[instr, NCCellDatasource.UPD]        = update;
				this[instr, NCCellDatasource.ZERO]          = zero;
				this[instr, NCCellDatasource.ONE]           = one;
				this[instr, NCCellDatasource.X]         = x;
			}

			// We have to "implement" this to make the collection-ish initialiser syntax work
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				throw new System.NotSupportedException();
			}

			/// <summary>
			/// Rows are indexed by (int)NCCellInstr and columns by (int)NCCellDatasource, so the
			/// enum values must fall in 0-3 and 0-7.
			/// </summary>
			private readonly bool[,] m_values = new bool[4, 8];
		}

		/// <summary>
		/// Maps each context to its ContextValidSources table; it implements IEnumerable because
		/// collection-initialiser syntax needs that for the Add calls below.
		/// </summary>
		private class ValidSources : IEnumerable<ContextValidSources>
		{
			/// <summary>
			/// The context picks the table, and that table resolves instruction and source.
			/// </summary>
			public bool this[NCCellContext context, NCCellInstr instruction, NCCellDatasource source]
			{
				get { return m_tables[(int)context][instruction, source]; }
			}

			/// <summary>
			/// Stores a reference to the table, so several contexts (CONTROL and CONTROLR, for
			/// example) share one table object; adding the same context again replaces its table.
			/// </summary>
			public void Add(NCCellContext context, ContextValidSources table)
			{
				m_tables[(int)context] = table;
			}

			/// <summary>
			/// Yields the ten slots in context-index order, including null for any slot never
			/// filled.
			/// </summary>
			IEnumerator<ContextValidSources> IEnumerable<ContextValidSources>.GetEnumerator()
			{
				return m_tables.AsEnumerable().GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return m_tables.GetEnumerator();
			}

			/// <summary>
			/// One slot for each context value 0-9.
			/// </summary>
			private readonly ContextValidSources[] m_tables = new ContextValidSources[10];
		}

		/// <summary>
		/// Shared by INPUT, CLOCK and BIDIR_IN: under EXTEST and SAMPLE only NONE and PI are
		/// accepted, while INTEST and RUNBIST accept every source.
		/// </summary>
		private static readonly ContextValidSources m_isValidInput = new ContextValidSources {
			{ NCCellInstr.EXTEST,       true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.SAMPLE,        true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.INTEST,       true,  true,  true,  true,  true,  true,  true,  true  },
			{ NCCellInstr.RUNBIST,       true,  true,  true,  true,  true,  true,  true,  true  },
		};

		/// <summary>
		/// This differs from the 1990 output table only in allowing PrimaryOutput under SAMPLE.
		/// </summary>
		private static readonly ContextValidSources m_isValidOutput_2001 = new ContextValidSources {
			{ NCCellInstr.EXTEST,       true,  true,  true,  true,  true,  true,  true,  true  },
			{ NCCellInstr.SAMPLE,        true,  true,  true , false, false, false, false, false },
			{ NCCellInstr.INTEST,       true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.RUNBIST,       true,  true,  true,  true,  true,  true,  true,  true  },
		};

		/// <summary>
		/// Used for OUTPUT2, OUTPUT3 and BIDIR_OUT only in the 1990/1994 set.
		/// </summary>
		private static readonly ContextValidSources m_isValidOutput_1990 = new ContextValidSources {
			{ NCCellInstr.EXTEST,       true,  true,  true,  true,  true,  true,  true,  true  },
			{ NCCellInstr.SAMPLE,        true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.INTEST,       true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.RUNBIST,       true,  true,  true,  true,  true,  true,  true,  true  },
		};

		/// <summary>
		/// Under INTEST a control cell may capture only none, PI or Update.
		/// </summary>
		private static readonly ContextValidSources m_isValidControl = new ContextValidSources {
			{ NCCellInstr.EXTEST,       true,  true,  true,  true,  true,  true,  true,  true  },
			{ NCCellInstr.SAMPLE,        true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.INTEST,       true,  true,  false, false, true,  false, false, false },
			{ NCCellInstr.RUNBIST,       true,  true,  true,  true,  true,  true,  true,  true  },
		};

		/// <summary>
		/// Accepts every source under every instruction, so an INTERNAL context can never fail the
		/// check.
		/// </summary>
		private static readonly ContextValidSources m_isValidInternal = new ContextValidSources {
			{ NCCellInstr.EXTEST,       true,  true,  true,  true,  true,  true,  true,  true  },
			{ NCCellInstr.SAMPLE,        true,  true,  true , true,  true,  true,  true,  true  },
			{ NCCellInstr.INTEST,       true,  true,  true,  true,  true,  true,  true,  true  },
			{ NCCellInstr.RUNBIST,       true,  true,  true,  true,  true,  true,  true,  true  },
		};

		/// <summary>
		/// In 2013, ObserveOnly cells may also capture a constant Zero, One or HighZ under SAMPLE.
		/// </summary>
		private static readonly ContextValidSources m_isValidObserveOnly_2013 = new ContextValidSources {
			{ NCCellInstr.EXTEST,       true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.SAMPLE,        true,  true,  false, false, false, true,  true , true  },
			{ NCCellInstr.INTEST,       true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.RUNBIST,       true,  true,  true,  true,  true,  true,  true,  true  },
		};

		/// <summary>
		/// Allows only NONE and PI except under RUNBIST; both the 1990 and the 2001 sets use it.
		/// </summary>
		private static readonly ContextValidSources m_isValidObserveOnly_1990 = new ContextValidSources {
			{ NCCellInstr.EXTEST,       true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.SAMPLE,        true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.INTEST,       true,  true,  false, false, false, false, false, false },
			{ NCCellInstr.RUNBIST,       true,  true,  true,  true,  true,  true,  true,  true  },
		};

		/// <summary>
		/// Static fields initialise in textual order, so these three sets must stay below the
		/// ContextValidSources fields they reference; placed above them, they would store null
		/// tables.
		/// </summary>
		private static readonly ValidSources m_captureDesc1990 = new ValidSources {
			{ NCCellContext.INPUT,    m_isValidInput      },
			{ NCCellContext.OUTPUT2,   m_isValidOutput_1990},
			{ NCCellContext.OUTPUT3,m_isValidOutput_1990},
			{ NCCellContext.INTERNAL,    m_isValidInternal   },
			{ NCCellContext.CONTROL,     m_isValidControl    },
			{ NCCellContext.CONTROLR,    m_isValidControl    },
			{ NCCellContext.CLOCK,      m_isValidInput      },
			{ NCCellContext.BIDIR_IN,     m_isValidInput      },
			{ NCCellContext.BIDIR_OUT,   m_isValidOutput_1990},
			{ NCCellContext.OBSERVE_ONLY, m_isValidObserveOnly_1990 },
		};

		/// <summary>
		/// Same as the 1990 set except that OUTPUT2, OUTPUT3 and BIDIR_OUT use
		/// m_isValidOutput_2001.
		/// </summary>
		private static readonly ValidSources m_captureDesc2001 = new ValidSources {
			{ NCCellContext.INPUT,    m_isValidInput      },
			{ NCCellContext.OUTPUT2,   m_isValidOutput_2001},
			{ NCCellContext.OUTPUT3,m_isValidOutput_2001},
			{ NCCellContext.INTERNAL,    m_isValidInternal   },
			{ NCCellContext.CONTROL,     m_isValidControl    },
			{ NCCellContext.CONTROLR,    m_isValidControl    },
			{ NCCellContext.CLOCK,      m_isValidInput      },
			{ NCCellContext.BIDIR_IN,     m_isValidInput      },
			{ NCCellContext.BIDIR_OUT,   m_isValidOutput_2001},
			{ NCCellContext.OBSERVE_ONLY, m_isValidObserveOnly_1990 },
		};

		/// <summary>
		/// Same as the 2001 set except for OBSERVE_ONLY, which uses the 2013 observe-only table.
		/// </summary>
		private static readonly ValidSources m_captureDesc2013 = new ValidSources {
			{ NCCellContext.INPUT,    m_isValidInput      },
			{ NCCellContext.OUTPUT2,   m_isValidOutput_2001},
			{ NCCellContext.OUTPUT3,m_isValidOutput_2001},
			{ NCCellContext.INTERNAL,    m_isValidInternal   },
			{ NCCellContext.CONTROL,     m_isValidControl    },
			{ NCCellContext.CONTROLR,    m_isValidControl    },
			{ NCCellContext.CLOCK,      m_isValidInput      },
			{ NCCellContext.BIDIR_IN,     m_isValidInput      },
			{ NCCellContext.BIDIR_OUT,   m_isValidOutput_2001},
			{ NCCellContext.OBSERVE_ONLY, m_isValidObserveOnly_2013 },
		};
	}
}
