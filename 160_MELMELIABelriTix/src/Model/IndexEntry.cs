/*
 * Base row for index entries that keeps the sort text separate from the displayed text. The
 * targets are stored both as a property and as the row Tag, which IndexWindow reads on selection.
 */
using MELMELIA.Controls.Lists.Model;

namespace MELMELIA.BelriTix.Model
{
    abstract class IndexEntry : ListViewRow
    {
        public string Text { get; }

        public IndexTargets Targets { get; }

        protected IndexEntry(string text, in IndexTargets targets) :
            this(text, text, in targets)
        {
        }

        protected IndexEntry(string text, string displayText, in IndexTargets targets) :
            base(displayText)
        {
            Text = text;
            Targets = targets;
            Tag = targets;
        }
    }
}
