/*
 * Reads a fixed-width report. It scans to the DEVICE PIN NODE CAD NET NAME header, takes column
 * positions from the dashed line beneath it, and then treats every later line as one pin row. Each
 * row gives a net from the fourth column, a component from the first and a pin from the second.
 * When TryCreateComponent reports BOM data, AddBomData copies further columns into the component's
 * BOM entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration.Attributes;
using MELMELIA.IO;
using MELMELIA.IO.CsvExtensions;
using MELMELIA.NetClasses;
using MELMELIA.NetList.Importers.Unknown6;

namespace MELMELIA.NetList.Importers
{
	class Unknown6Importer : ImporterBase
	{
		public override bool IsBomCapable => true;

		protected override void Parse(LineStreamReader input)
		{
			string line = input.Scan(@"^DEVICE\s{2,}PIN\s{2,}NODE\s{2,}CAD NET NAME\b");
			if (line == null)
				throw new LineParseException(input);

			line = input.ReadLine();
			if (!line.StartsWith("------"))
				throw new LineParseException(input);

			var ranges = this.GetColumnRanges(line).ToList();

			var devFields = ranges[0];
			var pinField = ranges[1];
			var nodeField2 = ranges[3];

			// The width checks reject an underline whose column layout does not fit this report.
			// The fifth column must be exactly one character wide.
			if (devFields.Length < 6 || pinField.Length < 3 || nodeField2.Length < 12 || ranges[4].Length != 1)
			{
				throw new LineParseException(input);
			}

			foreach (string nl in input.ReadAllLines())
			{
				var net = GetNet(nl.Extract(nodeField2));
				var comp = this.TryCreateComponent(nl.Extract(devFields), out bool hasBomData);

				var pin = nl.Extract(pinField);

				CreatePin(net, comp, pin);

				if (hasBomData)
				{
					this.AddBomData(comp, nl, ranges);
				}
			}
		}

		/// <summary>
		/// Fields are taken by column index, and empty cells are skipped so that no blank BOM
		/// values are stored.
		/// </summary>
		private void AddBomData(NCComponent cpt, string line, List<ColumnRange> columns)
		{
			ComponentBomData.Builder bom = new ComponentBomData.Builder();

			void AddBomField(MELMELIA.NetClasses.BomField field, ColumnRange column)
			{
				var val = line.Extract(column);
				if (val.Length > 0)
					bom.Add(field, val);
			}

			AddBomField(MELMELIA.NetClasses.BomField.Description, columns[10]);
			AddBomField(MELMELIA.NetClasses.BomField.PartNumber, columns[10]);
			AddBomField(MELMELIA.NetClasses.BomField.Value, columns[8]);
			AddBomField(this.BomFields["Side"], columns[4]);
			AddBomField(this.BomFields["Tolerance"], columns[9]);
			AddBomField(this.BomFields["Voltage"], columns[11]);

			BomBuilder[cpt.Reference] = bom.Build();
		}

		/// <summary>
		/// Each run of dashes becomes one range, from its first dash up to the next space, or up to
		/// the end of the line for the last run. For ------ --- this yields (0, 6) and (7, 3).
		/// </summary>
		private IEnumerable<ColumnRange> GetColumnRanges(string line)
		{
			int i = 0;
			while (true)
			{
				i = line.IndexOf('-', i);
				if (i < 0)
				{
					yield break;
				}

				var end = line.IndexOf(' ', i);
				if (end < 0)
				{
					yield return new ColumnRange(i, line.Length - i);
					yield break;
				}
				else
				{
					yield return new ColumnRange(i, end - i);
					i = end;
				}
			}
		}
	}
}
