/*
 * Shows an update prompt by comparing the installed version with the one in the update file, and
 * either closes itself or hands off to an external updater. The constructor reads every displayed
 * value once from the settings file service and composes a localized message. The Yes command
 * quits the application and starts the updater. The No and CloseTheWindow commands only close the
 * view model.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using Catel;
using Catel.Data;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Service.Settings;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class UpdateViewModel : ViewModelBase
    {
        #region Private Fields
        /// <summary>
        /// Language service.
        /// </summary>
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// Message service.
        /// </summary>
        private readonly IMessageService iMessage;
        #endregion

        #region Constructor
        public UpdateViewModel(ILanguageService iLanguageService, IMessageService iMessageService)
        {
            // Catel's Argument.IsNotNull throws ArgumentNullException here, so no field is set
            // when either service is missing.
            Argument.IsNotNull(() => iLanguageService);
            Argument.IsNotNull(() => iMessageService);

            iMessage = iMessageService;
            iLanguage = iLanguageService;

            // Both commands are created once, before the version values are read.
            Yes = new Command(HandleYesCommand);
            No = new Command(HandleNoCommand);

            // The values are read only at construction, so later changes to the database setting
            // or the update file are not shown.
            CurrentVersion = SettingsFileService.ReadDatabaseSetting(null, "Version");
            LatestVersion = SettingsFileService.ReadTheUpdateXmlFile("Version");
            Description = SettingsFileService.ReadTheUpdateXmlFile("Description");
            // Holds the "Size" entry of the update file.
            UpdateSize = SettingsFileService.ReadTheUpdateXmlFile("Size");
            // For example, with LatestVersion "2.1" and CurrentVersion "2.0", this gives
            // "Growthanalyzer 2.1 " + the IsAvailableYouHave text + " 2.0. " + the
            // DownloadNowNewVersion text.
            AvailableNewVersion = "Growthanalyzer " + LatestVersion + " " + iLanguage.GetString("IsAvailableYouHave") + " " + CurrentVersion + ". " + iLanguage.GetString("DownloadNowNewVersion");
        }
        #endregion

        #region Properties
        public string AvailableNewVersion
        {
            get { return GetValue<string>(AvailableNewVersionProperty); }
            set { SetValue(AvailableNewVersionProperty, value); }
        }

        public string UpdateSize
        {
            get { return GetValue<string>(UpdateSizeProperty); }
            set { SetValue(UpdateSizeProperty, value); }
        }

        public string LatestVersion
        {
            get { return GetValue<string>(LatestVersionProperty); }
            set { SetValue(LatestVersionProperty, value); }
        }

        public string CurrentVersion
        {
            get { return GetValue<string>(CurrentVersionProperty); }
            set { SetValue(CurrentVersionProperty, value); }
        }

        public string Description
        {
            get { return GetValue<string>(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public Command Yes { get; private set; }

        public Command No { get; private set; }

        /// <summary>
        /// Each read of this property builds a new Command that does the same as No.
        /// </summary>
        public Command CloseTheWindow
        {
            get
            {
                return new Command(() =>
                                        {
                                            HandleNoCommand();
                                        }
                                    );
            }
        }

        /// <summary>
        /// Adds nothing beyond the base initialization.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        /// <summary>
        /// Adds nothing beyond the base close.
        /// </summary>
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }

        #region Methods
        private void HandleNoCommand()
        {
            // Passes true as the close result; the returned task is not awaited, so this method
            // returns before closing finishes.
            this.CloseViewModelAsync(true);
        }

        private void HandleYesCommand()
        {
            // Shutdown is requested first, then the updater is started by its relative name
            // "Updater.exe".
            Application.Current.Shutdown();
            Process.Start("Updater.exe");
        }

        #endregion

        #region Register Property
        /// <summary>
        /// Each property getter and setter above reads and writes its value through one of these
        /// five registered string keys.
        /// </summary>
        public static readonly PropertyData AvailableNewVersionProperty = RegisterProperty("AvailableNewVersion", typeof(string), null, null, true, true, true);
        public static readonly PropertyData UpdateSizeProperty = RegisterProperty("UpdateSize", typeof(string), null, null, true, true, true);
        public static readonly PropertyData LatestVersionProperty = RegisterProperty("LatestVersion", typeof(string), null, null, true, true, true);
        public static readonly PropertyData CurrentVersionProperty = RegisterProperty("CurrentVersion", typeof(string), null, null, true, true, true);
        public static readonly PropertyData DescriptionProperty = RegisterProperty("Description", typeof(string), null, null, true, true, true);
        #endregion
        #endregion
    }
}
