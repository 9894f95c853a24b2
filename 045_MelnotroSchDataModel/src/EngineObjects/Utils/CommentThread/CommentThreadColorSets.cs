/*
 * Hands out color-set indexes to comment authors in round-robin order and remembers each author's
 * index for the life of the shared Instance. The number of sets is read once, when Instance is
 * built, from the comments service preferences. If there is no comments service, a custom one is
 * fetched or created with empty arguments.
 */
using System.Collections.Generic;
using RT_ClientServerInterface;
using Rt_EDMS;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.CommentThread
{
    public class CommentThreadColorSets
    {
        private readonly Dictionary<string, int> authors;
        private readonly int maxColorSets;
        /// <summary>
        /// Holds the last index handed out. It starts at -1 so the first new author gets 0.
        /// </summary>
        private int lastIndex;

        private CommentThreadColorSets()
        {
            authors = new Dictionary<string, int>();
            maxColorSets = GetCommentsServicePreferences().SchCommentThreadColorSetCount();
            lastIndex = -1;
        }

        private IEDMS_CommentsServicePreferences GetCommentsServicePreferences()
        {
            var serverManager = EDP.Utils.GetDXPServerManager();
            var service = serverManager.GetCommentsService()
                          ?? serverManager.GetOrCreateCustomCommentsService(string.Empty, string.Empty);
            return service.Preferences();
        }

        public int GetColorSetIndexForAuthor(string authorUniqueId)
        {
            if (authors.TryGetValue(authorUniqueId, out var colorSetIndex))
                return colorSetIndex;

            lastIndex++;
            // Wraps around: with 4 sets the fifth new author gets 0 again and shares a color with
            // the first. If maxColorSets is 0 or less, every new author gets 0.
            if (lastIndex >= maxColorSets)
                lastIndex = 0;

            authors[authorUniqueId] = lastIndex;
            return lastIndex;
        }
        public static CommentThreadColorSets Instance { get; } = new CommentThreadColorSets();
    }
}
