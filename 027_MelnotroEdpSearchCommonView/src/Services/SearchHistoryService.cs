using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.Search.Common.View.Services
{
    /// <summary>
    /// What was searched for in a search panel, most recent first, one history per kind of panel.
    /// </summary>
    public class SearchHistoryService
    {
        private const int MaxCount = 20;

        private static readonly Dictionary<SearchModuleType, SearchHistoryService> Services = new Dictionary<SearchModuleType, SearchHistoryService>();

        private readonly List<string> history = new List<string>();

        public IReadOnlyList<string> History => history;

        public static SearchHistoryService GetSearchHistoryService(SearchModuleType moduleType)
        {
            lock (Services)
            {
                if (!Services.TryGetValue(moduleType, out var service))
                {
                    service = new SearchHistoryService();
                    Services[moduleType] = service;
                }
                return service;
            }
        }

        /// <summary>
        /// An empty search adds nothing; a repeated one moves to the top.
        /// </summary>
        public void AddSearchStringToTheHistory(string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return;
            }

            lock (history)
            {
                history.RemoveAll(item => item == searchString);
                history.Insert(0, searchString);
                if (history.Count > MaxCount)
                {
                    history.RemoveRange(MaxCount, history.Count - MaxCount);
                }
            }
        }
    }
}
