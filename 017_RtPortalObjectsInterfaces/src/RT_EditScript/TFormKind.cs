/*
 * Lists form kinds as a byte-sized enum whose values run from 0 to 3 in declaration order.
 */
namespace RT_EditScript
{
    public enum TFormKind : byte
    {
        fkNone,
        fkNormal,
        fkModal,
        fkServerPanel
    }
}
