/*
 * Pairs an entry's state from before and after a rotation, so both can be passed along together.
 */
namespace Melnotro.Designer.SystemDesign.Services.Move
{
    public struct EntryOldToNewState
    {
        public EntryOldToNewState(EntryState oldState, EntryState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public EntryState OldState { get; }
        public EntryState NewState { get; }
    }
}
