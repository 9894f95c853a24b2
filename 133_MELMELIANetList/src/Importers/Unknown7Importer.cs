/*
 * Reads a sectioned netlist in which BEGIN_ lines open sections. COMPPROPS rows give BOM data per
 * component, COMPPINS rows list every pin of each component, and NETS rows list the pins on each
 * net; four other named sections are passed over. Each section parser reads up to its END_ line,
 * using LineParser to split 'first:field,field' lines. Only after the whole file is read are
 * COMPPINS pins that appear on no net added as not-connected pins, so those sections can come in
 * either order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	class Unknown7Importer : ImporterBase
	{
		public override bool IsBomCapable => true;

		private readonly LineParser m_lineParser = new LineParser();

		protected override void Parse(LineStreamReader input)
		{
			// Comment removal is off so that every line, including the ### header lines checked by
			// GetHeaderLine, reaches the section parsers as written.
			input.RemoveComments = false;
			HashSet<(string, string)> allPins = null;
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (!line.StartsWith("BEGIN_"))
					continue;

				// Drops the BEGIN_ prefix; TrimEnd with an empty array trims whitespace. For
				// unlisted names, as for the four passed-over ones, the section's lines are then
				// skipped by the StartsWith check.
				switch (line.Substring(6).TrimEnd(Array.Empty<char>()))
				{
					case "E-NETS":
					case "BUSES":
					case "GROUND":
					case "POWER":
						continue;

					case "COMPPROPS":
						this.ParseComponentProperties(input);
						break;

					case "COMPPINS":
						// If several COMPPINS sections occur, only the pin set from the last one
						// is kept.
						allPins = this.ParseComponentPins(input);
						break;

					case "NETS":
						this.ParseNets(input);
						break;
				}
			}

			if (allPins != null)
				this.AddNotConnectedPins(allPins);
		}

		private void ParseComponentProperties(LineStreamReader input)
		{
			string headerLineUnparsed = this.GetHeaderLine(input);
			var headerLine = m_lineParser.Parse(headerLineUnparsed);

			// The names are copied into bomFields now because m_lineParser reuses its list, so
			// headerLine is overwritten by the first row parsed below. Index 0 is left null, since
			// that column holds the component reference.
			BomField[] bomFields = new BomField[headerLine.Count];
			for (int i = 1; i < headerLine.Count; ++i)
			{
				bomFields[i] = GetBomField(headerLine[i]);
			}

			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (line.StartsWith("END_COMPPROPS"))
				{
					return;
				}

				var fields = m_lineParser.Parse(line);

				if (fields.Count == 0)
					continue;

				string compRef = fields[0];

				var comp = GetComponent(compRef);

				this.AddComponentBomData(comp, bomFields, fields);
			}
		}

		private void AddComponentBomData(NCComponent cpt, BomField[] bomFields, IList<string> fieldValues)
		{
			var bom = new ComponentBomData.Builder();

			// Taking the shorter length tolerates extra or missing values: a 4-field header with a
			// 3-field row stores fields 1 and 2. Empty values are not stored.
			var max = Math.Min(fieldValues.Count, bomFields.Length);
			for (int i = 1; i < max; ++i)
			{
				string val = fieldValues[i];

				if (val.Length > 0)
				{
					bom.Add(bomFields[i], val);
				}
			}

			this.BomBuilder.Add(cpt.Reference, bom.Build());
		}

		/// <summary>
		/// Maps the two known header names to built-in fields and makes a new BomField for any
		/// other name.
		/// </summary>
		private static BomField GetBomField(string header)
		{
			switch (header)
			{
				case "partNumber": return BomField.PartNumber;
				case "Value": return BomField.Value;
				default: return new BomField(header);
			}
		}

		/// <summary>
		/// Each line looks like REF(pins). The lazy first group ends at the first parenthesis, and
		/// the inside is split on commas, so U1((1:A),(2:B)) gives (U1, 1) and (U1, 2). The set
		/// drops repeated pairs.
		/// </summary>
		private HashSet<(string, string)> ParseComponentPins(LineStreamReader input)
		{
			GetHeaderLine(input);

			var allPins = new HashSet<(string, string)>();

			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (line.StartsWith("END_COMPPINS"))
				{
					break;
				}

				string compRef;
				string pins;

				(compRef, pins) = RequireMatch(line, @"^(\S+?)\((.*)\)$");

				foreach (string pin in pins.Split(','))
				{
					allPins.Add((compRef, ParsePin(pin)));
				}
			}
			return allPins;
		}

		private void ParseNets(LineStreamReader input)
		{
			GetHeaderLine(input);

			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (line.StartsWith("END_NETS"))
				{
					break;
				}

				// Trailing semicolons are removed so they do not end up in the last pin reference.
				line = line.TrimEnd(';');

				var pinList = m_lineParser.Parse(line);

				// A net line with no pin references adds nothing.
				if (pinList.Count <= 1)
				{
					continue;
				}

				string netName = pinList[0];
				var net = GetNet(netName);

				for (int i = 1; i < pinList.Count; i++)
				{
					int parenIdx = pinList[i].IndexOf('(');
					// -1 means there is no parenthesis and 0 means an empty reference, and both
					// are rejected. U1(3:IO) splits into U1 and (3:IO), which gives pin 3.
					if (parenIdx < 1)
					{
						throw new LineParseException("Invalid pin reference: '" + pinList[i] + "'");
					}
					string compRef = pinList[i].Remove(parenIdx);
					string pinInfo = pinList[i].Substring(parenIdx);

					string pin = ParsePin(pinInfo);

					CreatePin(net, compRef, pin);
				}
			}
		}

		/// <summary>
		/// Returns the header with its leading # characters and one whitespace character removed,
		/// so ### REF:a,b becomes REF:a,b.
		/// </summary>
		private string GetHeaderLine(LineStreamReader input)
		{
			string line = input.ReadLine();
			if (line?.StartsWith("###") != true)
			{
				throw new LineParseException(input, "Expecting a header line");
			}

			return Regex.Replace(line, @"^#*\s", "");
		}

		/// <summary>
		/// The pin is the text up to the first colon inside the parentheses: (12:GND) gives 12.
		/// </summary>
		private string ParsePin(string pinInfo)
		{
			Match m = RequireMatch(pinInfo, @"^\((\S+?):.*\)$");
			return m.Groups[1].Value;
		}

		/// <summary>
		/// Removes from the set every pin already on some net. What remains is attached to its
		/// component as not connected.
		/// </summary>
		private void AddNotConnectedPins(HashSet<(string, string)> allPins)
		{
			foreach (var net in Board.Nets)
			{
				foreach (var pin in net.AllConnectedPins)
				{
					allPins.Remove((pin.Component.Reference, pin.PinNum));
				}
			}

			foreach (var (compRef, pinNum) in allPins)
			{
				var comp = GetComponent(compRef);

				comp.AddNotConnectedPin(new NCPin(pinNum));
			}
		}

		/// <summary>
		/// Splits a line into the text before the first colon, which must be non-empty, followed by
		/// comma-separated fields. A field opening with a quote runs to the next quote, so it may
		/// hold commas; an unclosed quote takes the rest of the line. After each field the next
		/// character must be a comma. For example, N1:'a,b',c gives N1, a,b and c. An empty field
		/// between two commas is kept, but a trailing comma adds nothing.
		/// </summary>
		internal class LineParser
		{
			public IList<string> Parse(string line)
			{
				// The same list is returned on every call, so a result is valid only until the
				// next Parse.
				_fields.Clear();
				_fields.AddRange(iter());

				return _fields;

				IEnumerable<string> iter()
				{
					int i = line.IndexOf(':');
					if (i <= 0)
					{
						throw new LineParseException("Unexpected line: \"" + line + "\"");
					}

					yield return line.Substring(0, i);

					// i starts just past the colon, and each branch leaves i on the character
					// after the field it returned.
					for (i = i + 1; i < line.Length; )
					{
						if (line[i] == '\'')
						{
							i = i + 1;
							int t = line.IndexOf('\'', i);
							if (t < 0)
							{
								yield return line.Substring(i);
								i = line.Length;
							}
							else
							{
								yield return line.Substring(i, t - i);
								i = t + 1;
							}
						}
						else
						{
							int t = line.IndexOf(',', i);
							if (t < 0)
							{
								yield return line.Substring(i);
								i = line.Length;
							}
							else
							{
								yield return line.Substring(i, t - i);
								i = t;
							}
						}

						if (i < line.Length)
						{
							if (line[i] != ',')
							{
								throw new LineParseException("Unexpected comma in line: \"" + line + "\"");
							}
							++i;
						}
					}
				}
			}

			private readonly List<string> _fields = new List<string>();
		}
	}
}
