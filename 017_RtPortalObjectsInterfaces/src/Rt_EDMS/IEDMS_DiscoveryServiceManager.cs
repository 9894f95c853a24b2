namespace Rt_EDMS
{
    /// <summary>
    /// COM contract for looking up the server's service addresses. InterfaceIsIUnknown means
    /// callers bind by vtable slot, so members must keep their order; inserting, removing or
    /// reordering a method shifts every later slot and breaks existing native callers. Most getters
    /// signal absence with null, but TaskServiceURL, PushServiceUrl, ProjectsUIUrl and
    /// InUseServiceUrl document an empty string instead, so callers should test for both.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("4B2EC4A2-057B-11E3-AEB2-D9BC6188709B")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_DiscoveryServiceManager
    { 
        /// <summary>
        /// Looks up a service address by a type name given as a BSTR. The shown code fixes no set
        /// of accepted names and no result for an unknown one, so callers should treat null and
        /// empty as "not found".
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetServiceURL([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]string argServiceType); 
        //
        // Summary:
        //     Returns URL string for Vault service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultUrl(); 

        //
        // Summary:
        //     Returns URL string for CM service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string CMServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for ID service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string IDServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for Acquisition service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string AcquisitionServiceURL(); 

        //
        // Summary:
        //     Returns URL string for APP_REGISTRY service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string AppRegistryServiceURL(); 

        //
        // Summary:
        //     Returns URL string for EDS service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ServiceURL(); 

        //
        // Summary:
        //     Returns URL string for ProjectsUI service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ProjectsServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for Comments service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string CommentsServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for VersionedSpace service (synchronization), or NULL if vault
        //     is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VSCServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for SimpleLock service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SimpleLockServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for Vault/Library service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string LibraryServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for Vault/Library/LibraryCloudCommons service, or NULL if vault
        //     is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string CloudVCSServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for CMPayment service, or NULL if payment server is not defined.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string CMPaymentServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for EDS service, or NULL if vault is not available or doesn't
        //     support EDS.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string EDSUrl(); 

        //
        // Summary:
        //     Returns URL string for Task service, or empty string if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string TaskServiceURL(); 

        //
        // Summary:
        //     Returns URL string for Settings service, or NULL if not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SettingsServiceURL(); 

        //
        // Summary:
        //     Returns URL string for Search Templates service, or NULL if vault is not available.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SearchTemplatesServiceURL(); 

        //
        // Summary:
        //     Returns URL string for Push Notification service, or an empty string if the vault
        //     is null or if the push notification service is not supported.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string PushServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for License Manager, or NULL if License Manager is not defined.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string LicenseManagerUrl(); 

        //
        // Summary:
        //     Returns URL string for PLM Sync service, or NULL if vault is not available or
        //     the service is absent.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string PlmSyncServiceURL(); 

        //
        // Summary:
        //     Returns URL string for master_sync_agent, or NULL if vault is not available or
        //     the service is absent.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string MasterSyncAgentUrl(); 

        //
        // Summary:
        //     Returns URL string for the Requests UI service. Returns an empty string if the
        //     vault service is null or if live sharing is disabled.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ProjectsUIUrl(); 

        //
        // Summary:
        //     Checks whether a feature is supported by checking for the presence of the appropriate
        //     vault URL.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsFeatureSupported([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]string argFeatureName); 

        //
        // Summary:
        //     Returns URL string for Invitation (moderation) service.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string InvitationServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for ISR (Individual Share Request) service.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ISRServiceUrl(); 

        //
        // Summary:
        //     Returns URL string for Library Management service (Manage Library Items Usage).
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string LMUrl(); 

        //
        // Summary:
        //     Returns URL string for Search service.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SearchServiceUrl(); 

        //
        // Summary:
        //     Generate service URL encapsulating authentication and session information for
        //     embedding via e.g. iframe (R15 N05 or higher).
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GenerateServiceUrl([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argSessionId, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argServiceKind, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argObjectId, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIncludeAuthToken, int argTTL); 

        //
        // Summary:
        //     Returns URL string for InUse service or an empty string if the vault service is
        //     absent or doesn't support the InUse service.
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string InUseServiceUrl(); 
    }

}
