/*
 * Shared context for the validation steps: parsed data, error collection, strictness flag and
 * selected footprint; the last two can change after construction.
 */
namespace MELMELIA.Bsdl.Validation
{
	internal class State
	{
		public Parser.ParsedData Data { get; }
		public ErrorCollection Errors { get; }
		public bool Strict { get; set; }
		public string? UserSelectedFootprint { get; set; }

		public State(Parser.ParsedData data, ErrorCollection errors, bool strict, string? footprint)
		{
			Data = data;
			Errors = errors;
			Strict = strict;
			UserSelectedFootprint = footprint;
		}
	}
}
