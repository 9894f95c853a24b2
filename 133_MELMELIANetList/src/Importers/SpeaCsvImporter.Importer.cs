/*
 * Imports a CSV pin list into a board by reading the file twice. PreliminaryParse first finds the
 * header row, notes whether any pin ID is 0 and collects the column-0 references whose pin name is
 * a key of SpeaPinListTestPointReference.Names. Parse then reads again from the header and creates
 * one pin per row. For the collected references the pin ID becomes the pin, and for the rest the
 * pin name does. FindHeader sets the column-index fields that both passes read, and m_lineNumber
 * counts rows so ThrowParseException can report a file location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using MELMELIA.Common;
using MELMELIA.ExternalHardware;
using MELMELIA.IO;
using MELMELIA.IO.CsvExtensions;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	public class SpeaCsvImporter : NetListParserBase
	{
		public override string FormatDescription { get { return "CSV"; } }

		public override void Parse(IIoContext ioContext, string filename, NCBoard board)
		{
			base.Parse(ioContext, filename, board);
			m_filename = filename;
			m_lineNumber = 0;
            // The delimiter is detected from the file. Headers are turned off because FindHeader
            // locates the header row itself rather than treating the first record as the header.
            char delim = CsvUtils.DetectCsvDelimiter(ioContext, filename);
            var config = new CsvConfig().WithoutHeaders().WithDelimiter(delim.ToString());

			try
			{
				var (testPointReferences, hasZeroBasedPinColumn) = PreliminaryParse(ioContext, filename, config);
				// FindHeader advanced the counter during the first pass, so resetting it keeps
				// reported row numbers right for the second pass.
				m_lineNumber = 0;

				using (var reader = new StreamReader(ioContext.Open(filename), Encoding.UTF8))
				using (var csv = new CsvReader(reader, config))
				{
					FindHeader(csv);

					while (csv.Read())
					{
						m_lineNumber++;
						if (csv.Context.Record.Length < 5)
						{
							ThrowParseException("Not enough fields");
						}

						string testPointReference = csv.GetField(0);
						// Rows with an empty reference, or with a reference containing a hyphen,
						// produce no pin.
						if (testPointReference.Length == 0 || testPointReference.Contains("-"))
							continue;

						var pinName = csv.GetField(m_pinNameColumn).Trim();
						var pinNum = GetPinId(csv, pinName, hasZeroBasedPinColumn);

						// For references collected in the first pass, the pin ID becomes the pin;
						// without a Pin ID column, GetPinId hands back the pin name instead. All
						// other rows use the pin name.
						var compRef = testPointReferences.Contains(testPointReference)
							? pinNum : pinName;
						var netName = GetNetName(csv);

						if (compRef.Length > 0 && netName.Length > 0)
						{
							try
							{
								// A ParseException from CreatePin is rethrown through
								// ThrowParseException so that it carries this file name and row
								// number.
								CreatePin(GetNet(netName), testPointReference, compRef);
							}
							catch (ParseException e)
							{
								ThrowParseException(e.Message);
							}
						}
					}
				}
			}
			catch (CsvHelperException e)
			{
				ThrowParseException(e.Message, e);
			}
		}

		/// <summary>
		/// Prefers the long net name and falls back to the net name when the long one is absent or
		/// blank. When both are empty it returns an empty string, and Parse then skips the row.
		/// </summary>
		string GetNetName(CsvReader csv)
		{
			var netName = "";

			if (m_longNetNameColumn >= 0)
				netName = csv.GetField(m_longNetNameColumn).Trim();

			if (netName.Length == 0 && m_netNameColumn >= 0)
				netName = csv.GetField(m_netNameColumn).Trim();

			return netName;
		}

		/// <summary>
		/// Returns pinNum unchanged when there is no Pin ID column. In a zero-based file, numeric
		/// IDs are shifted up by one, so 0 becomes 1 and 7 becomes 8, while a non-numeric ID such
		/// as A1 is returned as is.
		/// </summary>
		protected string GetPinId(CsvReader csv, string pinNum, bool zeroBased)
		{
			if (m_pinIdColumn <= 0)
				return pinNum;

			if (zeroBased)
			{
				var pinId = csv.GetField(m_pinIdColumn).Trim();
				if (!int.TryParse(pinId, out int iVal))
					return pinId;
				return (iVal + 1).ToString();
			}
			return csv.GetField(m_pinIdColumn).Trim();
		}

		/// <summary>
		/// Skips rows until one whose first two cells are exactly Drawing ref. and Pin name, then
		/// records the indices of the optional columns named in that row. Every row read, including
		/// those before the header, adds to m_lineNumber. At least one net name column is required,
		/// and without any header row the method throws at the end of the file.
		/// </summary>
		private void FindHeader(CsvReader csv)
		{
			while (csv.Read())
			{
				m_lineNumber++;
				int numFields = csv.Context.Record.Length;
				if (numFields >= 2 && csv[0] == "Drawing ref." && csv[1] == "Pin name")
				{
					for (int i = 2; i < numFields; ++i)
					{
						switch (csv[i])
						{
							case "Pin ID":
								m_pinIdColumn = i;
								break;
							case "Net name":
								m_netNameColumn = i;
								break;
							case "Long net name":
								m_longNetNameColumn = i;
								break;
						}
					}

					if (m_longNetNameColumn < 0 && m_netNameColumn < 0)
						ThrowParseException("No net name column found");

					return;
				}
			}

			ThrowParseException("Unexpected end of file: failed to find header");
		}

		/// <summary>
		/// The zero-based check runs on every row before the duplicate-reference skip, so a 0
		/// anywhere in the Pin ID column switches the whole file to zero-based IDs. A reference is
		/// added once, on the first of its rows whose pin name is a known test point name.
		/// </summary>
		protected (List<string>, bool) PreliminaryParse(IIoContext ioContext, string filename, CsvConfig config)
		{
			bool zeroBased = false;
			var testPointReferences = new List<string>();
			using (var reader = new StreamReader(ioContext.Open(filename), Encoding.UTF8))
			using (var csv = new CsvReader(reader, config))
			{
				FindHeader(csv);

				while (csv.Read())
				{
					if (m_pinIdColumn > 0 && csv.GetField(m_pinIdColumn).Trim() == "0")
					{
						zeroBased = true;
					}

					var testPointRef = csv.GetField(0).Trim();

					if (testPointReferences.Contains(testPointRef))
						continue;

					var pinName = csv.GetField(m_pinNameColumn).Trim();

					if (SpeaPinListTestPointReference.Names.ContainsKey(pinName))
						testPointReferences.Add(testPointRef);
				}
			}

			return (testPointReferences, zeroBased);
		}

		/// <summary>
		/// Always throws, with a location built from the current m_lineNumber.
		/// </summary>
		protected void ThrowParseException(string message, Exception innerException = null)
		{
			var fileLocation = new FileLocation(m_filename, m_lineNumber);
			throw new ParseException(fileLocation, message, innerException);
		}

		protected string m_filename;
		protected uint m_lineNumber;

		/// <summary>
		/// A value of -1 means the column was not found in the header row; FindHeader only assigns
		/// indices from 2 upward.
		/// </summary>
		protected int m_pinIdColumn = -1;
		protected int m_netNameColumn = -1;
		protected int m_longNetNameColumn = -1;

		protected const int m_drawingRefColumn = 0;
		protected const int m_pinNameColumn = 1;
	}
}
