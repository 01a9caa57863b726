using Catel;
using Catel.Data;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Desktop.Models;
using Growthanalyzer.Service.Database;
using Growthanalyzer.Service.Database.Interface;
using Growthanalyzer.Service.Settings;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace Growthanalyzer.Desktop.ViewModels
{
    /// <summary>
    /// New database view modell
    /// </summary>
    public class NewViewModel : ViewModelBase
    {
        #region constants/variables

        /// <summary>
        /// The default checkbox image
        /// </summary>
        private const string DEFAULT_CHECKBOX = @"./../Resources/Images/Icons/Settings/Checkbox.png";

        /// <summary>
        /// The checked checkbox image
        /// </summary>
        private const string CHECKED_CHECKBOX = @"./../Resources/Images/Icons/Settings/Checked Checkbox.png";

        /// <summary>
        /// The csv database operating interface
        /// </summary>
        IFileService fileService;

        /// <summary>
        /// The databasse database operating interface
        /// </summary>
        IDatabaseService databaseService;

        /// <summary>
        /// The message service
        /// </summary>
        private readonly IMessageService iMessage;

        /// <summary>
        /// The pleaseWait service
        /// </summary>
        private readonly IPleaseWaitService iPleaseWait;

        /// <summary>
        /// The language service
        /// </summary>
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// The open a file service
        /// </summary>
        private readonly IOpenFileService iOpenFile;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NewViewModel"/> class.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <param name="iMessageService">The message service.</param>
        /// <param name="iPleaseWaitService">The please wait service.</param>
        /// <param name="iLanguageService">The language service.</param>
        /// <param name="iOpenFileService">The open file service.</param>
        public NewViewModel(Database database, IMessageService iMessageService, IPleaseWaitService iPleaseWaitService, ILanguageService iLanguageService, IOpenFileService iOpenFileService)
        {
            // Every service is checked here, so a missing registration fails when the view model
            // is built rather than later inside a command.
            Argument.IsNotNull(() => database);
            Argument.IsNotNull(() => iMessageService);
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);
            Argument.IsNotNull(() => iOpenFileService);
            this.iMessage = iMessageService;
            Database = database;
            iPleaseWait = iPleaseWaitService;
            this.iLanguage = iLanguageService;
            this.iOpenFile = iOpenFileService;
            CreateNewDatabase = new Command(HandleCreateNewDatabase);
            // The checkbox starts unchecked, so the source files are kept unless the user ticks
            // it.
            CheckboxImage = DEFAULT_CHECKBOX;
        }
        #endregion

        #region Model

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>The database</value>
        [Model]
        public Database Database
        {
            get { return GetValue<Database>(DatabaseProperty); }
            set { SetValue(DatabaseProperty, value); }
        }

        /// <summary>
        /// Register the Database property so it is known in the class.
        /// </summary>
        public static readonly PropertyData DatabaseProperty = RegisterProperty("Database", typeof(Database));
        #endregion

        #region View
        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database</value>
        [ViewModelToModel("Database")]
        public string Name
        {
            get { return GetValue<string>(NameProperty); }
            set
            {
                // Name is mapped onto the Database model, so the value is pushed to the model
                // before IsOk is read; reading IsOk first would judge the previous name.
                SetValue(NameProperty, value);
                if(Database.IsOk)
                {
                    IsCorrect = true;
                }
                else
                {
                    IsCorrect = false;
                }
            }
        }

        /// <summary>
        /// Register the Name property so it is known in the class.
        /// </summary>
        public static readonly PropertyData NameProperty = RegisterProperty("Name", typeof(string));

        /// <summary>
        /// Gets or sets all databases.
        /// </summary>
        /// <value>All databases</value>
        public ObservableCollection<string> AllDatabases
        {
            // Each get reads the settings file again and ignores any stored value, so every access
            // returns a fresh list and the setter has no visible effect on what is read.
            get { return new ObservableCollection<string>(SettingsFileService.ReadFewSameDatabaseSettings("Databases", "Database", "Value")); }
            set { SetValue(AllDatabasesProperty, value); }
        }

        /// <summary>
        /// Register the AllDatabases property so it is known in the class.
        /// </summary>
        public static readonly PropertyData AllDatabasesProperty = RegisterProperty("AllDatabases", typeof(ObservableCollection<string>));

        /// <summary>
        /// Gets or sets the is a correct.
        /// </summary>
        /// <value>The is a correct</value>
        public bool IsCorrect
        {
            get { return GetValue<bool>(IsCorrectProperty); }
            set { SetValue(IsCorrectProperty, value); }
        }

        /// <summary>
        /// Register the IsCorrect property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsCorrectProperty = RegisterProperty("IsCorrect", typeof(bool));

        /// <summary>
        /// Gets or sets the checkbox image.
        /// </summary>
        /// <value>The checkbox image</value>
        public string CheckboxImage
        {
            get { return GetValue<string>(CheckboxImageProperty); }
            set { SetValue(CheckboxImageProperty, value); }
        }

        /// <summary>
        /// Register the CheckboxImage property so it is known in the class.
        /// </summary>
        public static readonly PropertyData CheckboxImageProperty = RegisterProperty("CheckboxImage", typeof(string));
        #endregion

        #region Command

        /// <summary>
        /// Gets the close the window command.
        /// </summary>
        /// <value>The close the window command</value>
        public Command CloseTheWindow
        {
            get { return new Command(() => CloseViewModelAsync(true)); }
        }

        /// <summary>
        /// Gets the checkbox button command.
        /// </summary>
        /// <value>The checkbox button command</value>
        public Command CheckboxButton
        {
            get
            {
                return new Command(() =>
                {
                    // The checked state exists only as the image path shown. CheckTheCorrectFiles
                    // compares against CHECKED_CHECKBOX to decide whether to delete the source
                    // files, so both must use the same constant.
                    if(CheckboxImage == DEFAULT_CHECKBOX)
                    {
                        CheckboxImage = CHECKED_CHECKBOX;
                    }
                    else
                    {
                        CheckboxImage = DEFAULT_CHECKBOX;
                    }
                });
            }
        }

        /// <summary>
        /// Gets the choose a csv or database database command.
        /// </summary>
        /// <value>The file in command</value>
        public Command CreateNewDatabase { get; private set; }

        /// <summary>
        /// Handles the CreateNewDatabase event.
        /// </summary>
        private void HandleCreateNewDatabase()
        {
            // Only the logger file is picked. The settings file is looked up by name in the same
            // folder.
            iOpenFile.Filter = "csv files(*.csv)|*.csv";

            // The name becomes part of file names, so any of these characters stops creation
            // before anything is written.
            var specialChars = @"/\;*?""<>|";
            for (int i = 0; i < specialChars.Length; i++)
            {
                if (Name.Contains(specialChars[i].ToString()))
                {
                    iMessage.ShowAsync(iLanguage.GetString("DatabaseNotCorrectName"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                    return;
                }
            }

            // A false IsOk is reported as a name that already exists.
            if (Database.IsOk)
            {
                iMessage.ShowAsync(iLanguage.GetString("ChooseCorrectDataWarningMessage"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Information);
                // Cancelling the file dialog creates nothing and leaves the window open.
                if (iOpenFile.DetermineFile())
                {                   
                    // The wait indicator stays up for the whole import. When the settings file is
                    // missing or another file was picked, CheckTheCorrectFiles hides it itself and
                    // nothing more happens here: the window stays open, and a new pick runs this
                    // flow itself.
                    iPleaseWait.Show(iLanguage.GetString("PleaseWaitMessage"));
                    if (!CheckTheCorrectFiles(iOpenFile.FileName))
                    {
                        return;
                    }
                    // When this is the only listed database, it becomes the application's current
                    // one. With more databases, the current selection is left as it is.
                    if (AllDatabases.Count == 1 || AllDatabases == null)
                    {
                            Application.Current.Properties["database"] = Name;
                    }

                    // Success is reported for the storage that was created. fileService is checked
                    // first because only the CSV path sets it.
                    if (fileService != null)
                    {
                        if (fileService.IsWriteData)
                        {
                            iMessage.ShowAsync(iLanguage.GetString("NewSuccessMessage") + " " + Name, iLanguage.GetString("SuccessMessage"), MessageButton.OK, MessageImage.Information);
                        }
                    }
                    else
                    {
                        if(databaseService != null && databaseService.IsWriteData)
                        {
                            iMessage.ShowAsync(iLanguage.GetString("NewSuccessMessage") + " " + Name, iLanguage.GetString("SuccessMessage"), MessageButton.OK, MessageImage.Information);
                        }
                    }
                    // After an import, every diagram series is switched back on.
                    ChangeTheDiagramLine();
                    iPleaseWait.Hide();
                    // The window closes whether or not data was written. Any problems have already
                    // been shown in earlier messages.
                    CloseViewModelAsync(true);
                }
            }
            else
            {
                iMessage.ShowAsync(iLanguage.GetString("ExistDatabaseNameError"), iLanguage.GetString("WarningMessage"), MessageButton.OK, MessageImage.Warning);
            }
        }   
        #endregion

        #region Methods

        /// <summary>
        /// Checks the need files it can make.
        /// </summary>
        /// <param name="realTimeFile">The real time file.</param>
        /// <returns>True when the logger file was taken, so the caller finishes the flow.</returns>
        private bool CheckTheCorrectFiles(string realTimeFile)
        {
            // Example: picking C:\Data\LOGGER.csv gives C:\Data\LOGGER.CSV as the exit file and
            // C:\Data\SETTINGS.CSV as the settings file. Paths are joined with a backslash.
            string realTimeFileWithoutExtension = Path.GetFileNameWithoutExtension(realTimeFile);
            string directortyName = Path.GetDirectoryName(realTimeFile);
            string exitFile = directortyName + @"\" + realTimeFileWithoutExtension + ".CSV";
            string settingFile = directortyName + @"\SETTINGS.CSV";

            // Nothing is created without SETTINGS.CSV next to the logger file. The wait indicator
            // is hidden here because the caller stops and the window stays open.
            if (!File.Exists(settingFile))
            {
                iPleaseWait.Hide();
                iMessage.ShowAsync(iLanguage.GetString("SettingsFileFindError"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                return false;
            }

            // Only a file named exactly LOGGER is accepted, and the comparison is case-sensitive.
            // Any other name restarts the whole create flow so the user can pick again.
            if (realTimeFileWithoutExtension == "LOGGER")
            {
                // The storage kind comes from the global DatabaseType setting, not from the picked
                // file. Any value other than CSV or SQLite creates nothing.
                var databaseType = SettingsFileService.ReadDatabaseSetting(null, "DatabaseType");
                if (databaseType == "CSV")
                {
                    fileService = new FileService(settingFile, exitFile);
                    fileService.CreateNewDatabase(Name);
                }
                else
                {
                    if (databaseType == "SQLite")
                    {
                        databaseService = new DatabaseService(Name);
                        databaseService.Connect();
                        databaseService.Create(exitFile);
                        // The connection is closed right after the import, so the database file is
                        // not left open.
                        databaseService.SQLite.Close();
                    }
                }

                // Deletion runs only after the import has read both files and written data, so
                // files that gave no database are kept. The choice is also saved as
                // LastTimeIsDeleteDatabase.
                if (CheckboxImage == CHECKED_CHECKBOX && (fileService != null ? fileService.IsWriteData : databaseService != null && databaseService.IsWriteData))
                {
                    SettingsFileService.ChangeDatabaseSetting(null, "LastTimeIsDeleteDatabase", "True");
                    File.Delete(exitFile);
                    File.Delete(settingFile);
                }
                else
                {
                    SettingsFileService.ChangeDatabaseSetting(null, "LastTimeIsDeleteDatabase", "False");
                }


                // Problems writing the error file are reported per storage kind, using the same
                // fileService-first rule as the success message.
                if (fileService != null) 
                { 
                    if (fileService.IsWriteErrors)
                    {
                        iMessage.ShowAsync(iLanguage.GetString("ProblemErrorFile"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                    }
                }
                else
                {
                    if(databaseService != null && databaseService.IsWriteErrors)
                    {
                        iMessage.ShowAsync(iLanguage.GetString("ProblemErrorFile"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                    }
                }

                // If no database is active yet, the new one becomes active and the application
                // restarts. Process.Start launches the new instance before Shutdown ends this one.
                if (string.IsNullOrWhiteSpace(SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase")))
                {
                    if (fileService != null)
                    {
                        if (fileService.IsWriteData)
                        {
                            SettingsFileService.ChangeDatabaseSetting(null, "ActiveDatabase", Name);
                            Process.Start(Environment.ProcessPath);
                            Application.Current.Shutdown();
                        }
                    }
                    else
                    {
                        if(databaseService != null && databaseService.IsWriteData)
                        {
                            SettingsFileService.ChangeDatabaseSetting(null, "ActiveDatabase", Name);
                            Process.Start(Environment.ProcessPath);
                            Application.Current.Shutdown();
                        }
                    }
                }
            }
            else
            {
                // This re-entry shows the warning and the file dialog again, without the wait
                // indicator. It repeats until a LOGGER file is chosen or the dialog is cancelled,
                // and finishes the flow itself.
                iPleaseWait.Hide();
                HandleCreateNewDatabase();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Changes the diagram line.
        /// </summary>
        private void ChangeTheDiagramLine()
        {
            // Every series for each measured value is switched on. Fluid temperature and light
            // have fewer series than air temperature and humidity.
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "AirTemperature", "Value", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "AirTemperature", "SetFan", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "AirTemperature", "Hysteresis", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "AirTemperature", "AlarmMin", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "AirTemperature", "AlarmMax", "True");

            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "Humidity", "Value", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "Humidity", "SetFan", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "Humidity", "Hysteresis", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "Humidity", "AlarmMin", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "Humidity", "AlarmMax", "True");

            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "FluidTemperature", "Value", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "FluidTemperature", "AlarmMin", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "FluidTemperature", "AlarmMax", "True");

            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "Light", "Value", "True");
            SettingsFileService.ChangeDatabaseSetting("DiagramSettings", "Light", "SwitchLevel", "True");
        }
        #endregion

        #region Base

        /// <summary>
        /// Method to invoke when initializing the view model.
        /// </summary>
        /// <remarks>
        /// When overriding this method, always call the base implementation.
        /// </remarks>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        /// <summary>
        /// Called when the view model is being closed.
        /// </summary>
        /// <remarks>
        /// Make sure to call the base method when overriding this method.
        /// </remarks>
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }
        #endregion
    }
}
