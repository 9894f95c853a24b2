/*
 * Builds file dialog filter strings for pin report kinds from one table of kind and filter text;
 * the table's order doubles as the filter index, which GetFilterIndexByFileKind and
 * GetFileKindByFilterIndex convert to and from a kind.
 */
using FPGA.PinMapper.Helpers;
using Rt_PinInfo.Interfaces;
using System;
using System.Linq;

namespace FPGA.PinMapper.PinReport.Dialogs
{
    static class PinReportFileExts
    {
        /// <summary>
        /// Position in this array is the filter index, so reordering it changes which index maps to
        /// which kind.
        /// </summary>
        static readonly (TPinReportFileKind kind, string filter)[] filters =
        {
            (TPinReportFileKind.Unknown, "All Supported Pin Report Files (*.csv)|*.csv"),
            (TPinReportFileKind.Altera, "Quartus Pin Report Files (*.csv)|*.csv"),
            (TPinReportFileKind.Xilinx, "Vivado Pin Report Files (*.csv)|*.csv"),
            (TPinReportFileKind.XilinxISE, "ISE Pin Report Files (*.csv)|*.csv"),
            (TPinReportFileKind.Melnotro, "Melnotro Pin Report Files (*.csv)|*.csv"),
        };

        /// <summary>
        /// Joins every entry with "|", giving "All Supported Pin Report Files (*.csv)|*.csv|Quartus
        /// ...|*.csv|..." with Unknown first.
        /// </summary>
        internal static string AllFileTypesFilter { get; } = string.Join("|", filters.Select(f => f.filter));

        internal static string GetFilterForFileKind(TPinReportFileKind fileKind)
        {
            // Single throws if the kind has no entry in the table.
            return filters.Single(f => f.kind == fileKind).filter;
        }

        internal static string GetFilterForKinds(TPinReportFileKind[] fileKinds)
        {
            // Null or empty input falls back to the filter of every kind.
            if (fileKinds.IsNullOrEmpty()) return AllFileTypesFilter;
            var filters = fileKinds.Select(fileKind => GetFilterForFileKind(fileKind));
            return string.Join("|", filters);
        }

        internal static int GetFilterIndexByFileKind(TPinReportFileKind kind)
        {
            for (var i = 0; i < filters.Length; i++)
            {
                if (filters[i].kind == kind) return i;
            }
            return -1;
        }

        internal static TPinReportFileKind GetFileKindByFilterIndex(int index)
        {
            return filters[index].kind;
        }
    }
}
