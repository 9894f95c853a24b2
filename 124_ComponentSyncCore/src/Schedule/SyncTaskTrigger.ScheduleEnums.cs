using System;

namespace ComponentSync.Core.Schedule
{
	/// <summary>
	/// Each day is one bit, so days combine with bitwise OR; AllDays is all seven bits, 127.
	/// </summary>
	[Flags]
	public enum SyncTaskDaysOfWeek : short
	{
		Sunday = 1,
		Monday = 2,
		Tuesday = 4,
		Wednesday = 8,
		Thursday = 16,
		Friday = 32,
		Saturday = 64,
		AllDays = 127 // Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday
	}

	public enum SyncTaskExecutionType
	{
		RunOnlyIfUserLoggedOn,
		RunIfUserLoggedOnAndNot,
		// Names the callers use for these members.
		RequiresPersonLoggedIn = RunOnlyIfUserLoggedOn,
		RegardlessIfPersonLoggedIn = RunIfUserLoggedOnAndNot
	}

	public enum SyncTaskTrigger
	{
		Daily,
		Weekly,
		OnLogon,
		// Name the callers use for this member.
		Logon = OnLogon
	}
}
