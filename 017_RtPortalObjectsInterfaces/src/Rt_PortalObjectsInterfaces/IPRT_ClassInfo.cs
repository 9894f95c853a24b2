/*
 * Declares a COM result object that holds seven indexed collections alongside the success flag and
 * message: contacts, cases, countries, contact groups, contact group memberships, default sales
 * region accounts and deployed applications. Every collection is reached through the same five
 * methods: a count, an indexed getter, a clear, an add and a delete by index. No collection object
 * or enumerator is exposed, so callers read a collection by asking for its count and then calling
 * its indexed getter.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [Guid("B30D7361-6E91-4A77-87BD-7940437C5AE9")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_ClassInfo : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        /// <summary>
        /// Each count gives the number of elements reachable through the matching indexed getter
        /// and delete. The interface itself states nothing about the index base or what happens for
        /// an out-of-range index.
        /// </summary>
        int GetContactsCount();
        int GetCasesCount();
        int GetCountriesCount();
        int GetContactGroupsCount();
        int GetContactGroupMembershipsCount();
        int GetDefaultSalesRegionAccountsCount();
        int GetDeployedApplicationsCount();
        /// <summary>
        /// The indexed getters return each element as its specific record interface, marshalled as
        /// an interface pointer. The adders below accept only the general IPortalObject.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Contact GetContacts(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Case GetCases(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Country GetCountries(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_ContactGroup GetContactGroups(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_ContactGroupMembership GetContactGroupMemberships(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_DefaultSalesRegionAccount GetDefaultSalesRegionAccounts(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_DeployedApplication GetDeployedApplications(int argIndex);
        void ClearContacts();
        void ClearCases();
        void ClearCountries();
        void ClearContactGroups();
        void ClearContactGroupMemberships();
        void ClearDefaultSalesRegionAccounts();
        void ClearDeployedApplications();
        /// <summary>
        /// Each adder takes an IPortalObject, so the marshalled signature does not restrict which
        /// element type is passed for a given collection.
        /// </summary>
        void AddContacts([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void AddCases([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void AddCountries([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void AddContactGroups([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void AddContactGroupMemberships([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void AddDefaultSalesRegionAccounts([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void AddDeployedApplications([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteContacts(int argIndex);
        void DeleteCases(int argIndex);
        void DeleteCountries(int argIndex);
        void DeleteContactGroups(int argIndex);
        void DeleteContactGroupMemberships(int argIndex);
        void DeleteDefaultSalesRegionAccounts(int argIndex);
        void DeleteDeployedApplications(int argIndex);
    }
}
