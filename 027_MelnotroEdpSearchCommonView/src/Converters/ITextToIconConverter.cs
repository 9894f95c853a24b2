/*
 * Turns free text, or a resource dictionary key, into a WPF image source.
 */
using System.Windows.Media;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public interface ITextToIconConverter
    {
        ImageSource GetByResourceDictionaryKey(string resourceId);

        ImageSource Convert(string text);
    }
}
