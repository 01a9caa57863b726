// Stands in for the Catel MVVM framework (Catel.Services.IOpenFileService and ISelectDirectoryService with their implementations), which no package registry here serves.
namespace Catel.Services
{
    using Microsoft.Win32;

    public interface IOpenFileService
    {
        string Filter { get; set; }

        string FileName { get; set; }

        bool DetermineFile();
    }

    public interface ISelectDirectoryService
    {
        string DirectoryName { get; set; }

        bool DetermineDirectory();
    }

    /// <summary>
    /// Lets the user pick a file with the Windows open file dialog.
    /// </summary>
    public class OpenFileService : IOpenFileService
    {
        public string Filter { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// True, with <see cref="FileName"/> set to the chosen file, when the user confirms one.
        /// </summary>
        public bool DetermineFile()
        {
            var dialog = new OpenFileDialog { Filter = Filter ?? string.Empty };
            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            FileName = dialog.FileName;
            return true;
        }
    }

    /// <summary>
    /// Lets the user pick a folder with the Windows folder dialog.
    /// </summary>
    public class SelectDirectoryService : ISelectDirectoryService
    {
        public string DirectoryName { get; set; }

        /// <summary>
        /// True, with <see cref="DirectoryName"/> set to the chosen folder, when the user confirms
        /// one.
        /// </summary>
        public bool DetermineDirectory()
        {
            var dialog = new OpenFolderDialog { InitialDirectory = DirectoryName ?? string.Empty };
            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            DirectoryName = dialog.FolderName;
            return true;
        }
    }
}
