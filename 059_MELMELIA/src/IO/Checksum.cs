/*
 * Computes MD5 or SHA-256 digests of a stream and returns them as lowercase hexadecimal strings
 * through two shared IChecksum instances.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MELMELIA.IO
{
    public static class Checksum
    {
        public static IChecksum Md5 { get; } = new Md5Checksum();
        public static IChecksum Sha256 { get; } = new Sha256Checksum();

        private static string Format(byte[] hash)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Each byte becomes two hex digits, so a 16-byte MD5 digest gives 32 characters and a
            // 32-byte SHA-256 digest gives 64.
            for (int i = 0; i < hash.Length; ++i)
                stringBuilder.Append(hash[i].ToString("x2"));
            return stringBuilder.ToString();
        }

        private abstract class ChecksumBase : IChecksum
        {
            protected abstract HashAlgorithm Factory();

            public string Calculate(Stream stream)
            {
                // A new hash object is made and disposed on each call, so the shared static
                // instances keep no hashing state between calls.
                using(var md5 = Factory())
                {
                    byte[] hash = md5.ComputeHash(stream);
                    return Format(hash);
                }
            }
        }

        private class Md5Checksum : ChecksumBase
        {
            protected override HashAlgorithm Factory()
            {
                return MD5.Create();
            }
        }

        private class Sha256Checksum : ChecksumBase
        {
            protected override HashAlgorithm Factory()
            {
                return SHA256.Create();
            }
        }
    }
}
