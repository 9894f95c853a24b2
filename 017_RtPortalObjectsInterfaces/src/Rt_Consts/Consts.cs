namespace Rt_Consts
{
	public class Consts
	{
		public const string cSessionExpiredMessage = "access denied!";

		public const string cClientName = "Client";

		public const string cIdent_VaultGUID = "VaultGUID";

		public const string cIdent_VaultRevisionGUID = "VaultRevisionGUID";

		public const string cOptionsLoaded = "OptionsLoaded";

		public const string cTC2ConfigGUID = "TC2ConfigItem";

		public const string cTC2ConfigLastItemGUID = "TC2ConfigLastItemGUID";

		public const string cSearchScopeNotDefined = "Search Scope not defined";

		/// <summary>
		/// The set and get values are 1 and 2, so a caller can tell the two requests apart by
		/// value.
		/// </summary>
		public const int cSetMouseConfigurationOptions = 1;

		public const int cGetMouseConfigurationOptions = 2;

		/// <summary>
		/// These four ids take the values 1 to 4 with no duplicates.
		/// </summary>
		public const int cClientId = 1;

		public const int cPCBServerId = 2;

		public const int cSCHServerId = 3;

		public const int cDraftsmanServerId = 4;

		/// <summary>
		/// 8192 is 8 × 1024, matching the 8k in the name.
		/// </summary>
		public const int cParameterSize8k = 8192;

		public const string cFootprintParamName = "Footprint";

		public const string cIsDefaultFootprintParamName = "IsDefaultFootprint";

		public const string cFootprintIndexParamName = "FootprintIndex";

		public const string cFootprintPinMapAsStringParamName = "PinMapAsString";

		public const string cStepFileNameParamName = "StepFileName";

		public const string cResultParamName = "Result";

		public const string cMessageTextParamName = "MessageText";

		public const string cParamName_StartTime = "StartTime";

		public const string cHomeAddress = "DXP://Home";

		public const string cLicenseManagementAddress = "DXP://MyAccount";

		public const string cCreateLicenseAddress = "DXP://CreateLicense";
	}
}
