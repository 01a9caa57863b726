/*
 * Backs a help menu window whose commands open other dialogs, web pages or a local help file. Each
 * command is built afresh on every property read. Several commands start closing this view model,
 * without awaiting it, and then open their target; the online shop command leaves the window open.
 * The three injected Catel services supply dialogs, message boxes and localized strings.
 */
using Catel;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Service.Settings;
using Growthanalyzer.Service.Updater;
using Growthanalyzer.Service.Updater.Interface;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class HelpPageViewModel : ViewModelBase
    {
        #region Constructor

        private readonly IUIVisualizerService iUIVisualizer;
        private readonly IMessageService iMessage;
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpPageViewModel"/> class.
        /// </summary>
        public HelpPageViewModel(IUIVisualizerService iUIVisualizerService, IMessageService iMessageService, ILanguageService iLanguageService)
        {
            // All three services are required; Argument.IsNotNull throws on null.
            Argument.IsNotNull(() => iUIVisualizerService);
            Argument.IsNotNull(() => iMessageService);
            Argument.IsNotNull(() => iLanguageService);

            iUIVisualizer = iUIVisualizerService;
            iMessage = iMessageService;
            iLanguage = iLanguageService;
        }
        #endregion Constructor

        #region Methods
        #endregion Methods

        #region Properties
        #endregion Properties

        #region Commands
        /// <summary>
        /// Gets the CloseTheWindow command.
        /// </summary>
        public Command CloseTheWindow
        {
            get
            {
                return new Command(() =>
                {
                    base.CloseViewModelAsync(true);
                });
            }
        }

        /// <summary>
        /// Gets the AboutUs command.
        /// </summary>
        public Command AboutUs
        {
            get
            {
                return new Command(() =>
                {
                    // The close is started but not awaited, so the about dialog opens while this
                    // window is closing.
                    base.CloseViewModelAsync(true);
                    iUIVisualizer.ShowDialog(new AboutUsViewModel());
                });
            }
        }

        /// <summary>
        /// Gets the Forum command.
        /// </summary>
        public Command Forum
        {
            get
            {
                return new Command(() =>
                {
                    base.CloseViewModelAsync(true);
                    // The shell opens the URL in the default browser.
                    Process.Start(new ProcessStartInfo("http://forum.example") { UseShellExecute = true });
                });
            }
        }
        /// <summary>
        /// Gets the Help command.
        /// </summary>
        public Command Help
        {
            get
            {
                // The help file path is relative, so both the existence check and the launch
                // resolve it against the process's current directory.
                return new Command(() =>
                {
                    // if there is help file
                    if (File.Exists(@"Resources\help_growthanalyzer.chm"))
                    {
                        Process.Start(new ProcessStartInfo(@"Resources\help_growthanalyzer.chm") { UseShellExecute = true });
                    }
                    else
                    {
                        // A missing file shows the localized HelpPageException text with an empty
                        // caption; the window closes in either case.
                        iMessage.ShowAsync(iLanguage.GetString("HelpPageException"), "");
                    }
                    base.CloseViewModelAsync(true);
                });
            }
        }

        /// <summary>
        /// Gets the OnlineShop command.
        /// </summary>
        public Command OnlineShop
        {
            get
            {
                return new Command(() =>
                {
                    // Unlike the other navigation commands, this one does not close the help
                    // window.
                    Process.Start(new ProcessStartInfo("http://shop.example/") { UseShellExecute = true });
                });
            }
        }

        /// <summary>
        /// Gets the Update command.
        /// </summary>
        public Command CheckForUpdate
        {
            get
            {
                return new Command(() =>
                {
                    // A new UpdaterService is created on each use and receives the download link
                    // read from the update XML settings file.
                    IUpdaterService iUpdater = new UpdaterService();
                    if (iUpdater.CheckDoUserCanMakeUpdate(SettingsFileService.ReadTheUpdateXmlFile("DownloadLink")))
                    {
                        // Only when an update is possible does the window close and the update
                        // dialog open, sharing this view model's language and message services;
                        // otherwise an information box appears and the window stays open.
                        base.CloseViewModelAsync(true);
                        iUIVisualizer.ShowDialog(new UpdateViewModel(iLanguage,iMessage));
                    }
                    else
                    {
                        iMessage.ShowAsync(iLanguage.GetString("NotHaveNewVersion"), 
                            iLanguage.GetString("InformationMessage"), MessageButton.OK, MessageImage.Information);
                    }
                });
            }
        }
        #endregion Commands

        #region Overrides
        /// <summary>
        /// Only forwards to the Catel base lifecycle.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }
        #endregion Overrides
    }
}
