/*
 * Backs the main menu. The view model exposes one Catel command per menu entry, and most of them
 * open a modal dialog through the UI visualizer with a new child view model built from the
 * injected services. The constructor reads the persisted "Update" setting into
 * AutoUpgradeCheckbox, which holds an icon path rather than a bool. If that path is the checked
 * one, it asks the updater service whether an update can be made and, if so, shuts the application
 * down and starts the updater. AutoUpgradeChecked flips the icon and writes the matching setting
 * back, so the next start follows the new choice.
 */
namespace Growthanalyzer.Desktop.ViewModels
{
    using Service.Settings;
    using Models;
    using Catel;
    using Catel.Data;
    using Catel.MVVM;
    using Catel.Services;
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using Service.Updater.Interface;
    using Service.Updater;
    using System.Diagnostics;

    public class MainMenuViewModel : ViewModelBase
    {
        /// <summary>
        /// Path to picture checkedCheckbox
        /// </summary>
        private const string PATH_TO_CHECKED_IMAGE = "./../Resources/Images/Icons/Settings/Checked Checkbox.png";

        /// <summary>
        /// Path to picture checkbox
        /// </summary>
        private const string PATH_TO_UNCHECKED_IMAGE = "./../Resources/Images/Icons/Settings/Checkbox.png";

        /// <summary>
        /// Visualization interface
        /// </summary>
        private readonly IUIVisualizerService iUIVisualizer;

        /// <summary>
        /// Wait service.
        /// </summary>
        private readonly IPleaseWaitService iPleaseWait;

        /// <summary>
        /// Massages interface
        /// </summary>
        private readonly IMessageService iMessage;

        /// <summary>
        /// Open file interface.
        /// </summary>
        private readonly IOpenFileService iOpenFile;

        /// <summary>
        /// Language interface.
        /// </summary>
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// Select directory interface.
        /// </summary>
        private readonly ISelectDirectoryService iSelectDirectory;

        /// <summary>
        /// Updater interface
        /// </summary>
        private readonly IUpdaterService updater;

        /// <summary>
        /// Register the AutoUpgradeCheckbox property so it is known in the class.
        /// </summary>
        public static readonly PropertyData AutoUpgradeCheckboxProperty = RegisterProperty(nameof(AutoUpgradeCheckbox), typeof(string));

        public MainMenuViewModel(IUIVisualizerService iUIVisualizerService, IPleaseWaitService iPleaseWaitService,
            IMessageService iMessageService, IOpenFileService iOpenFileService, ILanguageService iLanguageService,
            ISelectDirectoryService iSelectDirectoryService)
        {
            // Every service is checked before any is stored, so a missing dependency fails
            // construction before settings are read or the updater is run.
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

            // Must run before the check below, because that check compares against the icon path
            // this call sets from the "Update" setting.
            SetIconForMainMenuItems();

            // The updater field is only assigned inside this branch; when auto-upgrade is off it
            // stays null for the life of the view model.
            if (AutoUpgradeCheckbox == PATH_TO_CHECKED_IMAGE)
            {
                updater = new UpdaterService();
                // The download link read from the update XML file is passed to the updater
                // service, and its answer decides whether the application is replaced.
                if(updater.CheckDoUserCanMakeUpdate(SettingsFileService.ReadTheUpdateXmlFile("DownloadLink")))
                {
                    // Shutdown is requested first, and then the updater process is started by its
                    // bare file name.
                    Application.Current.Shutdown();
                    Process.Start("Updater.exe");
                }
            }
        }

        /// <summary>
        /// Gets or sets the AutoUpgradeCheckbox value.
        /// </summary>
        public string AutoUpgradeCheckbox
        {
            // Backed by the Catel property bag, so SetValue raises property-changed and the bound
            // menu icon follows the new path.
            get { return GetValue<string>(AutoUpgradeCheckboxProperty); }
            set { SetValue(AutoUpgradeCheckboxProperty, value); }
        }

        /// <summary>
        /// Description
        /// </summary>
        public Command Description => new Command(() =>
        {
            // The command property is expression-bodied, so every read builds a new Command, and
            // each run shows a new DescriptionViewModel; the other commands below follow the same
            // pattern.
            this.iUIVisualizer.ShowDialog(new DescriptionViewModel(this.iPleaseWait, this.iMessage, this.iLanguage));
        });

        /// <summary>
        /// Create new database
        /// </summary>
        public Command New => new Command(() =>
        {
            // A new Database model is created on each invocation, so this view model carries
            // nothing over from an earlier New dialog.
            Database dataBase = new Database();
            this.iUIVisualizer.ShowDialog(new NewViewModel(dataBase, this.iMessage, this.iPleaseWait, this.iLanguage, this.iOpenFile));
        });

        /// <summary>
        /// Open database
        /// </summary>
        public Command Open => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new OpenViewModel(this.iPleaseWait, this.iLanguage, this.iMessage));
        });

        /// <summary>
        /// Print image
        /// </summary>
        public Command Print => new Command(() =>
        {
            // A null, empty or whitespace ActiveDatabase value counts as no active database.
            // ShowAsync is not awaited, so the command returns at once after starting the error
            // message.
            if (string.IsNullOrWhiteSpace(SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase")))
            {
                this.iMessage.ShowAsync(this.iLanguage.GetString("PrintImageMistakeDiagram"),
                this.iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                return;
            }
            // No printing happens here: the command only stores the string "True" under the
            // "print" key of the application-wide properties.
            Application.Current.Properties["print"] = "True";
        });

        /// <summary>
        /// Import data
        /// </summary>
        public Command Import => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new ImportViewModel(this.iMessage, this.iPleaseWait, this.iLanguage));
        });

        /// <summary>
        /// Archive database
        /// </summary>
        public Command Archive => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new ArchiveViewModel(this.iMessage, this.iPleaseWait, this.iLanguage));
        });

        /// <summary>
        /// Restore database
        /// </summary>
        public Command RestoreDb => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new RestoreViewModel(this.iMessage, this.iPleaseWait, this.iLanguage));
        });

        /// <summary>
        /// Help page
        /// </summary>
        public Command HelpPage => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new HelpPageViewModel(this.iUIVisualizer, this.iMessage, this.iLanguage));
        });

        /// <summary>
        /// Change language
        /// </summary>
        public Command Language => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new LanguageViewModel(this.iMessage, this.iLanguage));
        });

        /// <summary>
        /// Changing colors
        /// </summary>
        public Command Color => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new EditColorViewModel(this.iPleaseWait, this.iMessage, this.iLanguage));
        });

        /// <summary>
        /// Changing the database settings
        /// </summary>
        public Command Database => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new DatabaseViewModel(this.iSelectDirectory, this.iPleaseWait, this.iLanguage, this.iOpenFile, this.iMessage));
        });

        /// <summary>
        /// Deleting data
        /// </summary>
        public Command Delete => new Command(() =>
        {
            this.iUIVisualizer.ShowDialog(new DeleteViewModel(this.iPleaseWait, this.iLanguage, this.iUIVisualizer));
        });

        /// <summary>
        /// Filtering
        /// </summary>
        public Command Filter => new Command(() =>
        {
            // Unlike Print, a missing active database is ignored silently: no message is shown and
            // no dialog opens.
            if (!string.IsNullOrWhiteSpace(SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase")))
            {
                this.iUIVisualizer.ShowDialog(new FilterViewModel(this.iPleaseWait, this.iLanguage));
            }
        });

        /// <summary>
        /// Turns auto-upgrading on and off
        /// </summary>
        public Command AutoUpgradeChecked => new Command(() =>
        {
            // Only the exact unchecked path switches auto-upgrade on. Any other value takes the
            // else branch and saves "Manual", including a value left unset because the stored
            // setting was neither "Automatic" nor "Manual".
            if(AutoUpgradeCheckbox == PATH_TO_UNCHECKED_IMAGE)
            {
                AutoUpgradeCheckbox = PATH_TO_CHECKED_IMAGE;
                // The setting is written right away, so the next MainMenuViewModel constructor
                // picks it up; turning the toggle on does not start an update check in the running
                // instance.
                SettingsFileService.ChangeDatabaseSetting(null, "Update", "Automatic");
            }
            else
            {
                AutoUpgradeCheckbox = PATH_TO_UNCHECKED_IMAGE;
                SettingsFileService.ChangeDatabaseSetting(null, "Update", "Manual");
            }
        });

        /// <summary>
        /// Sets icons for menu
        /// </summary>
        private void SetIconForMainMenuItems()
        {
            // The setting is read up to twice. A value other than "Automatic" or "Manual" leaves
            // AutoUpgradeCheckbox untouched, so the constructor's update check is skipped.
            if (SettingsFileService.ReadDatabaseSetting(null, "Update") == "Automatic")
            {
                AutoUpgradeCheckbox = PATH_TO_CHECKED_IMAGE;
                return;
            }
            if(SettingsFileService.ReadDatabaseSetting(null, "Update") == "Manual")
            {
                AutoUpgradeCheckbox = PATH_TO_UNCHECKED_IMAGE;
                return;
            }
        }

        /// <summary>
        /// Method called on loaded
        /// </summary>
        protected override async Task InitializeAsync()
        {
            // Adds nothing to the Catel base lifecycle; the menu state is already set in the
            // constructor.
            await base.InitializeAsync();
        }

        /// <summary>
        /// Method called when closed
        /// </summary>
        protected override async Task CloseAsync()
        {
            // Only forwards to the base close; nothing needs saving here because the toggle writes
            // its setting immediately.
            await base.CloseAsync();
        }
    }
}
