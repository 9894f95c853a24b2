/*
 * Builds truth tables for the built-in And, Or, Nand and Nor gates. A table's key comes from the
 * gate type and its input count. Its pins are the inputs "in-1" onwards followed by one "out" pin.
 * Its rows are filled from four per-gate values: one row covering all inputs together, then one
 * row per single input.
 */
using System;
using System.Collections.Generic;
using MELMELIA.NetClasses;

namespace MELMELIA.Common
{
	public static class NCTruthTableFactory
	{
		/// <summary>
		/// Gives every slot its own TruthTableValue, so changing one entry's Value never alters
		/// another slot.
		/// </summary>
		internal static void InitialiseRow(TruthTableValue[] row, TTPinVal val)
		{
			for (int i = 0; i < row.Length; i++)
			{
				row[i] = new TruthTableValue(val);
			}
		}

		/// <summary>
		/// Any gate type other than the four listed yields an empty key.
		/// </summary>
		public static String ChooseBuiltInKey(TTBuiltInGateType type, Int32 numInputs)
		{
			switch (type)
			{
				case TTBuiltInGateType.And:
					return "(Built In) And - " + numInputs.ToString() + " Inputs";
				case TTBuiltInGateType.Or:
					return "(Built In) Or - " + numInputs.ToString() + " Inputs";
				case TTBuiltInGateType.Nand:
					return "(Built In) Nand - " + numInputs.ToString() + " Inputs";
				case TTBuiltInGateType.Nor:
					return "(Built In) Nor - " + numInputs.ToString() + " Inputs";
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// numNodes counts the inputs plus the output, so 3 gives "in-1", "in-2", "out", and 1
		/// gives only "out".
		/// </summary>
		public static List<String> ChooseBuiltInPinNames(int numNodes)
		{
			List<String> pinNames = new List<String>();
			for (int i = 1; i < numNodes; i++)
			{
				string name = "in-" + i;
				pinNames.Add(name);
			}

			pinNames.Add("out");
			return pinNames;
		}

		public static NCTruthTable CreateBuiltInTable(TTBuiltInGateType type, int numNodes)
		{
			// The key names the input count, which is one less than the node count.
			string name = ChooseBuiltInKey(type, numNodes - 1);

			NCTruthTable tt = new NCTruthTable(name){ BuiltInType = type };

			foreach (string inName in ChooseBuiltInPinNames(numNodes))
			{
				tt.AddPin(inName);
			}

			TruthTableValue[] row;
			// These X and Hi_Z defaults remain only when the type matches none of the four cases.
			TTPinVal out10, outNotIn, out01, outNotIn2;
			out10 = TTPinVal.X;
			outNotIn = TTPinVal.Hi_Z;
			out01 = TTPinVal.X;
			outNotIn2 = TTPinVal.Hi_Z;

			switch (type)
			{
				case TTBuiltInGateType.And:
					out10 = TTPinVal.Hi;
					outNotIn = TTPinVal.One;
					out01 = TTPinVal.Lo;
					outNotIn2 = TTPinVal.Zero;
					break;
				case TTBuiltInGateType.Or:
					out10 = TTPinVal.Lo;
					outNotIn = TTPinVal.Zero;
					out01 = TTPinVal.Hi;
					outNotIn2 = TTPinVal.One;
					break;
				case TTBuiltInGateType.Nand:
					out10 = TTPinVal.Hi;
					outNotIn = TTPinVal.Zero;
					out01 = TTPinVal.Lo;
					outNotIn2 = TTPinVal.One;
					break;
				case TTBuiltInGateType.Nor:
					out10 = TTPinVal.Lo;
					outNotIn = TTPinVal.One;
					out01 = TTPinVal.Hi;
					outNotIn2 = TTPinVal.Zero;
					break;
			}

			// First row: every input is out10 and the output is outNotIn. For And with 3 nodes
			// this gives Hi, Hi, One.
			row = new TruthTableValue[numNodes];

			for (int j = 0; j < row.Length - 1; j++)
			{
				row[j] = new TruthTableValue(out10);
			}

			row[row.Length - 1] = new TruthTableValue(outNotIn);
			tt.AddTruthTableRow(row);

			// One row per input: that input gets out01, the other inputs stay X, and the output is
			// outNotIn2. For And with 3 nodes this gives Lo, X, Zero and then X, Lo, Zero.
			for (int j = 0; j < numNodes - 1; j++)
			{
				row = new TruthTableValue[numNodes];

				for (int l = 0; l < row.Length - 1; l++)
				{
					row[l] = new TruthTableValue(TTPinVal.X);
				}

				// Each row is newly built, so setting Value here changes only row j of this row.
				row[j].Value = out01;
				row[row.Length - 1] = new TruthTableValue(outNotIn2);
				tt.AddTruthTableRow(row);
			}

			return tt;
		}
	}
}
