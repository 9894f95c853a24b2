namespace Rt_EDMS
{
    /// <summary>An interface used to represent a Vault shared record</summary>
    [System.Runtime.InteropServices.GuidAttribute("BDD48664-8B2B-4DB1-B1EE-3968FE7D3A17")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IEDM_ShareableRecord : Rt_EDMS.IEDM_Record, Rt_EDMS.IEDM_Object
    {
        /// <summary>Replicate can be used to create a cloned shareable Vault record</summary>
        /// <returns>A cloned shareable Vault record</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_EDMS.IEDM_Object Replicate();
        
        /// <summary>This method copies the contents of the current shareable Vault record into the object parameter</summary>
        /// <param name="argObject">The shareable Vault record interface into which to copy the contents to</param>
        void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_Object argObject);
        
        /// <summary>Sets last modified date</summary>
        /// <param name="argValue">Seconds since 1970-01-01 00:00</param>
        void SetLastModifiedDate([System.Runtime.InteropServices.In()] double argValue);
        
        /// <summary>Sets last modified user</summary>
        /// <param name="argValue">A valid user name</param>
        void SetLastModifiedByName([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Sets last modified user</summary>
        /// <param name="argValue">A user guid which must exist in table named "Users" in Vault database</param>
        void SetLastModifiedByGUID([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Sets created date</summary>
        /// <param name="argValue">Seconds since 1970-01-01 00:00:00</param>
        void SetCreatedDate([System.Runtime.InteropServices.In()] double argValue);
        
        /// <summary>Sets created user</summary>
        /// <param name="argValue">User name which must exist in table named "Users" in Vault database</param>
        void SetCreatedByName([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Sets created user</summary>
        /// <param name="argValue">A user guid which must exist in table named "Users" in Vault database</param>
        void SetCreatedByGUID([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Sets the Vault globally unique identifier that identifies a single vault object</summary>
        /// <param name="argValue">The Vault globally unique identifier</param>
        void SetGUID([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Sets a human readable Vault object identifier</summary>
        /// <param name="argValue">A human readable Vault object identifier</param>
        void SetHRID([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Gets last modified date</summary>
        /// <returns>Seconds since 1970-01-01 00:00</returns>
        double GetLastModifiedDate();
        
        /// <summary>Gets last modified user</summary>
        /// <returns>A valid user name</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastModifiedByName();
        
        /// <summary>Gets last modified user</summary>
        /// <returns>A valid user guid</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastModifiedByGUID();
        
        /// <summary>Gets created date</summary>
        /// <returns>Seconds since 1970-01-01 00:00:00</returns>
        double GetCreatedDate();
        
        /// <summary>Gets created user</summary>
        /// <returns>User name which must exist in table named "Users" in Vault database</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByName();
        
        /// <summary>Gets created user</summary>
        /// <returns>A user guid which must exist in table named "Users" in Vault database</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByGUID();
        
        /// <summary>Gets the Vault globally unique identifier that identifies a single vault object</summary>
        /// <returns>The Vault globally unique identifier</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        
        /// <summary>Gets a human readable Vault object identifier</summary>
        /// <returns>A human readable Vault object identifier</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHRID();
        
        /// <summary>Gets read status</summary>
        /// <returns>True if read is allowed</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanRead();
        
        /// <summary>Gets save status</summary>
        /// <returns>True if save is allowed</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanUpdate();
        
        /// <summary>Gets create status</summary>
        /// <returns>True if create is allowed</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanCreate();
        
        /// <summary>Gets delete status</summary>
        /// <returns>True if delete is allowed</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanDelete();
        
        /// <summary>Sets read status</summary>
        /// <param name="argValue">True if read is allowed</param>
        void SetCanRead([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>Sets save status</summary>
        /// <param name="argValue">True if save is allowed</param>
        void SetCanUpdate([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>Sets create status</summary>
        /// <param name="argValue">True if create is allowed</param>
        void SetCanCreate([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>Sets delete status</summary>
        /// <param name="argValue">True if delete is allowed</param>
        void SetCanDelete([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    }
}
