namespace Melnotro.Edp.ComponentSearch.View.Messages
{
    /// <summary>
    /// Type is used in messages in MVVM Light messenger.
    /// </summary>
    public sealed class CompactModeChangedMessage
    {
        public CompactModeChangedMessage(bool inCompactMode)
        {
            InCompactMode = inCompactMode;
        }

        /// <summary>
        /// Set once in the constructor, so a receiver cannot change the mode carried by a message
        /// that other recipients also see.
        /// </summary>
        public bool InCompactMode { get; }
    }
}
