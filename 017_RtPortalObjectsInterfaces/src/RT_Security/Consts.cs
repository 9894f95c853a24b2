/*
 * Collects the licensing layer's fixed values: product IDs, license and server type codes, time
 * unit factors, lease kinds, capability names, key and section names for license data and
 * settings, and the texts for messages and captions. None of it runs. Every member is a public
 * const, so the compiler copies each value into any assembly that references it, and a changed
 * value reaches that code only after it is rebuilt. Message templates use printf-style %s and %d
 * placeholders, and some also use a %PRODUCTNAME% token. These are not .NET {0} slots, so
 * string.Format leaves them untouched.
 */
namespace RT_Security
{
    public class Consts
    {
        /// <summary>
        /// Integer product identifiers. The eight values from here to the last ID are all distinct,
        /// and as plain ints rather than an enum they compare directly with any int.
        /// </summary>
        public const int cDesignExplorerID = 17424;

        public const int cDXPProductID = 17501;

        public const int cnVisageID = 17422;

        public const int cPCADID = 17428;

        public const int cCAMtasticID = 17426;

        public const int cNexarID = 17468;

        public const int cCylelorNexarId = 17530;

        public const int cPCADNexarID = 17538;

        /// <summary>
        /// Largest user count value, 999999, the biggest number that fits in six decimal digits.
        /// </summary>
        public const int MAX_USER_COUNT = 999999;

        /// <summary>
        /// Server license roles are numbered 0 to 2: local, primary, secondary.
        /// </summary>
        public const int cLocalServerLicense = 0;

        public const int cPrimaryServerLicense = 1;

        public const int cSecondaryServerLicense = 2;

        /// <summary>
        /// License type codes run 0 to 3 and reuse 0, 1 and 2 from the server roles above, so a
        /// bare number does not show which group it belongs to.
        /// </summary>
        public const int cPrivateServerLicense = 0;

        public const int cTrialLicense = 1;

        public const int cStandaloneLicense = 2;

        public const int cOnDemandLicense = 3;

        /// <summary>
        /// Has the value 2, equal to cStandaloneLicense and cSecondaryServerLicense, so compare it
        /// only against codes with the same meaning.
        /// </summary>
        public const int cNodeLocking = 2;

        public const int cMSecsPerSecs = 1000;

        public const int cSecsPerMin = 60;

        /// <summary>
        /// Worked out at compile time: 1000 * 60 = 60000 milliseconds per minute, and editing
        /// either factor changes it in the same build.
        /// </summary>
        public const int cMSecsPerMin = cMSecsPerSecs * cSecsPerMin;

        public const int cHoursPerDay = 24;

        public const int cMinsPerHour = 60;

        /// <summary>
        /// Worked out at compile time: 24 * 60 = 1440 minutes per day.
        /// </summary>
        public const int cMinsPerDay = cHoursPerDay * cMinsPerHour;

        /// <summary>
        /// Counted in minutes, so 60 minutes becomes 60 * 60000 = 3,600,000 ms when scaled by
        /// cMSecsPerMin.
        /// </summary>
        public const int cAutoRenewMinutes = 60;

        public const int cAutoRenewPeriod = 0;

        /// <summary>
        /// Lease kind tags are upper-case text, so exact case matters wherever they are compared
        /// case-sensitively.
        /// </summary>
        public const string cLeaseKind_Use = "USE";

        public const string cLeaseKind_Roam = "ROAM";

        /// <summary>
        /// The same text, STANDALONE, also appears in cStandaloneModeCaption and
        /// cLicenseType_Standalone. These are separate constants, so changing one leaves the others
        /// as they are.
        /// </summary>
        public const string cLeaseKind_Standalone = "STANDALONE";

        /// <summary>
        /// Capability GUID kept as upper-case text without braces. As a string rather than
        /// System.Guid, it matches only identical text unless a caller parses it.
        /// </summary>
        public const string cDesignCapabilityGUID_Viewer = "2EA8EDFA-8E9C-4A09-9B4C-0BD4F7E82DDF";

        /// <summary>
        /// Feature names from here through the run-script entry are exact text keys, so changed
        /// spelling no longer matches text that still uses the old one.
        /// </summary>
        public const string cDXP_Platform = "DXP_Platform";

        /// <summary>
        /// The value drops the prefix that appears in the constant name, so go by the text, not the
        /// name.
        /// </summary>
        public const string cDXP_StorageManager = "StorageManager";

        /// <summary>
        /// In most entries from here on, the value is the constant name without its leading c. The
        /// storage-manager, compiler and run-script entries are the ones that differ.
        /// </summary>
        public const string cSchematic_Viewer = "Schematic_Viewer";

        public const string cSchematic_SoftDesign_Editor = "Schematic_SoftDesign_Editor";

        public const string cSchematic_Editor = "Schematic_Editor";

        public const string cCylelor_Viewer = "Cylelor_Viewer";

        public const string cCylelor_Definer = "Cylelor_Definer";

        public const string cCylelor_Layout = "Cylelor_Layout";

        public const string cCylelor_Manufacturer = "Cylelor_Manufacturer";

        public const string cPCAD_Viewer = "PCAD_Viewer";

        public const string cPCAD_Definer = "PCAD_Definer";

        public const string cPCAD_Layout = "PCAD_Layout";

        public const string cPCAD_Manufacturer = "PCAD_Manufacturer";

        public const string cSitus = "Situs";

        public const string cCAM_Editor = "CAM_Editor";

        public const string cCAM_Viewer = "CAM_Viewer";

        public const string cSI_Schematic = "SI_Schematic";

        public const string cSI_Layout = "SI_Layout";

        public const string cSIM_Mixed = "SIM_Mixed";

        public const string cSIM_VHDL = "SIM_VHDL";

        public const string cFPGA_Synthesis = "FPGA_Synthesis";

        public const string cFPGA_Devices = "FPGA_Devices";

        public const string cFPGA_Viewer = "FPGA_Viewer";

        public const string cHard_Device_Jtag = "Hard_Device_Jtag";

        public const string cSoft_Device_Jtag = "Soft_Device_Jtag";

        public const string cProgrammable_Device_Control = "Programmable_Device_Control";

        public const string cProgrammable_Device_Flow = "Programmable_Device_Flow";

        public const string cFMCU = "FMCU";

        public const string cDMCU = "DMCU";

        /// <summary>
        /// Each processor entry through the last one has a value that starts with MCU_ and equals
        /// its constant name minus the leading c.
        /// </summary>
        public const string cMCU_TSK165 = "MCU_TSK165";

        public const string cMCU_TSK80 = "MCU_TSK80";

        public const string cMCU_TSK51 = "MCU_TSK51";

        public const string cMCU_TSK52 = "MCU_TSK52";

        public const string cMCU_TSK3000 = "MCU_TSK3000";

        public const string cMCU_MicroBlaze = "MCU_MicroBlaze";

        public const string cMCU_PowerPC_AMCC = "MCU_PowerPC_AMCC";

        public const string cMCU_PowerPC_Xilinx = "MCU_PowerPC_Xilinx";

        public const string cMCU_PowerPC_Freescale = "MCU_PowerPC_Freescale";

        public const string cMCU_PowerPC_IBM = "MCU_PowerPC_IBM";

        public const string cMCU_ARM_Sharp = "MCU_ARM_Sharp";

        public const string cMCU_ARM_Atmel = "MCU_ARM_Atmel";

        public const string cMCU_ARM_AnalogDevices = "MCU_ARM_AnalogDevices";

        public const string cMCU_ARM_OKI = "MCU_ARM_OKI";

        public const string cMCU_ARM_Philips = "MCU_ARM_Philips";

        public const string cMCU_ARM_STMicroelectronics = "MCU_ARM_STMicroelectronics";

        public const string cMCU_ARM_Samsung = "MCU_ARM_Samsung";

        public const string cMCU_CoreMP7 = "MCU_CoreMP7";

        public const string cMCU_MIPS_AMD = "MCU_MIPS_AMD";

        public const string cMCU_MIPS_Atmel = "MCU_MIPS_Atmel";

        public const string cMCU_MIPS_QuickLogic = "MCU_MIPS_QuickLogic";

        public const string cMCU_56K_DSP_Freescale = "MCU_56K_DSP_Freescale";

        public const string cMCU_68K_Freescale = "MCU_68K_Freescale";

        public const string cMCU_ColdFire_Freescale = "MCU_ColdFire_Freescale";

        public const string cMCU_DragonBall_Freescale = "MCU_DragonBall_Freescale";

        public const string cMCU_C166_Infineon = "MCU_C166_Infineon";

        public const string cMCU_TriCore_Infineon = "MCU_TriCore_Infineon";

        public const string cMCU_M16C_M32C_Renesas = "MCU_M16C_M32C_Renesas";

        public const string cMCU_R8C_Tiny_Renesas = "MCU_R8C_Tiny_Renesas";

        public const string cMCU_ST10_STMicroelectronics = "MCU_ST10_STMicroelectronics";

        public const string cMCU_PICMicro_Microchip = "MCU_PICMicro_Microchip";

        public const string cMCU_NIOSII = "MCU_NIOSII";

        /// <summary>
        /// The word order in the value is the reverse of the constant name: the text reads
        /// CHC_Compiler.
        /// </summary>
        public const string cCompiler_CHC = "CHC_Compiler";

        public const string cCompiler_Unified = "Unified_Compiler";

        public const string cBOM_Editor = "BOM_Editor";

        public const string cBOM_Viewer = "BOM_Viewer";

        /// <summary>
        /// The value is just RunScript and carries none of the scripting-system part of the name.
        /// </summary>
        public const string cScriptingSystem_RunScript = "RunScript";

        /// <summary>
        /// License file extension; the mask below is built from it.
        /// </summary>
        public const string cActivationFileExt = ".alf";

        /// <summary>
        /// Resolves at compile time to ".alf*", the extension followed by a wildcard, so changing
        /// the extension changes the mask with it.
        /// </summary>
        public const string cActivationFileMask = cActivationFileExt + "*";

        /// <summary>
        /// General here has the same text as cGeneralSection further down, but they are separate
        /// constants.
        /// </summary>
        public const string cCDGeneralKey = "General";

        public const string cCDCompanyNameValue = "CompanyName";

        /// <summary>
        /// Section names for license data; Related Serial Numbers includes its spaces, and they
        /// must match exactly.
        /// </summary>
        public const string cCommonSection = "Common";

        public const string cRelatedSerialNumbersSection = "Related Serial Numbers";

        public const string cNodeSection = "Node";

        /// <summary>
        /// Field names for license entries. Each value is an exact key, so renamed text would no
        /// longer match data written with the old key.
        /// </summary>
        public const string cProductID = "ProductID";

        public const string cNodeDetailsID = "NodeDetailsID";

        public const string cProductName = "ProductName";

        public const string cExpiryDate = "ExpiryDate";

        public const string cLeaseExpiryTime = "LeaseExpiryTime";

        public const string cRightToUpgradeExpiryDate = "RightToUpgradeExpiryDate";

        public const string cSerialNumber = "SerialNumber";

        public const string cUserCount = "UserCount";

        public const string cServerType = "ServerType";

        public const string cLicenseServerType = "LicenseServerType";

        /// <summary>
        /// EVS differs in case and length from cEvsLmServer (EvsLm) further down, so the two are
        /// not interchangeable.
        /// </summary>
        public const string cLicenseServerTypeEVS = "EVS";

        public const string cTransactorName = "TransactorName";

        public const string cLicenseUsage = "LicenseUsage";

        public const string cLicenseUsageId = "LicenseUsageId";

        /// <summary>
        /// The constant names end in Key but the text does not; for example, cLicenseTypeKey is
        /// just LicenseType.
        /// </summary>
        public const string cLicenseTypeKey = "LicenseType";

        public const string cTIDKey = "TID";

        public const string cTransactorID = "TransactorID";

        public const string cNeedNodeKey = "NeedNode";

        public const string cActivationCode = "ActivationCode";

        public const string cRightsSection = "Rights";

        public const string cDesignCapabilityId = "DesignCapabilityId";

        public const string cLicenseTypeId = "LicenseTypeId";

        public const string cCRCSection = "CRC";

        /// <summary>
        /// Status texts for a license. cDepleted reads No seats left rather than echoing its name.
        /// </summary>
        public const string cExpired = "Expired";

        public const string cDepleted = "No seats left";

        public const string cConfiguring = "Configuring";

        public const string cAccessDenied = "Access denied";

        public const string cInvalid = "Invalid";

        public const string cInvalidForThisBuild = "Version not supported";

        public const string cOk = "OK";

        public const string cInfinite = "Infinite";

        /// <summary>
        /// Message templates from here on take C-style %d and %s arguments, filled in order. For
        /// example, cLicenseDepleted takes two %s values: the group first, then the product.
        /// </summary>
        public const string cLicenseNotFound = "License with serial number \"%d\" not found.";

        public const string cLicenseExpired = "License \"%s\" has expired.";

        public const string cLicenseDepleted = "License for group \"%s\", product \"%s\" is depleted.";

        /// <summary>
        /// Takes two %s values: the user first, then the product. Two spaces follow the first
        /// sentence.
        /// </summary>
        public const string cUserCantUseThisLicense = "User \"%s\" cannot use product \"%s\".  Please ensure that user is assigned to the appropriate group.";

        /// <summary>
        /// %PRODUCTNAME% is a named token, separate from the %s and %d placeholders, and nothing in
        /// this class substitutes it.
        /// </summary>
        public const string cCaptionLicenseFailure = "%PRODUCTNAME% License Failure";

        /// <summary>
        /// The template is a single %s, so the whole message comes from the argument.
        /// </summary>
        public const string cSelectLicenseFailed = "%s";

        public const string cNameAlreadyExists = "Name \"%s\" already exists.";

        /// <summary>
        /// Data file names are bare names with no folder part.
        /// </summary>
        public const string cSecurityData = "Security.dat";

        public const string cSecurityDataGroups = "SecurityGroups.dat";

        public const string cAddUser = "Add User";

        public const string cEnterNewUserName = "Please enter new user name:";

        public const string cAddGroup = "Add Group";

        public const string cEnterNewGroupName = "Please enter new group name:";

        /// <summary>
        /// Multi-line messages put \n line breaks inside a single constant.
        /// </summary>
        public const string cInvalidNumber = "Invalid value.\nPlease enter a number greater than or equal to zero.";

        /// <summary>
        /// Takes %d, %d, then %s: the users specified, the users allowed, then the product, and
        /// arguments must follow that order.
        /// </summary>
        public const string cInvalidAssignedLicenses = "You have specified %d users.  This license allows only %d users.\nProduct \"%s\".";

        public const string cWarningOverAllocated = "Warning: Over allocated";

        public const string cWarningUnderAllocated = "Warning: Under allocated";

        public const string cWarningInvalidGroupAllocation = "Warning: Invalid allocation";

        /// <summary>
        /// Takes two %d values, the seats allocated and then the seats allowed, which pair with the
        /// warning captions just above.
        /// </summary>
        public const string cOverAllocatedLicense = "You have over allocated this license with %d seats allocated to groups.\nThis license only allows %d seats to be in use at any time.";

        public const string cUnderAllocatedLicense = "You have under allocated this license with %d seats allocated to groups.\nThis license allows up to %d seats to be in use at any time.";

        public const string cInvalidGroupAllocation = "This license allows up to %d seats to be allocated to a group";

        public const string cInvalidLicenseData = "Invalid license data.";

        public const string cInvalidActivationFile = "Invalid license file.";

        public const string cDefaultGroup = "All Users";

        /// <summary>
        /// The default user marker is a single char, '*', not a string, so comparing it with a
        /// string needs a conversion.
        /// </summary>
        public const char cDefaultUser = '*';

        public const string cLicenseInUseAndCannotBeDeleted = "License in use. Cannot be deleted.\nProduct \"%s\".";

        public const string cUserInUseAndCannotBeDeletedFromGroup = "User \"%s\" in use. Cannot be deleted from \"%s\" group.\nProduct \"%s\"";

        public const string cUserInUseAndCannotBeDeleted = "User \"%s\" in use. Cannot be deleted.\nProduct \"%s\"";

        public const string cGroupInUseAndCannotBeDeleted = "Group \"%s\" in use. Cannot be deleted.\nProduct \"%s\"";

        /// <summary>
        /// Takes one %d, the lowest number the text asks the user to enter.
        /// </summary>
        public const string cAssignedLessThenCheckedOut = "Assigned value is less than number of licenses currently in use.\nPlease specify a number equal to or greater than %d.";

        public const string cAreYouSureAboutDeletingProduct = "Delete \"%s\"?\nAll licenses which use this product will be deleted.";

        public const string cYouAreNotConnectedToServer = "You are not connected to a security server.";

        /// <summary>
        /// The 15 minutes is fixed inside the text and is not built from any time constant in this
        /// class.
        /// </summary>
        public const string cPleaseRestoreConnection = "Please restore connection to security server.\nIf you do not restore the connection in 15 minutes, %PRODUCTNAME% may cease to function properly.  It is recommended that you save your work now if the connection cannot be restored soon.";

        public const string cForceReleaseSeat = "You are about to release this seat currently in use on another computer. Do you want to continue?";

        public const string cForceReleased = "Your seat of a license has been released remotely. Please use another license to continue using %PRODUCTNAME%.";

        public const string cSignInFailedRenewLease = "Sign in failed. Please check your connection and sign in to access your license.";

        /// <summary>
        /// Contains %PRODUCTNAME% twice, so any substitution must replace every occurrence.
        /// </summary>
        public const string cPleaseRenewLease = "You will soon lose your seat of a license to use %PRODUCTNAME%.\nIf you do not reacquire a seat of the license, %PRODUCTNAME% will cease to function properly.  \nIt is recommended that you save your work now.";

        public const string cSignInToPortalToRenewLease = "Please sign in to the Melnotro Portal to use your license.";

        public const string cCannotRoamWithLicense = "You do not have permission to roam with this license.";

        public const string cCannotConvertLicenseToStandalone = "You do not have permission to convert this license to standalone.";

        /// <summary>
        /// Takes three %s values in order: server name, server address, server port.
        /// </summary>
        public const string cNetworkServerPresent = "Private license server with the same configuration already in network.\n(Server Name: \"%s\", Server Address: \"%s\", Server Port: \"%s\")";

        public const string cCantConnect = "Cannot Establish Connection to private license server";

        public const string cOperationCanceled = "Operation cancelled by user.";

        public const string cNotConnectedToNS = "You are not connected to a private license server.";

        public const string cNSNotSpecified = "Private license server is not specified.";

        public const string cConectingToPrimaryNS = "Connecting to primary private license server...";

        public const string cConectingToSecondaryNS = "Connecting to secondary private license server...";

        public const string cOpenNSSetup = "Open Server Setup Dialog?";

        public const string cConnectionToPNSLostSecondaryAbsent = "Connection to primary private license server lost and secondary private license server is not specified.";

        public const string cNotConnected = "Not connected to private license server.";

        public const string cConnectedToPrimaryNS = "Connected to primary private license server.";

        public const string cConnectedToSecondaryNS = "Connected to secondary private license server.";

        public const string cConnectionFailed = "Attempts to connect to all servers have failed.";

        public const string cPleaseSpecifyPrimaryNS = "Please specify primary private license server.";

        public const string cPleaseSpecifyPrimaryNSData = "Please specify primary private license server data.\nIt should not be empty.";

        public const string cPleaseSpecifyPrimaryNSPort = "Please specify primary private license server port.";

        public const string cPrimaryNSPortIsNotNumber = "Primary private license server port must be a number.";

        public const string cNotEnoughData = "Not enough data.";

        public const string cInvalidDataType = "Invalid data type.";

        public const string cSocketIsNotConnected = "Socket is not connected.";

        public const string cPleaseSpecifySecondaryNS = "Please specify secondary private license server or remove secondary private license server port.";

        public const string cPleaseSpecifySecondaryNSPort = "Please specify secondary private license server port or remove secondary private license server.";

        public const string cSecondaryNSPortIsNotNumber = "Secondary private license server port must be a number.";

        /// <summary>
        /// Short Start and Stop labels; the lower-case state words cStarted and cStopped come
        /// further down.
        /// </summary>
        public const string cStart = "Start";

        public const string cStop = "Stop";

        public const string cSpecifyPort = "Please specify port.";

        public const string cPortIsNotNumber = "Port must be a number.";

        public const string cWaitTimeout = "Client did not receive a reply from server.\nOperation timed out.";

        /// <summary>
        /// In these captions, &amp; marks the next letter as the keyboard accelerator, and it shows
        /// as a literal ampersand only when doubled.
        /// </summary>
        public const string cSpecificLicenseInfo = "\"%s\" &Information";

        public const string cLicenseInfo = "License &Information";

        public const string cRemoveSpecificLicense = "&Remove \"%s\"";

        public const string cRemoveLicense = "&Remove License";

        public const string cDuplicateGroup = "Group \"%s\" already exists.";

        public const string cDuplicateUser = "User \"%s\" already exists.";

        /// <summary>
        /// Singular and plural captions put &amp; before the same letter, so the accelerator stays
        /// the same whatever the count. The user and group removals use different letters.
        /// </summary>
        public const string cRemoveUser = "R&emove User";

        public const string cRemoveUsers = "R&emove Users";

        public const string cRemoveGroup = "Re&move Group";

        public const string cRemoveGroups = "Re&move Groups";

        public const string cRemoveUserFromGroup = "Remove User &From Group";

        public const string cRemoveUsersFromGroup = "Remove Users &From Group";

        public const string cRemoveUsersFromGroups = "Remove Users &From Groups";

        public const string cThisAssignmentInUseNow = "This assignment is in use.";

        public const string cNameShouldntBeEmpty = "Name should not be empty.";

        /// <summary>
        /// Takes two %s values: the current role, then the new role.
        /// </summary>
        public const string cChangeComputerRole = "Change computer role from \"%s\" to \"%s\"?";

        public const string cPrimaryDetails = "Primary Server Details";

        public const string cSecondaryDetails = "Secondary Server Details";

        public const string cConfigure = "Configure";

        public const string cStarted = "started";

        public const string cStopped = "stopped";

        public const string cPrimaryValue = "Primary";

        /// <summary>
        /// Several server setting names share text: cServerKey and cServerValue are both Network
        /// Server, and cSecondaryNSKey equals cSecondaryNSValue.
        /// </summary>
        public const string cServersKey = "Network Servers";

        public const string cServerKey = "Network Server";

        public const string cAutoStartValue = "AutoStart";

        /// <summary>
        /// This value name contains a space, unlike cAutoStartValue.
        /// </summary>
        public const string cAutoConnectValue = "Auto Connect";

        public const string cPortValue = "Port";

        public const string cSecondaryNSKey = "Secondary Network Server";

        public const string cServerValue = "Network Server";

        public const string cPrimaryNSValue = "Primary Network Server";

        public const string cPrimaryUseAddress = "Primary use address";

        public const string cSecondaryUseAddress = "Secondary use address";

        public const string cPrimaryNSPortValue = "Primary Network Server Port";

        public const string cSecondaryNSValue = "Secondary Network Server";

        public const string cSecondaryNSPortValue = "Secondary Network Server Port";

        public const string cEvsLmUrl = "EvsLmUrl";

        /// <summary>
        /// Server Type has a space, while cServerType earlier is ServerType without one. The values
        /// EvsLm, PrivateServer and Unknown follow.
        /// </summary>
        public const string cPlsServerType = "Server Type";

        public const string cEvsLmServer = "EvsLm";

        public const string cPrivateServer = "PrivateServer";

        public const string cUnknownServer = "Unknown";

        public const string cPrimaryServerSetupCaption = "Primary Server Setup";

        public const string cSecondaryServerSetupCaption = "Secondary Server Setup";

        public const string cGeneralSection = "General";

        public const string cSecurityRoleKey = "Security Role";

        public const string cNeedWriteAccess = "Write access to the security configuration files\ris required to change licensing settings.";

        public const string cServerIsNotPrimary = "The server you are connecting to is not primary server.";

        public const string cServerIsNotSecondary = "The server you are connecting to is not a secondary server.";

        public const string cCantVerifyStatusOfThePrimaryServer = "Cannot verify the status of the primary server.\nPlease try again later.";

        public const string cCantVerifyStatusOfTheSecondaryServer = "Cannot verify the status of the secondary server.\nPlease try again later.";

        /// <summary>
        /// These prefixes end in a colon and a space, so text appended directly reads as one line.
        /// </summary>
        public const string cPrimaryServerAnswer = "Message from Primary Server: ";

        public const string cSecondaryServerAnswer = "Message from Secondary Server: ";

        public const string cPrimaryAndSecondaryServerTheSame = "Primary and Secondary servers are the same.";

        public const string cAbilityDisabledInTrial = "License configuration cannot be changed.";

        /// <summary>
        /// Takes two %s values: the computer name, then the product.
        /// </summary>
        public const string cStandaloneLicenseUsed = "Your license is already used on computer \"%s\" using product \"%s\".";

        public const string cNetworkLicenseUsed = "Your private server license is already held by computer \"%s\" using product \"%s\".\nServer stopped and license disabled.";

        public const string cProbablyWrongServer = "Probably it is an old DXP 2002 server.";

        public const string cUnsupportedServerVersion = "This version of server is not supported.";

        public const string cServerIsTooOld = "This version of security server is too old. Client does not support it.";

        public const string cClientIsTooOld = "This version of Client is too old. Server does not support it.";

        public const string cYouDontHaveRights = "You do not have the appropriate license to run this feature.\nYou could have exceeded your user count or your license has expired.\n";

        public const string cSecurityError = "Security Error";

        public const string cCantLoadLicenseFromFile = "Failed to load license file.";

        public const string cNoSuchGroup = "No such group.";

        public const string cClientAlreadyAddedToThisGroup = "Client already added to group.";

        public const string cThisProductAlreadyExists = "This product already exists.";

        /// <summary>
        /// \n\n puts a blank line between the parts, and the single %s is the license name.
        /// </summary>
        public const string cAreYouReallyWantDeleteLicense = "Delete license \"%s\"? Cannot be undone.\n\nInformation regarding your computer hardware such as media access control is required to dectivate license.\nClick on No if you do not wish to proceed.\n\nInternet connection is required to deactivate license.";

        /// <summary>
        /// Takes one %d, the number of clients.
        /// </summary>
        public const string cThisLicenseAreUsingBy = "This license is currently being used by %d client(s). Continue?";

        public const string cCantLoadSecuritySettings = "Cannot load security settings.";

        public const string cUserAlreadyAssignedToAnotherGroup = "The user \"%s\" is already assigned to group \"%s\".";

        public const string cProductWasDeactivated = "Product \"%s\" has been deactivated.";

        public const string cLicenseUnderConfiguration = "License \"%s\" is currently being configured.\nPlease try again later.";

        public const string cAllFunctionalityWillBeDisabled = "You do not have a valid license to run %PRODUCTNAME%.";

        public const string cPrimaryServerSearch = "Primary Server Search";

        public const string cSecondaryServerSearch = "Secondary Server Search";

        public const string cServerWasStopped = "Server was stopped.";

        public const string cPrimaryServerIsNotPrimary = "The primary server you nominated is not a valid primary server.";

        public const string cTooManyEnvironmentChanges = "Machine settings have changed substantially for license \"%s\".  Please contact Melnotro.";

        public const string cPleaseSpecifyAccessCode = "Please enter activation code.";

        public const string cPleaseValidEmailAddress = "Please enter valid Email address.";

        /// <summary>
        /// The first line is fixed, and the %s becomes the second line.
        /// </summary>
        public const string cActivationFailed = "Activation failed.\n%s";

        public const string cActivatingLicense = "Activating license. Please wait...";

        public const string cValidatingActivationCode = "Validating activation code. Please wait...";

        public const string cActivationError = "Activation error.";

        public const string cLicenseIsNotActivated = "License is not activated. Please try again later.";

        /// <summary>
        /// Ends in a colon and a space, so a reason can be appended directly.
        /// </summary>
        public const string cDeactivationError = "Deactivation failed: ";

        public const string cPrimaryServerHasDifferentLicenses = "Primary and Secondary servers must have the same licenses.";

        /// <summary>
        /// Mixes %s with %PRODUCTNAME%, and only the %s is a positional argument.
        /// </summary>
        public const string cCannotFindLicenseForProductToDeactivate = "Cannot find previous license for product \"%s\" to deactivate. %PRODUCTNAME% can search for it in the network and deactivate it.  Would you like to continue?";

        /// <summary>
        /// Takes %s then %d: the product, then the user count limit.
        /// </summary>
        public const string cMaxClientCountInNewLicenseLessThenInCurrent = "The user count for new license for product \"%s\" is less than that of the current license.  Please ensure that the total user count of all group assignments does not exceed %d.";

        public const string cProgramCannotFindLicenseDeactivateManually = "%PRODUCTNAME% is unable to find license for product \"%s\" to deactivate. Please deactivate it manually.  New license can be activated only if old license is deactivated.";

        public const string cCantStartSecurity = "Cannot start security server.";

        public const string cSecurityInitTimeout = "Initialization timeout.";

        public const string cActivationErrorPleaseTryAgainLater = "Activation internal error. Please try again later or contact your local Melnotro sales representative.";

        /// <summary>
        /// Takes two %s values: the old type, then the new type.
        /// </summary>
        public const string cAreYonWouldLikeChangeMode = "Change license type from %s to %s?";

        public const string cWaitingCaption = "Waiting...";

        public const string cSelectNetworkModeCaption = "License Type";

        public const string cFirstTimeSettingLicenseMode = "%PRODUCTNAME% licensing has not been setup.\nPlease select license type to add:";

        /// <summary>
        /// The caption is in capitals, like the standalone lease kind, while cNetworkModeCaption is
        /// mixed case.
        /// </summary>
        public const string cStandaloneModeCaption = "STANDALONE";

        public const string cNetworkModeCaption = "Network";

        public const string cProgramSoonWillStopWork = "You do not have valid license to run %PRODUCTNAME% and it will shortly cease to function.";

        public const string cInvalidSecurityRole = "Internal Error: Invalid security role.";

        /// <summary>
        /// Shows "Invalid network license.", so choose it by its text rather than by the constant
        /// name.
        /// </summary>
        public const string cYouCannotUseStandaloneLicense = "Invalid network license.";

        /// <summary>
        /// Shows "Invalid Standalone license.", so choose it by its text rather than by the
        /// constant name.
        /// </summary>
        public const string cYouCannotUseNetworkLicense = "Invalid Standalone license.";

        public const string cSelectLicenseCaption = "Choose license";

        public const string cNeedWriteAccessToApplicationData = "Security server needs write access to 'Documents and Settings' folder.";

        public const string cLicenseSetupChanged = "The following will shortly cease to function due to a change in your license(s):";

        public const string cUsingNoLicense = "You are not using any license.";

        public const string cUsingOneLicense = "You are using one license.";

        /// <summary>
        /// There are three forms for zero, one and many licenses, and only the many form takes a
        /// %d.
        /// </summary>
        public const string cUsingMultipleLicenses = "You are using %d licenses.";

        public const string cNeedMAC = "You need a network card to activate license";

        public const string cInternalSecurityError = "Internal security error.";

        public const string cLicenseExpiredSelectAnother = "License has expired.";

        public const string cYouDontHaveLicenses = "You are not using a valid license to run %PRODUCTNAME%. Please use a license.";

        public const string cYourLicenseHasBeenDeactivated = "Your license to run %PRODUCTNAME% has expired or been deactivated. Please use a license to continue working.";

        public const string cIncompleteLicenseeDetails = "Please enter required fields.";

        public const string cProgramWillTerminated = "You do not have a valid license to run %PRODUCTNAME%.\nApplication will be closed.";

        /// <summary>
        /// Takes three %s values in order, each on its own line: source file, destination file,
        /// error message.
        /// </summary>
        public const string cCannotCopyLicenseFile = "%PRODUCTNAME% cannot copy license file.\nSource file: \n\"%s\"\nDestination file:\n\"%s\"\nError message:\n%s.";

        /// <summary>
        /// Takes two %s values: the file name, then the error message.
        /// </summary>
        public const string cCannotDeleteLicenseFile = "%PRODUCTNAME% cannot delete license file.\nFile name is\n\"%s\"\nError message:\n%s.";

        public const string cConfirmDeleteOldLicenses = "Are you sure you want to delete these licenses? This operation cannot be undone.";

        public const string cLicenseIncompatible = "The license is not compatible with this version of %PRODUCTNAME%. You many need to upgrade your license.";

        /// <summary>
        /// License type display names. The standalone one is in capitals, unlike the other two.
        /// </summary>
        public const string cLicenseType_PrivateServer = "Private Server";

        public const string cLicenseType_OnDemand = "On Demand";

        public const string cLicenseType_Standalone = "STANDALONE";

        /// <summary>
        /// License usage identifiers as upper-case GUID text without braces, each distinct. As
        /// strings, they match only identical text unless a caller parses them.
        /// </summary>
        public const string cLicenseUsageEvaluationId = "3C4E7870-020F-4FD2-9DAB-0C124EC67BB9";

        public const string cLicenseUsageCommercialId = "9BB27702-B2B4-471B-A7B2-E53185FEB91C";

        public const string cLicenseUsageCommercialTrialId = "AA513AFA-5A80-44F4-AB30-5600484A8297";

        public const string cLicenseUsageInternalId = "09566466-04EE-4138-B611-56B78A15162B";

        public const string cLicenseUsageAcademicId = "FCC66433-E8D8-4FF7-9719-9CDB5E070836";

        public const string cLicenseUsageStudentId = "85F6E07B-D736-4656-B3C1-6B349B41DFC4";

        public const string cLicenseTrainingCertificationId = "F6EF32EF-00AA-43E3-BEA1-71C8A9C02168";

        public const string cLicenseUsageFieldApplicationEngineerId = "AEE450A7-3A82-47F2-B223-E9E419978C4F";

        public const string cLicenseUsageI3ProgramChinaId = "72E0F819-B9DD-4C3D-8A2B-01D55B68BCAE";

        public const string cLicenseUsageMelnotroPartnerId = "06BE2BBF-8F81-40A4-925F-58EE1CDBB750";

        public const string cLicenseUsageViewerId = "4301147A-67B6-44E4-9868-E70E12E8F93C";

        public const string cLicenseUsageNotApplicableId = "09AA49EF-5BD7-4C5B-9828-5D97D7FE324D";

        /// <summary>
        /// Subscription renewal web address, held as a full absolute URL.
        /// </summary>
        public const string cURL_RenewSubscription = "http://www.designsuite.example/products/subscription";
    }
}
