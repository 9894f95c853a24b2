using Microsoft.Samples.Debugging.CorDebug;
using Microsoft.Samples.Debugging.CorDebug.NativeApi;
using System.Diagnostics.SymbolStore;
using System.Text.RegularExpressions;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>
    /// Snapshot of one method's sequence points, held in parallel arrays indexed by sequence point
    /// and assumed sorted by IL offset.
    /// </summary>
    internal class SequencePoints
    {
        /// <summary>
        /// Start-line value marking a hidden sequence point that has no source line.
        /// </summary>
        public const int SpecialSequencePoint = 0xfeefee;
        private readonly CorFunction m_function;

        private readonly int[] m_SPoffsets;
        private readonly ISymbolDocument[] m_SPdocuments;
        private readonly int[] m_SPstartLines;
        private readonly int[] m_SPendLines;
        private readonly int[] m_SPstartColumns;
        private readonly int[] m_SPendColumns;
        private readonly int m_SPcount = 0;

        public SequencePoints(ISymbolMethod method, CorFunction function)
        {
            if (method == null)
            {
                throw new System.ArgumentNullException();
            }
            m_function = function;
            m_SPcount = method.SequencePointCount;
            m_SPoffsets = new int[m_SPcount];
            m_SPdocuments = new ISymbolDocument[m_SPcount];
            m_SPstartLines = new int[m_SPcount];
            m_SPendLines = new int[m_SPcount];
            m_SPstartColumns = new int[m_SPcount];
            m_SPendColumns = new int[m_SPcount];
            // Note the argument order: start columns come before end lines, matching
            // ISymbolMethod.GetSequencePoints.
            method.GetSequencePoints(m_SPoffsets, m_SPdocuments, m_SPstartLines, m_SPstartColumns, m_SPendLines, m_SPendColumns);
        }

        /// <summary>
        /// Returns the IL range of the sequence point containing ip, for stepping over one source
        /// step. Returns null when there are no sequence points.
        /// </summary>
        public COR_DEBUG_STEP_RANGE[] GetStepRangesFromIP(uint ip)
        {
            COR_DEBUG_STEP_RANGE[] range = null;
            for (int i = 0; i < m_SPcount; i++)
            {
                // The first offset above ip ends the range and the one before starts it. E.g.
                // offsets {0, 10, 25}, ip 12 gives [10, 25). If ip lies below the first offset, i
                // is 0 and the range starts at offset 0.
                if (m_SPoffsets[i] > (int)ip)
                {
                    range = new COR_DEBUG_STEP_RANGE[1];
                    range[0].endOffset = (uint)m_SPoffsets[i];
                    range[0].startOffset = i > 0 ? (uint)m_SPoffsets[i - 1] : 0u;
                    break;
                }
            }

            // ip is at or past the last sequence point, so the range runs to the end of the method
            // body.
            if (range == null && m_SPcount > 0)
            {
                range = new COR_DEBUG_STEP_RANGE[1];
                range[0].startOffset = (uint)m_SPoffsets[m_SPcount - 1];
                range[0].endOffset = (uint)m_function.ILCode.Size;
            }

            return range;
        }

        /// <summary>
        /// Maps an IL offset to a file and start line. If exact is true a hidden point yields Empty
        /// rather than a nearby line. Offsets before the first sequence point also yield Empty.
        /// </summary>
        public FileLocation GetSourcePosition(uint ip, bool exact = false)
        {
            if (m_SPcount > 0 && m_SPoffsets[0] <= ip)
            {
                // find sequence point where sp[i] is the closest above ip
                int i;
                for (i = 0; i < m_SPcount; i++)
                {
                    if (m_SPoffsets[i] >= ip)
                    {
                        break;
                    }
                }
                // Step back unless ip exactly hits a sequence point, so i indexes the point at or
                // below ip. E.g. offsets {0, 10, 25}, ip 12 gives i = 1.
                if (i == m_SPcount || m_SPoffsets[i] != ip)
                {
                    i--;
                }

                var result = FileLocation.Empty;
                if (m_SPstartLines[i] == SpecialSequencePoint)
                {
                    // This is a 'hidden' sequence point: we can't show this position in the source
                    if (exact)
                    {
                        return result;
                    }
                    
                    // Search backwards to try and find an exact line to display
                    int index = i;
                    while (index > 0)
                    {
                        --index;
                        if (m_SPstartLines[index] != SpecialSequencePoint)
                        {
                            result = new FileLocation(m_SPdocuments[index].URL, (uint)m_SPstartLines[index]);
                            break;
                        }
                    }

                    // Otherwise search forwards
                    if (result.IsEmpty)
                    {
                        index = i;
                        while (++index < m_SPcount)
                        {
                            if (m_SPstartLines[index] != SpecialSequencePoint)
                            {
                                result = new FileLocation(m_SPdocuments[index].URL, (uint)m_SPstartLines[index]);
                                break;
                            }
                        }
                    }

                    if (result.IsEmpty)
                    {
                        // Couldn't find anywhere to show
                        return FileLocation.Empty;
                    }
                }
                else
                {
                    result = new FileLocation(m_SPdocuments[i].URL, (uint)m_SPstartLines[i]);
                }
                // Strips a trailing ",<digits>" from the file name; the line number is kept as is.
                Match m = Regex.Match(result.FileName, @"(.*),\d+$");
                if (m.Success)
                {
                    // IQ produces original source files which are in the format "file.h264c,57"
                    // where 57 is a line ref in the original file.
                    // The debugger just wants the "file"
                    return new FileLocation(m.Groups[1].Value, result.LineNumber);
                }
                return result;
            }

            return FileLocation.Empty;
        }

        //need access to the ISymbolDocument document that shNeedparticular IP came from, also need the line number
        public int GetIPFromPosition(ISymbolDocument document, int lineNo)
        {
            // NB if two documents have the same URL we match the first.
            for (int i = 0; i < m_SPcount; ++i)
            {
                // Only start lines are matched, so a line inside a multi-line sequence point
                // returns -1.
                if (document.URL.Equals(m_SPdocuments[i].URL) && lineNo == m_SPstartLines[i])
                {
                    return m_SPoffsets[i];
                }
            }
            // -1 means no sequence point starts on that line.
            return -1;
        }
    }
}
