/*
 * Exposes a quote line to COM callers as an IUnknown-based interface. Beside the shared copy,
 * identity and timestamp calls, it carries a quote reference, a supplier item reference, a price
 * with a currency code, a minimum quantity and a lead time, each with a setter and a matching
 * getter. Native clients call by vtable slot, so the declaration order below must stay as it is.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
        /// <summary>
        /// The GUID is this interface's COM identity; clients compiled against it depend on the
        /// value never changing.
        /// </summary>
        [ComVisible(true),Guid("383998C3-EAA4-4ED3-9479-2FFD8FC90FFE")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IULB_QuoteItem : IPRT_Object, IPortalObject
        {
            #region Declaration

            /// <summary>
            /// Members that the base interfaces already declare are repeated here so they take
            /// slots in this interface's own vtable, because COM does not carry over members
            /// inherited from .NET base interfaces.
            /// </summary>
            [return: MarshalAs(UnmanagedType.Interface)]
            IPortalObject Replicate();

            void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

            IntPtr ObjectAddress();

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
            void SetQuoteGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetSupplierItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            /// <summary>
            /// The price travels as a double and the currency as a separate string, so the
            /// signature fixes neither a precision nor a link between the two.
            /// </summary>
            void SetPrice(double argValue);
            void SetCurrencyCode([MarshalAs(UnmanagedType.BStr)] string argValue);
            /// <summary>
            /// Quantity and lead time are 32-bit signed ints; nothing in the signature rules out
            /// zero or negative values.
            /// </summary>
            void SetMinimumQuantity(int argValue);
            void SetLeadTime(int argValue);
            void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetQuoteGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetSupplierItemGUID();
            double GetPrice();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetCurrencyCode();
            int GetMinimumQuantity();
            int GetLeadTime();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnedByGUID();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnerWorkspaceGUID();
            #endregion
    }
}
