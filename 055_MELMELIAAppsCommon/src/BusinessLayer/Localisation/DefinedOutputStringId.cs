/*
 * Holds the string keys for the messages shown when testing passes, fails or stops. It also holds
 * the keys for the text placed before and after a test name when a test passes or fails.
 */
namespace MELMELIA.AppsCommon.BusinessLayer.Localisation
{
	public static class DefinedOutputStringId
	{
		public const string Testing_Passed = "Message_Testing_Passed";
		
		public const string Testing_Failed = "Message_Testing_Failed";
		
		public const string Testing_Stopped = "Message_Testing_Stopped";

		public const string Test_Passed_Pre = "PreTestName_Passed";
	
		public const string Test_Passed_Post = "PostTestName_Passed";
		
		public const string Test_Failed_Pre = "PreTestName_Failed";
		
		public const string Test_Failed_Post = "PostTestName_Failed";
	}
}
