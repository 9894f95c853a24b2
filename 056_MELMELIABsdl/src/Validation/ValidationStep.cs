/*
 * Base for each validation step: holds the shared State and passes its parsed data, error
 * collection and strict flag to subclasses.
 */
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Validation
{
	abstract class ValidationStep
	{
		protected State State { get; }

		protected ParsedData Data { get { return State.Data; } }
		protected ErrorCollection Errors { get { return State.Errors; } }
		protected bool Strict { get { return State.Strict; } }

		public abstract void Validate();

		protected ValidationStep(State state)
		{
			State = state;
		}
	}
}
