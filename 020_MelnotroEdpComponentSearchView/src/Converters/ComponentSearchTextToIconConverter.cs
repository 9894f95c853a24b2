using System.Collections.Generic;
using System.Windows.Media;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.Search.Common.View.Converters;

namespace Melnotro.Edp.ComponentSearch.View.Converters
{
    /// <summary>
    /// Maps a search source's display text to its icon, looked up by source type in the resource
    /// dictionary, falling back to the uncategorized image when no specific one exists.
    /// </summary>
    internal sealed class ComponentSearchTextToIconConverter : TextToIconConverterBase
    {
        private readonly ISearchSourcesProvider searchSources;

        /// <summary>
        /// Server-model sources carry a Kind that decides their icon: Server kind shows the Server
        /// icon, any other kind the Melnotro icon, whatever their own Type reports.
        /// </summary>
        private static SearchSourceType GetSourceType(ISearchSource source)
        {
            var serverSource = source as IServerModelsSearchSource;
            if (serverSource == null)
                return source.Type;
            return serverSource.Kind == ModelKind.Server ? SearchSourceType.Server : SearchSourceType.Melnotro;
        }

        /// <summary>
        /// Structure to tell what source types have the same image as other types
        /// </summary>
        private static readonly Dictionary<SearchSourceType, SearchSourceType> sourceTypesSameIconsMapping = new Dictionary<SearchSourceType, SearchSourceType>
        {
            {SearchSourceType.Guidance, SearchSourceType.AccountDefault },
            {SearchSourceType.Melnotro, SearchSourceType.AccountDefault }
        };

        public ComponentSearchTextToIconConverter(ISearchSourcesProvider searchSources)
        {
            this.searchSources = searchSources;
        }

        private const string UndefinedSourceTypeResourceDictionaryId = "ImageUncategorizedSource";

        private bool TryGetSourceTypeImage(string text, out ImageSource imageSource)
        {
            ISearchSource src;
            // The return value is ignored; an unknown text leaves src null, which falls through to
            // the Uncategorized type below.
            searchSources.TryGetSource(text, out src);
            var sourceType = SearchSourceType.Uncategorized;
            if (src != null)
                sourceType = GetSourceType(src);
            imageSource = GetImageSourceBySourceType(sourceType);
            // Returns false only when even the uncategorized fallback resource is absent.
            return imageSource != null;
        }

        protected override ImageSource GetDefinedImage(string text)
        {
            ImageSource imageSource;
            if (!TryGetSourceTypeImage(text, out imageSource))
                return null;
            return imageSource;
        }

        private const string ManagedComponentSubcategoryImageSourceKey = "ManagedComponentSubcategoryImageSourceKey";
        private const string LocalSearchComponentSubcategoryImageSourceKey = "LocalSearchComponentSubcategoryImageSourceKey";
        private const string ImageUncategorizedSource = "ImageUncategorizedSource";

        /// <summary>
        /// The uncategorized icon is a file icon. We don't want it to look like a managed component icon, and given its position
        /// in search filters, we use it for any search source that should display a unique icon and doesn't have one.
        /// </summary>
        public static ImageSource GetGeneralManagedCategoryIcon()
        {
            return GetResourceDictionaryImage(ImageUncategorizedSource);
        }

        /// <summary>
        /// Internal and Uncategorized use fixed keys; every other type builds its key from the enum
        /// name, e.g. Server gives "SearchSourceTypeServerImageSourceKey".
        /// </summary>
        private static string GetSearchSourceTypeDictionaryKey(SearchSourceType searchSourceType)
        {
            switch (searchSourceType)
            {
                case SearchSourceType.Internal:
                    return ManagedComponentSubcategoryImageSourceKey;

                case SearchSourceType.Uncategorized:
                    return LocalSearchComponentSubcategoryImageSourceKey;

                default:
                    return $"SearchSourceType{searchSourceType}ImageSourceKey";
            }
        }

        private static ImageSource GetImageSourceBySourceType(SearchSourceType searchSourceType)
        {
            // Guidance and Melnotro are redirected to AccountDefault before the key lookup, so all
            // three share one icon.
            if (sourceTypesSameIconsMapping.ContainsKey(searchSourceType))
            {
                searchSourceType = sourceTypesSameIconsMapping[searchSourceType];
            }

            var dictionaryKey = GetSearchSourceTypeDictionaryKey(searchSourceType);
            // A type whose key is missing from the dictionary shows the uncategorized icon instead
            // of nothing.
            if (ExistsInResourceDictionary(dictionaryKey))
                return GetResourceDictionaryImage(dictionaryKey);
            return GetResourceDictionaryImage(ImageUncategorizedSource);
        }
    }
}
