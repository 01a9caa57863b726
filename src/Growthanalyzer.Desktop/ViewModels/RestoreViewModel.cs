#region Using

using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Catel;
using Catel.Data;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Service.Database;
using Growthanalyzer.Service.Settings;
using System.Globalization;

#endregion

namespace Growthanalyzer.Desktop.ViewModels
{


    /// <summary>
    ///     RestoreViewModel View Model.
    /// </summary>
    public class RestoreViewModel : ViewModelBase
    {
        #region Constructors

        private readonly IMessageService iMessage;

        private readonly IPleaseWaitService iPleaseWait;

        private readonly ILanguageService iLanguage;
        
        public RestoreViewModel(IMessageService iMessageService, IPleaseWaitService iPleaseWaitService,
            ILanguageService iLanguageService)
        {
            // Each service must be supplied; a null argument throws before any field is set.
            Argument.IsNotNull(() => iMessageService);
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);

            iMessage = iMessageService;
            iPleaseWait = iPleaseWaitService;
            iLanguage = iLanguageService;
            RestoreInfoInDatabase = new Command(HandleRestoreInfoInDatabaseCommand);

            // This is the default until an archive is chosen, which replaces it with the archive's
            // first measure time.
            MeasureDateRestoreSelect = DateTime.Now;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Method to get and set the selected restore date.
        /// </summary>
        public DateTime MeasureDateRestoreSelect
        {
            get { return GetValue<DateTime>(MeasureDateRestoreSelectProperty); }
            set { SetValue(MeasureDateRestoreSelectProperty, value); }
        }

        /// <summary>
        /// Method to get and set the end restore date.
        /// </summary>
        public DateTime EndMeasureDateRestore
        {
            get { return GetValue<DateTime>(EndMeasureDateRestoreProperty); }
            set { SetValue(EndMeasureDateRestoreProperty, value); }
        }

        /// <summary>
        /// Method to get and set the start restore date.
        /// </summary>
        public DateTime StartMeasureDateRestore
        {
            get { return GetValue<DateTime>(StartMeasureDateRestoreProperty); }
            set { SetValue(StartMeasureDateRestoreProperty, value); }
        }

        /// <summary>
        /// Method to get and set the selected archive.
        /// </summary>
        public string SelectedArchive
        {
            get { return GetValue<string>(SelectedArchiveProperty); }
            set
            {
                SetValue(SelectedArchiveProperty, value);
                // Every assignment re-reads the archive's dates, so any restore date picked before
                // is overwritten. IsCorrect becomes true only after both dates parse; an
                // unparsable date throws first and leaves it unchanged.
                CheckForDateTime();
                IsCorrect = true;
            }
        }

        /// <summary>
        /// Method to get and set all existing archives.
        /// </summary>
        public ObservableCollection<string> AllArchives
        {
            get
            {
                // Each read builds a new collection from the archive entries in the settings file.
                // The bound list reflects the file at the time it is read, not the value the
                // setter stores.
                return new ObservableCollection<string>(SettingsFileService.ReadFewSameDatabaseSettings("Archives", "Archive", "Value"));
            }
            set { SetValue(AllArchivesProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether an archive has been selected.
        /// </summary>
        public bool IsCorrect
        {
            get { return GetValue<bool>(IsCorrectProperty); }
            set { SetValue(IsCorrectProperty, value); }
        }

        /// <summary>
        /// Gets the restore info in database command.
        /// </summary>
        public Command RestoreInfoInDatabase { get; private set; }

        /// <summary>
        /// Gets the close the window command.
        /// </summary>
        public Command CloseTheWindow
        {
            get
            {
                // Each read returns a new Command that closes this view model.
                return new Command(ClickCloseEventCommand);
                void ClickCloseEventCommand()
                {
                    CloseViewModelAsync(true);
                }
            }
        }

        /// <summary>
        /// Method to call when restore button is clicked.
        /// </summary>
        private void HandleRestoreInfoInDatabaseCommand()
        {
            // The wait indicator covers only the restore and is hidden before the result message,
            // so the two never show together.
            iPleaseWait.Show(iLanguage.GetString("PleaseWaitMessage"));
            var cultureBefore = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Date text read and written during the restore uses en-US formats; the previous
            // culture is put back once the restore returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

            var dateFrom = SettingsFileService.ReadDatabaseSetting("Archives", "Archive", "FirstMeasureTime", SelectedArchive);
            var dateTo = SettingsFileService.ReadDatabaseSetting("Archives", "Archive", "LastMeasureTime", SelectedArchive);
            var date1 = DateTime.Parse(dateFrom);
            var date2 = DateTime.Parse(dateTo);

            // The restore starts from MeasureDateRestoreSelect, which defaults to the archive's
            // first measure time when an archive is picked but can be changed by the user in
            // between.
            ArchiveService.RestoreArchiveInDatabase(SelectedArchive, MeasureDateRestoreSelect);
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureBefore;
            iPleaseWait.Hide();
            // This is checked only after the restore, so restoring the active database shows the
            // warning instead of the success message.
            if (CheckForToBeActiveDatabase())
            {
                iMessage.ShowAsync(iLanguage.GetString("RestoreWarningMessage"),
                iLanguage.GetString("WarningMessage"), MessageButton.OK, MessageImage.Information);
            }
            else
            {
                iMessage.ShowAsync(iLanguage.GetString("RestoreSuccessMessage"),
                iLanguage.GetString("SuccessMessage"), MessageButton.OK, MessageImage.Information);
            }
            EndMeasureDateRestore = MeasureDateRestoreSelect;
            
            CloseViewModelAsync(true);
        }

        /// <summary>
        /// Method to set the start and end date of the selected archive.
        /// </summary>
        private void CheckForDateTime()
        {
            var dateFrom = SettingsFileService.ReadDatabaseSetting("Archives", "Archive", "FirstMeasureTime", SelectedArchive);
            var dateTo = SettingsFileService.ReadDatabaseSetting("Archives", "Archive", "LastMeasureTime", SelectedArchive);
            var date1 = DateTime.Parse(dateFrom, CultureInfo.GetCultureInfo("en-US"));
            var date2 = DateTime.Parse(dateTo, CultureInfo.GetCultureInfo("en-US"));

            // The restore date starts at the archive's first measure time. Start and End keep the
            // archive's own bounds for the date picker.
            MeasureDateRestoreSelect = date1;
            EndMeasureDateRestore = date2;

            StartMeasureDateRestore = date1;
        }

        /// <summary>
        /// Method to check if the selected archive is the active database.
        /// </summary>
        /// <returns>Returns true if it is the active database, false if not.</returns>
        private bool CheckForToBeActiveDatabase()
        {
            // This is an exact, case-sensitive string comparison of the archive name with the
            // ActiveDatabase setting.
            if(SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase") == SelectedArchive)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the MeasureDateRestoreSelect property.
        /// </summary>
        public static readonly PropertyData MeasureDateRestoreSelectProperty = RegisterProperty("MeasureDateRestoreSelect", typeof(DateTime));

        /// <summary>
        /// Registers the EndMeasureDateRestore property.
        /// </summary>
        public static readonly PropertyData EndMeasureDateRestoreProperty = RegisterProperty("EndMeasureDateRestore", typeof(DateTime));

        /// <summary>
        /// Registers the StartMeasureDateRestore property.
        /// </summary>
        public static readonly PropertyData StartMeasureDateRestoreProperty = RegisterProperty("StartMeasureDateRestore", typeof(DateTime));

        /// <summary>
        /// Registers the SelectedArchive property.
        /// </summary>
        public static readonly PropertyData SelectedArchiveProperty = RegisterProperty("SelectedArchive", typeof(string));

        /// <summary>
        /// Registers the AllArchives property.
        /// </summary>
        public static readonly PropertyData AllArchivesProperty = RegisterProperty("AllArchives", typeof(ObservableCollection<string>), () => new ObservableCollection<string>());

        /// <summary>
        /// Registers the IsCorrect property.
        /// </summary>
        public static readonly PropertyData IsCorrectProperty = RegisterProperty("IsCorrect", typeof(bool));

        /// <summary>
        /// Method to initialize the view model.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        /// <summary>
        /// Method to close the view model.
        /// </summary>
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }

        #endregion
    }
}
