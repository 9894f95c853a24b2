/*
 * Builds the plain-text report for one connection test error. The constructor splits the debug
 * level into a verbosity and a fixture-reduction flag. OutputToString expands bracket tokens in
 * the error text, can list each net's contents, and appends a table of write and read characters
 * per test. The AppendValues overloads write that table into the shared m_buf, which
 * OutputToString recreates on each call, so they can only run from inside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Collections;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using R = MELMELIA.Runtime.Properties.Resources;

namespace MELMELIA.ConnectionTest
{
    public class CTTextFormatter
    {
        private readonly CTErrorReport m_error;
        private readonly CTDebugLevel m_verbosity;
        private readonly bool m_reduceTestFixtureData;

        private StringBuilder m_buf;

		public CTTextFormatter(CTErrorReport error, CTDebugLevel outputLevel)
		{
			m_error = error;
			m_verbosity = outputLevel.Verbosity();
			// Tested as its own bit, apart from Verbosity, so fixture reduction can be combined
			// with any verbosity.
			m_reduceTestFixtureData = (outputLevel & CTDebugLevel.ReduceTestFixtureData) != 0;
		}

        public string OutputToString()
        {
            // At ErrorCount verbosity no text is produced, not even the error message.
            if (m_verbosity == CTDebugLevel.ErrorCount)
            {
                return string.Empty;
            }
            
            // Names are sorted by display name and AC-coupled nets are marked, giving for example
            // "N1, N2 (AC-coupled net)".
            var netNames = m_error.Nets.OrderBy(x => x.DisplayName).Select(x => x is RTCoupledNet ? x.DisplayName + " (AC-coupled net)" : x.DisplayName);
            var netNameList = netNames.StringJoin(", ");

            // Each [token] in the error text is replaced. "nets" becomes the joined net list,
            // "possopen" becomes the possibly-open net's name, and anything else becomes its text
            // after the first colon, so "[pin:U1.3]" becomes "U1.3". A colon at position 0 keeps
            // the whole token, so "[:x]" becomes ":x".
            MatchEvaluator replacer = match =>
            {
                var matchString = match.Groups[1].Value;
                if (matchString == "nets")
                    return netNameList;
                if (matchString == "possopen")
                    return m_error.PossOpenNet.DisplayName;

                var colonPos = matchString.IndexOf(':');
                return colonPos > 0 ? matchString.Substring(colonPos + 1) : matchString;
            };

            m_buf = new StringBuilder();

            // The lazy pattern stops at the first closing bracket, so "[a] and [b]" gives two
            // matches rather than one.
            var errString = Regex.Replace(m_error.Text, @"\[(.*?)\]", replacer);
            m_buf.Append(errString);
            m_buf.Append("\n\n");

            // Verbosity 0 shows both the pin listing and the read/write table.
            if (m_verbosity == CTDebugLevel.ListPins || m_verbosity == 0)
            {
                var nets = m_error.Nets.OrderBy(x => x.DisplayName);
                foreach (var net in nets)
                {
                    m_buf.AppendFormat("\tNet {0} contains:\n", net.DisplayName);

                    // Pin types are shown only for Open errors.
                    var formatter = new PlainTextNetFormatter { DisplayPinType = (m_error.ErrorType == CTErrorType.Open) };
                    m_buf.Append(formatter.Format(net, m_reduceTestFixtureData)).Append('\n');
                }
            }

            if (m_verbosity == CTDebugLevel.ReadWrite || m_verbosity == 0)
            {
                switch (m_error.ErrorReportMode)
                {
                    case CTMode.AC:
                        m_buf.Append("\n\t" + R.DisplayAcData + "\n");
                        break;
                    case CTMode.LogicIndependent:
                        m_buf.Append("\n\t" + R.DisplayIndependentLogicData + "\n");
                        break;
                    case CTMode.LogicLinked:
                        m_buf.Append("\n\t" + R.DisplayLinkedLogicData + "\n");
                        break;
                }

                // Net values take precedence; pin values are used only when no net values exist.
                if (m_error.NetRWValues != null)
                {
                    AppendValues(m_error.NetRWValues,
                                 net => net is RTCoupledNet ? net.DisplayName + "[AC]" : net.DisplayName,
                                 m_error.RelatedLogicBlockRWValues,
                                 m_error.RelatedTerminationRWValues);
                }
                else if (m_error.PinRWValues != null)
                {
                    AppendValues(m_error.PinRWValues, pin => pin.GetDisplayNameForConnTestDetails(),
                                 m_error.RelatedLogicBlockRWValues,
                                 m_error.RelatedTerminationRWValues);
                }
                else
                    m_buf.Append("No error data found");
            }
            m_buf.Append('\n');

            return m_buf.ToString();
        }

        /// <summary>
        /// Writes a simple table with one W R column pair per key. Row i takes its test number from
        /// the first list, and rows whose index is in ErrorTests get a "*". It indexes the lists
        /// directly, so every list needs at least NumTests entries.
        /// </summary>
        private void AppendValues<T>(Dictionary<T, List<RWVal>> values, System.Func<T, string> nameSelector)
        {
            var names = values.Keys.Select(x => nameSelector(x));

            m_buf.Append("\t\t");
            m_buf.Append(String.Join("\t", names.ToArray()));
            m_buf.Append("\n\t");
            for (int i = 0; i < values.Count; i++)
            {
                m_buf.Append("\tW R");
            }
            m_buf.Append('\n');

            for (int i = 0; i < m_error.NumTests; i++)
            {
                m_buf.AppendFormat("\t{0}", values.Select(x => x.Value[i].TestNo).First());
                foreach (var v in values.Select(x => x.Value[i]))
                {
                    m_buf.AppendFormat("\t{0} {1}", v.W, v.R);
                }

                if (m_error.ErrorTests.Contains(i))
                {
                    m_buf.Append("\t*");
                }

                m_buf.Append('\n');
            }
            m_buf.Append("\n");
        }

        /// <summary>
        /// Adds logic-block and termination columns after the main ones, with an extra tab before
        /// each group so the header, the W R line and the data rows stay aligned. When both groups
        /// are null it defers to the simple table. Unlike that overload, lists that are too short
        /// print "?" instead of throwing.
        /// </summary>
        private void AppendValues<T>(Dictionary<T, List<RWVal>> values, System.Func<T, string> nameSelector,
                                     CTErrorReport.GroupedRWVals<RTLogicBlockNode> relatedLogicBlocks,
                                     CTErrorReport.GroupedRWVals<RTNetBase> relatedTerminations)
        {
            if (relatedLogicBlocks == null && relatedTerminations == null)
            {
                AppendValues(values, nameSelector);
                return;
            }
            var names = values.Keys.Select(x => nameSelector(x));

            m_buf.Append("\t\t");
            m_buf.Append(String.Join("\t", names.ToArray()));
            int logicCount = 0;
            int termCount = 0;
            if (relatedLogicBlocks != null)
            {
                // names is reused here: each group's keys are flattened across all groups, and the
                // count sets how many W R pairs that section gets.
                names = relatedLogicBlocks.SelectMany(x => x.Keys, (x, y) => y.DisplayName);
                logicCount = names.Count();
            }
            if (logicCount > 0)
            {
                m_buf.Append("\t\t");
                m_buf.Append(String.Join("\t", names.ToArray()));
            }
            if (relatedTerminations != null)
            {
                names = relatedTerminations.SelectMany(x => x.Keys, (x, y) => y.DisplayName);
                termCount = names.Count();
            }
            if (termCount > 0)
            {
                m_buf.Append("\t\t");
                m_buf.Append(String.Join("\t", names.ToArray()));
            }

            m_buf.Append("\n\t");
            for (int i = 0; i < values.Count; i++)
            {
                m_buf.Append("\tW R");
            }
            if (logicCount > 0)
                m_buf.Append("\t");
            for (int i = 0; i < logicCount; i++)
            {
                m_buf.Append("\tW R");
            }
            if (termCount > 0)
                m_buf.Append("\t");
            for (int i = 0; i < termCount; i++)
            {
                m_buf.Append("\tW R");
            }
            m_buf.Append('\n');

            for (int i = 0; i < m_error.NumTests; i++)
            {
                m_buf.AppendFormat("\t{0}", values.Select(x => TestNoAt<T>(x.Value, i)).First());
                values.ForEach(v => m_buf.AppendFormat("\t{0} {1}", WriteValueAt<T>(v.Value, i), ReadValueAt<T>(v.Value, i)));
                if (logicCount > 0)
                {
                    m_buf.Append("\t");
                    foreach (var gr in relatedLogicBlocks)
                    {
                        foreach (var v in gr.Values)
                        {
                            m_buf.AppendFormat("\t{0} {1}", WriteValueAt<T>(v, i), ReadValueAt<T>(v, i));
                        }
                    }
                }
                if (termCount > 0)
                {
                    m_buf.Append("\t");
                    foreach (var gr in relatedTerminations)
                    {
                        foreach(var v in gr.Values)
                        {
                            m_buf.AppendFormat("\t{0} {1}", WriteValueAt<T>(v, i), ReadValueAt<T>(v, i));
                        }
                    }
                }

                // The "*" marker matches the row index i, not the TestNo shown in the first
                // column.
                if (m_error.ErrorTests.Contains(i))
                {
                    m_buf.Append("\t*");
                }
                m_buf.Append('\n');
            }
            m_buf.Append("\n");
        }

        internal static string ReadValueAt<T>(List<RWVal> vals, int index)
        {
            if (index >= vals.Count)
                return "?";
            return vals[index].R.ToString();
        }

        /// <summary>
        /// A write made by logic driving the net is wrapped in parentheses, so W '1' becomes "(1)";
        /// an index past the end of the list gives "?".
        /// </summary>
        internal static string WriteValueAt<T>(List<RWVal> vals, int index)
        {
            if (index < vals.Count)
                return vals[index].LogicDrivingNet ? "(" + vals[index].W + ")" : vals[index].W.ToString();
            return "?";
        }
        internal static string TestNoAt<T>(List<RWVal> vals, int index)
        {
            if (index >= vals.Count)
                return "?";
            return vals[index].TestNo.ToString();
        }
    }
}
