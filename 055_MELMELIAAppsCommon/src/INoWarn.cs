/*
 * Exposes a settable NoWarn flag on the implementing object.
 */
namespace MELMELIA.AppsCommon
{
    public interface INoWarn
    {
        bool NoWarn { get; set; }
    }
}
