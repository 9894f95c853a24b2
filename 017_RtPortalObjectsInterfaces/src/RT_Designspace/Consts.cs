/*
 * Holds string constants for the design space: a long run of short key values, then the section
 * names, then keys for URLs and services, two dotted option names, and a query-string template
 * with its token. Each member is a public const string, so any assembly that reads one carries its
 * own compiled-in copy of the value; editing a value here reaches another assembly only once that
 * assembly is rebuilt. Names and values do not always match, so when tracing where a key is read,
 * search for the value rather than the constant name.
 */
namespace RT_Designspace
{
	public class Consts
	{
		/// <summary>
		/// These two carry no cDesign prefix, unlike the run that follows; each value is its
		/// constant name without the leading c.
		/// </summary>
		public const string cMelnotroDesigner = "MelnotroDesigner";

		public const string cCircuitStudio = "CircuitStudio";

		/// <summary>
		/// From here the names run mostly in alphabetical order, ignoring the
		/// Designspace/DesignSpace casing, with a few out of place such as
		/// cDesignSpace_ExtensionsScene and cDesignSpace_AFSLoginRequired.
		/// </summary>
		public const string cDesignspace_AdvancedLicensing = "AdvancedLicensing";

		public const string cDesignspace_AdvancedMyAccount = "AdvancedMyAccount";

		public const string cDesignSpace_BasicColor = "BasicColor";

		public const string cDesignspace_CloudVCSLibraries = "CloudVCSLibraries";

		public const string cDesignSpace_CollaborationServer = "CollaborationServer";

		public const string cDesignSpace_CommandStatusBar = "CommandStatusBar";

		/// <summary>
		/// The value is "VaultContentCart", so searching for the value "ContentCart" finds it only
		/// as part of a longer string.
		/// </summary>
		public const string cDesignSpace_ContentCart = "VaultContentCart";

		/// <summary>
		/// The value spells out "External", so it is longer than the constant name suggests.
		/// </summary>
		public const string cDesignspace_CtrlClickInExtBrowser = "CtrlClickInExternalBrowser";

		public const string cDesignspace_CustomizeResources = "CustomizeResources";

		public const string cDesignspace_CustomSplash = "CustomSplash";

		public const string cDesignSpace_DesignInsight = "DesignInsight";

		public const string cDesignspace_DeviceSheets = "DeviceSheets";

		public const string cDesignspace_DocumentationScene = "DocumentationScene";

		public const string cDesignSpace_DownloadVaultItems = "DownloadVaultItems";

		public const string cDesignspace_DragNDrop = "DragNDrop";

		public const string cDesignspace_DXPMenuAsToolbar = "DXPMenuAsToolbar";

		public const string cDesignspace_ExtendedScenes = "ExtendedScenes";

		public const string cDesignSpace_FileMonitoringEnabled = "FileMonitoringEnabled";

		public const string cDesignSpace_FreeLicenseAvailable = "FreeLicenseAvailable";

		public const string cDesignSpace_HardwareDevicesExtensions = "HardwareDevicesExtensions";

		public const string cDesignspace_HideDocumentPath = "HideDocumentPath";

		public const string cDesignspace_HideDocuments = "HideDocuments";

		public const string cDesignSpace_HomePage = "HomePage";

		public const string cDesignspace_IsDev = "IsDev";

		public const string cDesignSpace_KeyMapping = "KeyMapping";

		public const string cDesignSpace_LicenseMonitor = "LicenseMonitor";

		public const string cDesignSpace_LicensesOnDemand = "LicensesOnDemand";

		public const string cDesignSpace_LicensesPrivateServer = "LicensesPrivateServer";

		public const string cDesignSpace_LicensesStandalone = "LicensesStandalone";

		public const string cDesignspace_LocalHistory = "LocalHistory";

		public const string cDesignSpace_LoginViaWebUI = "LoginViaWebUI";

		/// <summary>
		/// The value starts with "Show", which the constant name leaves out.
		/// </summary>
		public const string cDesignSpace_MainMenuOnly = "ShowMainMenuOnly";

		public const string cDesignSpace_NavigateHome = "NavigateHome";

		public const string cDesignSpace_NavigateWebOnly = "NavigateWebOnly";

		public const string cDesignSpace_NavigateWorkspace = "NavigateWorkspace";

		public const string cDesignSpace_NavigationHistory = "NavigationHistory";

		public const string cDesignspace_NonManagedRepositories = "NonManagedRepositories";

		public const string cDesignspace_OldVaultExplorer = "OldVaultExplorer";

		public const string cDesignspace_OnlyManagedProjects = "OnlyManagedProjects";

		public const string cDesignSpace_Panel_Comments = "Panel_Comments";

		public const string cDesignspace_Panel_Favorites = "Panel_Favorites";

		public const string cDesignspace_Panel_KnowledgeCenter = "Panel_KnowledgeCenter";

		public const string cDesignspace_Panel_Snippets = "Panel_Snippets";

		/// <summary>
		/// The name has no underscore after Panel, but the value "Panel_Shortcuts" does, matching
		/// the other Panel_ values.
		/// </summary>
		public const string cDesignSpace_PanelShortcuts = "Panel_Shortcuts";

		public const string cDesignspace_PLS = "PLS";

		public const string cDesignspace_Publishing = "Publishing";

		public const string cDesignspace_RecentProjectsRibbon = "RecentProjectsRibbon";

		public const string cDesignSpace_RefreshSceneTitle = "RefreshSceneTitle";

		public const string cDesignspace_ReleaseManager = "ReleaseManager";

		public const string cDesignSpace_RenewSubscriptions = "RenewSubscriptions";

		public const string cDesignspace_RequiresAppMenuExtraPane = "RequiresAppMenuExtraPane";

		public const string cDesignspace_RequiresRibbon = "RequiresRibbon";

		public const string cDesignSpace_RestoreDocuments = "RestoreDocuments";

		public const string cDesignSpace_SearchInPreferences = "SearchInPreferences";

		public const string cDesignSpace_ShowImporterPrefs = "ShowImporterPrefs";

		public const string cDesignSpace_SimpleOptionsDialog = "SimpleOptionsDialog";

		public const string cDesignspace_SimpleStatusBarPanels = "SimpleStatusBarPanels";

		public const string cDesignSpace_SimulationProbes = "SimulationProbes";

		public const string cDesignSpace_SplittedPanels = "SplittedPanels";

		public const string cDesignSpace_StartPage = "StartPage";

		public const string cDesignspace_StatusBarPanels = "StatusBarPanels";

		public const string cDesignspace_SupportsSignIn = "SupportsSignIn";

		public const string cDesignspace_SVNLibraries = "SVNLibraries";

		public const string cDesignspace_ThemedDialogs = "ThemedDialogs";

		public const string cDesignSpace_UseCustomVaults = "UseCustomVaults";

		public const string cDesignspace_UsePreviousPreferences = "UsePreviousPreferences";

		public const string cDesignSpace_ExtensionsScene = "ExtensionsScene";

		public const string cDesignSpace_UsersScenes = "UsersScenes";

		public const string cDesignSpace_VariousInstalation = "VariousInstalation";

		public const string cDesignspace_VaultExplorer = "VaultExplorer";

		public const string cDesignSpace_AFSLoginRequired = "AFSLoginRequired";

		public const string cDesignspace_VaultOnlyLibraries = "VaultOnlyLibraries";

		public const string cDesignspace_AFSSupported = "AFSSupported";

		public const string cDesignspace_VersionControl = "VersionControl";

		public const string cDesignSpace_ViewSettings = "ViewSettings";

		public const string cDesignSpace_WpfUi = "WpfUi";

		public const string cDesignSpace_NoGUI = "NoGUI";

		public const string cDesignSpace_DisableMultithreading = "DisableMultithreading";

		public const string cDesignSpace_A365China = "A365China";

		/// <summary>
		/// Three section-name constants come next, with values "DesignSpace", "URLs" and
		/// "Defaults"; the first has a capital S even though many constant names above use
		/// "Designspace".
		/// </summary>
		public const string cDesignSpace_SectionName = "DesignSpace";

		public const string cDesignSpace_SectionName_URLs = "URLs";

		public const string cDesignSpace_SectionName_Defaults = "Defaults";

		public const string cDesignSpace_ResetPasswordSpaceId = "ResetPasswordSpaceId";

		/// <summary>
		/// The name ends in Name but the value does not: it is "PaymentsService".
		/// </summary>
		public const string cDesignSpace_PaymentsServiceName = "PaymentsService";

		public const string cDesignSpace_ProductLineGuid = "ProductLineGuid";

		public const string cDesignSpace_ContentVault = "ContentVault";

		public const string cDesignSpace_IdentityService = "IdentityService";

		public const string cDesignSpace_DiscoveryService = "DiscoveryService";

		public const string cDesignSpace_AutoConnectContentVault = "AutoConnectContentVault";

		public const string cDesignSpace_AFSLoginLimited = "AFSLoginLimited";

		/// <summary>
		/// The value adds a "Wiki" prefix that the constant name does not have.
		/// </summary>
		public const string cDesignSpace_NEXUSDocumentation = "WikiNEXUSDocumentation";

		public const string cDesignSpace_Melnotro365 = "Melnotro365";

		public const string cDesignSpace_ProductDownloads = "ProductDownloads";

		public const string cDesignSpace_A365SignUp = "A365SignUp";

		public const string cDesignSpace_A365Uploads = "A365Uploads";

		public const string cDesignSpace_A365LearnMore = "A365LearnMore";

		public const string cDesignSpace_A365CreateWorkspace = "A365CreateWorkspace";

		public const string cDesignSpace_A365ManageWorkspace = "A365ManageWorkspace";

		public const string cDesignSpace_A365My = "A365My";

		public const string cDesignSpace_A365ValidateSession = "A365ValidateSession";

		public const string cDesignSpace_A365UserProfile = "A365UserProfile";

		public const string cDesignSpace_A365Pro = "A365Pro";

		public const string cDesignSpace_ActionWaitServiceURL = "ActionWaitServiceURL";

		/// <summary>
		/// The name ends in URL but the value is just "ContactUs".
		/// </summary>
		public const string cDesignSpace_ContactUsURL = "ContactUs";

		/// <summary>
		/// Unlike the keys above, these two values are dotted, with a group word before the dot
		/// ("NEXUS" and "Legacy").
		/// </summary>
		public const string cOptionOfflineModeEnabled = "NEXUS.OfflineMode";

		public const string cOptionLegacyMainWindowCaption = "Legacy.MainWindowCaption";

		/// <summary>
		/// Four utm_ parameters joined by &amp;, with no leading ? or &amp;; the last one,
		/// utm_content, holds the cToken_UtmTag placeholder. Example: replacing "{utmTag}" with
		/// "home" makes the string end in utm_content=home.
		/// </summary>
		public const string cTemplate_UtmTag = "utm_source=melnotro-designer-app&utm_medium=referral&utm_campaign=ad-a365-intro&utm_content={utmTag}";

		/// <summary>
		/// If the template is filled by replacing this token, the two must match character for
		/// character, or "{utmTag}" is left in the result.
		/// </summary>
		public const string cToken_UtmTag = "{utmTag}";
	}
}
