/*
 * Lets the user pick the start time for viewing one dataset, kept within the first and last
 * reading times stored for it in the settings. With a dataset name, the constructor loads those
 * times and the saved start through SelectCorrectDateTimes. Without one, it fills a window of 100
 * days on either side of now and marks the input as not correct. The user edits a day plus Hours,
 * Minutes and an AM/PM choice. CalculateTheNewDateTime joins these into one time, clamps it,
 * stores it as StartMeasureTime and writes the result back to the properties. Stored dates are
 * parsed and written under en-US, while the culture captured at construction decides whether a
 * 12-hour clock is shown.
 */
using Catel.MVVM;
using Catel.Data;
using System.Threading.Tasks;
using Growthanalyzer.Service.Settings;
using System;
using System.Globalization;
using System.Threading;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class DateTimePickerViewModel : ViewModelBase
    {
       #region Variables 

        public static readonly PropertyData DatabaseProperty = RegisterProperty("Database", typeof(string));
        public static readonly PropertyData LastMeasureDateProperty = RegisterProperty("LastMeasureDate", typeof(DateTime));
        public static readonly PropertyData FirstMeasureDateProperty = RegisterProperty("FirstMeasureDate", typeof(DateTime));
        /// <summary>
        /// Number of days kept before the last reading when a chosen start is too late; it is
        /// stored in the DaysLength setting.
        /// </summary>
        public static readonly PropertyData DaysLengthProperty = RegisterProperty("DaysLength", typeof(byte));
        public static readonly PropertyData SelectDateTimeProperty = RegisterProperty("SelectDateTime", typeof(DateTime));
        /// <summary>
        /// Set to true only when a dataset name was given, so that its stored dates were loaded.
        /// </summary>
        public static readonly PropertyData IsCorrectProperty = RegisterProperty("IsCorrect", typeof(bool));
        public static readonly PropertyData AMProperty = RegisterProperty("AM", typeof(string));
        public static readonly PropertyData IsAMSelectedProperty = RegisterProperty("IsAMSelected", typeof(bool));
        public static readonly PropertyData PMProperty = RegisterProperty("PM", typeof(string));
        public static readonly PropertyData IsPMSelectedProperty = RegisterProperty("IsPMSelected", typeof(bool));
        public static readonly PropertyData HoursProperty = RegisterProperty("Hours", typeof(byte));
        public static readonly PropertyData MinutesProperty = RegisterProperty("Minutes", typeof(byte));
        /// <summary>
        /// The thread culture at construction time. The methods below switch the thread to en-US
        /// for parsing and then put this culture back.
        /// </summary>
        private CultureInfo culture;

       #endregion

       #region DependencyInjection

        public DateTimePickerViewModel(string database)
        {
            Database = database;

            culture = Thread.CurrentThread.CurrentCulture;

            // byte.Parse throws if the stored value is missing, not a whole number, or outside 0
            // to 255. The property setter then writes the same value back to the settings.
            DaysLength = byte.Parse(SettingsFileService.ReadDatabaseSetting(null,
                                                                            "DaysLength"));

            if (!String.IsNullOrWhiteSpace(database))
            {
                // Reads the stored first, last and start times and sets the picker properties from
                // them.
                SelectCorrectDateTimes();

                IsCorrect = true;
            }
            else
            {
                var now = DateTime.Now;

                #region Initialization

                SelectDateTime = now;
                // Default picker bounds when there is no dataset: 100 days on either side of now.
                LastMeasureDate = now.AddDays(100.0);
                FirstMeasureDate = now.AddDays(-100.0);
                Minutes = Convert.ToByte(now.Minute);
                Hours = Convert.ToByte(now.Hour);

                #endregion

                IsCorrect = false;
            }

            // Runs after either branch has set SelectDateTime, so the AM/PM choice matches the
            // time shown.
            CheckTheCorrectTimeFormat();
        }
       #endregion

       #region Properties

        public string Database
        {
            get 
            { 
                return GetValue<string>(DatabaseProperty); 
            }

            set 
            {
                SetValue(DatabaseProperty, value); 
            }
        }

        public DateTime LastMeasureDate
        {
            get
            {
                return GetValue<DateTime>(LastMeasureDateProperty);
            }

            set
            {
                SetValue(LastMeasureDateProperty, value);
            }
        }

        public DateTime FirstMeasureDate
        {
            get
            {
                return GetValue<DateTime>(FirstMeasureDateProperty);
            }

            set
            {
                SetValue(FirstMeasureDateProperty, value);
            }
        }

        public byte DaysLength
        {
            get
            {
                return GetValue<byte>(DaysLengthProperty);
            }

            set
            {
                // Every assignment, including the one in the constructor, writes the setting
                // before the property is updated.
                SettingsFileService.ChangeDatabaseSetting(null,
                                                          "DaysLength",
                                                          value.ToString());

                SetValue(DaysLengthProperty, value);
            }
        }

        public DateTime SelectDateTime
        {
            get
            {
                return GetValue<DateTime>(SelectDateTimeProperty);
            }

            set
            {
                SetValue(SelectDateTimeProperty, value);
            }
        }

        public bool IsCorrect
        {
            get
            {
                return GetValue<bool>(IsCorrectProperty);
            }

            set
            {
                SetValue(IsCorrectProperty, value);
            }
        }

        public string AM
        {
            get
            {
                return GetValue<string>(AMProperty);
            }

            set
            {
                SetValue(AMProperty, value);
            }
        }

        public bool IsAMSelected
        {
            get
            {
                return GetValue<bool>(IsAMSelectedProperty);
            }

            set
            {
                SetValue(IsAMSelectedProperty, value);
            }
        }

        public string PM
        {
            get
            {
                return GetValue<string>(PMProperty);
            }

            set
            {
                SetValue(PMProperty, value);
            }
        }

        public bool IsPMSelected
        {
            get
            {
                return GetValue<bool>(IsPMSelectedProperty);
            }

            set
            {
                SetValue(IsPMSelectedProperty, value);
            }
        }

        public byte Hours
        {
            get
            {
                return GetValue<byte>(HoursProperty);
            }

            set
            {
                #region If not short hours (24), but long hours

                // An empty "tt" designator in the captured culture means a 24-hour clock;
                // otherwise the hour is folded into the 1 to 12 range.
                if (!String.IsNullOrWhiteSpace(DateTime.Now.ToString("tt", culture)))
                {
                    if (value == 0)
                    {
                        // Midnight is shown as 12 on a 12-hour clock.
                        value = 12;
                    }

                    if (value > 12 || value < 1)
                    {
                        // For example, 15 becomes 3 and 24 becomes 12; the AM/PM choice carries
                        // which half of the day is meant.
                        value -= 12;
                    }
                }

                #endregion

                #region Not Correct 

                // Values above 23 are dropped, and the previous hour stays.
                if (value > 23 || value < 0)
                {
                    return;
                }

                #endregion

                #region Save

                SetValue(HoursProperty, value);

                #endregion
            }
        }

        public byte Minutes
        {
            get
            {
                return GetValue<byte>(MinutesProperty);
            }

            set
            {
                #region Not Correct

                // Minutes above 59 are ignored, and the previous value is kept.
                if (value > 59 || value < 0)
                {
                    return;
                }

                #endregion

                #region Save

                SetValue(MinutesProperty, value);

                #endregion
            }
        }
       #endregion

       #region MethodsAndEvents

        /// <summary>
        /// Builds the start time from the selected day plus Hours and Minutes, fits it into the
        /// dataset's range, saves it as StartMeasureTime and pushes it back to the properties.
        /// </summary>
        internal void CalculateTheNewDateTime()
        {
            // en-US makes the stored times parse and print in one fixed format; the captured
            // culture is restored at the end of the method.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

             #region Calculate the Hours

            byte getHours = Hours;

            // In 12-hour cultures PM adds 12, e.g. 3 PM gives 15. 12 PM gives 24, which the next
            // check turns into 12, and 12 AM is midnight, 0.
            if (!String.IsNullOrWhiteSpace(SelectDateTime.ToString("tt", culture)))
            {
                if (IsPMSelected)
                {
                    getHours = (byte)(getHours + 12);
                }
                else if (getHours == 12)
                {
                    getHours = 0;
                }
            }

            if (getHours == 24)
            {
                getHours = 12;
            }

            #endregion    

            // Seconds are set to zero, and the date part comes from the picked day.
            var getNewDate = new DateTime(SelectDateTime.Year,
                                          SelectDateTime.Month,
                                          SelectDateTime.Day,
                                          getHours,
                                          Minutes,
                                          0);

            // DateTime.Parse throws if the dataset has no stored first or last time in a form it
            // can read.
            var getFirstDate = DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Databases",
                                                                                      "Database",
                                                                                      "FirstMeasureTime",     
                                                                                      Database));

            var getLastDate = DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Databases",
                                                                                     "Database",
                                                                                     "LastMeasureTime", 
                                                                                     Database));

            #region Correct the Dates

            // For example, with DaysLength 7 and the last reading at day 30 12:00, a start at or
            // after that point becomes day 23 12:00, which leaves a full window of readings.
            if (getNewDate >= getLastDate)
            {
                getNewDate = getLastDate.AddDays(Math.Abs(DaysLength) * -1);
            }

            // Checked after the late correction, so if the dataset spans fewer days than
            // DaysLength, the start becomes the first reading.
            if (getNewDate < getFirstDate)
            {
                getNewDate = getFirstDate;
            }

            #endregion  

            #region Save the new Date

            // The corrected start, so the saved range always holds readings.
            SettingsFileService.ChangeDatabaseSetting("Databases",
                                                      "Database",
                                                      "StartMeasureTime",
                                                      getNewDate.ToString(),
                                                      Database);

            #endregion

            #region Update All Values

            // Hours and Minutes go back through their setters, so in a 12-hour culture an hour of
            // 15 is shown as 3.
            SelectDateTime = getNewDate;
            Hours = Convert.ToByte(SelectDateTime.Hour);
            Minutes = Convert.ToByte(SelectDateTime.Minute);
            // The AM/PM choice follows the corrected time, e.g. 21:00 moved to 08:00 selects AM.
            CheckTheCorrectTimeFormat();

            #endregion

            Thread.CurrentThread.CurrentCulture = culture;
        }

        /// <summary>
        /// Sets the AM and PM labels from the current culture, and selects one of them from
        /// SelectDateTime, clearing the other. It does nothing in 24-hour cultures.
        /// </summary>
        internal void CheckTheCorrectTimeFormat()
        {
            if (!String.IsNullOrWhiteSpace(DateTime.Now.ToString("tt", culture)))
            {
                // Fixed morning and afternoon times give the culture's own AM and PM labels.
                var getDate1 = new DateTime(2012, 10, 10, 10, 10, 0);
                var getDate2 = new DateTime(2012, 10, 10, 14, 10, 0);

                AM = getDate1.ToString("tt", culture);
                PM = getDate2.ToString("tt", culture);

                #region AM/PM

                // The test uses the invariant culture so it compares against a known "AM" text,
                // whatever the display culture is.
                if (SelectDateTime.ToString("tt", System.Globalization.CultureInfo.InvariantCulture) == "AM")
                {
                    IsPMSelected = false;
                    IsAMSelected = true;
                }
                else
                {
                    IsAMSelected = false;
                    IsPMSelected = true;
                }

                #endregion
            }
        }

        internal void SelectCorrectDateTimes()
        {
            // The three times are read as strings first and parsed only after the thread culture
            // has been set to en-US.
            var getFirstDate = SettingsFileService.ReadDatabaseSetting("Databases",
                                                                       "Database",
                                                                       "FirstMeasureTime",
                                                                       Database);

            var getLastDate = SettingsFileService.ReadDatabaseSetting("Databases",
                                                                      "Database",
                                                                      "LastMeasureTime",
                                                                      Database);

            var getNewDate = SettingsFileService.ReadDatabaseSetting("Databases",
                                                                     "Database",
                                                                     "StartMeasureTime", 
                                                                     Database);

            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

            var getFirstOk = DateTime.Parse(getFirstDate);

            var getLastOk = DateTime.Parse(getLastDate);

            var getNewOk = DateTime.Parse(getNewDate);

            #region Correct All Values

            // A saved start before the first reading is moved up to it; a start after the last
            // reading is left as stored.
            if (getFirstOk > getNewOk)
            {
                getNewOk = getFirstOk;
            }

            // In a 12-hour culture, if PM is already selected, 12 is taken off the hour, so 15
            // gives 3. Otherwise the 24-hour value goes to the Hours setter, which folds 15 to 3
            // by itself.
            if (!String.IsNullOrWhiteSpace(DateTime.Now.ToString("tt", culture)))
            {
                if (IsPMSelected)
                {
                    Hours = (byte)(getNewOk.Hour - 12);
                }
                else
                {
                    Hours = Convert.ToByte(getNewOk.Hour);
                }
            }
            else
            {
                Hours = Convert.ToByte(getNewOk.Hour);
            }

            Minutes = Convert.ToByte(getNewOk.Minute);

            #endregion

            // The bounds and the selected day are set here, and the constructor calls
            // CheckTheCorrectTimeFormat afterwards on this loaded start.
            FirstMeasureDate = getFirstOk;

            LastMeasureDate = getLastOk;

            SelectDateTime = getNewOk;

            Thread.CurrentThread.CurrentCulture = culture;
        }
       #endregion

       #region Tasks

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
