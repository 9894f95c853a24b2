/*
 * Declares the IUnknown-based COM interface for a workspace record: a name, a description, an
 * owner, a public flag and a group of Amazon S3 settings. The S3 settings are an account name, a
 * bucket name, a key prefix and a key pair. Each field has its own setter and getter, so callers
 * update them one at a time rather than in one call. The shared identity, timestamp and copy
 * members lead the vtable, and the declaration order must stay fixed for compiled clients.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
        /// <summary>
        /// The interface ID that COM clients query for; it must not change.
        /// </summary>
        [ComVisible(true),Guid("74B462B9-F67F-49DA-944D-69CD10BD3F54")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IULB_Workspace : IPRT_Object, IPortalObject
        {
            #region Declaration

            [return: MarshalAs(UnmanagedType.Interface)]
            IPortalObject Replicate();

            void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

            IntPtr ObjectAddress();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetClassName();
            /// <summary>
            /// Timestamps cross the boundary as doubles, so both ends must use the same date
            /// encoding.
            /// </summary>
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
            void SetWorkspaceName([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetIsPublic([MarshalAs(UnmanagedType.I1)] bool argValue);
            /// <summary>
            /// Each S3 setting is a separate BSTR call, so a caller that changes several settings
            /// makes several calls and the interface gives no way to apply them together.
            /// </summary>
            void SetAmazonS3AccountName([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetAmazonS3BucketName([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetAmazonS3KeyPrefix([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetAmazonS3PrivateKey([MarshalAs(UnmanagedType.BStr)] string argValue);
            void SetAmazonS3PublicKey([MarshalAs(UnmanagedType.BStr)] string argValue);

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetWorkspaceName();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetDescription();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetOwnedByGUID();

            /// <summary>
            /// Returned as a single byte (I1), matching the setter's marshalling of the flag.
            /// </summary>
            [return: MarshalAs(UnmanagedType.I1)]
            bool GetIsPublic();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetAmazonS3AccountName();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetAmazonS3BucketName();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetAmazonS3KeyPrefix();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetAmazonS3PrivateKey();

            [return: MarshalAs(UnmanagedType.BStr)]
            string GetAmazonS3PublicKey();
            #endregion
    }
}
