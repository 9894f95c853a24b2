/*
 * Describes one balloon tip by id, title and text. Its display duration defaults to six seconds
 * and its limit to three showings, and callers may change both.
 */
using System;

namespace MELMELIA.Controls.Balloons
{
    public sealed class BalloonTipDefinition
    {
        public string Id { get; }
        public string Title { get; }
        public string Text { get; }
        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(6);
        public int NumTimesToShow { get; set; } = 3;

        public BalloonTipDefinition(string id, string title, string text)
        {
            Id = id;
            Title = title;
            Text = text;
        }
    }
}
