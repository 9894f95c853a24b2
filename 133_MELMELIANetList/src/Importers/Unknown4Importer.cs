/*
 * Reads a netlist made of blocks. Each block is a 'Net name' line followed by lines of tokens
 * separated by spaces or dots, and it ends at a blank line or the end of the file. Tokens from all
 * lines of a block are collected, and ProcessNet pairs them as component and pin.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	class Unknown4Importer : ImporterBase
	{
		protected override void Parse(LineStreamReader input)
		{
			char[] listwhitespace = { ' ', '.' };
			string line;

			NCNet curNet = null;
			List<string> pinList = new List<string>();

			// Blank lines have to be seen here, since they end a net block.
			input.SkipBlankLines = false;

			while ((line = input.ReadLine()) != null)
			{
				if (line.Length == 0)
				{
					if (curNet != null)
					{
						ProcessNet(input, curNet, pinList);
						pinList.Clear();
						// Clearing the net means further blank lines do nothing, and pin lines
						// before the next Net line throw.
						curNet = null;
					}
				}
				else if (line.StartsWith("Net ", StringComparison.Ordinal))
				{
					Match m = RequireMatch(line, @"^Net\s+(\S+)");

					curNet = GetNet(m.Groups[1].Value);
				}
				else
				{
					if (curNet == null)
						throw new NetListImportException(input);

					string[] list = line.Split(listwhitespace, StringSplitOptions.RemoveEmptyEntries);
					pinList.AddRange(list);
				}
			}

			// Flushes the last block when the file does not end with a blank line.
			if (curNet != null)
				ProcessNet(input, curNet, pinList);
		}

		void ProcessNet(MELMELIA.IO.LineStreamReader input, NCNet curNet, List<string> pinList)
		{
			if (pinList.Count % 2 != 0)
			{
				throw new NetListImportException(input, "Odd number of items in pin list");
			}

			// Tokens pair in order, so U1.3 R2.1 gives [U1, 3, R2, 1] and the pins U1 3 and R2 1.
			for (int i = 0; i < pinList.Count; i += 2)
			{
				CreatePin(curNet, pinList[i], pinList[i + 1]);
			}
		}
	}
}
