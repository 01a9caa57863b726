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
                return MakeHashString(MD5.Create().ComputeHash(new FileStream(filePath, FileMode.Open)));
            }
            if (algo == HashType.SHA1)
            {
                return MakeHashString(SHA1.Create().ComputeHash(new FileStream(filePath, FileMode.Open)));
            }
            if (algo == HashType.SHA512)
            {
                return MakeHashString(SHA512.Create().ComputeHash(new FileStream(filePath, FileMode.Open)));
            }

            return "";
        }

        private static string MakeHashString(byte[] hash)
        {
            var stringBuilder = new StringBuilder();
            foreach (var hashByte in hash) stringBuilder.Append(hashByte.ToString("x2").ToLower());
            return stringBuilder.ToString();
        }
    }
}
