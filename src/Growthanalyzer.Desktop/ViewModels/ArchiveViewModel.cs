/*
 * Archives one configured database's measurements up to a chosen end date. Setting
 * SelectedDatabase reads three date strings for that database from the settings file and parses
 * them under en-US culture into the shared DateTime fields. It then derives a default end date and
 * window bounds from them and sets IsCorrect. EditDatabase runs HandleEditDatabaseCommand, which
 * uses those same fields. A database therefore has to be selected before the command can do
 * anything but report an error. On success the command calls ArchiveService, may move the stored
 * StartMeasureTime forward, flags the application when the archived database is the active one,
 * and closes the view model.
 */
using Catel;
using Catel.Data;
using Catel.IoC;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Service.Database;
using Growthanalyzer.Service.Settings;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class ArchiveViewModel : ViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Date bounds are read when a database is selected; until then they keep
        /// DateTime.MinValue.
        /// </summary>
        public ArchiveViewModel(IMessageService iMessageService, IPleaseWaitService iPleaseWaitService, ILanguageService iLanguageService)
        {
            // Each service is required, and Catel's Argument.IsNotNull throws
            // ArgumentNullException for a null one.
            Argument.IsNotNull(() => iMessageService);
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);

            this.iMessage = iMessageService;
            this.iPleaseWait = iPleaseWaitService;
            this.iLanguage = iLanguageService;

            // Today is only a placeholder. CheckForDateTime replaces it as soon as a database is
            // selected.
            this.EndLineTimeMeasureDateSelect = DateTime.Today;
            this.EditDatabase = new Command(this.HandleEditDatabaseCommand);
        }
        #endregion

        #region Methods

        private void HandleEditDatabaseCommand()
        {
            // The end date must be at least two days before the last measurement. For example, a
            // last measure on day 10 and an end date on day 9 give 1 day, which fails. Before any
            // selection, lastDateTime is DateTime.MinValue, so the difference is far below zero
            // and this branch is always taken.
            if ((this.lastDateTime - EndLineTimeMeasureDateSelect).TotalDays < 2)
            {
                // The result of ShowAsync isn't read, so either button only ends the command here.
                iMessage.ShowAsync(iLanguage.GetString("ArchiveErrorMessage"), iLanguage.GetString("ErrorMessage"), MessageButton.OKCancel, MessageImage.Error);
                return;
            }

            iPleaseWait.Show(iLanguage.GetString("PleaseWaitMessage"));
            ArchiveService.CreateArchiveFromDatabase(SelectedDatabase, EndLineTimeMeasureDateSelect);
            // StartMeasureTime only moves forward. With a diagram start on day 3 and an end date
            // on day 11 it becomes day 11, but a diagram start on day 15 is left unchanged.
            if (firstDiagramDateTime < EndLineTimeMeasureDateSelect)
            {
                // The date is written in en-US format, which matches the culture
                // GetTheDateTimesFromDatabase sets before parsing it back.
                SettingsFileService.ChangeDatabaseSetting("Databases",
                                                          "Database",
                                                           "StartMeasureTime", this.EndLineTimeMeasureDateSelect.ToString(CultureInfo.GetCultureInfo("en-US")), this.SelectedDatabase);
            }
            iPleaseWait.Hide();
            iMessage.ShowAsync(iLanguage.GetString("ArchiveSuccessMessage"), iLanguage.GetString("SuccessMessage"), MessageButton.OK, MessageImage.Exclamation);
            // The window's lower bound becomes the end date, since measurements before it are now
            // archived.
            this.FirstMeasureDateArchiveWindow = EndLineTimeMeasureDateSelect;

            // When the archived database is the active one, "makeArchive" is left in
            // Application.Current.Properties for other code to pick up.
            if (SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase") == SelectedDatabase)
            {
                System.Windows.Application.Current.Properties["makeArchive"] = "isMake";
            }
            this.CloseViewModelAsync(true);
        }

        /// <summary>
        /// Sets the default end date to ten days after the first measurement, but never past the
        /// last measurement. For example, first day 1 and last day 5 give 4 days, which is under
        /// 10, so the end date is day 5. First day 1 and last day 30 give day 11.
        /// </summary>
        private void CheckForDateTime()
        {
            if ((lastDateTime - firstDateTime).TotalDays < 10)
            {
                this.EndLineTimeMeasureDateSelect = (firstDateTime).AddDays((lastDateTime - firstDateTime).TotalDays);
            }
            else
            {
                this.EndLineTimeMeasureDateSelect = firstDateTime.AddDays(10);
            }
            // The window bounds span the database's full first-to-last range.
            this.LastMeasureDateArchiveWindow = lastDateTime;
            this.FirstMeasureDateArchiveWindow = firstDateTime;
        }

        private void GetTheDateTimesFromDatabase()
        {
            // The thread culture is switched to en-US so DateTime.Parse reads the stored strings
            // in the same format they are written in. The previous culture is put back once
            // parsing is done.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

            this.firstTime = SettingsFileService.ReadDatabaseSetting("Databases",
                                                            "Database",
                                                            "FirstMeasureTime", SelectedDatabase);
            this.firstDiagramTime = SettingsFileService.ReadDatabaseSetting("Databases",
                                                        "Database",
                                                        "StartMeasureTime", SelectedDatabase);
            this.lastTime = SettingsFileService.ReadDatabaseSetting("Databases",
                                                            "Database",
                                                            "LastMeasureTime", SelectedDatabase);

            // DateTime.Parse throws FormatException on a string it can't read in the current
            // culture.
            this.firstDateTime = DateTime.Parse(this.firstTime);
            this.lastDateTime = DateTime.Parse(this.lastTime);
            this.firstDiagramDateTime = DateTime.Parse(this.firstDiagramTime);

            Thread.CurrentThread.CurrentCulture = culture;
        }
        #endregion

        #region Fields

        private readonly IMessageService iMessage;
        private readonly IPleaseWaitService iPleaseWait;
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// These are the raw setting strings, kept only between reading and parsing.
        /// </summary>
        private string firstTime;
        private string lastTime;
        private string firstDiagramTime;

        /// <summary>
        /// Filled by GetTheDateTimesFromDatabase, then read by CheckForDateTime and
        /// HandleEditDatabaseCommand.
        /// </summary>
        private DateTime firstDateTime;
        private DateTime firstDiagramDateTime;
        private DateTime lastDateTime;
        #endregion

        #region Properties

        /// <summary>
        /// Register the SelectedDatabase property so it is known in the class.
        /// </summary>
        public static readonly PropertyData SelectedDatabaseProperty = RegisterProperty(nameof(SelectedDatabase), typeof(string));

        /// <summary>
        /// Selecting reads the chosen database's bounds, recomputes the default end date and
        /// enables IsCorrect.
        /// </summary>
        public string SelectedDatabase
        {
            get { return this.GetValue<string>(SelectedDatabaseProperty); }
            set
            {
                // This must run first, because GetTheDateTimesFromDatabase looks up the database
                // through this property.
                this.SetValue(SelectedDatabaseProperty, value);
                GetTheDateTimesFromDatabase();
                CheckForDateTime();
                // IsCorrect becomes true after any selection, and nothing in this class sets it
                // back to false.
                this.IsCorrect = true;
            }
        }

        /// <summary>
        /// Register the AllDatabases property so it is known in the class.
        /// </summary>
        public static readonly PropertyData AllDatabasesProperty = RegisterProperty(nameof(AllDatabases), typeof(ObservableCollection<string>));

        public ObservableCollection<string> AllDatabases
        {
            get
            {
                // Each read builds a new collection from the "Value" entries of the database
                // settings. The value stored by the setter is not what this getter returns.
                return new ObservableCollection<string>(SettingsFileService.ReadFewSameDatabaseSettings("Databases", "Database", "Value"));
            }
            set { this.SetValue(AllDatabasesProperty, value); }
        }

        /// <summary>
        /// Register the EndLineTimeMeasureDateSelect property so it is known in the class.
        /// </summary>
        public static readonly PropertyData EndLineTimeMeasureDateSelectProperty = RegisterProperty(nameof(EndLineTimeMeasureDateSelect), typeof(DateTime));

        public DateTime EndLineTimeMeasureDateSelect
        {
            get { return GetValue<DateTime>(EndLineTimeMeasureDateSelectProperty); }
            set { SetValue(EndLineTimeMeasureDateSelectProperty, value); }
        }

        /// <summary>
        /// Register the FirstMeasureDateArchiveWindow property so it is known in the class.
        /// </summary>
        public static readonly PropertyData FirstMeasureDateArchiveWindowProperty = RegisterProperty(nameof(FirstMeasureDateArchiveWindow), typeof(DateTime));

        public DateTime FirstMeasureDateArchiveWindow
        {
            get { return GetValue<DateTime>(FirstMeasureDateArchiveWindowProperty); }
            set { SetValue(FirstMeasureDateArchiveWindowProperty, value); }
        }

        /// <summary>
        /// Register the LastMeasureDateArchiveWindow property so it is known in the class.
        /// </summary>
        public static readonly PropertyData LastMeasureDateArchiveWindowProperty = RegisterProperty(nameof(LastMeasureDateArchiveWindow), typeof(DateTime));

        public DateTime LastMeasureDateArchiveWindow
        {
            get { return GetValue<DateTime>(LastMeasureDateArchiveWindowProperty); }
            set { SetValue(LastMeasureDateArchiveWindowProperty, value); }
        }

        /// <summary>
        /// Register the IsCorrect property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsCorrectProperty = RegisterProperty(nameof(IsCorrect), typeof(bool));

        public bool IsCorrect
        {
            get { return this.GetValue<bool>(IsCorrectProperty); }
            set { this.SetValue(IsCorrectProperty, value); }
        }
        /// <summary>
        /// Created once in the constructor and bound to HandleEditDatabaseCommand.
        /// </summary>
        public Command EditDatabase { get; private set; }

        public Command CloseTheWindow
        {
            // Each read of this property builds a new Command that closes the view model with
            // true.
            get { return new Command(() => { CloseViewModelAsync(true); }); }
        }

        #endregion

        #region Overrides of ViewModelBase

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
