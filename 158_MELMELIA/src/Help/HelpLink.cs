using System;
using MELMELIA.Errors;

namespace MELMELIA.Help
{
    /// <summary>
    /// A help topic to be used in an Error or Warning: shown as its text, opening the topic.
    /// </summary>
    public class HelpLink : LinkableItemBase
    {
        public HelpLink(string text, HelpTopic topic)
        {
            Text = text;
            Topic = topic;
        }

        public string Text { get; }

        public HelpTopic Topic { get; }

        public override string ToString(string format, IFormatProvider formatProvider) => Text;

        public override bool Equals(LinkableItemBase other) =>
            other is HelpLink link && link.Text == Text && link.Topic?.ToString() == Topic?.ToString();

        public override int GetHashCode() => (Text ?? "").GetHashCode();
    }
}
