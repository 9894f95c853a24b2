namespace ComponentSync.Server.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizedStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ComponentSync.Server.Resources.LocalizedStrings", typeof(LocalizedStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Button_BuildConnectionString {
            get {
                return ResourceManager.GetString("Button_BuildConnectionString", resourceCulture);
            }
        }
        
        public static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        public static string Button_Change {
            get {
                return ResourceManager.GetString("Button_Change", resourceCulture);
            }
        }
        
        public static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }
        
        public static string Button_OK {
            get {
                return ResourceManager.GetString("Button_OK", resourceCulture);
            }
        }
        
        public static string Button_OpenLogFile {
            get {
                return ResourceManager.GetString("Button_OpenLogFile", resourceCulture);
            }
        }
        
        public static string Button_Remove {
            get {
                return ResourceManager.GetString("Button_Remove", resourceCulture);
            }
        }
        
        public static string ChangingDestinationConfirmationWindowMessage {
            get {
                return ResourceManager.GetString("ChangingDestinationConfirmationWindowMessage", resourceCulture);
            }
        }
        
        public static string ChangingDestinationConfirmationWindowTitle {
            get {
                return ResourceManager.GetString("ChangingDestinationConfirmationWindowTitle", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_CannotLoadDataForTable {
            get {
                return ResourceManager.GetString("ComponentsPreview_CannotLoadDataForTable", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_ColumnHeader_ComponentType {
            get {
                return ResourceManager.GetString("ComponentsPreview_ColumnHeader_ComponentType", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_ColumnHeader_Folder {
            get {
                return ResourceManager.GetString("ComponentsPreview_ColumnHeader_Folder", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_Error_CannotLoadDataFor01 {
            get {
                return ResourceManager.GetString("ComponentsPreview_Error_CannotLoadDataFor01", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_Error_InvalidParameterValue {
            get {
                return ResourceManager.GetString("ComponentsPreview_Error_InvalidParameterValue", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_MenuItem_Copy {
            get {
                return ResourceManager.GetString("ComponentsPreview_MenuItem_Copy", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_MenuItem_SelectColumns {
            get {
                return ResourceManager.GetString("ComponentsPreview_MenuItem_SelectColumns", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_NothingToPreview {
            get {
                return ResourceManager.GetString("ComponentsPreview_NothingToPreview", resourceCulture);
            }
        }
        
        public static string ComponentsPreview_UnexpectedErrorWhileLoadingData {
            get {
                return ResourceManager.GetString("ComponentsPreview_UnexpectedErrorWhileLoadingData", resourceCulture);
            }
        }
        
        public static string ComponentTemplate_NoTemplateValue {
            get {
                return ResourceManager.GetString("ComponentTemplate_NoTemplateValue", resourceCulture);
            }
        }
        
        public static string ContextMenuItem_Remove {
            get {
                return ResourceManager.GetString("ContextMenuItem_Remove", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Error_ConnectedSuccessfully {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Error_ConnectedSuccessfully", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Error_ConnectionStringIsNotSpecified {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Error_ConnectionStringIsNotSpecified", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Error_FileIsNotSpecified {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Error_FileIsNotSpecified", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Error_FolderIsNotSpecified {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Error_FolderIsNotSpecified", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Error_SpecifiedFileDoesNotExist {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Error_SpecifiedFileDoesNotExist", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Error_SpecifiedFolderdoesNotExist {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Error_SpecifiedFolderdoesNotExist", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Label_Access {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Label_Access", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Label_DataSourceType {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Label_DataSourceType", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Label_Excel {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Label_Excel", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Label_FilePath {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Label_FilePath", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Label_FolderPath {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Label_FolderPath", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Message_PleaseSelectFolderWithCsvFiles {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Message_PleaseSelectFolderWithCsvFiles", resourceCulture);
            }
        }
        
        public static string DatabaseConnectionWindow_Title {
            get {
                return ResourceManager.GetString("DatabaseConnectionWindow_Title", resourceCulture);
            }
        }
        
        public static string DatabaseDataSourceProperties_Error_CannotLoadListOfTableFor0 {
            get {
                return ResourceManager.GetString("DatabaseDataSourceProperties_Error_CannotLoadListOfTableFor0", resourceCulture);
            }
        }
        
        public static string DatabaseDataSourceProperties_Title_0Database {
            get {
                return ResourceManager.GetString("DatabaseDataSourceProperties_Title_0Database", resourceCulture);
            }
        }
        
        public static string DataSourcesEditor_Caption_CannotAddDataSource {
            get {
                return ResourceManager.GetString("DataSourcesEditor_Caption_CannotAddDataSource", resourceCulture);
            }
        }
        
        public static string DataSourcesEditor_DatabasesFolderDefaultName {
            get {
                return ResourceManager.GetString("DataSourcesEditor_DatabasesFolderDefaultName", resourceCulture);
            }
        }
        
        public static string DataSourcesEditor_Error_DataSourceIsAlreadyAddedInConfiguration {
            get {
                return ResourceManager.GetString("DataSourcesEditor_Error_DataSourceIsAlreadyAddedInConfiguration", resourceCulture);
            }
        }
        
        public static string DataSourcesEditor_ErrorWhileAddingDataSource01 {
            get {
                return ResourceManager.GetString("DataSourcesEditor_ErrorWhileAddingDataSource01", resourceCulture);
            }
        }
        
        public static string DataSourcesEditor_ErrorWhileAddingDataSourceFromConnectionString0 {
            get {
                return ResourceManager.GetString("DataSourcesEditor_ErrorWhileAddingDataSourceFromConnectionString0", resourceCulture);
            }
        }
        
        public static string DataSourcesEditor_Label_DragAndDropFilesHere {
            get {
                return ResourceManager.GetString("DataSourcesEditor_Label_DragAndDropFilesHere", resourceCulture);
            }
        }
        
        public static string DataSourceTableProperties_Title_0Table {
            get {
                return ResourceManager.GetString("DataSourceTableProperties_Title_0Table", resourceCulture);
            }
        }
        
        public static string DestinationServerInfo_Label_NotConnected {
            get {
                return ResourceManager.GetString("DestinationServerInfo_Label_NotConnected", resourceCulture);
            }
        }
        
        public static string DestinationVew_Label_DestinationNotSelected {
            get {
                return ResourceManager.GetString("DestinationVew_Label_DestinationNotSelected", resourceCulture);
            }
        }
        
        public static string DestinationView_LinkButton_ChangeDestination {
            get {
                return ResourceManager.GetString("DestinationView_LinkButton_ChangeDestination", resourceCulture);
            }
        }
        
        public static string DestinationView_LinkButton_Refresh {
            get {
                return ResourceManager.GetString("DestinationView_LinkButton_Refresh", resourceCulture);
            }
        }
        
        public static string DestinationView_Message_PleaseConnectTo0_Or {
            get {
                return ResourceManager.GetString("DestinationView_Message_PleaseConnectTo0_Or", resourceCulture);
            }
        }
        
        public static string DestinationView_Message_PleaseConnectToAWorkspace {
            get {
                return ResourceManager.GetString("DestinationView_Message_PleaseConnectToAWorkspace", resourceCulture);
            }
        }
        
        public static string DestinationView_Message_PleaseConnectToTheWorkspace {
            get {
                return ResourceManager.GetString("DestinationView_Message_PleaseConnectToTheWorkspace", resourceCulture);
            }
        }
        
        public static string DestinationView_Message_To0 {
            get {
                return ResourceManager.GetString("DestinationView_Message_To0", resourceCulture);
            }
        }
        
        public static string DestinationViewModel_ErrorLoadingDataFromServer {
            get {
                return ResourceManager.GetString("DestinationViewModel_ErrorLoadingDataFromServer", resourceCulture);
            }
        }
        
        public static string DestinationViewModel_Server0DoesntAllowComponentSynchronization {
            get {
                return ResourceManager.GetString("DestinationViewModel_Server0DoesntAllowComponentSynchronization", resourceCulture);
            }
        }
        
        public static string DestinationViewModel_Server0DoesntSupportComponentSynchronization {
            get {
                return ResourceManager.GetString("DestinationViewModel_Server0DoesntSupportComponentSynchronization", resourceCulture);
            }
        }
        
        public static string Error_AnErrorOccuredWhileOpeningDocument {
            get {
                return ResourceManager.GetString("Error_AnErrorOccuredWhileOpeningDocument", resourceCulture);
            }
        }
        
        public static string Error_Folder0DoesntHaveNamingScheme {
            get {
                return ResourceManager.GetString("Error_Folder0DoesntHaveNamingScheme", resourceCulture);
            }
        }
        
        public static string Error_UnknownErrorOccured {
            get {
                return ResourceManager.GetString("Error_UnknownErrorOccured", resourceCulture);
            }
        }
        
        public static string Error_ValueCannotBeEmpty {
            get {
                return ResourceManager.GetString("Error_ValueCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string ErrorWithDetailsView_LinkButton_HideDetails {
            get {
                return ResourceManager.GetString("ErrorWithDetailsView_LinkButton_HideDetails", resourceCulture);
            }
        }
        
        public static string ErrorWithDetailsView_LinkButton_ShowDetails {
            get {
                return ResourceManager.GetString("ErrorWithDetailsView_LinkButton_ShowDetails", resourceCulture);
            }
        }
        
        public static string Label_ConnectionString {
            get {
                return ResourceManager.GetString("Label_ConnectionString", resourceCulture);
            }
        }
        
        public static string MainVew_MenuItem_AddDataSource_AccessFiles {
            get {
                return ResourceManager.GetString("MainVew_MenuItem_AddDataSource_AccessFiles", resourceCulture);
            }
        }
        
        public static string MainVew_MenuItem_AddDataSource_CsvFiles {
            get {
                return ResourceManager.GetString("MainVew_MenuItem_AddDataSource_CsvFiles", resourceCulture);
            }
        }
        
        public static string MainVew_MenuItem_AddDataSource_DbLib {
            get {
                return ResourceManager.GetString("MainVew_MenuItem_AddDataSource_DbLib", resourceCulture);
            }
        }
        
        public static string MainVew_MenuItem_AddDataSource_ExcelFiles {
            get {
                return ResourceManager.GetString("MainVew_MenuItem_AddDataSource_ExcelFiles", resourceCulture);
            }
        }
        
        public static string MainVew_MenuItem_AddDataSource_UseConnectionString {
            get {
                return ResourceManager.GetString("MainVew_MenuItem_AddDataSource_UseConnectionString", resourceCulture);
            }
        }
        
        public static string MainView_Button_Execute {
            get {
                return ResourceManager.GetString("MainView_Button_Execute", resourceCulture);
            }
        }
        
        public static string MainView_Button_ScheduleExecution {
            get {
                return ResourceManager.GetString("MainView_Button_ScheduleExecution", resourceCulture);
            }
        }
        
        public static string MainView_Button_Validate {
            get {
                return ResourceManager.GetString("MainView_Button_Validate", resourceCulture);
            }
        }
        
        public static string MainView_Button_ViewHistory {
            get {
                return ResourceManager.GetString("MainView_Button_ViewHistory", resourceCulture);
            }
        }
        
        public static string MainView_Error_ErrorWhileLoadingDataFromServer {
            get {
                return ResourceManager.GetString("MainView_Error_ErrorWhileLoadingDataFromServer", resourceCulture);
            }
        }
        
        public static string MainView_Initializing {
            get {
                return ResourceManager.GetString("MainView_Initializing", resourceCulture);
            }
        }
        
        public static string MainView_Label_ComponentsPreview {
            get {
                return ResourceManager.GetString("MainView_Label_ComponentsPreview", resourceCulture);
            }
        }
        
        public static string MainView_Label_DataSources {
            get {
                return ResourceManager.GetString("MainView_Label_DataSources", resourceCulture);
            }
        }
        
        public static string MainView_Label_Destination {
            get {
                return ResourceManager.GetString("MainView_Label_Destination", resourceCulture);
            }
        }
        
        public static string MainView_Message_ConfigurationHasBeenUpdatedAccordingToServerDataAndOrDatabase {
            get {
                return ResourceManager.GetString("MainView_Message_ConfigurationHasBeenUpdatedAccordingToServerDataAndOrDatabase", resourceCulture);
            }
        }
        
        public static string OpenFileDialog_Filter_Access {
            get {
                return ResourceManager.GetString("OpenFileDialog_Filter_Access", resourceCulture);
            }
        }
        
        public static string OpenFileDialog_Filter_DbLib {
            get {
                return ResourceManager.GetString("OpenFileDialog_Filter_DbLib", resourceCulture);
            }
        }
        
        public static string OpenFileDialog_Filter_Excel {
            get {
                return ResourceManager.GetString("OpenFileDialog_Filter_Excel", resourceCulture);
            }
        }
        
        public static string ParameterMappingEditor_Error_OnlyOneParameterWithName0CanBeAdded {
            get {
                return ResourceManager.GetString("ParameterMappingEditor_Error_OnlyOneParameterWithName0CanBeAdded", resourceCulture);
            }
        }
        
        public static string ParameterMappingEditor_Error_ParameterNameIsRequired {
            get {
                return ResourceManager.GetString("ParameterMappingEditor_Error_ParameterNameIsRequired", resourceCulture);
            }
        }
        
        public static string ParameterMappingEditor_Error_TemplateParameterIsRequired {
            get {
                return ResourceManager.GetString("ParameterMappingEditor_Error_TemplateParameterIsRequired", resourceCulture);
            }
        }
        
        public static string ParameterMappingsView_Column_Column {
            get {
                return ResourceManager.GetString("ParameterMappingsView_Column_Column", resourceCulture);
            }
        }
        
        public static string ParameterMappingsView_Column_Parameter {
            get {
                return ResourceManager.GetString("ParameterMappingsView_Column_Parameter", resourceCulture);
            }
        }
        
        public static string ParameterMappingsView_Column_Type {
            get {
                return ResourceManager.GetString("ParameterMappingsView_Column_Type", resourceCulture);
            }
        }
        
        public static string PartChoiceMapping_Column_Manufacturer {
            get {
                return ResourceManager.GetString("PartChoiceMapping_Column_Manufacturer", resourceCulture);
            }
        }
        
        public static string PartChoiceMapping_Column_PartNumber {
            get {
                return ResourceManager.GetString("PartChoiceMapping_Column_PartNumber", resourceCulture);
            }
        }
        
        public static string PriceBreaksMappingEditor_Error_ColumnMustBeSpecified {
            get {
                return ResourceManager.GetString("PriceBreaksMappingEditor_Error_ColumnMustBeSpecified", resourceCulture);
            }
        }
        
        public static string PriceBreaksMappingEditor_Error_NonUniqueQuantity {
            get {
                return ResourceManager.GetString("PriceBreaksMappingEditor_Error_NonUniqueQuantity", resourceCulture);
            }
        }
        
        public static string PriceBreaksMappingEditor_Error_QuantityMustBeGreaterThenOne {
            get {
                return ResourceManager.GetString("PriceBreaksMappingEditor_Error_QuantityMustBeGreaterThenOne", resourceCulture);
            }
        }
        
        public static string PriceBreaksMappingsView_Column_Quantity {
            get {
                return ResourceManager.GetString("PriceBreaksMappingsView_Column_Quantity", resourceCulture);
            }
        }
        
        public static string PriceBreaksMappingsView_ColumnName_Column {
            get {
                return ResourceManager.GetString("PriceBreaksMappingsView_ColumnName_Column", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Group_General {
            get {
                return ResourceManager.GetString("PropertiesPanel_Group_General", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Group_ParameterMapping {
            get {
                return ResourceManager.GetString("PropertiesPanel_Group_ParameterMapping", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Group_PartChoicesMapping {
            get {
                return ResourceManager.GetString("PropertiesPanel_Group_PartChoicesMapping", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Group_PriceBreaksMapping {
            get {
                return ResourceManager.GetString("PropertiesPanel_Group_PriceBreaksMapping", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Label_ComponentTemplate {
            get {
                return ResourceManager.GetString("PropertiesPanel_Label_ComponentTemplate", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Label_ComponentType {
            get {
                return ResourceManager.GetString("PropertiesPanel_Label_ComponentType", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Label_Folder {
            get {
                return ResourceManager.GetString("PropertiesPanel_Label_Folder", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Label_KeyParameter {
            get {
                return ResourceManager.GetString("PropertiesPanel_Label_KeyParameter", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Label_LifeCycleDefinition {
            get {
                return ResourceManager.GetString("PropertiesPanel_Label_LifeCycleDefinition", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Label_PartTableName {
            get {
                return ResourceManager.GetString("PropertiesPanel_Label_PartTableName", resourceCulture);
            }
        }
        
        public static string PropertiesPanel_Label_RevisionNamingScheme {
            get {
                return ResourceManager.GetString("PropertiesPanel_Label_RevisionNamingScheme", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_AutoSynchronizationSettingsTitle {
            get {
                return ResourceManager.GetString("SchedulerWindow_AutoSynchronizationSettingsTitle", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Button_Update {
            get {
                return ResourceManager.GetString("SchedulerWindow_Button_Update", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Caption_Periodicity {
            get {
                return ResourceManager.GetString("SchedulerWindow_Caption_Periodicity", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Caption_Settings {
            get {
                return ResourceManager.GetString("SchedulerWindow_Caption_Settings", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Error_PasswordIsIncorrect {
            get {
                return ResourceManager.GetString("SchedulerWindow_Error_PasswordIsIncorrect", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_ExecuteAt {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_ExecuteAt", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_Friday {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_Friday", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_Monday {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_Monday", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_RecurEvery {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_RecurEvery", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_Saturday {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_Saturday", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_Sunday {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_Sunday", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_Thursday {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_Thursday", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_Tuesday {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_Tuesday", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_Wednesday {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_Wednesday", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Label_WeeksOn {
            get {
                return ResourceManager.GetString("SchedulerWindow_Label_WeeksOn", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Message_AccountPasswordRequired {
            get {
                return ResourceManager.GetString("SchedulerWindow_Message_AccountPasswordRequired", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_RadioButton_NoAutomaticSynchronization {
            get {
                return ResourceManager.GetString("SchedulerWindow_RadioButton_NoAutomaticSynchronization", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_RadoiButton_Daily {
            get {
                return ResourceManager.GetString("SchedulerWindow_RadoiButton_Daily", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_RadoiButton_Weekly {
            get {
                return ResourceManager.GetString("SchedulerWindow_RadoiButton_Weekly", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_RadoiButton_WhenILogOn {
            get {
                return ResourceManager.GetString("SchedulerWindow_RadoiButton_WhenILogOn", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Setting_OnlyWhenLoggedOn {
            get {
                return ResourceManager.GetString("SchedulerWindow_Setting_OnlyWhenLoggedOn", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Setting_WhenLoggedOnAndNot {
            get {
                return ResourceManager.GetString("SchedulerWindow_Setting_WhenLoggedOnAndNot", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Title {
            get {
                return ResourceManager.GetString("SchedulerWindow_Title", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Warning_Caption_IncompatibleTask {
            get {
                return ResourceManager.GetString("SchedulerWindow_Warning_Caption_IncompatibleTask", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Warning_Caption_MoreThanOneTaskCreated {
            get {
                return ResourceManager.GetString("SchedulerWindow_Warning_Caption_MoreThanOneTaskCreated", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Warning_Text_IncompatibleTask0 {
            get {
                return ResourceManager.GetString("SchedulerWindow_Warning_Text_IncompatibleTask0", resourceCulture);
            }
        }
        
        public static string SchedulerWindow_Warning_Text_MoreThanOneTaskCreated {
            get {
                return ResourceManager.GetString("SchedulerWindow_Warning_Text_MoreThanOneTaskCreated", resourceCulture);
            }
        }
        
        public static string SynchronizationWindow_Error_UnexpectedError {
            get {
                return ResourceManager.GetString("SynchronizationWindow_Error_UnexpectedError", resourceCulture);
            }
        }
        
        public static string SynchronizationWindow_ErrorsOccurredWhileSendingDataToServer {
            get {
                return ResourceManager.GetString("SynchronizationWindow_ErrorsOccurredWhileSendingDataToServer", resourceCulture);
            }
        }
        
        public static string SynchronizationWindow_Message_Starting {
            get {
                return ResourceManager.GetString("SynchronizationWindow_Message_Starting", resourceCulture);
            }
        }
        
        public static string SynchronizationWindow_Message_Stopped {
            get {
                return ResourceManager.GetString("SynchronizationWindow_Message_Stopped", resourceCulture);
            }
        }
        
        public static string SynchronizationWindow_Message_StoppingSynchronization {
            get {
                return ResourceManager.GetString("SynchronizationWindow_Message_StoppingSynchronization", resourceCulture);
            }
        }
        
        public static string SynchronizationWindow_SynchronizationAccomplishedSuccessfully {
            get {
                return ResourceManager.GetString("SynchronizationWindow_SynchronizationAccomplishedSuccessfully", resourceCulture);
            }
        }
        
        public static string SynchronizationWindow_SynchronizationFinished {
            get {
                return ResourceManager.GetString("SynchronizationWindow_SynchronizationFinished", resourceCulture);
            }
        }
        
        public static string SynchronizationWindow_Title {
            get {
                return ResourceManager.GetString("SynchronizationWindow_Title", resourceCulture);
            }
        }
        
        public static string ToolBar_ResetToDefault {
            get {
                return ResourceManager.GetString("ToolBar_ResetToDefault", resourceCulture);
            }
        }
    }
}
