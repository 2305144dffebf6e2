/*
 * Static helpers for checking file content. HashFile reads a whole file into a 16-byte MD5 digest,
 * and CompareByteArrays compares two such digests byte by byte.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace teldaLix
{
    public class Helpers
    {
        public static Byte[] HashFile(string path)
        {
            using (MD5 md5 = MD5.Create())
            {
                using (FileStream fileStream = File.OpenRead(path))
                {
                    return md5.ComputeHash(fileStream);
                }
            }
        }

        public static bool CompareByteArrays(Byte[] a1, Byte[] a2)
        {
            // Two nulls also compare unequal. With equal lengths, {1,2} against {1,3} returns
            // false at index 1.
            if (a1 == null || a2 == null
                || a1.Length != a2.Length)
                return false;

            for (int i = 0; i < a1.Length; ++i)
                if (a1[i] != a2[i])
                    return false;

            return true;
        }
    }
}
