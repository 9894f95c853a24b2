/*
 * Empty common base of the bus and differential-pair resolver classes.
 */
namespace FPGA.PinMapper.DataTranslators.Resolvers
{
    public abstract class BaseResolver
    {
    }
}
