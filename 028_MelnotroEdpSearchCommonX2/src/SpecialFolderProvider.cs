/*
 * Implements ISpecialFolderProvider by delegating to Utils, which throws when the host client or
 * its API is null.
 */
using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.Search.Common.X2
{
    public class SpecialFolderProvider : ISpecialFolderProvider
    {
        public string GetMelnotroAllUserApplicationData()
        {
            return Utils.GetSpecialFolderMelnotroAllUserApplicationData();
        }
    }
}
