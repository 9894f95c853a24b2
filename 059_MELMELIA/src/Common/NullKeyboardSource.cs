namespace MELMELIA.Common
{
    /// <summary>A keyboard nobody types on: no key is ever available.</summary>
    public sealed class NullKeyboardSource : IKeyboardSource
    {
        public bool Available => false;

        public int GetKey() => throw new System.InvalidOperationException("No keyboard input is available.");

        public int PeekKey() => -1;

        public void Clear()
        {
        }

        public void Cancel()
        {
        }

        public void ClearCancellation()
        {
        }

        /// <summary>Nobody reads this keyboard, so typed keys are dropped.</summary>
        public void Input(byte key)
        {
        }

        public void Input(char key)
        {
        }
    }
}
