using PCBI.Automation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Parses netlists in the ODB++ format.
	/// </summary>
	internal class OdbPlusPlusImporter : NetListParserBase
	{
		private static readonly string[] IgnoreNets = new[] { "$NONE$", "~Unused_Pins~" };
		/// <summary>
		/// Anchored and escaped, so "$" is literal and only whole names match: "$NONE$" is ignored,
		/// "$NONE$1" is kept.
		/// </summary>
		private static readonly Regex m_ignoreNets = CreateIgnoreNetsRegex();


		#region INetListParser Members

		public override string FormatDescription
		{
			get { return "ODB++"; }
		}

		public override bool IsBomCapable
		{
			get { return true; }
		}

		public override void Parse(IIoContext ioContext, string filename, NCBoard board)
		{
			base.Parse(ioContext, filename, board);

			try
			{
				string fullPath = ioContext.GetFullPath(filename);
				// Disposing removes any extracted temp directory after ParseDirectory has closed
				// its window.
				using (ExtractedOdb odb = ExtractedOdb.Create(fullPath))
				{
					ParseDirectory(odb.DestDirectory);
				}
			}
			catch (ParseException)
			{
				// ParseExceptions pass through unchanged; anything else is logged and wrapped
				// below.
				throw;
			}
			catch (Exception exc)
			{
				OutputSource.Log.Write(exc.ToString());
				throw new ParseException("Internal error during ODB++ import", exc);
			}
		}

		#endregion

		private void ParseDirectory(string dirName)
		{
			// Cleared first so a failed window creation reports only this attempt's errors.
			IAutomation.ResetErrorLog();
			IPCBIWindow pcbiWindow = IAutomation.CreateNewPCBIWindow(false, false);
			if (pcbiWindow == null)
			{
				throw new ParseException("Failed to load ODB++ job: " + IAutomation.GetErrorLog());
			}
			
			try
			{
				// Load the ODB++ job
				if (pcbiWindow.LoadODBJob(dirName) == false)
				{
					throw new ParseException("Failed to load ODB++ job");
				}

				// Acquire the matrix
				IMatrix matrix = pcbiWindow.GetMatrix();
				if (matrix == null)
				{
					throw new ParseException("No netlist information found");
				}

				// Get relevant CAD data. There should be one step, otherwise more than one step has been marked 
				// as the root which should be an error. There needn't be more than one root step.
				IStep step = null;
				List<IStep> steps = pcbiWindow.GetStepList();
				// With several steps exactly one should be the root; two or more roots is an
				// error.
				if (steps.Count > 1)
				{
					if (steps.Count(s => s.IsRootStep) > 1)
					{
						throw new ParseException("Unable to determine which step to use. At least 2 are marked as being the root step");
					}

					step = steps.First(s => s.IsRootStep);
				}
				else if (steps.Count == 1)
				{
					step = steps.First();
				}
				else
				{
					throw new ParseException("No netlist information found");
				}

                List<INet> nets = step.GetNets();
				if (nets.Count == 0)
				{
					throw new ParseException("No nets found");
				}

				foreach (INet net in nets)
				{
				    foreach (INetObject no in net.ComponentList)
				    {
				        ICMPObject component = no.ICMP;
				        if (!string.IsNullOrWhiteSpace(component.Ref))
				        {
				            // Check if the component has a part name.
				            string part = component.PartName ?? string.Empty;
                            
                            // Check all attributes to see if one of them holds the value "VALUE".
                            string value = component.GetComponentAttributes().FirstOrDefault(a => a.StartsWith("VALUE"));
				            if (value != null)
				            {
                                // Remove all other irrelevant attribute text that may be present.
                                int first = value.IndexOf('\'');
                                if (first != -1)
                                {
                                    ++first;
                                }
                                int second = -1;
                                // A quote in the last position leaves first equal to Length, so no
                                // search is made and the value becomes empty.
                                if (first != -1 && first < value.Length)
                                {
                                    second = value.IndexOf('\'', first);
                                }
                                if (first != -1 && second != -1)
                                {
                                    value = value.Substring(first, second - first);
                                }
                                else
                                {
                                    value = string.Empty;
                                }
                            }
                            else
                            {
                                value = string.Empty;
                            }

                            // Create the component.
                            NCComponent testComponent = GetComponent(component.Ref, part, value);
                            
							// Get the netname, ignoring any that are "unused" pins.
							string name = net.NetName;
							if (!String.IsNullOrWhiteSpace(name) && !m_ignoreNets.IsMatch(name))
							{
								NCNet currentNet = GetNet(name);

                                // Add any pins to the current net.
                                string pin = no.GetLabel(INetObject.PinLabelTyp.PinLabelTyp_Name);

                                try
								{
                                    // Pins without a name label are not added.
                                    if (!string.IsNullOrWhiteSpace(pin))
                                    {
                                        CreatePin(currentNet, testComponent, pin);
                                    }
								}
								catch (ParseException exc)
								{
									// Attaches the job directory as the location, so the wrapper
									// does not replace it with the input filename.
									throw new ParseException(new FileLocation(dirName), exc.Message);
								}
							}
						}
					}
				}
			}
			finally
			{
				// Runs on every path, including a failed job load.
				IAutomation.ClosePCBIWindow(pcbiWindow);
			}
		}

		/// <summary>
		/// Returns a regex for all the nets that should be ignored.
		/// </summary>
		/// <returns></returns>
		private static Regex CreateIgnoreNetsRegex()
		{
			IEnumerable<string> escapedNames = IgnoreNets.Select(n => Regex.Escape(n));
			var regex = new Regex(string.Format(@"^(?:{0})$", escapedNames.StringJoin("|")), RegexOptions.Compiled);
			return regex;
		}
	}
}
