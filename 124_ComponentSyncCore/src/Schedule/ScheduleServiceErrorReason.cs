namespace ComponentSync.Core.Schedule
{
	/// <summary>
	/// Reasons a schedule operation can fail.
	/// </summary>
	public enum ScheduleServiceErrorReason
	{
		MoreThanOneTask,
		IncompatibleTask,
		PasswordIncorrect,
		Unexpected,
		// Names the callers use for these members.
		HigherThanSupportedDailyAndWeeklyTaskIsFound = MoreThanOneTask,
		IncompatibleDailyAndWeeklyTaskIsFound = IncompatibleTask,
		PasswordIsIncorrect = PasswordIncorrect
	}
}
