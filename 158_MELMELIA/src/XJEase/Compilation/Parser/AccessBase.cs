/*
 * Base for parser access records: it holds the SetAccessType chosen at construction, which is
 * read-only afterwards.
 */
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation.Parser
{
    internal abstract class AccessBase
    {
        public readonly SetAccessType Type;

        public AccessBase(SetAccessType type)
        {
            Type = type;
        }
    }
}
