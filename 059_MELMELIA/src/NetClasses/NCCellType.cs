using System;
using System.Collections.Generic;
using MELMELIA.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using static MELMELIA.Common.Guard;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
	/// <summary>
	///     Describes the capabilities (boundary scan register cells) that are part of a boundary-scan register.
	/// </summary>
	public class NCCellType : IHasKey, IComparable<NCCellType>
	{
		#region constructors
		/// <summary>
		///     Construct a new NCCellType instance
		/// </summary>
		/// <param name="name">The unique cell type name.</param>
		public NCCellType(string name) : this(NCCellTypeStatus.Missing, name, null, new NCCellDatasource[10, 4])
		{
		}

		/// <summary>
		///     Constuctor using a cell capture description.
		/// </summary>
		/// <param name="type">The type (group) of the cell.</param>
		/// <param name="name">The cell type name.</param>
		/// <param name="captureDesc">The capture description.</param>
		public NCCellType(NCCellTypeStatus type, string name, NCCellDatasource[,] captureDesc) : this(type, name, null, captureDesc)
		{
		}

		/// <summary>
		///     Constuctor using a cell capture description.
		/// </summary>
		/// <param name="type">The type (group) of the cell.</param>
		/// <param name="name">The cell type name.</param>
		/// <param name="filename">The filename from which the cell type was read.</param>
		/// <param name="captureDesc">The capture description.</param>
		public NCCellType(NCCellTypeStatus type, string name, string filename, NCCellDatasource[,] captureDesc)
		{
			// The matrix must be exactly 10 contexts by 4 instructions, matching ContextValues and
			// InstructionValues; any other shape throws.
			if (captureDesc.GetLength(0) != 10 || captureDesc.GetLength(1) != 4) {
				throw new ArgumentException();
			}

			Type = type;
			// Names are stored upper-case, so the key ignores the input case, e.g. "bc_1" becomes
			// "BC_1".
			Name = name.ToUpperInvariant();
			Filename = filename;
			// The array is kept by reference, not copied, so FixupPiPo writes into the caller's
			// array.
			m_captureDesc = captureDesc;
		}
		#endregion

		#region Properties

		/// <summary>
		///     The type (static, output, bidir ...)
		/// </summary>
		public NCCellTypeStatus Type { get; }

		/// <summary>
		///     String key of the cell
		/// </summary>
		public string Key => Name;

		/// <summary>
		///     Gets the lazily evaluated collection of enum values from NCCellContext.
		/// </summary>
		public static IEnumerable<NCCellContext> Contexts => m_contexts.Value;

		/// <summary>
		///     Gets the lazily evaluated collection of enum values from NCCellInstr.
		/// </summary>
		public static IEnumerable<NCCellInstr> Instructions => m_instructions.Value;
		#endregion

		#region public methods

		/// <summary>
		///     Indexer on cell context and instruction.  This is more convenient way to use the cell capture logic.
		/// </summary>
		/// <param name="i">The cell context, which is row in capture matrix.</param>
		/// <param name="j">The cell instruction, which is columny in capture matrix.</param>
		/// <returns></returns>
		public NCCellDatasource this[int i, int j] => m_captureDesc[i, j];

		/// <summary>
		///     Indexer on cell context and instruction.  This is more convenient way to use the cell capture logic.
		/// </summary>
		/// <param name="i">The context.</param>
		/// <param name="j">Teh instruction.</param>
		/// <returns>An NCCellDatasource, which defines how each instruction and each context capture its value.</returns>
		public NCCellDatasource this[NCCellContext i, NCCellInstr j]
		{
			// Enum values index the array directly, so context values must be below 10 and
			// instruction values below 4.
			get => m_captureDesc[(int)i, (int)j];
			private set => m_captureDesc[(int)i, (int)j] = value;
		}

		/// <summary>
		///     Indexer on a cell function that is also a cell context (Bidir reads as BIDIR_IN).
		/// </summary>
		public NCCellDatasource this[NCCellFunction function, NCCellInstr instruction] => this[(NCCellContext)function, instruction];

		/// <summary>
		///     Defines cell capture logic for PI-> PO for this cell type.
		/// </summary>
		public void FixupPiPo()
		{
			// Only meant for custom cell types.
			Trace.Assert(Type == NCCellTypeStatus.Custom);
			foreach (var context in Contexts) {
				foreach (var instr in Instructions) {
					switch (context) {
						case NCCellContext.Input:
						case NCCellContext.BidirIn:
							// In input contexts a PO source becomes X, and in output contexts a PI
							// source does; other contexts are left untouched.
							if (this[context, instr] == NCCellDatasource.PO) this[context, instr] = NCCellDatasource.X;
							break;

						case NCCellContext.Output2:
						case NCCellContext.Output3:
						case NCCellContext.BidirOut:
							if (this[context, instr] == NCCellDatasource.PI) this[context, instr] = NCCellDatasource.X;
							break;
					}
				}
			}
		}

		/// <summary>
		///     Returns whether the cell supports INTEST for the specified function.
		/// </summary>
		/// <param name="function">The cell function to query.</param>
		/// <returns>True if INTEST is supported for the function.</returns>
		public bool SupportsIntest(NCCellFunction function)
		{
			// ObserveOnly never supports INTEST, and Bidir needs both directions to support it.
			switch (function) {
				case NCCellFunction.ObserveOnly:
					return false;
				
				case NCCellFunction.Bidir:
					return SupportsIntest(NCCellContext.BidirIn) && SupportsIntest(NCCellContext.BidirOut);
			}

			// The remaining NCCellFunction values are cast straight to NCCellContext, so they must
			// share integer values with it.
			return SupportsIntest((NCCellContext)function);
		}

		/// <summary>
		///     Returns the filename that is used to create this cell profile.
		/// </summary>
		public string Filename { get; }

		/// <summary>
		///     Returns the name of this cell profile.
		/// </summary>
		public string Name { get; }

		/// <summary>
		///     Describes the cell name and no the type.
		/// </summary>
		/// <returns>A single word that describes this cell.</returns>
		public override string ToString()
		{
			return Name;
		}

		/// <inheritdoc/>
		public int CompareTo(NCCellType obj)
		{
			// Compares ignoring case; a null obj throws.
			return string.Compare(Name, obj.Name, StringComparison.OrdinalIgnoreCase);
		}
		#endregion

		#region Private methods and member variables

		private bool SupportsIntest(NCCellContext context)
		{
			return this[context, NCCellInstr.INTEST] != NCCellDatasource.UNSUPPORTED;
		}

		private static NCCellContext[] EnumerateContexts()
		{
			return ContextValues().ToArray();
		}

		private static NCCellInstr[] EnumerateInstructions()
		{
			return InstructionValues().ToArray();
		}

		internal static IEnumerable<NCCellContext> ContextValues()
		{
			// Increments the enum from Input until its value reaches 10, so contexts must be
			// contiguous from Input to fill the first matrix dimension.
			for (var context = NCCellContext.Input; (int)context < 10; context++) {
				yield return context;
			}
		}

		internal static IEnumerable<NCCellInstr> InstructionValues()
		{
			// Likewise the instructions must be contiguous from EXTEST up to 4, matching the
			// second dimension.
			for (var instr = NCCellInstr.EXTEST; (int)instr < 4; instr++) {
				yield return instr;
			}
		}
		#endregion

		#region member variables

		/// <summary>
		///     Capture array.  If one wants to get capture content from a certain cell context and instruction, they will
		///     use this array.
		/// </summary>
		private readonly NCCellDatasource[,] m_captureDesc = new NCCellDatasource[10, 4];

		/// <summary>
		/// Each array is built once, on first use of Contexts or Instructions.
		/// </summary>
		private static readonly Lazy<NCCellContext[]> m_contexts = new Lazy<NCCellContext[]>(EnumerateContexts);
		private static readonly Lazy<NCCellInstr[]> m_instructions = new Lazy<NCCellInstr[]>(EnumerateInstructions);
		#endregion
	}
}
