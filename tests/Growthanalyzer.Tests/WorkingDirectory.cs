using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Growthanalyzer.Tests
{
    // The code's paths are Windows paths such as C:\Growthanalyzer\Settings.xml; here each is one
    // file name in the working directory, so every test runs in a fresh temporary one.
    public abstract class WorkingDirectory : IDisposable
    {
        private readonly string previous = Environment.CurrentDirectory;

        protected readonly string Folder = Directory.CreateTempSubdirectory("growthanalyzer-").FullName;

        protected WorkingDirectory()
        {
            Environment.CurrentDirectory = Folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previous;
            Directory.Delete(Folder, true);
        }
    }
}
