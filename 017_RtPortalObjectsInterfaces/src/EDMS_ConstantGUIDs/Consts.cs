/*
 * Defines GUID strings that identify content types, folder types, languages, search-results
 * objects, parameter types, a link type and a tag family. Every member is a public const string
 * written as uppercase hexadecimal in hyphenated groups with no braces, so nothing is computed at
 * run time and there is no shared state or call order to respect. Callers read the values through
 * Consts by name, and the compiler copies each value into the calling assembly.
 */
namespace EDMS_ConstantGUIDs
{
    /// <summary>
    /// Holds only constants, so it carries no instance state. Because the members are const rather
    /// than static readonly, a changed value reaches other assemblies only after they are
    /// recompiled against this one; until then they keep the old string.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// Content-type identifiers start here. Guid.Parse and the Guid string constructor accept
        /// these strings as written, but Guid.ToString() returns lowercase hex, so an ordinal
        /// string comparison between its output and one of these constants fails unless the
        /// comparison ignores case or both sides are first parsed to Guid.
        /// </summary>
        public const string cContentTypeGUID_BomLine                   = "1300F335-F648-49AB-A7E4-299CDABE6B98";
        public const string cContentTypeGUID_Component                 = "CB3C11C4-E317-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_EmbeddedDesign            = "0E95E26E-E60C-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_FpgaDesign                = "0DFBF762-E60C-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_OpenBus                   = "45D1BF85-E20B-487C-A46A-4D105BA3EB0B";
        /// <summary>
        /// cFolderTypeGUID_PartChoiceList further down holds a different value, so the content-type
        /// and folder-type constants for a part choice list cannot be swapped.
        /// </summary>
        public const string cContentTypeGUID_PartChoiceList            = "4CA36109-6D59-4C66-8F48-F874769D26CE";
        public const string cContentTypeGUID_PcbComponent              = "CB09A478-E317-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_PcbDesign                 = "CB6F2064-E317-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_PcbDocument               = "0B644BEE-E60C-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_PcbBlank                  = "0C520D2A-E60C-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_PcbAssembly               = "0D12F8DC-E60C-11DF-B822-12313F0024A2";
        /// <summary>
        /// cContentTypeGUID_3dModel further down holds a different value from this one, so the two
        /// 3D model content types are distinct identifiers.
        /// </summary>
        public const string cContentTypeGUID_Pcb3dModel                = "CBBE3E6A-E317-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_SchematicSheet            = "CB55DA5A-E317-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_SchematicTemplate         = "864DA83E-1A67-4025-B131-2693EB12AAC6";
        public const string cContentTypeGUID_SimulationModel           = "CB8A2ED6-E317-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_SiModel                   = "CBA51F0C-E317-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_Symbol                    = "CB22DA24-E317-11DF-B822-12313F0024A2";
        public const string cContentTypeGUID_Outputjob                 = "DBFEA7B9-79E6-49F3-9107-9C259A6B26DE";
        public const string cContentTypeGUID_MorfikPackage             = "9D84AC36-08E8-4843-B7B4-6310C7EBF89D";
        public const string cContentTypeGUID_MorfikWebResource         = "D3B40692-9050-40D3-9ACB-2CE57FC33AA7";
        public const string cContentTypeGUID_MorfikXAppDesign          = "CB4092B0-430C-42D1-8AE7-6544B8CFF64F";
        public const string cContentTypeGUID_MorfikXAppImage           = "ED564C8E-9A8C-4858-9444-5227B9710136";
        public const string cContentTypeGUID_MorfikXAppSet             = "5376AD9C-CB10-4527-8C96-5BE5A4AABA86";
        public const string cContentTypeGUID_WebItem                   = "4E66C702-9C20-4E17-AB2F-52AEE0CA561A";
        public const string cContentTypeGUID_DxpAddon                  = "BB0D7CB8-985E-46F4-A23E-3532D0FC84D6";
        public const string cContentTypeGUID_DataClass                 = "22AFAE5D-12E4-405D-961A-3DA3FF583CE5";
        public const string cContentTypeGUID_DeviceClass               = "8E7A549E-ADFD-4E7C-A840-22A95816A5CC";
        public const string cContentTypeGUID_RichText                  = "46B561A4-9160-458C-8F45-248EF2B37C65";
        public const string cContentTypeGUID_Preferences               = "777CFFF9-196A-4223-8E9D-5ADC4DAEDD79";
        public const string cContentTypeGUID_3dModel                   = "5BD1A559-DFAC-47AA-8F8F-3BCD7B78C628";
        public const string cContentTypeGUID_BinaryFile                = "B953ABBB-897D-493B-96D2-85DABE1896C4";
        public const string cContentTypeGUID_ComponentTemplate         = "D26647D6-2546-4945-852E-CDE06B7E55AD";
        public const string cContentTypeGUID_PCBBlock                  = "E9AD78C4-DF30-4278-A945-7C2E422802EA";
        public const string cContentTypeGUID_Script                    = "36B32E15-6A40-4361-A520-530F8F88E4D8";
        public const string cContentTypeGUID_BOMTemplate               = "0502BBD3-F70C-4433-9350-5399DA61301F";
        public const string cContentTypeGUID_MelnotroLayerstack          = "CF332978-0B52-4C68-96D3-C08953FA6EEE";
        public const string cContentTypeGUID_Datasheet                 = "E7A7EE4E-DBDC-4997-A540-238752C22516";
        public const string cContentTypeGUID_DraftsmanDocumentTemplate = "AF3131C3-D4E7-446B-9AB4-E602454698AC";
        public const string cContentTypeGUID_DraftsmanSheetTemplate    = "BE8AD047-6E27-492B-A6D4-89F83F75E362";
        public const string cContentTypeGUID_ProjectTemplate           = "FC1A77C8-015E-41BE-8C61-DDB93FE93299";
        /// <summary>
        /// cFolderTypeGUID_Project holds a different value; the prefix, not the shared suffix,
        /// decides which identifier a caller gets.
        /// </summary>
        public const string cContentTypeGUID_Project                   = "16C6919C-C9B4-49F1-B756-7133C0A6963D";
        public const string cContentTypeGUID_DXP_Plugin                = "AD75DD65-069C-47F2-9848-971879EFD47E";
        public const string cContentTypeGUID_DXP_SDK                   = "96F318B3-A31E-4A3C-B4B6-B4CCD3715E03";
        public const string cContentTypeGUID_XP_Platform               = "1AFDCE34-5370-42BD-9B0A-E6CBD4991FC7";
        public const string cContentTypeGUID_ProjectReviewPackage      = "5DBCBABD-C8B7-4158-850A-F7E10F815E3C";
        public const string cContentTypeGUID_PLMInstance               = "19E39963-FD10-4768-ACBD-9D56DCD17ECC";
        public const string cContentTypeGUID_PLMPublishTemplate        = "563CF1D7-BC13-4252-B278-28F6135636BC";

        /// <summary>
        /// Folder-type identifiers start here. Being compile-time constants, these and the other
        /// members can serve as case labels in a switch over a GUID string, as attribute arguments
        /// and as default parameter values, which static readonly fields cannot.
        /// </summary>
        public const string cFolderTypeGUID_GenericFolder                  = "28E8A24F-56A4-4384-93B1-BEC0FB2687AD";
        public const string cFolderTypeGUID_MelnotroDesignerPluginZone       = "806AFFB6-E60A-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_ComponentLibrary               = "89B6B381-D64E-456E-BF2A-E08CBB186A84";
        public const string cFolderTypeGUID_ComponentManagementZone        = "CAEF4CC2-E317-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_DesignContentManagementZone    = "CAD5ABFA-E317-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_OutputjobsCatalog              = "2543D354-6DAF-4B5C-9FB9-4641B18D5AD9";
        public const string cFolderTypeGUID_DesignTemplatesCatalog         = "8967DFCD-4E77-4B76-A5F7-53E2E13AC782";
        public const string cFolderTypeGUID_MorfikPackageZone              = "CAD4933C-E60A-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_PartChoiceList                 = "95E7C9F8-B229-4C31-8E28-17A1541634FC";
        public const string cFolderTypeGUID_PCBComponentLibrary            = "CA868FAC-E317-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_PCB3dModelLibrary              = "D303C308-11E5-4715-99D7-63E35EC6FC7C";
        public const string cFolderTypeGUID_ProductionReleaseZone          = "9CE1FFE6-E60A-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_SchematicSheetsCatalog         = "14F7EA81-A709-46CE-A26B-750842B63CF0";
        public const string cFolderTypeGUID_SchematicSymbolLibrary         = "CA9FB298-E317-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_SchematicTemplatesCatalog      = "53BD8448-E207-438A-9662-5EEB050EBDA9";
        public const string cFolderTypeGUID_SimulationModelsLibrary        = "6F88FE8D-EA44-4A12-AA14-209931C6EBA9";
        public const string cFolderTypeGUID_SignalIntegrityModelsLibrary   = "7FFB4DB7-A659-417F-9A9A-C891A66ED2E7";
        public const string cFolderTypeGUID_WebContentLibrary              = "AE646146-E60A-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_WebApplicationDeploymentZone   = "BA0F5FE6-E60A-11DF-B822-12313F0024A2";
        public const string cFolderTypeGUID_3dLibrary                      = "84554CF2-0163-42A3-8BDF-8DEB5A952913";
        public const string cFolderTypeGUID_PCBBlockLibrary                = "96FDF5E0-D463-4C5C-916B-C2EC23EE8BF5";
        public const string cFolderTypeGUID_MorfikPackageCatalog           = "E2EC3E75-CE98-431B-85AF-2E4DC42C44E3";
        public const string cFolderTypeGUID_MorfikAppCatalog               = "7637F382-9BAE-4107-AA95-95B6A8DEB9E5";
        public const string cFolderTypeGUID_MorfikAppSetCatalog            = "61F22501-6F00-4E94-BE7A-936BDD7282F2";
        public const string cFolderTypeGUID_DataClassCatalog               = "2FF40DA4-E308-4479-BA13-F7FC32A2D1A6";
        public const string cFolderTypeGUID_DataClassZone                  = "414BADB1-9D87-4BA6-B70B-82EFA567A81F";
        public const string cFolderTypeGUID_DeviceClassCatalog             = "3F62D9CE-2B7D-4DCD-85FA-78D729F6AA57";
        public const string cFolderTypeGUID_DeviceClassZone                = "008B5951-1990-488B-8934-F3CFC89B365C";
        public const string cFolderTypeGUID_TextDocumentLibrary            = "7AE2E591-6AED-418D-9804-B05B05AB15EB";
        public const string cFolderTypeGUID_ContentCart                    = "D401A12E-572D-4E10-B9BA-1032379166F1";
        public const string cFolderTypeGUID_SharedFolder                   = "861DF1C7-58E5-4615-802A-9BAEDDA38FAA";
        public const string cFolderTypeGUID_BinaryCatalog                  = "EF23E378-FE60-467B-B44C-59B0416A2059";
        public const string cFolderTypeGUID_ScriptCatalog                  = "6882944C-14E2-4567-9632-CA496E0F46C6";
        public const string cFolderTypeGUID_BOMTemplateCatalog             = "F4AAB530-FDFE-4327-B7CD-2D8532F81E8D";
        public const string cFolderTypeGUID_MelnotroLayerstackCatalog        = "FE0B1914-B24C-48AD-B1E4-959F05D93254";
        public const string cFolderTypeGUID_DatasheetCatalog               = "3893BDB4-A89C-477A-B5BB-D4D52E424DF1";
        public const string cFolderTypeGUID_DraftsmanTemplateCatalog       = "AF814A4D-BFB7-4C2E-ABD5-479EF0A03DDC";
        public const string cFolderTypeGUID_ProjectTemplateCatalog         = "F1BC5252-E4AD-481A-81D8-18F3169E9C4A";
        public const string cFolderTypeGUID_ProjectCatalog                 = "7676A6A2-E325-4EA2-A627-200B29ED7DB5";
        public const string cFolderTypeGUID_Project                        = "9A7DAAEA-CA99-43D5-B8B4-FCAB074F82AD";
        public const string cFolderTypeGUID_ComponentTemplateCatalog       = "CB449B31-5EA7-460D-BA8D-03E27DE04F84";
        /// <summary>
        /// This entry sits among the folder-type constants and holds a value different from
        /// cContentTypeGUID_Preferences, so the two are not interchangeable.
        /// </summary>
        public const string cContentTypeGUID_PreferencesCatalog            = "7617B559-57AF-408F-B3CD-C79971E45EFF";

        /// <summary>
        /// cSharedFolderGUID holds a different value from cFolderTypeGUID_SharedFolder. Neither
        /// this constant nor cAllFoldersGUID carries a group prefix, so only its name shows which
        /// kind of identifier it is.
        /// </summary>
        public const string cSharedFolderGUID      = "ABD8DBAB-2E14-4439-8CBB-43548F1CFB43";
        public const string cAllFoldersGUID        = "62232CD9-C70C-45B0-BEE2-05FCFD08EA2B";
        /// <summary>
        /// Six language identifiers follow; this class offers no lookup from a language name or
        /// culture to these values.
        /// </summary>
        public const string cLanguageTypeGUID_English    = "C9EEF98A-E317-11DF-B822-12313F0024A2";
        public const string cLanguageTypeGUID_Spanish    = "CA08A83A-E317-11DF-B822-12313F0024A2";
        public const string cLanguageTypeGUID_Chinese    = "CA21C66C-E317-11DF-B822-12313F0024A2";
        public const string cLanguageTypeGUID_Japanese   = "CA3AEFC0-E317-11DF-B822-12313F0024A2";
        public const string cLanguageTypeGUID_German     = "CA545474-E317-11DF-B822-12313F0024A2";
        public const string cLanguageTypeGUID_French     = "CA6D74FE-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// The three search-results constants hold distinct values for a folder type, a folder and
        /// an aspect. Passing one where another is expected still gives a well-formed GUID, and
        /// since all three are plain strings the compiler cannot catch the mix-up.
        /// </summary>
        public const string cFolderTypeGUID_SearchResults  = "0367E1B8-7585-4509-A987-2018DA65D9CC";
        public const string cFolderGUID_SearchResults      = "CBD6C510-B4E4-4BEB-8825-A135A0494234";
        public const string cAspectGUID_SearchResults      = "49C003EB-2CAB-47A7-80AB-B03F7C3D50E7";

        /// <summary>
        /// Seventeen parameter-type identifiers follow, one per quantity from text through time.
        /// They are plain strings too, so nothing stops a content-type or folder-type constant from
        /// being passed where a parameter type is expected.
        /// </summary>
        public const string cParameterTypeGUID_Text         = "4884412E-AAD1-4E69-922A-23C1C75250B1";
        public const string cParameterTypeGUID_Voltage      = "28379228-D94F-4F3B-8038-3FE85C36E292";
        public const string cParameterTypeGUID_Current      = "BC2897DA-2143-4E76-8318-50A159276C56";
        public const string cParameterTypeGUID_Resistance   = "B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50";
        public const string cParameterTypeGUID_Conductance  = "082973D3-88CB-4C6D-8CC2-0F859D1DFF8C";
        public const string cParameterTypeGUID_Capacitance  = "0629FA77-BB3E-4045-91F0-CC1164D3D0AA";
        public const string cParameterTypeGUID_Charge       = "DE23CE7F-95E4-475E-85A6-1F1B632FCE41";
        public const string cParameterTypeGUID_Inductance   = "DDF49AC0-734C-4C3E-82A9-0D5109AF02FB";
        public const string cParameterTypeGUID_Power        = "A40E567D-1324-4823-8379-FB7E896E18B9";
        public const string cParameterTypeGUID_Impedance    = "E8BEA88F-C77E-4170-AA20-C18311195A8F";
        public const string cParameterTypeGUID_Frequency    = "F4CAEC49-EE33-46C9-AF4A-260721F7AA26";
        public const string cParameterTypeGUID_Temperature  = "AB1C0C5E-0234-4A88-9ADD-184638343C79";
        public const string cParameterTypeGUID_Decibels     = "5A9430B6-0CEE-4421-9B4D-C4D85138E548";
        public const string cParameterTypeGUID_Percent      = "935791AE-95D8-4D5E-B810-E9B66A56E5A5";
        public const string cParameterTypeGUID_Length       = "B0C104C5-1A99-4DE5-A539-D5FC817D4B3E";
        public const string cParameterTypeGUID_Mass         = "53176ED9-426D-47B6-A321-17B6CBE8A274";
        public const string cParameterTypeGUID_Time         = "9235072D-7541-4D79-BF65-C15ECBB62700";

        /// <summary>
        /// This is the only link-type constant. Its name has no underscore between prefix and
        /// suffix, unlike the grouped names, so a search for cLinkTypeGUID_ does not find it.
        /// </summary>
        public const string cLinkTypeGUIDDataSheet = "3F4AE0F7-CE34-4626-B5AE-C87D2E3AE56D";

        /// <summary>
        /// This is the only tag-family constant in this class.
        /// </summary>
        public const string cTagFamilyGUID_ComponentType   = "4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109";
    }
}
