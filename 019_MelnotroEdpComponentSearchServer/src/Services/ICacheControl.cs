/*
 * Declares cache resetting, memory-cache clearing, and notification of updated server folders by
 * GUID.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    public interface ICacheControl
    {
        void Reset();
        void ClearMemoryCache();
        void OnServerFoldersUpdated(List<string> guids);
    }
}
