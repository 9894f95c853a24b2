/*
 * Column content kinds; Numeric is an alias that shares the Numbers value.
 */
namespace Melnotro.ActiveBOM.Server.Columns.Core
{
    public enum ColumnContentType
    {
        Numbers,
        Money,
        Misc,
        Numeric = Numbers
    }
}
