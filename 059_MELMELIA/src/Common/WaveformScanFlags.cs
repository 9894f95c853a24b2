/*
 * Attributes placed on WaveformScanEvents fields mark whether an event needs a new scan, skips the
 * read, or is a scan source, and extension methods query a flag combination for each property.
 * Each query walks the values GetFlags yields for the combination and returns true as soon as one
 * carries the attribute set to true; flags without the attribute count as false.
 */
namespace MELMELIA.Common
{
    using System;
    using Reflection;

    /// <summary>
    /// Whether a new scan is required at this point
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class NewScanAttribute : Attribute
    {
        public readonly bool NewScan;

        public NewScanAttribute(bool insertNewScan)
        {
            NewScan = insertNewScan;
        }
    }

    /// <summary>
    /// Whether to actually perform a read at this point
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class SkipReadAttribute : Attribute
    {
        public readonly bool SkipRead;

        public SkipReadAttribute(bool skipRead)
        {
            SkipRead = skipRead;
        }
    }

    /// <summary>
    /// Whether the event represents a scan to be displayed
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class SourceOfScanAttribute : Attribute
    {
        public readonly bool SourceOfScan;

        public SourceOfScanAttribute(bool sourceOfScan)
        {
            SourceOfScan = sourceOfScan;
        }
    }

    public static class WaveformScanFlagsExtensions
    {
        public static bool IsFlagged(this WaveformScanEvents events, WaveformScanEvents @event)
        {
            // True only when every bit of @event is set: with events A|B, IsFlagged(A) is true but
            // IsFlagged(A|C) is false; an @event of zero is always flagged.
            return (events & @event) == @event;
        }

        public static bool NewScanRequired(this WaveformScanEvents events)
        {
            // A combination where one flag says true and another says false still returns true.
            foreach (var subevent in events.GetFlags())
            {
                var attr = subevent.GetAttribute<NewScanAttribute>();
                if (attr != null && attr.NewScan)
                {
                    return true;
                }
            }

            return false;
		}

        public static bool SkipRead(this WaveformScanEvents events)
        {
            foreach (var subevent in events.GetFlags())
            {
                var attr = subevent.GetAttribute<SkipReadAttribute>();
                if (attr != null && attr.SkipRead)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool SourceOfScan(this WaveformScanEvents events)
        {
            foreach (var subevent in events.GetFlags())
            {
                var attr = subevent.GetAttribute<SourceOfScanAttribute>();
                if (attr != null && attr.SourceOfScan)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
