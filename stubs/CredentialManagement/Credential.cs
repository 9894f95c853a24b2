// Stand-in for CredentialManagement: reads a generic credential of the Windows credential store.
using System;
using System.Runtime.InteropServices;

namespace CredentialManagement
{
    public class Credential
    {
        public Credential()
        {
        }

        public Credential(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Target { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public bool Exists()
        {
            return Read(false);
        }

        public bool Load()
        {
            return Read(true);
        }

        // Where the store is missing (not Windows), nothing is stored, so nothing is found.
        private bool Read(bool fill)
        {
            if (string.IsNullOrEmpty(Target))
                return false;
            IntPtr p;
            try
            {
                if (!CredRead(Target, CredTypeGeneric, 0, out p))
                    return false;
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return false;
            }
            try
            {
                if (fill)
                {
                    var c = (NativeCredential)Marshal.PtrToStructure(p, typeof(NativeCredential));
                    Username = c.UserName;
                    Password = c.CredentialBlobSize > 0
                        ? Marshal.PtrToStringUni(c.CredentialBlob, (int)c.CredentialBlobSize / 2)
                        : string.Empty;
                }
                return true;
            }
            finally
            {
                CredFree(p);
            }
        }

        private const int CredTypeGeneric = 1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct NativeCredential
        {
            public int Flags;
            public int Type;
            public string TargetName;
            public string Comment;
            public long LastWritten;
            public uint CredentialBlobSize;
            public IntPtr CredentialBlob;
            public int Persist;
            public int AttributeCount;
            public IntPtr Attributes;
            public string TargetAlias;
            public string UserName;
        }

        [DllImport("advapi32.dll", EntryPoint = "CredReadW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CredRead(string target, int type, int flags, out IntPtr credential);

        [DllImport("advapi32.dll")]
        private static extern void CredFree(IntPtr buffer);
    }
}
