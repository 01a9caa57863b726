using Catel;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Service.Settings;
using System.Threading.Tasks;

namespace Growthanalyzer.Desktop.ViewModels
{
    /// <summary>
    /// View model for the storage choice dialog. The two checkbox image paths are the only record
    /// of which option is chosen, and confirming writes "SQLite" or "CSV" as DatabaseType.
    /// </summary>
    public class DatabaseSelectViewModel : ViewModelBase
    {
        //===================
        //Variables
        //===================
        public static readonly Catel.Data.PropertyData SQLiteImageProperty = RegisterProperty("SQLiteImage", 
            typeof(string));        

        public static readonly Catel.Data.PropertyData CSVImageProperty = RegisterProperty("CSVImage",
            typeof(string));

        /// <summary>
        /// The value is compared by string equality with DEFAULT_CHECKBOX and CHECKED_CHECKBOX. A
        /// path other than these two constants counts as neither checked nor unchecked.
        /// </summary>
        public string SQLiteImage
        {
            get { return GetValue<string>(SQLiteImageProperty); }
            set { SetValue(SQLiteImageProperty, value); }
        }

        /// <summary>
        /// Must stay the opposite of SQLiteImage. The toggle sets both together, and confirming
        /// rejects the state where both match.
        /// </summary>
        public string CSVImage
        {
            get { return GetValue<string>(CSVImageProperty); }
            set { SetValue(CSVImageProperty, value); }
        }

        //Default checkbox image
        private const string DEFAULT_CHECKBOX = "./../Resources/Images/Icons/Settings/Checkbox.png";

        //Checked checkbox image
        private const string CHECKED_CHECKBOX = "./../Resources/Images/Icons/Settings/Checked Checkbox.png";

        //Interface service to show messages to the user
        private readonly IMessageService iMessage;

        //Interface service to get the displayed strings
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iMessageService">The message service to be used</param>
        /// <param name="iLanguageService">The language service to be used</param>
        public DatabaseSelectViewModel(IMessageService iMessageService, ILanguageService iLanguageService)
        {
            //Check the arguments
            Argument.IsNotNull(() => iMessageService);
            Argument.IsNotNull(() => iLanguageService);

            //Set the services
            this.iMessage = iMessageService;
            this.iLanguage = iLanguageService;

            //Add the commands
            SelectDatabase = new Command(HandleSelectDatabaseCommand, null);
            // Both commands run the same toggle. Clicking either box, even one that is already
            // checked, swaps the two states, so exactly one stays checked.
            CSVSelected = new Command(HandleCSVSelectedCommand, null);
            SQLiteSelected = new Command(HandleSQLiteSelectedCommand, null);

            //Set the image
            SQLiteImage = CHECKED_CHECKBOX;
            // Start with exactly one option checked, SQLite by default. Since the toggle always
            // swaps both, that one-checked state holds through every click.
            CSVImage = DEFAULT_CHECKBOX;
        }

        /// <summary>
        /// Open the database
        /// </summary>
        public Command SelectDatabase { get; private set; }

        /// <summary>
        /// Change the image
        /// </summary>
        public Command CSVSelected { get; private set; }

        /// <summary>
        /// Change the image
        /// </summary>
        public Command SQLiteSelected { get; private set; }

        /// <summary>
        /// Method that is called when the viewmodel is initialized
        /// </summary>
        /// <returns></returns>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        /// <summary>
        /// Method that is called when the viewmodel is closed
        /// </summary>
        /// <returns></returns>
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }

        /// <summary>
        /// Method that handles the select database command
        /// </summary>
        private void HandleSelectDatabaseCommand()
        {
            //If not exactly one database type is selected
            if((CSVImage == DEFAULT_CHECKBOX && SQLiteImage == DEFAULT_CHECKBOX) || 
                (SQLiteImage == CHECKED_CHECKBOX && CSVImage == CHECKED_CHECKBOX))
            {
                // The message is not awaited, so the method returns at once and nothing is saved.
                // Neither OK nor Cancel is read, and the dialog stays open either way.
                iMessage.ShowAsync(iLanguage.GetString("PleaseSelectOne"),
                    iLanguage.GetString("ErrorMessage"), MessageButton.OKCancel, MessageImage.Asterisk);

                //Exit the method
                return;
            }

            //If SQLite is selected
            if(SQLiteImage == CHECKED_CHECKBOX)
            {
                //Save the Settings
                SettingsFileService.ChangeDatabaseSetting(null,
                    "DatabaseType",
                    "SQLite");
            }
            //If SQLite is not selected
            else
            {
                //Save the Settings
                SettingsFileService.ChangeDatabaseSetting(null,
                    "DatabaseType",
                    "CSV");
            }

            //Close the ViewModel
            CloseViewModelAsync(true);
        }

        /// <summary>
        /// Method to handle the selected SQLite command
        /// </summary>
        private void HandleSQLiteSelectedCommand()
        {
            //Change the image
            ChangeTheImage();
        }

        /// <summary>
        /// Method to handle the selected CSV command
        /// </summary>
        private void HandleCSVSelectedCommand()
        {
            //Change the image
            ChangeTheImage();
        }

        /// <summary>
        /// Method to change the image
        /// </summary>
        private void ChangeTheImage()
        {
            //If SQLite checkbox is not checked
            if(SQLiteImage == DEFAULT_CHECKBOX)
            {
                //Change to checked
                SQLiteImage = CHECKED_CHECKBOX;

                //Make CSV default
                CSVImage = DEFAULT_CHECKBOX;
            }
            //If SQLite checkbox is checked
            else
            {
                //Change to default
                SQLiteImage = DEFAULT_CHECKBOX;

                //Make CSV checked
                CSVImage = CHECKED_CHECKBOX;
            }            
        }
    }
}
