/*
 * Pages through measurement records taken between two dates and narrowed by a value range for one
 * of four measurement kinds. At construction it reads the active database's dates from the
 * settings file, loads every record in that date span from either the CSV data or the SQLite
 * connection held in application properties, and shows the first page. The Find command rebuilds
 * the full result set in filters, and the First, Prev, Next and Last commands move through it.
 * Every page change goes through the Page setter, which wraps out-of-range page numbers, slices
 * filters into Datas, writes the count and page label to VisualItems and recomputes MinMaxValues.
 */
using Catel;
using Catel.Data;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Data.Models;
using Growthanalyzer.DataType.Enumerations;
using Growthanalyzer.Filter;
using Growthanalyzer.Service.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Growthanalyzer.Desktop.ViewModels
{
    using Filter = Growthanalyzer.Data.Models.Filter;

    /// <summary>
    /// Catel view model in which filters and numberOfItemsPerPage are shared by every paging step;
    /// filters must hold a set before Page is assigned, because the Page setter reads its Count.
    /// </summary>
    public class FilterViewModel : ViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Raw CSV readings keyed by timestamp, taken from application properties in GenerateData
        /// and reused by HandleFindCommand; in SQLite mode it stays null.
        /// </summary>
        SortedDictionary<DateTime, double[]> datas;

        // Datas between dates (without filter ==> all values between dates)
        HashSet<Filter> filters;

        // Number of item's on a page 
        byte numberOfItemsPerPage;

        /// <summary>
        /// Database type read once at construction; HandleFindCommand compares it to exactly CSV or
        /// SQLite.
        /// </summary>
        string dataType;


        // Private services
        private readonly IPleaseWaitService iPleaseWait;
        private readonly ILanguageService iLanguage;
        #endregion Private fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterViewModel"/> class.
        /// </summary>
        public FilterViewModel(IPleaseWaitService iPleaseWaitService, ILanguageService iLanguageService)
        {
            // Both services are required; Argument.IsNotNull throws if either is null.
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);

            iPleaseWait = iPleaseWaitService;
            iLanguage = iLanguageService;

            dataType = SettingsFileService.ReadDatabaseSetting(null, "DatabaseType");

            numberOfItemsPerPage = 10;

            // All selection flags are still false here, so the MinimumValue and MaximumValue
            // setters apply no range check to these starting values.
            MinimumValue = 0;
            MaximumValue = 60;

            IsAirTemperatureSelected = true;

            // Must run before GenerateData, which builds its date range from the picker dates set
            // here.
            GenerateDateTimeValues();

            GenerateData();

            // Assigned only after GenerateData has filled filters, because the setter reads
            // filters.Count; it also replaces the page label GenerateData wrote while Page was
            // still 0.
            Page = 1;

            Find = new Command(HandleFindCommand);
            First = new Command(HandleFirstCommand);
            Prev = new Command(HandlePrevCommand);
            Next = new Command(HandleNextCommand);
            Last = new Command(HandleLastCommand);
        }
        #endregion Constructor

        #region Methods
        private void HandleLastCommand()
        {
            // Assigning the whole-page count runs the setter once; with 25 items and 10 per page
            // this gives 2, and adding 1 below makes 3, whose slice Skip(20).Take(10) holds the
            // last 5 items. With 5 items, 0 is assigned and wraps to 1, and the increment to 2
            // wraps back to 1.
            Page = (uint)filters.Count / numberOfItemsPerPage;
            if (filters.Count % numberOfItemsPerPage != 0)
            {
                Page += 1;
                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage + 1);
            }
            else
            {
                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage);
            }

            // Reloads the final page after Page has settled; the label above shows count, page and
            // total pages.
            Datas = new ObservableCollection<Filter>(filters.Skip<Filter>((int)(Page - 1) * numberOfItemsPerPage).Take<Filter>(numberOfItemsPerPage));

            GenerateMinMaxValue();
        }

        private void HandleNextCommand()
        {
            // The setter already wraps a page past the last back to 1, so the check below only
            // confirms that wrap; with 20 items and 10 per page, Next from page 2 gives 3, which
            // becomes 1.
            Page++;

            if (filters.Count % numberOfItemsPerPage != 0)
            {
                if (Page > filters.Count / numberOfItemsPerPage + 1)
                {
                    Page = 1;
                }

                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage + 1);
            }
            else //filters.Count % numberOfItemsPerPage == 0
            {
                if (Page > filters.Count / numberOfItemsPerPage)
                {
                    Page = 1;
                }

                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage);
            }

            // sljedeca stranica
            Datas = new ObservableCollection<Filter>(filters.Skip<Filter>((int)(Page - 1) * numberOfItemsPerPage).Take<Filter>(numberOfItemsPerPage));

            GenerateMinMaxValue();
        }

        private void HandlePrevCommand()
        {
            // Going back from page 1 gives 0, which the setter turns into the last page;
            // uint.MaxValue is also tested because decrementing an unsigned 0 wraps to it.
            Page--;

            if (Page < 1 || Page == uint.MaxValue)
            {
                Page = (uint)filters.Count / numberOfItemsPerPage;
            }

            // trenutna stranica
            Datas = new ObservableCollection<Filter>(filters.Skip<Filter>((int)(Page - 1) * numberOfItemsPerPage).Take<Filter>(numberOfItemsPerPage));

            GenerateMinMaxValue();

            if (filters.Count % numberOfItemsPerPage != 0)
            {
                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage + 1);
            }
            else //filters.Count % numberOfItemsPerPage == 0
            {
                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage);
            }
        }

        private void HandleFirstCommand()
        {
            // Take alone is enough because page 1 starts at offset 0.
            Page = 1;

            Datas = new ObservableCollection<Filter>(filters.Take<Filter>(numberOfItemsPerPage));

            GenerateMinMaxValue();

            if (filters.Count % numberOfItemsPerPage != 0)
            {
                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage + 1);
            }
            else //filters.Count % numberOfItemsPerPage == 0
            {
                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage);
            }
        }

        private void HandleFindCommand()
        {
            ValueFilterEnum typeOfData;
            // Only one kind is used: air wins over fluid, then humidity, and light is the fallback
            // when none of the others is set.
            if (IsAirTemperatureSelected)
            {
                typeOfData = ValueFilterEnum.AirTemperature;
            }
            else if (IsFluidTemperatureSelected)
            {
                typeOfData = ValueFilterEnum.FluidTemperature;
            }
            else if (IsHumiditySelected)
            {
                typeOfData = ValueFilterEnum.Humidity;
            }
            else
            {
                typeOfData = ValueFilterEnum.Light;
            }

            // The upper bound passed is the day after the selected end date.
            DateTimeFilter dateTimeFilter = new DateTimeFilter(StartSelectDateFromDatePicker, EndSelectDateToDatePicker.AddDays(1));

            // If dataType is neither CSV nor SQLite, this empty set is what the value filter
            // receives, so the result is empty.
            HashSet<Filter> firstFilter = new HashSet<Filter>();

            if (dataType == "CSV")
            {
                // Reuses the CSV dictionary that GenerateData took from application properties.
                firstFilter = dateTimeFilter.GetAllCSVData(datas);
            }
            else if (dataType == "SQLite")
            {
                // Uses the shared connection kept in application properties under the connection
                // key.
                SQLiteConnection connection = Application.Current.Properties["connection"] as SQLiteConnection;
                firstFilter = dateTimeFilter.GetAllSQliteData(connection);
            }

            // Equal minimum and maximum are treated as no value limit: the range becomes -1000 to
            // 1000 and pages hold 20 items instead of 10, so entering 0 and 0 returns every record
            // in the date span.
            if (MinimumValue == MaximumValue)
            {
                numberOfItemsPerPage = 20;
                ValueFilter valueFilter = new ValueFilter(typeOfData, -1000, 1000);
                filters = valueFilter.GetAllData(firstFilter);
            }
            else
            {
                numberOfItemsPerPage = 10;
                ValueFilter valueFilter = new ValueFilter(typeOfData, MinimumValue, MaximumValue);
                filters = valueFilter.GetAllData(firstFilter);
            }

            // Assigned after filters and numberOfItemsPerPage are replaced, so the setter wraps
            // and slices against the new result; it also recomputes MinMaxValues for page 1.
            Page = 1;

            Datas = new ObservableCollection<Filter>(filters.Take<Filter>(numberOfItemsPerPage));
            // MinMaxValues is recomputed again only for a real value range; with equal bounds the
            // values the Page setter computed for page 1 stay.
            if (MinimumValue != MaximumValue)
            {
                GenerateMinMaxValue();
            }

            // A partial final page counts as one more page: 45 items at 10 per page shows "45
            // 1/5", while 40 items shows "40  1/4".
            if (filters.Count % numberOfItemsPerPage != 0)
            {
                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage + 1);
            }
            else //filters.Count % numberOfItemsPerPage == 0
            {
                // visual
                VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage);
            }
        }

        /// <summary>
        /// Generate dateTimeRange for startDate/endDate values from the settings file
        /// </summary>
        private void GenerateDateTimeValues()
        {
            // Without an active database name nothing is set, and the picker and measure dates
            // keep their default DateTime values.
            string actualModelName = SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase");
            if (!String.IsNullOrWhiteSpace(actualModelName))
            {
                string startMeasureTime = SettingsFileService.ReadDatabaseSetting("Databases", "Database",
                    "StartMeasureTime", actualModelName);
                string firstMeasureTime = SettingsFileService.ReadDatabaseSetting("Databases", "Database",
                    "FirstMeasureTime", actualModelName);
                string lastMeasureTime = SettingsFileService.ReadDatabaseSetting("Databases", "Database",
                    "LastMeasureTime", actualModelName);

                // The stored times are parsed under en-US and the thread's previous culture is put
                // back afterwards, so the result does not depend on the user's regional settings.
                CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

                DateTime startTime = DateTime.Parse(startMeasureTime);
                DateTime firstTime = DateTime.Parse(firstMeasureTime);
                DateTime lastTime = DateTime.Parse(lastMeasureTime);

                Thread.CurrentThread.CurrentCulture = oldCI;

                // The start picker uses StartMeasureTime rather than FirstMeasureTime, while the
                // end picker and LastMeasureDate both use LastMeasureTime.
                StartSelectDateFromDatePicker = startTime;
                EndSelectDateToDatePicker = lastTime;
                FirstMeasureDate = firstTime;
                LastMeasureDate = lastTime;
            }
        }

        private void GenerateData()
        {
            DateTimeFilter dateTimeFilter = new DateTimeFilter(StartSelectDateFromDatePicker, EndSelectDateToDatePicker.AddDays(1));
            // Reads the setting again instead of using dataType; any value other than CSV goes to
            // SQLite here.
            if (SettingsFileService.ReadDatabaseSetting(null, "DatabaseType") == "CSV")
            {
                // Kept in datas so HandleFindCommand can filter the same dictionary later.
                datas = Application.Current.Properties["dataInfos"] as SortedDictionary<DateTime, double[]>;
                filters = dateTimeFilter.GetAllCSVData(datas);
            }
            else
            {
                SQLiteConnection connection = Application.Current.Properties["connection"] as SQLiteConnection;
                filters = dateTimeFilter.GetAllSQliteData(connection);
            }

            // Data for one page
            Datas = new ObservableCollection<Filter>(filters.Take<Filter>(numberOfItemsPerPage));

            // Visual
            VisualItems = filters.Count + "  " + Page + "/" + (filters.Count / numberOfItemsPerPage);


            // Min and Max values per page
            GenerateMinMaxValue();
        }

        /// <summary>
        /// Builds MinMaxValues from the current page only: the first item is added, then each item
        /// whose air, fluid or humidity min/max values differ from those of the last added item.
        /// Runs of consecutive items with identical ranges collapse, so ranges A, A, B, A yield A,
        /// B, A. Light values are not compared.
        /// </summary>
        private void GenerateMinMaxValue()
        {
            if (MinMaxValues != null && MinMaxValues.Count != 0)
            {
                MinMaxValues.Clear(); ///if is not empty and if is it first time: ==> remove all elements from the collection
            }
            // setting start MinMaxValues for first data from Datas
            double minAirTemperature = 0, maxAirTemperature = 0, minFluidTemperature = 0, maxFluidTemperature = 0, minHumidity = 0, maxHumidity = 0;

            foreach (var filter in Datas)
            {
                // True only for the first item, since the list was just cleared.
                if (MinMaxValues == null || MinMaxValues.Count == 0)
                {
                    MinMaxValues.Add(filter);

                    maxAirTemperature = filter.AirTemperatureMax;
                    minAirTemperature = filter.AirTemperatureMin;

                    minFluidTemperature = filter.FluidTemperatureMin;
                    maxFluidTemperature = filter.FluidTemperatureMax;

                    minHumidity = filter.HumidityMin;
                    maxHumidity = filter.HumidityMax;

                }
                /// else if (not eqals) ==> add filter module to list 
                else if (filter.HumidityMax != maxHumidity || filter.HumidityMin != minHumidity ||
                     filter.FluidTemperatureMax != maxFluidTemperature || filter.FluidTemperatureMin != minFluidTemperature ||
                     filter.AirTemperatureMin != minAirTemperature || filter.AirTemperatureMax != maxAirTemperature)
                {
                    MinMaxValues.Add(filter);

                    maxAirTemperature = filter.AirTemperatureMax;
                    minAirTemperature = filter.AirTemperatureMin;

                    minFluidTemperature = filter.FluidTemperatureMin;
                    maxFluidTemperature = filter.FluidTemperatureMax;

                    minHumidity = filter.HumidityMin;
                    maxHumidity = filter.HumidityMax;
                }
            }
        }

        #endregion Methods

        #region Properties
        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData PageProperty = RegisterProperty("Page", typeof(uint));
        /// <summary>
        /// The setter normalizes the page before storing it. The page count is count/size, plus one
        /// when a partial page remains; 0 or uint.MaxValue becomes the last page and anything
        /// beyond the last page becomes 1. With 25 items at 10 per page, 0 becomes 3 and 4 becomes
        /// 1.
        /// </summary>
        public uint Page
        {
            get { return GetValue<uint>(PageProperty); }
            set
            {
                if (filters.Count % numberOfItemsPerPage != 0)
                {
                    if (value < 1 || value == uint.MaxValue)
                    {
                        value = (uint)(filters.Count / numberOfItemsPerPage) + 1;
                    }
                    else if (value > filters.Count / numberOfItemsPerPage + 1)
                    {
                        value = 1;
                    }

                    if (value != filters.Count / numberOfItemsPerPage + 1)
                    {
                        Datas = new ObservableCollection<Filter>(filters.Skip<Filter>((int)(value - 1) * numberOfItemsPerPage).Take<Filter>(numberOfItemsPerPage));
                    }
                    else
                    {
                        Datas = new ObservableCollection<Filter>(filters.Skip<Filter>((int)(value - 1) * numberOfItemsPerPage).Take<Filter>(numberOfItemsPerPage));
                    }
                    VisualItems = filters.Count + "  " + value + "/" + (filters.Count / numberOfItemsPerPage + 1);
                }
                else /////filters.Count % numberOfItemsPerPage == 0
                {
                    if (value < 1 || value == uint.MaxValue)
                    {
                        value = (uint)filters.Count / numberOfItemsPerPage;
                    }
                    else if (value > (uint)filters.Count / numberOfItemsPerPage)
                    {
                        value = 1;
                    }

                    // For an empty result the page count is 0, so value 1 stays and equals 0 + 1;
                    // Datas is then left as it was and the label reads "0  1/0".
                    if (value != filters.Count / numberOfItemsPerPage + 1)
                    {
                        Datas = new ObservableCollection<Filter>(filters.Skip<Filter>((int)(value - 1) * numberOfItemsPerPage).Take<Filter>(numberOfItemsPerPage));
                    }

                    VisualItems = filters.Count + "  " + value + "/" + (filters.Count / numberOfItemsPerPage);
                }

                // Stored only after the slice and label are set, so GenerateMinMaxValue below sees
                // the new Datas.
                SetValue(PageProperty, value);

                GenerateMinMaxValue();
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData VisualItemsProperty = RegisterProperty("VisualItems", typeof(string));
        public string VisualItems
        {
            get { return GetValue<string>(VisualItemsProperty); }
            set { SetValue(VisualItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData DatasProperty = RegisterProperty("Datas", typeof(ObservableCollection<Filter>), () => new ObservableCollection<Filter>());
        /// <summary>
        /// Items of the current page only; it is replaced with a new collection on every page
        /// change rather than edited in place, and the registration factory supplies an empty
        /// default.
        /// </summary>
        public ObservableCollection<Filter> Datas
        {
            get { return GetValue<ObservableCollection<Filter>>(DatasProperty); }
            set { SetValue(DatasProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData MinMaxValuesProperty = RegisterProperty("MinMaxValues", typeof(ObservableCollection<Filter>), () => new ObservableCollection<Filter>());
        /// <summary>
        /// Cleared and refilled in place by GenerateMinMaxValue; the registration supplies an empty
        /// default.
        /// </summary>
        public ObservableCollection<Filter> MinMaxValues
        {
            get { return GetValue<ObservableCollection<Filter>>(MinMaxValuesProperty); }
            set { SetValue(MinMaxValuesProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData StartSelectDateFromDatePickerProperty = RegisterProperty("StartSelectDateFromDatePicker", typeof(DateTime));
        /// <summary>
        /// Start of the date range, read by GenerateData and HandleFindCommand.
        /// </summary>
        public DateTime StartSelectDateFromDatePicker
        {
            get { return GetValue<DateTime>(StartSelectDateFromDatePickerProperty); }
            set { SetValue(StartSelectDateFromDatePickerProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData FirstMeasureDateProperty = RegisterProperty("FirstMeasureDate", typeof(DateTime));
        public DateTime FirstMeasureDate
        {
            get { return GetValue<DateTime>(FirstMeasureDateProperty); }
            set
            {
                SetValue(FirstMeasureDateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData LastMeasureDateProperty = RegisterProperty("LastMeasureDate", typeof(DateTime));
        public DateTime LastMeasureDate
        {
            get { return GetValue<DateTime>(LastMeasureDateProperty); }
            set
            {
                SetValue(LastMeasureDateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData EndSelectDateToDatePickerProperty = RegisterProperty("EndSelectDateToDatePicker", typeof(DateTime));
        public DateTime EndSelectDateToDatePicker
        {
            get { return GetValue<DateTime>(EndSelectDateToDatePickerProperty); }
            set { SetValue(EndSelectDateToDatePickerProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData MinimumValueProperty = RegisterProperty("MinimumValue", typeof(double));
        /// <summary>
        /// Out-of-range input is dropped silently and the previous value stays: below -20 while a
        /// temperature kind is selected, or below 0 for humidity or light. The check uses the
        /// selection at the time of assignment, so changing the kind later does not re-check the
        /// stored value.
        /// </summary>
        public double MinimumValue
        {
            get { return GetValue<double>(MinimumValueProperty); }
            set
            {
                if (((value < -20) && (IsFluidTemperatureSelected || IsAirTemperatureSelected)) ||
                    ((value < 0) && (IsHumiditySelected || IsLightSelected)))
                    return;

                SetValue(MinimumValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData MaximumValueProperty = RegisterProperty("MaximumValue", typeof(double));
        /// <summary>
        /// Same silent rejection above 100 for light or humidity and above 60 for temperature
        /// kinds; with air selected, 75 is ignored while 55 is stored.
        /// </summary>
        public double MaximumValue
        {
            get { return GetValue<double>(MaximumValueProperty); }
            set
            {
                if (((value > 100) && (IsLightSelected || IsHumiditySelected)) ||
                    ((value > 60) && (IsAirTemperatureSelected || IsFluidTemperatureSelected)))
                    return;

                SetValue(MaximumValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData IsAirTemperatureSelectedProperty = RegisterProperty("IsAirTemperatureSelected", typeof(bool));
        /// <summary>
        /// The four selection flags are independent properties; nothing here clears the others when
        /// one is set, and HandleFindCommand takes the first true one in a fixed order.
        /// </summary>
        public bool IsAirTemperatureSelected
        {
            get { return GetValue<bool>(IsAirTemperatureSelectedProperty); }
            set { SetValue(IsAirTemperatureSelectedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData IsHumiditySelectedProperty = RegisterProperty("IsHumiditySelected", typeof(bool));
        public bool IsHumiditySelected
        {
            get { return GetValue<bool>(IsHumiditySelectedProperty); }
            set { SetValue(IsHumiditySelectedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData IsFluidTemperatureSelectedProperty = RegisterProperty("IsFluidTemperatureSelected", typeof(bool));
        public bool IsFluidTemperatureSelected
        {
            get { return GetValue<bool>(IsFluidTemperatureSelectedProperty); }
            set { SetValue(IsFluidTemperatureSelectedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public static readonly PropertyData IsLightSelectedProperty = RegisterProperty("IsLightSelected", typeof(bool));
        public bool IsLightSelected
        {
            get { return GetValue<bool>(IsLightSelectedProperty); }
            set { SetValue(IsLightSelectedProperty, value); }
        }
        #endregion Properties

        #region Commands
        /// <summary>
        /// Created once in the constructor and bound to the paging and search handlers.
        /// </summary>
        public Command Find { get; private set; }
        public Command First { get; private set; }
        public Command Prev { get; private set; }
        public Command Next { get; private set; }
        public Command Last { get; private set; }

        /// <summary>
        /// Gets the CloseTheWindow command.
        /// </summary>
        public Command CloseTheWindow
        {
            get
            {
                // A new Command is built on every read; the close task is started without being
                // awaited.
                return new Command(() =>
                {
                    base.CloseViewModelAsync(true);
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
