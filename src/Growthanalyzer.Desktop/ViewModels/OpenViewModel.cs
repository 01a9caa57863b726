using Catel;
using Catel.Data;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Service.Settings;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace Growthanalyzer.Desktop.ViewModels
{
    /// <summary>
    /// Open database view modell.
    /// </summary>
    public class OpenViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// The pleaseWait service
        /// </summary>
        private readonly IPleaseWaitService iPleaseWait;

        /// <summary>
        /// The language service
        /// </summary>
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// The message service
        /// </summary>
        private readonly IMessageService iMessage;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenViewModel" /> class.
        /// </summary>
        public OpenViewModel(IPleaseWaitService iPleaseWaitService, ILanguageService iLanguageService, IMessageService iMessageService)
        {
            // Every service is checked here, so a missing registration fails when the view model
            // is built.
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);
            Argument.IsNotNull(() => iMessageService);
            iPleaseWait = iPleaseWaitService;
            iLanguage = iLanguageService;
            iMessage = iMessageService;
            ChooseDatabaseForOpen = new Command(HandleChooseDatabaseForOpen);
            // The active database is preselected, so the picker opens on the current choice.
            Database = SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase");
        }
        #endregion

        #region Model

        /// <summary>
        /// Register the Database property so it is known in the class.
        /// </summary>
        public static readonly PropertyData DatabaseProperty = RegisterProperty("Database", typeof(string));

        /// <summary>
        /// Gets or sets the database.
        /// </summary>
        /// <value>The database</value>
        public string Database
        {
            get { return GetValue<string>(DatabaseProperty); }
            set { SetValue(DatabaseProperty, value); }
        }
        #endregion

        #region View

        /// <summary>
        /// Register the Databases property so it is known in the class.
        /// </summary>
        public static readonly PropertyData DatabasesProperty = RegisterProperty("Databases", typeof(ObservableCollection<string>), () => new ObservableCollection<string>());

        /// <summary>
        /// Gets or sets the databases.
        /// </summary>
        /// <value>The databases</value>
        public ObservableCollection<string> Databases
        {
            // Each get reads the settings file again, so a value passed to the setter is never
            // returned.
            get { return new ObservableCollection<string>(SettingsFileService.ReadFewSameDatabaseSettings("Databases", "Database", "Value"));}
            set { SetValue(DatabasesProperty, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the choose database for open command.
        /// </summary>
        /// <value>The choose database for open</value>
        public Command ChooseDatabaseForOpen { get; private set; }

        /// <summary>
        /// Gets the close the window command.
        /// </summary>
        /// <value>The close the window command</value>
        public Command CloseTheWindow
        {
            get { return new Command(() => CloseViewModelAsync(true)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Handles the ChooseDatabaseForOpen event.
        /// </summary>
        private void HandleChooseDatabaseForOpen()
        {
            var activeDatabase = SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase");
            // Picking the database that is already active changes nothing, and the window stays
            // open.
            if(Database == activeDatabase)
            {
                return;
            }

            // Which files must exist depends on the global DatabaseType setting. Any other value
            // skips the check and switches anyway.
            var databaseType = SettingsFileService.ReadDatabaseSetting(null, "DatabaseType");
            if(databaseType == "CSV")
            {
                // A CSV database needs two files in C:\Growthanalyzer\Databases. For example,
                // "Tent1" needs Tent1.CSV and ExitTent1.CSV.
                if(!File.Exists(@"C:\Growthanalyzer\Databases\" + Database + ".CSV") || !File.Exists(@"C:\Growthanalyzer\Databases\Exit" + Database + ".CSV"))
                {
                    iMessage.ShowAsync(iLanguage.GetString("FileCannotFind"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                    return;
                }
            }
            else if(databaseType == "SQLite")
            {
                // A SQLite database is a single file, for example Tent1.sqlite.
                if (!File.Exists(@"C:\Growthanalyzer\Databases\" + Database + ".sqlite"))
                {
                    iMessage.ShowAsync(iLanguage.GetString("FileCannotFind"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                    return;
                }
            }
            
            // Both the settings file and the application property are updated, so the choice lasts
            // across restarts and is seen by the running application.
            SettingsFileService.ChangeDatabaseSetting(null, "ActiveDatabase", Database);
            Application.Current.Properties["database"] = Database;
            CloseViewModelAsync(true);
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
