/*
 * Saves and lists comment history items under a key string, and reports a MaxSize limit.
 */
using System.Collections.Generic;

namespace Melnotro.VersionControl.Contracts.Interfaces.History
{
    public interface ICommentHistoryService
    {
        IEnumerable<ICommentHistoryItem> GetAll(string key);
        void Save(ICommentHistoryItem item, string key);
        int MaxSize { get; }
    }
}
