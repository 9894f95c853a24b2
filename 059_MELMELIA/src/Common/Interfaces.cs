using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Errors;

namespace MELMELIA.Common
{
    /// <summary>
    /// Used to move between the executing task and the application's UI thread. Either to run code in the
    /// context of executing an action on another thread, or to prompt the user for some action.
    /// </summary>
    public interface IUserInteraction
    {
        #region Interactions
        /// <summary>
        /// Used to get keys from the user requested during test execution. Data should always be verified.
        /// </summary>
        Keyboard Keyboard { get; }
        #endregion

        #region Warnings & Errors
		/// <summary>
		/// Notify the user something has happened that expects interaction.
		/// </summary>
		void Alert();

        #endregion
    }

	/// <summary>
	/// For items looked up by a string key, as in the keyed collections below.
	/// </summary>
	public interface IHasKey
	{
		string Key { get; }
	}
    #region Keyboard
    /// <summary>
    /// Keyboard input buffer; Input puts keys into the same queue that GetKey and PeekKey read
    /// from.
    /// </summary>
    public interface IKeyboardSource
    {
        /// <summary>
        /// Gets whether there is any keyboard input available.
        /// </summary>
        bool Available { get; }

        /// <summary>
        /// Gets a key.
        /// </summary>
        int GetKey();

        /// <summary>
        /// Peeks a key.
        /// </summary>
        int PeekKey();

        /// <summary>
        /// Clears the buffer.
        /// </summary>
        void Clear();

        /// <summary>
        /// Cancels the request.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Clears the previous cancellation request.
        /// </summary>
        void ClearCancellation();

        /// <summary>
        /// Puts a character into the keyboard input from another source(e.g for automation)
        /// </summary>
        void Input(char ch);

        /// <summary>
        /// Puts a byte into the keyboard input from another source(e.g for automation)
        /// </summary>
        void Input(byte ch);
    }
    #endregion

    /// <summary>
    /// Collects devices, errors and warnings; Clear empties all three lists.
    /// </summary>
    public interface ITracker
    {
        IList<UncategorisedDevice> Devices { get; }
        IList<Error> Errors { get; }
        IList<Warning> Warnings { get; }

        void Clear();
    }

    /// <summary>
    /// An enumerator that can also step back and jump to the end of the sequence.
    /// </summary>
    public interface ITwoWayEnumerator<T> : IEnumerator<T>
    {
        bool MovePrevious();
        void MoveToEnd();
    }

    /// <summary>
    /// When true, the holder asks that warnings not be reported.
    /// </summary>
    public interface IWarningSuppressor
    {
        bool SuppressWarnings { get; }
    }

    /// <summary>
    /// A condition checked against the UI, with a time limit in seconds for the answer.
    /// </summary>
    public interface IUiCheck
    {
        /// <summary>
        /// Gets the name of the check.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets whether this check accesses the UI.
        /// </summary>
        bool AccessesUi { get; }

        /// <summary>
        /// Gets the timeout in seconds between instigating the check and it returning an answer.
        /// </summary>
        int Timeout { get; }

        /// <summary>
        /// Tests for the condition.
        /// </summary>
        bool Test();
    }

    /// <summary>
    /// An action run against the UI; AccessesUi tells whether it must run on the UI thread.
    /// </summary>
    public interface IUiAction
    {
        /// <summary>
        /// Gets the name of the check.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets whether this check accesses the UI.
        /// </summary>
        bool AccessesUi { get; }

        /// <summary>
        /// Performs the action.
        /// </summary>
        void DoAction();
    }

    /// <summary>
    /// A check with a result and a way to reset that result.
    /// </summary>
    public interface ICheck : IErrorAndWarningObservable
    {
        bool Check();
        void ClearCheck();
    }

    /// <summary>
    /// A check that takes a state value as its input.
    /// </summary>
    public interface ICheckWithState<T> : ICheck
    {
        bool Check(T state);
    }
}
