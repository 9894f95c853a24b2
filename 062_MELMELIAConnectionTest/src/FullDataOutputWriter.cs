/*
 * Writes one connection-test run to a CSV file and reads such files back into display tables. The
 * writer puts out a version record first. Then, for each mode that ran, it writes a header line
 * and one record per net: display name, encoded net link, failing test numbers, pin labels, and
 * for every test its number plus a write/read field pair per pin. Test numbers run through the
 * main tests, then fault-analysis tests, then ICT tests, with the counts taken from
 * GetOutputNumTests. ReadFullConnTestDataFile depends on that exact layout, turning each pin into
 * a table column of "W R" strings, so writer and reader must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.IO;
using System.IO;
using CsvHelper;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using MELMELIA.Collections;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using MELMELIA.NetClasses;
using System.Security;
using System.Text;

namespace MELMELIA.ConnectionTest
{
	public class FullDataOutputWriter
	{
		/// <summary>
		/// The reader accepts files whose version is at most ConnTestFullOutputFileVersion, and
		/// reads versions below 2 in legacy mode without the net link field.
		/// </summary>
		public const string ConnTestFullOutputFileVersionText = "ConnTestFullOutputFileVersionText";
		public const int ConnTestFullOutputFileVersion = 2;

		private ConnTestCommon m_core;
		private IctTester m_ictTester;
		private FaultAnalyser m_faultAnalyser;
		private LogicFaultAnalyser m_logicAnalyser;

		/// <summary>
		/// Holds the written path only after the whole file was written, and null after a caught
		/// IO, access or security failure, which tells callers no full output is available.
		/// </summary>
		private string m_outputFileName;

		public string FullOutputFileName => m_outputFileName;

		public FullDataOutputWriter(ConnTest connTestObject)
		{
			m_core = connTestObject;
			m_ictTester = connTestObject.IctTest;
			m_faultAnalyser = connTestObject.FaultAnalysis;
			m_logicAnalyser = connTestObject.LogicAnalysis;
		}

		public void OutputFullConnTestDataToFile()
		{
			string fileName;

			// Name the full output file: if SN is available, use it
			var hwif = m_core.Chain.Hwif;

			if (hwif != null)
			{
				fileName = hwif.SerialNumber.ToString() + "_" + DateTime.Now.Ticks.ToString();
			}
			else
			{
				// if SN is not available, use the current date and time.  Next best thing.
				fileName = DateTime.Now.Ticks.ToString();
			}

			// save it in the output dir already provided
			var filePath = Path.Combine(m_core.FullOutputDir, fileName);

			try
			{
				using (var streamWriter = new StreamWriter(filePath))
				using (var csv = new CsvWriter(streamWriter, CsvConfig.Default))
				{
					// Write version string first so we can check compatiblity looking at data later
					csv.WriteField(ConnTestFullOutputFileVersionText);
					// The reader checks this record: with no such record it assumes version 1, and
					// a number above its own makes it show a message instead of data.
					csv.WriteField(ConnTestFullOutputFileVersion);

					csv.NextRecord();

					// Write DC test data
					csv.WriteField("DC test data:");
					csv.NextRecord();

					OutputTestValues(csv, CTMode.DCNonDotX);

					// Write Ac test data if applicable
					if (m_core.DoDot6Test)
					{
						csv.WriteField("AC test data:");
						csv.NextRecord();

						OutputTestValues(csv, CTMode.ACDot6);
					}

					// Write Logic test data if applicable
					if (m_core.DoLogicTest)
					{
						// A logic phase section is written only if it ran main tests or has ICT
						// tests; with a null ICT tester the lifted comparison is false, so only
						// the main count decides.
						if (m_core.ActualNumTests[(int)CTMode.LogicIndependent] > 0 || m_ictTester?.NumIctIndependentLogicTests > 0)
						{
							csv.WriteField("Logic test data (phase 1):");
							csv.NextRecord();

							OutputTestValues(csv, CTMode.LogicIndependent);
						}

						if (m_core.ActualNumTests[(int)CTMode.LogicLinked] > 0 || m_ictTester?.NumIctLinkedLogicTests > 0)
						{
							csv.WriteField("Logic test data (phase 2):");
							csv.NextRecord();

							OutputTestValues(csv, CTMode.LogicLinked);
						}
					}
				}
			}
			catch (IOException)
			{
				// io issues are not fatal in this context
				// the user will be notified it is not available on a pastconntest
				m_outputFileName = null;
				return;
			}
			catch (UnauthorizedAccessException)
			{
				// io issues are not fatal in this context
				// the user will be notified it is not available on a pastconntest
				m_outputFileName = null;
				return;
			}
			catch (SecurityException)
			{
				// io issues are not fatal in this context
				// the user will be notified it is not available on a pastconntest
				m_outputFileName = null;
				return;
			}

			// Reached only when the using blocks closed without one of the caught exceptions.
			m_outputFileName = filePath;
		}

		/// <summary>
		/// Writes exactly two fields for one analysis or ICT step: the driven level as the High or
		/// Low character, or '-' when not driven, then the read character, or '-' when the pin
		/// cannot be read. The fixed pair keeps every pin at two fields per row, which the reader's
		/// column arithmetic needs.
		/// </summary>
		internal void WriteDataValToCsv(CsvWriter csv, CTStepData data, bool pinIsInputReady)
		{
			if (data.DrivenVal == CTNetDrive.DriveHigh)
			{
				csv.WriteField($"{(char)CTNetVal.High}");
			}
			else if (data.DrivenVal == CTNetDrive.DriveLow)
			{
				csv.WriteField($"{(char)CTNetVal.Low}");
			}
			else
			{
				csv.WriteField("-");
			}

			if (pinIsInputReady)
			{
				csv.WriteField($"{(char)data.ReadVal}");
			}
			else
			{
				csv.WriteField("-");
			}
		}

		/// <summary>
		/// Writes one CSV record per reportable net for the given mode, with rows running from main
		/// tests into analysis and then ICT tests so that each row's number equals its test number.
		/// Example: 2 pins and 3 main tests with no extra tests gives 3 prefix fields + 2 labels +
		/// 3 × (1 + 4) = 20 fields.
		/// </summary>
		internal void OutputTestValues(CsvWriter csv, CTMode mode)
		{
			var outputNets = new List<RTNetBase>();
			var numTestsMainPhase = m_core.ActualNumTests[(int)mode];
			int numTestsExt = 0;
			int numIctBasicTests = 0;
			
			if (mode == CTMode.ACDot6)
			{
				outputNets.AddRange(m_core.AllActiveNetsInDot6Tests);
			}
			else
			{
				outputNets.AddRange(m_core.AllActiveNets);
			}

			// TrstConstNets are added in every mode, and the sort fixes the order in which nets
			// appear in the file and so in the table columns.
			outputNets.AddRange(m_core.TrstConstNets);

			outputNets.Sort(NetComparer.Instance);

			GetOutputNumTests(mode, out numTestsExt, out numIctBasicTests);

			foreach (var net in outputNets)
			{
				var info = net.ConnTest[mode];


				// Floating nets and nets with no data for this mode are left out; power and ground
				// nets appear only when they carry an error.
				if (net.Category != NetCategory.Floating && info != null)
				{
					if (!net.IsPowerGround || info.Error != CTErrorType.NoError)
					{
						var pins = new List<IActivePin>();

						foreach (var pin in info.ActivePins)
						{
							// Pins that are neither output nor input ready have nothing to report
							// and get no column.
							if (pin.IsOutputReady || pin.IsInputReady)
							{
								pins.Add(pin);
							}
						}

						if (pins.Count != 0)
						{
							csv.WriteField(net.DisplayName);
							csv.WriteField(OutputHtml.EncodeNetLinkUrl(net.RTNetLink));
							// The error tests go before the pin data so the reader finds them at a
							// fixed index.
							csv.WriteField(GetErrorTestsOutputString(info, mode, numTestsMainPhase));

							foreach (var pin in pins)
							{
								string bracketedName = string.IsNullOrEmpty(pin.Name) ? string.Empty : $" ({pin.Name})";
								string pinLbl = $"{pin.GetDisplayNameForConnTestDetails()}{bracketedName}";
								csv.WriteField(pinLbl);
							}

							// basic test values
							for (int i = 0; i < numTestsMainPhase; ++i)
							{
								// The first test number written is 0, which the reader uses to
								// find where the pin labels end.
								csv.WriteField(i);

								foreach (var pin in pins)
								{
									var pinInfo = pin.ConnTest[mode];

									if (pin.IsOutputReady)
									{
										csv.WriteField($"{(char)pinInfo.Write[i]}");
									}
									else
									{
										csv.WriteField("-");
									}

									// A self-monitoring output's read value is shown even when the
									// pin is not input ready.
									if (pin.IsInputReady || (pin.IsOutputReady && pin.IsSelfMonitoringOutput))
									{
										csv.WriteField($"{(char)pinInfo.Read[i]}");
									}
									else
									{
										csv.WriteField("-");
									}
								}
							}

							// fault analysis test values
							int testNo;
							// Analysis rows are numbered on from the main tests, while
							// AnalysisData is keyed from 0, hence the subtraction.
							for (testNo = numTestsMainPhase; testNo < numTestsMainPhase + numTestsExt; testNo++)
							{
								csv.WriteField(testNo);

								foreach (var pin in pins)
								{
									var pinInfo = pin.ConnTest[mode];

									if (pinInfo.AnalysisData.TryGetValue(testNo - numTestsMainPhase, out var stepData))
									{
										WriteDataValToCsv(csv, stepData, pin.IsInputReady || (pin.IsSelfMonitoringOutput && pin.IsOutputReady));
									}
									else
									{
										// A pin with no step for this test still gets two
										// placeholders so every row keeps the same width.
										csv.WriteField("-");
										csv.WriteField("-");
									}
								}
							}

							// ICT test values
							for (; testNo < numTestsMainPhase + numTestsExt + numIctBasicTests; testNo++)
							{
								csv.WriteField(testNo);

								foreach (var pin in pins)
								{
									var pinInfo = pin.ConnTest[mode];

									// ICT data is keyed from 0 after the main and analysis tests;
									// for example, with 8 main and 3 analysis tests, row 12 reads
									// ICT step 1.
									if (pinInfo.IctTestData.TryGetValue(testNo - (numTestsMainPhase + numTestsExt), out var stepData))
									{
										WriteDataValToCsv(csv, stepData, pin.IsInputReady || (pin.IsSelfMonitoringOutput && pin.IsOutputReady));
									}
									else
									{
										csv.WriteField("-");
										csv.WriteField("-");
									}
								}
							}

							// Ends the net's record, so all tests of a net share one CSV line.
							csv.NextRecord();
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the analysis and ICT test counts for a mode; ICT counts are 0 without an ICT
		/// tester and always 0 for ACDot6. Any other mode throws ConnTestSetupException.
		/// </summary>
		internal void GetOutputNumTests(CTMode mode, out int numAnalysisTests, out int numIctTests)
		{
			switch (mode)
			{
			case CTMode.DCNonDotX:			numAnalysisTests = m_faultAnalyser.TotalDot1AnalysisTests;
											numIctTests = m_ictTester?.NumIctBasicTests ?? 0;
											break;
			case CTMode.ACDot6:				numAnalysisTests = m_faultAnalyser.TotalDot6AnalysisTests;
											numIctTests = 0;
											break;
			case CTMode.LogicIndependent:	numAnalysisTests = m_logicAnalyser.TotalIndependentLogicAnalysisTests;
											numIctTests = m_ictTester?.NumIctIndependentLogicTests ?? 0;
											break;
			case CTMode.LogicLinked:		numAnalysisTests = m_logicAnalyser.TotalLinkedLogicAnalysisTests;
											numIctTests = m_ictTester?.NumIctLinkedLogicTests ?? 0;
											break;
			default:						throw new ConnTestSetupException("Called OutputTestValues with unexpected CTMode value set");
			}
		}

		/// <summary>
		/// Builds the space-separated failing test numbers for a net, numbered the same way as the
		/// written rows; numTests is the main test count.
		/// </summary>
		internal string GetErrorTestsOutputString(CTNetInfo info, CTMode mode, int numTests)
		{
			var stb = new StringBuilder();
			bool first = true;
			var numTestsToDetect = numTests;
			var errTestsForFault = new SortedSet<int>();
			int numTestsMainPhase = 0;
			int numIctTests = 0;

			// The first out value is the analysis test count, used below as the offset for ICT
			// test numbers.
			GetOutputNumTests(mode, out numTestsMainPhase, out numIctTests);

			// display test numbers if it's faulty
			if (info.Error != CTErrorType.NoError)
			{
				if (mode == CTMode.DCNonDotX || mode == CTMode.ACDot6)
				{
					// For DC and AC, ErrorTests holds one entry per group of four main tests, and
					// each faulty group is listed as all four numbers. Example: numTests 12 with
					// ErrorTests[1] faulty gives "4 5 6 7".
					numTestsToDetect = numTests / 4;
				}

				for (int testNo = 0; testNo < numTestsToDetect; testNo++)
				{
					if (info.ErrorTests[testNo] != CTErrorType.NoError)
					{
						int mul = 1;

						if (mode == CTMode.DCNonDotX || mode == CTMode.ACDot6)
						{
							mul = 4;
						}

						for (int off = 0; off < mul; off++)
						{
							if (first)
							{
								first = false;
							}
							else
							{
								stb.Append(" ");
							}

							stb.Append((mul * testNo + off).ToString());
						}
					}
				}

				// only if shorted or open circuit is it required to print test info
				if ((info.Error & CTErrorType.Short) != 0 || (info.Error == CTErrorType.Ignore))
				{
					// Analysis steps count only for shorts or Ignore, and only while the fault is
					// not disproven; their number is offset by numTests to match their row.
					foreach (var pin in info.ActivePins)
					{
						for (int i = 0; i < numTestsMainPhase; i++)
						{
							pin.ConnTest[mode].AnalysisData.TryGetValue(i, out var stepData);

							if (stepData != null && !stepData.FaultDisproven)
							{
								errTestsForFault.Add(numTests + stepData.TestNo);
							}
						}
					}
				}
			}
			// ICT steps are checked whatever the net's error state, looked up on each pin's net,
			// and offset past the main and analysis tests.
			foreach (var pin in info.ActivePins)
			{
				for (int i = 0; i < numIctTests; i++)
				{
					((RTNetBase)pin.Net).ConnTest[mode].IctTestData.TryGetValue(i, out var stepData);

					if (stepData != null && !stepData.FaultDisproven)
					{
						errTestsForFault.Add(numTests + numTestsMainPhase + stepData.TestNo);
					}
				}
			}

			// The SortedSet drops duplicates coming from several pins and sorts the numbers; the
			// leading spaces give empty tokens, which the reader's TryParse skips.
			if (errTestsForFault.Count > 0)
			{
				stb.Append(" ");
				stb.Append(errTestsForFault.StringJoin(" "));
			}

			return stb.ToString();
		}

		/// <summary>
		/// Parses a file written by OutputFullConnTestDataToFile into one table per CTMode, indexed
		/// by the mode's integer value; modes absent from the file stay null. Column 0 holds row
		/// labels, and every other column is one pin of one net, with rows for net name, pin label,
		/// "W R", then one "W R" value per test. An unknown section header throws IOException.
		/// </summary>
		public static CTFullOutputTable[] ReadFullConnTestDataFile(string fileName)
		{
			var returnArray = new CTFullOutputTable[(int)CTMode.LogicLinked + 1];

			var currentTable = new CTFullOutputTable();

			using (var streamReader = new StreamReader(fileName))
			using (var csv = new CsvParser(streamReader, CsvConfig.Default))
			{
				CTMode mode = CTMode.DCNonDotX;
				var currLine = csv.Read();
				int currCol = 0;
				bool tableCreated = false;
				int fileVer = 1;

				// Without a version record the file is taken as version 1, and its first line is
				// parsed as data.
				if (currLine.Length == 2 && currLine[0] == ConnTestFullOutputFileVersionText)
				{
					// If there's a version number, we need to check it's not too recent
					bool success = int.TryParse(currLine[1], out fileVer);

					// A non-numeric or newer version yields only a DC table holding a single
					// message cell.
					if (!success || fileVer > ConnTestFullOutputFileVersion)
					{
						currentTable = new CTFullOutputTable();
						returnArray[(int)mode] = currentTable;
						currentTable.AddColumn();

						currentTable.SetMinRows(1);
						currentTable[0, 0] = "The connection test output cannot be displayed because it was recorded in a more recent version of MELMELIA.";

						return returnArray;
					}
					
					currLine = csv.Read();
				}

				// v1.5 output files do not have the net links column
				bool legacyMode = fileVer < 2;

				// A line of one field, or of two with the second null, is a section header; other
				// non-empty lines are net records, and empty lines are skipped.
				while (currLine != null)
				{
					// header
					if (currLine.Length == 1 || (currLine.Length == 2 && currLine[1] == null))
					{
						if (currLine[0] == "DC test data:")
						{
							mode = CTMode.DCNonDotX;
						}
						else if (currLine[0] == "AC test data:")
						{
							mode = CTMode.ACDot6;
						}
						else if (currLine[0] == "Logic test data (phase 1):")
						{
							mode = CTMode.LogicIndependent;
						}
						else if (currLine[0] == "Logic test data (phase 2):")
						{
							mode = CTMode.LogicLinked;
						}
						else
						{
							throw new IOException($"Invalid data: unexpected mode: {currLine[0]}");
						}

						// Each header starts a fresh table for its mode, so a repeated header
						// replaces the earlier table.
						currentTable = new CTFullOutputTable();
						returnArray[(int)mode] = currentTable;
						currCol = 0;
						tableCreated = false;
					}
					// net name + error tests
					else if (currLine.Length != 0)
					{
						var netName = currLine[0];
						var netLink = string.Empty;
						string[] errTests;
						if (legacyMode)
						{
							errTests = currLine[1].Split(' ');
						}
						else
						{
							netLink = currLine[1];
							errTests = currLine[2].Split(' ');
						}

						var errTestsList = new List<int>();

						// The first net of a table adds column 0, kept for the row labels set
						// after parsing, so pin columns start at 1.
						if (!tableCreated)
						{
							currentTable.AddColumn();
							tableCreated = true;
							currCol++;
						}

						foreach (var i in errTests)
						{
							if (int.TryParse(i, out var val))
							{
								errTestsList.Add(val);
							}
						}

						// find out how many columns of data there are for this net,
						// i.e. how many IC package pins it is on
						int pinDataStartIdx = legacyMode ? 2 : 3;

						// Advances past the pin labels to the first field equal to "0", the first
						// test number. Example: a non-legacy record with 2 pins stops at index 5,
						// giving 2 extra columns.
						for (; currLine.Length > pinDataStartIdx && currLine[pinDataStartIdx] != "0"; pinDataStartIdx++)
						{ }

						// all data is placed in 2 columns per pin + left column
						int extraColCount = legacyMode ? (pinDataStartIdx - 2) : (pinDataStartIdx - 3);

						for (int i = 0; i < extraColCount; i++)
						{
							currentTable.AddColumn();

							// The fields after the prefix and labels form rows of one test number
							// plus two fields per pin. Example: 20 fields and 2 pins give (20 - 3
							// - 2) / 5 = 3 test rows, so at least 6 table rows.
							int testArrayColNum = currLine.Length - (legacyMode ? 2 : 3) - extraColCount;
							// because of how tests data are placed, i.e. 2 columns next to each other,
							// there are one less than
							// TotalArraysColNum/2 tests
							int testArrayRowCount = (testArrayColNum / (1 + 2 * extraColCount));

							// header, netname, errtests + test number values
							currentTable.SetMinRows(testArrayRowCount + 3);

							currentTable[0, currCol + i] = netName;
							currentTable[1, currCol + i] = legacyMode ? currLine[2 + i] : currLine[3 + i];
							currentTable[2, currCol + i] = "W R";

							currentTable.SetErrorTests(currCol + i, errTestsList);
						}

						int testArrayStartIdx = pinDataStartIdx;
						int rowNum = 3;

						// test values
						while (testArrayStartIdx < currLine.Length)
						{
							for (int i = 0; i < extraColCount; i++)
							{
								// Skips the test number at testArrayStartIdx and joins this pin's
								// write and read fields.
								var str = currLine[testArrayStartIdx + 2 * i + 1] + " " + currLine[testArrayStartIdx + 2 * i + 2];
								currentTable[rowNum, currCol + i] = str;
							}

							testArrayStartIdx += 2 * extraColCount + 1;
							rowNum += 1;
						}

						for (int i = 0; i < extraColCount; i++)
						{
							currentTable.SetNetLinkString(currCol + i, netLink);
						}

						currCol += extraColCount;
					}
					currLine = csv.Read();
				}

				// Fills column 0 of each non-empty table with three label rows, then test numbers
				// from 0.
				foreach (var table in returnArray)
				{
					if (table != null && table.NumRows > 0)
					{
						table[0, 0] = "Net";
						table[1, 0] = "Pin";
						table[2, 0] = "";

						for (int i = 3; i < table.NumRows; i++)
						{
							table[i, 0] = (i - 3).ToString();
						}
					}
				}
			}

			return returnArray;
		}
	}
}
