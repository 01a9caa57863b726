using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Threading.Tasks;
using System.Windows;

using Catel;
using Catel.MVVM;
using Catel.Data;
using Catel.IoC;
using Catel.Services;

using Growthanalyzer.Service.Database;
using Growthanalyzer.Service.Database.Interface;
using Growthanalyzer.Service.Settings;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class ImportViewModel : ViewModelBase
    {
        // Some necessary private property
        IFileService fileService;
        IDatabaseService databaseService;
        string dataType;

        // Checkbox image resource
        private const string DEFAULT_CHECKBOX = "./../Resources/Images/Icons/Settings/Checkbox.png";
        private const string CHECKED_CHECKBOX = "./../Resources/Images/Icons/Settings/Checked Checkbox.png";

        // Language service for changing language of the ViewModel after changing language in the MenuViewModel
        private readonly IMessageService iMessage;
        private readonly IPleaseWaitService iPleaseWait;
        private readonly ILanguageService iLanguage;

        // Constructor
        public ImportViewModel(IMessageService iMessageService ,IPleaseWaitService iPleaseWaitService ,ILanguageService iLanguageService)
        {
            // All three services are required and are checked before any field is set.
            Argument.IsNotNull(() => iMessageService);
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);

            this.iMessage = iMessageService;
            this.iPleaseWait = iPleaseWaitService;
            this.iLanguage = iLanguageService;
            // This is read once per instance. A later change of DatabaseType is not seen until a
            // new ImportViewModel is created.
            dataType = SettingsFileService.ReadDatabaseSetting(null, "DatabaseType");
            ChooseDatabaseForUpdate = new Command(HandleChooseDatabaseForUpdate);
            // Set the initial value of the checkButton
            CheckboxImage = DEFAULT_CHECKBOX;
        }

        #region Properties for Commands

        // Checking the correction of the files
        public bool IsCorrect
        {
            get { return GetValue<bool>(IsCorrectProperty); }
            set { SetValue(IsCorrectProperty, value); }
        }

        public static readonly PropertyData IsCorrectProperty = RegisterProperty("IsCorrect", typeof(bool), null);


        // Database list for updating
        public ObservableCollection<string> ChooseDatabasesUpgrade
        {
            // The settings file is reread on every access. The getter never returns a value stored
            // through the setter.
            get { return new ObservableCollection<string>(SettingsFileService.ReadFewSameDatabaseSettings("Databases", "Database", "Value")); }
            set { SetValue(ChooseDatabasesUpgradeProperty, value); }
        }

        public static readonly PropertyData ChooseDatabasesUpgradeProperty = RegisterProperty("ChooseDatabasesUpgrade", typeof(ObservableCollection<string>), () => new ObservableCollection<string>());


        // Selected database to Upgrade
        public string SelectDatabaseUpgradeFile
        {
            get { return GetValue<string>(SelectDatabaseUpgradeFileProperty); }
            set
            {
                // If the user select database than it's data will updating to new database
                SetValue(SelectDatabaseUpgradeFileProperty, value);
                // Any assignment, including null, sets IsCorrect to true.
                IsCorrect = true;
            }
        }

        public static readonly PropertyData SelectDatabaseUpgradeFileProperty = RegisterProperty("SelectDatabaseUpgradeFile", typeof(string), null);


        // Checkbox button for deleting data from files
        public bool IsDeleted
        {
            get { return GetValue<bool>(IsDeletedProperty); }
            set { SetValue(IsDeletedProperty, value); }
        }

        public static readonly PropertyData IsDeletedProperty = RegisterProperty("IsDeleted", typeof(bool), null);


        // Changing chebox image
        public string CheckboxImage
        {
            get { return GetValue<string>(CheckboxImageProperty); }
            set
            {
                SetValue(CheckboxImageProperty, value);
            }
        }

        public static readonly PropertyData CheckboxImageProperty = RegisterProperty("CheckboxImage", typeof(string), null);


        // Click on the finding new database command
        public Command ChooseDatabaseForUpdate { get; private set; }


        // Click on the checkbox command
        public Command CheckboxButton
        {
            get
            {
                // A new Command is built on every read. It toggles the image and IsDeleted with it.
                return new Command(() =>
                {
                    // If click on the button than changing the checkbox image source value
                    if (CheckboxImage == DEFAULT_CHECKBOX)
                    {
                        CheckboxImage = CHECKED_CHECKBOX;
                    }
                    else
                    {
                        CheckboxImage = DEFAULT_CHECKBOX;
                    }
                    IsDeleted = CheckboxImage == CHECKED_CHECKBOX;
                });
            }
        }


        // Closing the current window
        public Command CloseTheWindow
        {
            get { return new Command(() => CloseViewModelAsync(true)); }
        }

        #endregion


        #region Methods

        // For handling click on the choose database upgrade command
        void HandleChooseDatabaseForUpdate()
        {
            // The file service is resolved anew on every call, so the filter is set each time.
            var openFileService = this.GetDependencyResolver().Resolve<IOpenFileService>();
            // Only .csv files are offered, matching the LOGGER check below.
            openFileService.Filter = "csv files(*.csv)|*.csv";
            // This stays 0 for any DatabaseType other than CSV or SQLite, and the size measured
            // after the import stays 0 as well.
            long sizeBefore = 0;

            // Get the database size
            if (dataType == "CSV")
            {
                // FileInfo.Length throws if the file does not exist, so a database must be
                // selected before this runs. With no selection, the path becomes
                // "...\Databases\.CSV".
                var info = new FileInfo($@"C:\Growthanalyzer\Databases\{SelectDatabaseUpgradeFile}.CSV");
                sizeBefore = info.Length; 
            }
            else if (dataType == "SQLite")
            {
                var info = new FileInfo($@"C:\Growthanalyzer\Databases\{SelectDatabaseUpgradeFile}.sqlite");
                sizeBefore = info.Length; 
            }
            
            // Asking the user to select the correct data file
            iMessage.ShowAsync(iLanguage.GetString("ChooseCorrectDataWarningMessage"), iLanguage.GetString("WarningMessage"), MessageButton.OK, MessageImage.Information);

            // Everything will ok
            if (openFileService.DetermineFile())
            {
                // Along the time when the function is checking the files PleaseWaitService will show a please wait label
                iPleaseWait.Show(iLanguage.GetString("PleaseWaitMessage"));
                // Checking the correctness and importing the data. A missing SETTINGS.csv or
                // another file than LOGGER makes it hide the wait label and report or ask again
                // in a nested call, which reports its own result, so nothing more happens here.
                if (!CheckTheCorrectFiles(openFileService.FileName))
                {
                    return;
                }
                iPleaseWait.Hide();

                // Get the database size
                long sizeAfter = 0;
                if (dataType == "CSV")
                {
                    var info = new FileInfo($@"C:\Growthanalyzer\Databases\{SelectDatabaseUpgradeFile}.CSV");
                    sizeAfter = info.Length;
                }
                else if (dataType == "SQLite")
                {
                    var info = new FileInfo($@"C:\Growthanalyzer\Databases\{SelectDatabaseUpgradeFile}.sqlite");
                    sizeAfter = info.Length;
                }

                // If after the import the database size is changed, than informmating the user that data is successfully imported
                if (sizeBefore != sizeAfter)
                {
                    // Import success is judged only by the database file's byte length. Any change
                    // in length counts as success. An equal length, including 0 against 0 when
                    // DatabaseType is neither CSV nor SQLite, shows the error message.
                    iMessage.ShowAsync(iLanguage.GetString("ImportSuccessMessage"), iLanguage.GetString("SuccessMessage"), MessageButton.OK, MessageImage.Information);
                }
                else
                {
                    iMessage.ShowAsync(iLanguage.GetString("ImportErrorMessage"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                }
            }
        }


        // This function is checking the correctness of the selected file; false when it stopped or asked again
        bool CheckTheCorrectFiles(string realTimeFile)
        {
            // Getting the file name
            string fileName = Path.GetFileNameWithoutExtension(realTimeFile);
            // Getting the upper folder
            string folderPath = Path.GetDirectoryName(realTimeFile);

            // Making the correct name of the files
            var dataFile = folderPath + @"\" + fileName + ".csv";
            // SETTINGS.csv is always taken from the chosen file's folder. Only a file whose name
            // without extension is exactly "LOGGER" (case-sensitive) is imported. Any other name
            // reruns HandleChooseDatabaseForUpdate as a nested call, which measures the size again,
            // reopens the dialog and reports its own result.
            var settingsFile = folderPath + @"\SETTINGS.csv";
            
            // If the user select the LOGGER.csv file the import will be happened
            if (fileName == "LOGGER")
            {
                // For updating the data for CSV
                if(dataType == "CSV")
                {
                    // The CSV import reads SETTINGS.csv, so without it nothing is imported, as
                    // for a new database.
                    if (!File.Exists(settingsFile))
                    {
                        iPleaseWait.Hide();
                        iMessage.ShowAsync(iLanguage.GetString("SettingsFileFindError"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                        return false;
                    }
                    // The CSV target gets both the settings file and the path exactly as chosen.
                    fileService = new FileService(settingsFile, realTimeFile);
                    fileService.ImportInfoInDatabase($@"C:\Growthanalyzer\Databases\{SelectDatabaseUpgradeFile}.CSV");
                }
                // For updating the data for SQLite
                else if(dataType == "SQLite")
                {
                    // If the choosed database is active than connection with the choosed database is not create because is exists and already opened in the memory
                    if(SelectDatabaseUpgradeFile == SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase"))
                    {
                        // The active database reuses the connection stored under "connection" in
                        // Application.Current.Properties instead of calling Connect. The "as" cast
                        // gives null if that entry is missing or is not a SQLiteConnection.
                        databaseService = new DatabaseService(SelectDatabaseUpgradeFile);
                        databaseService.SQLite = Application.Current.Properties["connection"] as SQLiteConnection;
                        // SQLite imports from dataFile, which is rebuilt with a ".csv" extension.
                        // For example, "D:\x\LOGGER.CSV" becomes "D:\x\LOGGER.csv".
                        databaseService.Import(dataFile);
                    }
                    // Otherwise the connection with database will be created, for updating the data
                    else
                    {
                        databaseService = new DatabaseService(SelectDatabaseUpgradeFile);
                        databaseService.Connect();
                        databaseService.Import(dataFile);
                    }
                }
                
                // If the checkbox button is checked than the data will deleted, otherwise not
                if (IsDeleted)
                {
                    // The setting is written before the files are removed. File.Delete does not
                    // throw when a file is already missing.
                    SettingsFileService.ChangeDatabaseSetting(null, "LastTimeIsDeleteDatabase", "True");
                    File.Delete(dataFile);
                    File.Delete(settingsFile);
                    return true;
                }
                
                // This is written on every import without deletion, so the setting always reflects
                // the latest import.
                SettingsFileService.ChangeDatabaseSetting(null, "LastTimeIsDeleteDatabase", "False");
                return true;
            }
            
            // Otherwise the user is asked again to select the correct file, without the wait label
            iPleaseWait.Hide();
            HandleChooseDatabaseForUpdate();
            return false;
        }

        // For Initializing the ViewModel for first time
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        // If user is closing the ViewModel it's call automaticly when the "CloseViewModelAsync" function is called
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }

        #endregion
    }
}
