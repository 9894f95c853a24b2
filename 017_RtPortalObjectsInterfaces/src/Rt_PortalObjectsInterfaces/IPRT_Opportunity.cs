/*
 * Declares the COM contract for a sales opportunity record. After the redeclared IPRT_Object
 * members come 24 setters for the name, linked-record GUIDs, money and fiscal figures, stage,
 * status flags and currency, then 24 getters in the same order. Every value is a scalar or a BSTR,
 * so a client fills or reads the object one field at a time. The interface is IUnknown-based with
 * a fixed GUID, so callers bind by slot position.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Opportunity Object represents a sales Opportunity
    /// </summary>
    [ComVisible(true)]
    [Guid("D108A07E-8685-44FE-A45F-133DB5713386")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Opportunity : IPRT_Object, IPortalObject
    {
        #region Methods
        
        /// <summary>
        /// These twelve members repeat IPRT_Object in its exact order. Keeping them identical lets
        /// native code that uses this pointer as an IPRT_Object find the base methods in their
        /// usual slots.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        
        void SetLastModifiedDate(double argValue);
        
        void SetLastRefreshed(double argValue);
        
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        double GetLastModifiedDate();
        
        double GetLastRefreshed();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        
        void SetOpportunityName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetCampaignGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetInitiativeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetRecordTypeId([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// Amount and ExpectedRevenue are 32-bit ints: whole units only, at most 2,147,483,647. A
        /// value such as 1234.50 must be rounded or scaled before it can be passed.
        /// </summary>
        void SetAmount(int argValue);
        
        void SetExpectedRevenue(int argValue);
        
        /// <summary>
        /// The contract accepts any 32-bit value for Probability, negative numbers included.
        /// Keeping it within a range such as 0 to 100 is left to the implementation.
        /// </summary>
        void SetProbability(int argValue);
        
        /// <summary>
        /// CloseDate is a double, like the base timestamps, and no unit is fixed here.
        /// </summary>
        void SetCloseDate(double argValue);
        
        void SetDealLostReason([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// Fiscal is a free-form string held apart from the numeric FiscalQuarter and FiscalYear.
        /// Nothing in this contract keeps the three consistent.
        /// </summary>
        void SetFiscal([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetFiscalQuarter(int argValue);
        
        void SetFiscalYear(int argValue);
        
        void SetForecastCategory([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetLeadSource([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetNextStep([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetReportingCenterName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetStageName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// The flags marshal as UnmanagedType.I1, a single byte, instead of the two-byte
        /// VARIANT_BOOL that COM interface marshaling uses for bool by default. Native code must
        /// declare them with a one-byte type such as C++ bool.
        /// </summary>
        void SetHasOpportunityLineItem([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetIsClosed([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetIsDeleted([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetIsWon([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetCurrencyIsoCode([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// The getters follow the setters in the same order, so each field's getter sits 24 slots
        /// after its setter. For example, GetAmount is 24 slots after SetAmount.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOpportunityName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAccountGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCampaignGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInitiativeGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRecordTypeId();
        
        int GetAmount();
        
        int GetExpectedRevenue();
        
        int GetProbability();
        
        double GetCloseDate();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDealLostReason();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFiscal();
        
        int GetFiscalQuarter();
        
        int GetFiscalYear();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetForecastCategory();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLeadSource();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNextStep();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReportingCenterName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStageName();
        
        /// <summary>
        /// Returned flags are one byte too. The native side must hand back a single byte, and any
        /// nonzero value reads as true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetHasOpportunityLineItem();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsClosed();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsDeleted();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsWon();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrencyIsoCode();
        #endregion
    }
}
