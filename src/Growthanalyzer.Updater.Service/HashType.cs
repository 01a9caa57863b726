/*
 * Lists the hash algorithms that Hasher can compute over a file.
 */
namespace Growthanalyzer.Updater.Service
{
    internal enum HashType
    {
        MD5,
        SHA1,
        SHA512
    }
}
