using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf.Settings;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.Search.Common.View.Services
{
    /// <summary>
    /// The categories the user picked last (most recent first), kept in the panel's settings;
    /// until there are any, the given most popular ones.
    /// </summary>
    public class RecentCategoriesService : IRecentCategoriesService
    {
        private const string SettingName = "RecentCategories";
        private const int MaxCount = 5;

        private readonly ISettingsManager settingsManager;
        private readonly IReadOnlyList<string> mostPopular;

        public RecentCategoriesService(ISettingsManager settingsManager, IEnumerable<string> mostPopularCategories)
        {
            this.settingsManager = settingsManager;
            mostPopular = mostPopularCategories?.ToList() ?? new List<string>();
        }

        public void RegisterCategoryUsage(string uniqueId)
        {
            var recent = Recent.Where(id => id != uniqueId).ToList();
            recent.Insert(0, uniqueId);
            var setting = settingsManager.GetOrCreateSetting(SettingName, string.Empty);
            setting.SettingValue = string.Join("|", recent.Take(MaxCount));
            settingsManager.SaveSettings();
        }

        public IEnumerable<CategoryViewModel> GetRecentCategories(IEnumerable<CategoryViewModel> source)
        {
            var byId = source.Where(c => c.UniqueServerId != null).GroupBy(c => c.UniqueServerId).ToDictionary(g => g.Key, g => g.First());
            var recent = Recent.Count > 0 ? Recent : mostPopular;
            return recent.Where(byId.ContainsKey).Select(id => byId[id]).ToList();
        }

        private IReadOnlyList<string> Recent
        {
            get
            {
                var text = settingsManager.GetOrCreateSetting(SettingName, string.Empty).SettingValue as string;
                return string.IsNullOrEmpty(text) ? new List<string>() : text.Split('|').ToList();
            }
        }
    }
}
