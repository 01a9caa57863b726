using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Windows;
using Catel;
using Catel.Services;
using Catel.MVVM;
using Catel.Data;

using Growthanalyzer.Service.Settings;

namespace Growthanalyzer.Desktop.ViewModels
{
    using System.Reflection;

    public class MainWindowViewModel : ViewModelBase
    {
        public static readonly PropertyData StateProperty = RegisterProperty("State", typeof(WindowState), null);
        
        public static readonly PropertyData MainMenuProperty = RegisterProperty("MainMenu", typeof(MainMenuViewModel), null);
        public static readonly PropertyData DatabaseProperty = RegisterProperty("Database", typeof(string), null);

        #region Variable

        /// <summary>
        /// Interface oblika prikaza prozora, koji potom vraća u drugi prozor šta je korisnik izabrao
        /// </summary>
        private readonly Catel.Services.IUIVisualizerService iUIVisualizer;

        /// <summary>
        /// Interface za prikaz trake čekanja
        /// </summary>
        private readonly Catel.Services.IPleaseWaitService iPleaseWait;

        /// <summary>
        /// Interface za dobijavanje odgovora u vezi iskačuće poruke, vraća informaciju o tome šta je korisnik izabrao
        /// </summary>
        private readonly Catel.Services.IMessageService iMessage;

        /// <summary>
        /// Interface za dobijanje putanje do datoteka koje korisnik zeli da ucita
        /// </summary>
        private readonly Catel.Services.IOpenFileService iOpenFile;

        /// <summary>
        /// Interface za promenu lokalizacije programa
        /// </summary>
        private readonly Catel.Services.ILanguageService iLanguage;

        /// <summary>
        /// Interface za dobijanje putanje do direktorijuma gde korisnik zeli da sacuva datoteke eksporta
        /// </summary>
        private readonly Catel.Services.ISelectDirectoryService iSelectDirectory;

        #endregion

        #region Constructor

        /// <summary>
        /// Construktor, gde se svim servisima dodeljuju interface tako da ViewModel može da komunicira sa svojim prikazom (View) i da se funkcije mogu proslediti
        /// </summary>
        /// <param name="iUIVisualizerService">
        /// Interface oblika prikaza prozora, koji potom vraća u drugi prozor šta je korisnik izabrao
        /// </param>
        /// <param name="iPleaseWaitService">
        /// Interface za prikaz trake čekanja
        /// </param>
        /// <param name="iMessageService">
        /// Interface za dobijavanje odgovora u vezi iskačuće poruke, vraća informaciju o tome šta je korisnik izabrao
        /// </param>
        /// <param name="iOpenFileService">
        /// Interface za dobijanje putanje do datoteka koje korisnik zeli da ucita
        /// </param>
        /// <param name="iLanguageService">
        /// Interface za promenu lokalizacije programa
        /// </param>
        /// <param name="iSelectDirectoryService">
        /// Interface za dobijanje putanje do direktorijuma gde korisnik zeli da sacuva datoteke eksporta
        /// </param>
        public MainWindowViewModel(IUIVisualizerService iUIVisualizerService, IPleaseWaitService iPleaseWaitService, IMessageService iMessageService, IOpenFileService iOpenFileService, ILanguageService iLanguageService, ISelectDirectoryService iSelectDirectoryService)
        {
            // The window opens maximised. HandleRestoreCommand toggles between this state and
            // Normal.
            State = System.Windows.WindowState.Maximized;

            // The title only reads settings, so it is built before the services are checked. It
            // uses the stored Name as it is now. The update branch below can rewrite Name, and
            // this title does not change when it does.
            GenerateTitleForApplication();

            Argument.IsNotNull(() => iOpenFileService);

            Argument.IsNotNull(() => iUIVisualizerService);

            Argument.IsNotNull(() => iMessageService);
            
            Argument.IsNotNull(() => iPleaseWaitService);
            
            Argument.IsNotNull(() => iLanguageService);
            
            Argument.IsNotNull(() => iSelectDirectoryService);

            iOpenFile = iOpenFileService;

            iUIVisualizer = iUIVisualizerService;

            iMessage = iMessageService;

            iPleaseWait = iPleaseWaitService;

            iLanguage = iLanguageService;

            iSelectDirectory = iSelectDirectoryService;

            Minimize = new Command(HandleMinimizeCommand);

            Restore = new Command(HandleRestoreCommand);

            CloseApplication = new Command(HandleCloseApplicationCommand);

            // The main menu gets the same six service instances. This must come after the fields
            // are assigned.
            MainMenu = new MainMenuViewModel(iUIVisualizer, iPleaseWait, iMessage, iOpenFile, iLanguage, iSelectDirectory);

            // With no store type set, only the selection dialog is shown. The update install and
            // print cleanup are skipped on that start. The dialog is not awaited, so the
            // constructor returns without waiting for the user's choice.
            if (string.IsNullOrWhiteSpace(SettingsFileService.ReadDatabaseSetting(null, "DatabaseType")))
            {
                this.iUIVisualizer.ShowDialogAsync(
                    new DatabaseSelectViewModel(iMessage,iLanguage),
                    null
                );
            }
            else
            {
                // Pending updater files are expected in an "Update" folder next to the running
                // assembly.
                string source_path_update = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Update";

                if (System.IO.Directory.Exists(source_path_update))
                {
                    // Existing updater files are deleted first because FileInfo.MoveTo throws if
                    // the destination file already exists. The test is a case-sensitive substring
                    // match on the full path.
                    foreach (string file in System.IO.Directory.GetFiles(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)))
                    {
                        if (file.Contains("Updater"))
                        {
                            System.IO.File.Delete(file);
                        }
                    }

                    // Only files with "Updater" in their path are moved. Everything else in the
                    // folder is removed by the recursive delete below.
                    foreach (string file in System.IO.Directory.GetFiles(source_path_update))
                    {
                        if (file.Contains("Updater"))
                        {
                            System.IO.FileInfo fi_update = new System.IO.FileInfo(file);
                            string destination_path_update = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\" + Path.GetFileName(file);
                            fi_update.MoveTo(destination_path_update);
                        }
                    }

                    // The version is read before the Update folder is removed, and the settings
                    // are written only after the delete succeeds.
                    string version = SettingsFileService.ReadTheUpdateXmlFile("Version");
                    System.IO.Directory.Delete(source_path_update, true);

                    SettingsFileService.ChangeDatabaseSetting(null, "Version", version);
                    // For a version "2.3", Name becomes "Growthanalyzer v2.3".
                    SettingsFileService.ChangeDatabaseSetting(null, "Name", "Growthanalyzer v" + version);
                }

                string delPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Print";

                // Only IOException is ignored, for example when a file is still open, and the
                // folder may then be left partly deleted. Other exceptions, such as
                // UnauthorizedAccessException, escape the constructor.
                try
                {
                    if (System.IO.Directory.Exists(delPath))
                    {
                        System.IO.Directory.Delete(delPath, true);
                    }
                }
                catch (System.IO.IOException)
                {

                }
            }
            
        }

        #endregion

        #region Property

        public WindowState State
        {
            get { return GetValue<WindowState>(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Glavna komanda koja sadrže sve ostale menije
        /// </summary>
        public MainMenuViewModel MainMenu
        {
            get { return GetValue<MainMenuViewModel>(MainMenuProperty); }
            set { SetValue(MainMenuProperty, value); }
        }

        /// <summary>
        /// Sadrži naziv aplikacije
        /// </summary>
        public string Database
        {
            get { return GetValue<string>(DatabaseProperty); }
            set { SetValue(DatabaseProperty, value); }
        }

        #endregion

        #region Command

        /// <summary>
        /// Minimalizacija programa u taskbar
        /// </summary>
        public Command Minimize { get; private set; }

        /// <summary>
        /// Vraćanje programa u standardan prikaz
        /// </summary>
        public Command Restore { get; private set; }

        /// <summary>
        /// Zatvara program
        /// </summary>
        public Command CloseApplication { get; private set; }
        #endregion

        #region Method

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }


        /// <summary>
        /// Funkcija koja generiše naslov za programa, ukoliko je otvoren neki dokument, njegovo ime uzima kao argument i postavlja ga kao naslov.
        /// U suprortnom postavlja naslov Growthanalyzer v1.0
        /// </summary>
        private void GenerateTitleForApplication()
        {
            string activeDatabase = SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase");
            string extension = "";

            // Any store type other than "CSV" or "SQLite" adds no extension to the title.
            if (SettingsFileService.ReadDatabaseSetting(null, "DatabaseType") == "CSV")
            {
                extension = ".CSV";
            }
            else if (SettingsFileService.ReadDatabaseSetting(null, "DatabaseType") == "SQLite")
            {
                extension = ".sqlite";
            }

            if (!string.IsNullOrWhiteSpace(activeDatabase))
            {
                // Example: ActiveDatabase "Farm1", type "SQLite" and Name "Growthanalyzer v2.3"
                // give "Farm1.sqlite - Growthanalyzer v2.3".
                Database = activeDatabase + extension + " - " + SettingsFileService.ReadDatabaseSetting(null, "Name");
            }
            else
            {
                // A null or whitespace ActiveDatabase falls back to this fixed title, whatever
                // Name holds.
                Database = "Growthanalyzer v1.0";
            }
        }

        private void HandleCloseApplicationCommand()
        {
            Application.Current.Shutdown();
        }

        private void HandleRestoreCommand()
        {
            // Any state other than Normal, including Minimized, goes back to Normal rather than
            // Maximized.
            State = State == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
        }

        private void HandleMinimizeCommand()
        {
            State = WindowState.Minimized;
        }

        #endregion
    }
}
