/*
 * Backs up, restores and locates the archive of the growth data from a settings dialog. The
 * archive folder comes from the ArchivePath setting when the view model is built. The folder
 * picker changes it and writes it back. Making an archive then opens that folder in the shell.
 * Restoring takes a zip chosen by the user, hands it to BackupService and restarts the whole
 * application so it loads the restored data.
 */
using Catel;
using Catel.MVVM;
using Catel.Data;
using System.Threading.Tasks;
using Catel.Services;
using Growthanalyzer.Service.Settings;
using System.IO;
using Growthanalyzer.Service.Database;
using System.Diagnostics;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class DatabaseViewModel : ViewModelBase
    {
       #region Variables

        /// <summary>
        /// Backing field for the folder that is opened after an archive is made; it is read from
        /// and saved to the ArchivePath setting.
        /// </summary>
        public static readonly PropertyData PathToZipProperty = RegisterProperty("PathToZip", typeof(string));

       #endregion

       #region DependencyInjection

        private readonly ISelectDirectoryService iSelectDirectory;
        private readonly IPleaseWaitService iPleaseWait;
        private readonly ILanguageService iLanguage;
        private readonly IOpenFileService iOpenFile;
        private readonly IMessageService iMessage;

        public DatabaseViewModel(ISelectDirectoryService iSelectDirectoryService, IPleaseWaitService iPleaseWaitService, ILanguageService iLanguageService, IOpenFileService iOpenFileService,
            IMessageService iMessageService)
        {
            Argument.IsNotNull(() => iSelectDirectoryService);
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);
            Argument.IsNotNull(() => iOpenFileService);
            Argument.IsNotNull(() => iMessageService);

            iSelectDirectory = iSelectDirectoryService;
            iPleaseWait = iPleaseWaitService;
            iLanguage = iLanguageService;
            iOpenFile = iOpenFileService;
            iMessage = iMessageService;

            // These commands are built once here, while CloseTheWindow builds a new command on
            // each read.
            MakeArchive = new Command(HandleMakeArchiveCommand);
            BrowseDirectory = new Command(HandleBrowseDirectoryCommand);
            UnzipPreviousData = new Command(HandleUnzipPreviousData);
            // Reads the same null section and key that HandleBrowseDirectoryCommand writes, so a
            // chosen folder is still there the next time the dialog opens.
            PathToZip = SettingsFileService.ReadDatabaseSetting(null,
                                                                "ArchivePath");
        }

       #endregion 

       #region Properties

        public string PathToZip
        {
            get 
            { 
                return GetValue<string>(PathToZipProperty); 
            }

            set 
            {
                SetValue(PathToZipProperty, value); 
            }
        }

        public Command MakeArchive
        {
            get;
            private set;
        }

        public Command BrowseDirectory
        {
            get;
            private set;
        }

        public Command UnzipPreviousData
        {
            get;
            private set;
        }

        public Command CloseTheWindow
        {
            get
            {
                return new Command(() => 
                    {
                        this.CloseViewModelAsync(true); // Close the dialog
                    });
            }
        }

       #endregion

       #region MethodsAndEvents

        private void HandleUnzipPreviousData()
        {
            // Limits the picker to .zip files before it is opened below.
            iOpenFile.Filter = "zip files(*.zip)|*.zip";

            // The restart notice comes before the file is picked, because a successful restore
            // ends the process and never returns here.
            iMessage.ShowAsync(iLanguage.GetString("RestartAppMessage"),
                               iLanguage.GetString("SuccessMessage"),
                               MessageButton.OK,
                               MessageImage.Information);

            #region Open File Message

            if (iOpenFile.DetermineFile())
            {
                // Only this exact file name is accepted, and the comparison is case-sensitive. Any
                // other zip is refused with an error, and nothing is restored.
                if (Path.GetFileName(iOpenFile.FileName) != "growthanalyzer-database.zip")
                {
                    iMessage.ShowAsync(iLanguage.GetString("SelectCorrectFile"),
                                       iLanguage.GetString("ErrorMessage"),
                                       MessageButton.OK,
                                       MessageImage.Error);

                    return;
                }
                else
                {
                    iPleaseWait.Show(iLanguage.GetString("PleaseWaitMessage"));

                    #region Back Up

                    // The restore is called directly, so the restart below starts only after it
                    // has returned.
                    BackupService.RestoreDatabaseFile(iOpenFile.FileName);

                    #endregion

                    #region Restart Application

                    // Starts a new instance of this executable and then shuts this one down, so
                    // the restored data is loaded by a fresh process.
                    Process.Start(System.Environment.ProcessPath);

                    System.Windows.Application.Current.Shutdown();

                    #endregion
                }
            }

            #endregion

            // Reached when the picker is cancelled or the file name is refused.
            iPleaseWait.Hide();
        }

        private void HandleBrowseDirectoryCommand()
        {
            // Nothing changes if the folder picker is cancelled.
            if (iSelectDirectory.DetermineDirectory())
            {
                PathToZip = iSelectDirectory.DirectoryName;

                #region Save the Archive Path in the settings

                // Saved at once, so the next dialog and the constructor's read start from this
                // folder.
                SettingsFileService.ChangeDatabaseSetting(null,
                                                          "ArchivePath",
                                                          PathToZip);

                #endregion
            }
        }

        private void HandleMakeArchiveCommand()
        {
            iPleaseWait.Show("");

            #region Back up

            // GenerateBackupFile takes no path here; the folder shown next is PathToZip.
            BackupService.GenerateBackupFile();

            #endregion

            #region Open Folder

            // UseShellExecute hands the path to the shell, so a folder opens in the file browser
            // instead of being launched as a program.
            Process.Start(new ProcessStartInfo(PathToZip) { UseShellExecute = true });

            #endregion

            iPleaseWait.Hide(); 
            this.CloseViewModelAsync(true); // Close the dialog
        }

       #endregion

       #region Tasks

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }
       #endregion
    }
}
