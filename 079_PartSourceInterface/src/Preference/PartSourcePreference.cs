/*
 * Empty abstract base for part source preferences; only subclasses can construct it.
 */
namespace PartSource.Interface.Preference
{
    public abstract class PartSourcePreference
    {
        protected PartSourcePreference()
        {
        }
    }
}
