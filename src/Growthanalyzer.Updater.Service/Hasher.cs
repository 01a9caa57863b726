/*
 * Computes an MD5, SHA-1 or SHA-512 digest of a file's full contents and returns it as lowercase
 * hexadecimal text.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Growthanalyzer.Updater.Service
{
    internal static class Hasher
    {
        internal static string HashFile(string filePath, HashType algo)
        {
            if (algo == HashType.MD5)
            {
                // FileMode.Open throws if the file is missing, and the stream and hash object are
                // disposed after hashing.
                using (var stream = new FileStream(filePath, FileMode.Open))
                using (var hash = MD5.Create())
                    return MakeHashString(hash.ComputeHash(stream));
            }
            if (algo == HashType.SHA1)
            {
                using (var stream = new FileStream(filePath, FileMode.Open))
                using (var hash = SHA1.Create())
                    return MakeHashString(hash.ComputeHash(stream));
            }
            if (algo == HashType.SHA512)
            {
                using (var stream = new FileStream(filePath, FileMode.Open))
                using (var hash = SHA512.Create())
                    return MakeHashString(hash.ComputeHash(stream));
            }

            // This line is reached only for a HashType value outside the three handled ones.
            return "";
        }

        private static string MakeHashString(byte[] hash)
        {
            var stringBuilder = new StringBuilder();
            // Each byte becomes two hex digits, e.g. byte 10 becomes "0a", so MD5 yields 32
            // characters, SHA-1 yields 40 and SHA-512 yields 128.
            foreach (var hashByte in hash) stringBuilder.Append(hashByte.ToString("x2").ToLower());
            return stringBuilder.ToString();
        }
    }
}
