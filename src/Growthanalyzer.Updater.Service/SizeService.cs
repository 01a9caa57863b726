using Growthanalyzer.Updater.Service.Interface;
using System;
using System.IO;
using System.Security.Principal;

namespace Growthanalyzer.Updater.Service
{
    public static class SizeService
    {
        public static long CalculateSizeOnDisk(string filePath)
        {
            var file = new FileInfo(filePath);
            // Rounds up to whole 4096-byte blocks. 5000 becomes 8192, 4096 stays 4096 and 0 stays
            // 0.
            return file.Length + (4096 - file.Length % 4096) % 4096;
        }

        public static long CalculateSizeOnDisk(long size)
        {
            return size + (4096 - size % 4096) % 4096;
        }

        public static string ConvertToReadableSize(long size)
        {
            double convertedSize = size;
            string fixedSize = size + " B";
            // Units are binary, so 1 KB is 1024 bytes and 1536 gives "1.5 KB". Below 1024, and for
            // negative sizes, the raw byte count is shown. The decimal separator follows the
            // current culture.
            if (size >= 0x400 && size < 0x100000) //If file size is greater than 1KB but less than 1MB
            {
                convertedSize = convertedSize / 0x400;
                fixedSize = Math.Round(convertedSize, 2) + " KB";
            }
            else if (size >= 0x100000 && size < 0x40000000) //If file size is greater than 1MB but less than 1GB
            {
                convertedSize = convertedSize / 0x100000;
                fixedSize = Math.Round(convertedSize, 2) + " MB";
            }
            else if (size >= 0x40000000) //If file size is greater than 1GB
            {
                convertedSize = convertedSize / 0x40000000;
                fixedSize = Math.Round(convertedSize, 2) + " GB";
            }

            return fixedSize;
        }
    }
}
