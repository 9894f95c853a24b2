/*
 * Declares a COM interface of thirteen parameterless void methods. Their numeric suffixes 0 to 12
 * match their declaration order, and so their vtable slots after IUnknown. Removing or reordering
 * one would shift every later slot.
 */
using System;
using System.Runtime.InteropServices;
namespace ConfigurationManagementInterface {
	[Guid("18BA4B4F-0048-4C39-8844-DC230A9CEBF7"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IConfigurationFilesManager
	{
		void DoNotUse_Get_LastUsedFolder_0();
		void DoNotUse_Set_LastUsedFolder_1();
		void DoNotUse_Clear_2();
		void DoNotUse_RegisterConfiguration_3();
		void DoNotUse_DeRegisterConfiguration_4();
		void DoNotUse_DeleteConfigurationFromDisk_5();
		void DoNotUse_LoadConfigurationFromFile_6();
		void DoNotUse_LoadConfigurationByDisplayName_7();
		void DoNotUse_LoadConfiguration_8();
		void DoNotUse_IsConfigurationRegistered_9();
		void DoNotUse_Get_ConfigurationDisplayName_10();
		void DoNotUse_Get_ConfigurationFilename_11();
		void DoNotUse_Get_ConfigurationCount_12();
	}
}
