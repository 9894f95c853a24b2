/*
 * Extension method that sets a comma delimiter, double-quote quoting and '#' comment lines on a
 * CSV file object before it is read or written.
 */
using Rt_CsvFile.Interfaces;

namespace FPGA.PinMapper.PinReport
{
    internal static class CsvFileConsts
    {
        internal const string Delimiter = ",";
        internal const char QuoteChar = '"';
        internal const char CommentChar = '#';

        internal static void Init(this ICsvBase file)
        {
            file.SetDelimiter(Delimiter);
            file.SetQuoteChar(QuoteChar);
            file.SetCommentChar(CommentChar);
        }
    }
}
