/*
 * Backs a settings view that holds display ranges for four sensor diagrams (air temperature,
 * humidity, fluid temperature and light) and for the two ExitOne and ExitTwo diagrams. It also
 * holds grid toggles for the sensor diagrams and a measurement time range. Sensor range getters
 * rebuild their text from the database settings on every read, and their setters write accepted
 * numbers back to those settings. The ExitOne and ExitTwo ranges live only in this view model's
 * property store, as labels made of a localized word, a number and a unit. Every range setter
 * parses the typed number and checks it against the paired bound, which must be at least 2 away,
 * and against a fixed limit. The paired bound is recovered from its label by
 * GetValueFromDiagramTextBox, so every label must keep the word-space-number-symbol-space layout.
 */
using Catel;
using Catel.Data;
using Catel.MVVM;
using Catel.Services;
using Growthanalyzer.Converters;
using Growthanalyzer.Data.Models;
using Growthanalyzer.Service.Settings;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Growthanalyzer.Desktop.ViewModels
{
    /// <summary>
    /// Derives from Catel's ViewModelBase, so each registered property lives in the base class's
    /// property store, and SetValue raises change notification for the bound view.
    /// </summary>
    public class CoordinateSystemViewModel : ViewModelBase
    {
        /// <summary>
        /// Icon for a grid option that is switched on; it is assigned as plain path text to a
        /// Network's XGridImage or YGridImage.
        /// </summary>
        private const string PATH_TO_CHECKED_IMAGE = "./../Resources/Images/Icons/Settings/Checked Checkbox.png";
        /// <summary>
        /// Icon for a switched-off grid option, and the starting icon that SetTheGridImages gives
        /// every sensor diagram.
        /// </summary>
        private const string PATH_TO_UNCHECKED_IMAGE = "./../Resources/Images/Icons/Settings/Checkbox.png";

        /// <summary>
        /// Label for the lower of the air and fluid minimum temperatures, chosen in the
        /// constructor. The ExitOne and ExitTwo degree-minimum setters fall back to it when their
        /// property is still empty and the input fails to parse.
        /// </summary>
        private string minimumDegree;
        /// <summary>
        /// Label for the higher of the air and fluid maximum temperatures; it serves as the
        /// fallback for the ExitOne and ExitTwo degree-maximum setters in the same way.
        /// </summary>
        private string maximumDegree;
        /// <summary>
        /// DaysLength last published by HandleSelectRangeTime. It starts at 0, so the first
        /// selection with a non-zero length is published even if the date matches the saved one.
        /// </summary>
        private byte previousDaysLength;

        private readonly IUIVisualizerService iUIVisualizer;
        private readonly IPleaseWaitService iPleaseWait;
        /// <summary>
        /// Supplies the localized MaxCoordinateSystem and MinCoordinateSystem words that begin
        /// every range label.
        /// </summary>
        private readonly ILanguageService iLanguages;

        /// <summary>
        /// Wires services, settings and commands, then seeds the ExitOne and ExitTwo labels. The
        /// seeding runs through the property setters, so the order of assignments decides which
        /// paired bound each setter sees as null.
        /// </summary>
        public CoordinateSystemViewModel(IUIVisualizerService iUIVisualizerService, ILanguageService iLanguageService,
          IPleaseWaitService iPleaseWaitService)
        {
            // Catel's Argument.IsNotNull throws on a null argument, so construction stops before
            // any service is stored.
            Argument.IsNotNull(() => iUIVisualizerService);
            Argument.IsNotNull(() => iLanguageService);
            Argument.IsNotNull(() => iPleaseWaitService);

            iUIVisualizer = iUIVisualizerService;
            iLanguages = iLanguageService;
            iPleaseWait = iPleaseWaitService;

            // Name of the active database. It is passed to DateTimePicker and is used in
            // HandleSelectRangeTime to look up the saved StartMeasureTime.
            Database = SettingsFileService.ReadDatabaseSetting(null, "ActiveDatabase");
            // IsCorrect tells the view whether a database is selected: it is false for a null,
            // empty or whitespace-only name.
            if (String.IsNullOrWhiteSpace(Database))
            {
                IsCorrect = false;
            }
            else
            {
                IsCorrect = true;
            }

            // Safe to call this early because each diagram property is registered with a default
            // factory, so the Diagram instances already exist.
            SetTheGridImages();

            // DateTimePicker is registered with no default, so this assignment is what gives
            // HandleSelectRangeTime a picker to work with.
            DateTimePicker = new DateTimePickerViewModel(Database);

            // Each command only forwards to a private handler and has no can-execute condition.
            SelectRangeTime = new Command(HandleSelectRangeTime);

            AirTemperatureGridX = new Command(HandleAirTemperatureGridXCommand);
            AirTemperatureGridY = new Command(HandleAirTemperatureGridYCommand);

            FluidTemperatureGridX = new Command(HandleFluidTemperatureGridXCommand);
            FluidTemperatureGridY = new Command(HandleFluidTemperatureGridYCommand);

            HumidityGridX = new Command(HandleHumidityGridXCommand);
            HumidityGridY = new Command(HandleHumidityGridYCommand);

            LightGridX = new Command(HandleLightGridXCommand);
            LightGridY = new Command(HandleLightGridYCommand);

            // The assignment runs through the setter while ExitOnePercentMin is still null, which
            // the setter treats as a minimum of 0. If the full label fails to parse, the catch
            // branch finds the property still empty and stores the settings default, which is
            // built the same way.
            ExitOnePercentMax = GetDefaultValueFromSettingsFile("Humidity", "Maximum", "% ", iLanguages.GetString("MaxCoordinateSystem") + " ");
            ExitOnePercentMin = GetDefaultValueFromSettingsFile("Humidity", "Minimum", "% ", iLanguages.GetString("MinCoordinateSystem") + " ");
            // ExitTwo starts with the same humidity range as ExitOne, and copying the strings
            // still goes through ExitTwo's setters.
            ExitTwoPercentMax = ExitOnePercentMax;
            ExitTwoPercentMin = ExitOnePercentMin;

            // Raw settings numbers, without prefix or unit, used only to decide which sensor gives
            // the wider temperature range.
            double airTemperatureMax = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", "AirTemperature", "Maximum", null));
            double airTemperatureMin = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", "AirTemperature", "Minimum", null));
            double fluidTemperatureMax = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", "FluidTemperature", "Maximum", null));
            double fluidTemperatureMin = StringToDoubleConverter.ParseStringToDouble(SettingsFileService.ReadDatabaseSetting("Values", "FluidTemperature", "Minimum", null));

            // Takes the larger maximum, and a tie picks air. For example, air 40 and fluid 35 give
            // the air label, while air 30 and fluid 35 give the fluid label.
            if (airTemperatureMax >= fluidTemperatureMax)
                maximumDegree = GetDefaultValueFromSettingsFile("AirTemperature", "Maximum", "° ", iLanguages.GetString("MaxCoordinateSystem") + " ");
            else
                maximumDegree = GetDefaultValueFromSettingsFile("FluidTemperature", "Maximum", "° ", iLanguages.GetString("MaxCoordinateSystem") + " ");

            // ExitOneDegreeMin is still null at this point, so this setter uses 60 as the minimum.
            ExitOneDegreeMax = maximumDegree;
            ExitTwoDegreeMax = maximumDegree;

            // Takes the smaller minimum, again preferring air on a tie. For example, air -5 and
            // fluid 2 give the air label.
            if (airTemperatureMin <= fluidTemperatureMin)
                minimumDegree = GetDefaultValueFromSettingsFile("AirTemperature", "Minimum", "° ", iLanguages.GetString("MinCoordinateSystem") + " ");
            else
                minimumDegree = GetDefaultValueFromSettingsFile("FluidTemperature", "Minimum", "° ", iLanguages.GetString("MinCoordinateSystem") + " ");

            // ExitTwoDegreeMin is set while ExitTwoDegreeMax already holds a label, so its setter
            // reads the maximum from that label. ExitOneDegreeMin likewise finds ExitOneDegreeMax
            // already set.
            ExitTwoDegreeMin = minimumDegree;
            ExitOneDegreeMin = minimumDegree;
        }

        #region Properties

        /// <summary>
        /// The default factory gives each view model its own thermometer, and every temperature
        /// getter and setter checks its Celsius or Fahrenheit flag.
        /// </summary>
        public static readonly PropertyData ThermometerProperty = RegisterProperty("Thermometer", typeof(TermometerViewModel),
            () => new TermometerViewModel());
        public TermometerViewModel Thermometer
        {
            get { return GetValue<TermometerViewModel>(ThermometerProperty); }
            set { SetValue(ThermometerProperty, value); }
        }

        /// <summary>
        /// Registered with no default; the constructor assigns it once the database name is known.
        /// </summary>
        public static readonly PropertyData DateTimePickerProperty = RegisterProperty("DateTimePicker", typeof(DateTimePickerViewModel), null);
        public DateTimePickerViewModel DateTimePicker
        {
            get { return GetValue<DateTimePickerViewModel>(DateTimePickerProperty); }
            set { SetValue(DateTimePickerProperty, value); }
        }

        /// <summary>
        /// Nested view model that receives its own instance from the default factory and is exposed
        /// for binding.
        /// </summary>
        public static readonly PropertyData DiagramSettingsProperty = RegisterProperty("DiagramSettings", typeof(DiagramSettingsViewModel),
            () => new DiagramSettingsViewModel());
        public DiagramSettingsViewModel DiagramSettings
        {
            get { return GetValue<DiagramSettingsViewModel>(DiagramSettingsProperty); }
            set { SetValue(DiagramSettingsProperty, value); }
        }

        public static readonly PropertyData DatabaseProperty = RegisterProperty("Database", typeof(string), null);
        public string Database
        {
            get { return GetValue<string>(DatabaseProperty); }
            set { SetValue(DatabaseProperty, value); }
        }

        /// <summary>
        /// Set once in the constructor, from whether a database name was found.
        /// </summary>
        public static readonly PropertyData IsCorrectProperty = RegisterProperty("IsCorrect", typeof(bool), null);
        public bool IsCorrect
        {
            get { return GetValue<bool>(IsCorrectProperty); }
            set { SetValue(IsCorrectProperty, value); }
        }

        #region First Diagram

        /// <summary>
        /// Marked with Catel's [Model] attribute. Setters flag its IsValuesChanged after any input
        /// that parses, whether or not the value is accepted.
        /// </summary>
        public static readonly PropertyData AirTemperatureDiagramProperty = RegisterProperty("AirTemperatureDiagram", typeof(Diagram),
            () => new Diagram());
        [Model]
        public Diagram AirTemperatureDiagram
        {
            get { return GetValue<Diagram>(AirTemperatureDiagramProperty); }
            set { SetValue(AirTemperatureDiagramProperty, value); }
        }

        /// <summary>
        /// A value stored under this key is never returned, because the getter below rebuilds the
        /// label from the settings file on every read.
        /// </summary>
        public static readonly PropertyData AirTemperatureMaxProperty = RegisterProperty("AirTemperatureMax", typeof(string), null);
        public string AirTemperatureMax
        {
            get
            {
                // Chooses ° C or ° F from the thermometer flag. The saved number is inserted as it
                // is, with no unit conversion in this getter.
                if (Thermometer.IsCelsiusSelected)
                    return GetDefaultValueFromSettingsFile("AirTemperature", "Maximum", "° C", iLanguages.GetString("MaxCoordinateSystem") + " ");
                else
                    return GetDefaultValueFromSettingsFile("AirTemperature", "Maximum", "° F", iLanguages.GetString("MaxCoordinateSystem") + " ");
            }
            set
            {
                // The minimum is read back from the AirTemperatureMin label, which itself comes
                // from the settings, so the gap check uses the saved minimum.
                double minimumValue = GetValueFromDiagramTextBox(AirTemperatureMin);
                double enteredValue = 0;

                // Input that fails to parse restores the saved label and returns early, which
                // leaves IsValuesChanged untouched.
                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                     if (Thermometer.IsCelsiusSelected)
                        value = GetDefaultValueFromSettingsFile("AirTemperature", "Maximum", "° C", iLanguages.GetString("MaxCoordinateSystem") + " ");
                     else
                        value = GetDefaultValueFromSettingsFile("AirTemperature", "Maximum", "° F", iLanguages.GetString("MaxCoordinateSystem") + " ");

                    SetValue(AirTemperatureMaxProperty, value);
                    return;
                }

                // Ceiling of 60 in Celsius. It is converted when Fahrenheit is shown, so the check
                // compares values in the same unit.
                double englishMaximumCoordinateSystem = 60;

                if (Thermometer.IsFahrenheitSelected)
                    englishMaximumCoordinateSystem = CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(englishMaximumCoordinateSystem);

                // Accepts only numbers at least 2 above the minimum and no higher than the
                // ceiling. With a Celsius minimum of 10, entries 12 through 60 are saved, while 11
                // or 61 are dropped without any message.
                if (!String.IsNullOrWhiteSpace(value) && enteredValue >= (minimumValue + 2) && enteredValue <= englishMaximumCoordinateSystem)
                {
                    // Only the raw typed text is saved, so the getter can wrap it in the word and
                    // unit again.
                    SettingsFileService.ChangeDatabaseSetting("Values", "AirTemperature", "Maximum", value);
                    SetValue(AirTemperatureMaxProperty, value);
                }
                
                // Set whenever the input parsed, including when the range check rejected it.
                AirTemperatureDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData AirTemperatureMinProperty = RegisterProperty("AirTemperatureMin", typeof(string), null);
        public string AirTemperatureMin
        {
            get
            {
                if (Thermometer.IsCelsiusSelected)
                    return GetDefaultValueFromSettingsFile("AirTemperature", "Minimum", "° C", iLanguages.GetString("MinCoordinateSystem") + " ");
                else
                    return GetDefaultValueFromSettingsFile("AirTemperature", "Minimum", "° F", iLanguages.GetString("MinCoordinateSystem") + " ");
            }
            set
            {
                // Mirror of the maximum setter: the upper bound comes from the AirTemperatureMax
                // label.
                double maximumValue = GetValueFromDiagramTextBox(AirTemperatureMax);
                double enteredValue = 0;

                try
                {
                    // A failed parse resets to the saved minimum label and skips the diagram flag.
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    if(Thermometer.IsCelsiusSelected)
                         value = GetDefaultValueFromSettingsFile("AirTemperature", "Minimum", "° C", iLanguages.GetString("MinCoordinateSystem") + " ");
                    else
                         value = GetDefaultValueFromSettingsFile("AirTemperature", "Minimum", "° F", iLanguages.GetString("MinCoordinateSystem") + " ");

                    SetValue(AirTemperatureMinProperty, value);
                    return;
                }

                // Floor of -20 in Celsius, converted when Fahrenheit is shown.
                double englishMinimumCoordinateSystem = -20;

                if (Thermometer.IsFahrenheitSelected)
                    englishMinimumCoordinateSystem = CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(englishMinimumCoordinateSystem);

                // With a maximum of 40, entries -20 through 38 are saved. 39 is too close to the
                // maximum and -21 is below the floor.
                if (!String.IsNullOrEmpty(value) && enteredValue <= (maximumValue - 2) && enteredValue >= englishMinimumCoordinateSystem)
                {
                    // Writes the raw number to the settings, and the getter reads it from there on
                    // its next call.
                    SettingsFileService.ChangeDatabaseSetting("Values", "AirTemperature", "Minimum", value);
                    SetValue(AirTemperatureMinProperty, value);
                }

                AirTemperatureDiagram.IsValuesChanged = true;
            }
        }

        #endregion

        #region Second Diagram

        /// <summary>
        /// Diagram behind the humidity range, created by its default factory.
        /// </summary>
        public static readonly PropertyData HumidityDiagramProperty = RegisterProperty("HumidityDiagram", typeof(Diagram),
            () => new Diagram());
        [Model]
        public Diagram HumidityDiagram
        {
            get { return GetValue<Diagram>(HumidityDiagramProperty); }
            set { SetValue(HumidityDiagramProperty, value); }
        }

        /// <summary>
        /// As with air, the getter ignores the stored value and reads the settings. Humidity has no
        /// unit switch, and its label always ends in "% ".
        /// </summary>
        public static readonly PropertyData HumidityMaxProperty = RegisterProperty("HumidityMax", typeof(string), null);
        public string HumidityMax
        {
            get
            {
                return GetDefaultValueFromSettingsFile("Humidity", "Maximum", "% ", iLanguages.GetString("MaxCoordinateSystem") + " ");
            }
            set
            {
                // Uses the same parse, reset and gap rules as the air maximum, but the ceiling is
                // fixed at 100 with no unit conversion.
                double minimumValue = GetValueFromDiagramTextBox(HumidityMin);
                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    value = GetDefaultValueFromSettingsFile("Humidity", "Maximum", "% ", iLanguages.GetString("MaxCoordinateSystem") + " ");
                    SetValue(HumidityMaxProperty, value);
                    return;
                }

                // With a minimum of 30, entries 32 through 100 are saved to the Humidity settings.
                if (!String.IsNullOrEmpty(value) && enteredValue >= (minimumValue + 2) && enteredValue <= 100)
                {
                    SettingsFileService.ChangeDatabaseSetting("Values", "Humidity", "Maximum", value);
                    SetValue(HumidityMaxProperty, value);
                }

                HumidityDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData HumidityMinProperty = RegisterProperty("HumidityMin", typeof(string), null);
        public string HumidityMin
        {
            get
            {
                return GetDefaultValueFromSettingsFile("Humidity", "Minimum", "% ", iLanguages.GetString("MinCoordinateSystem") + " ");
            }
            set
            {
                // The maximum comes from the HumidityMax label, which always reflects the settings
                // file.
                double maximumValue = GetValueFromDiagramTextBox(HumidityMax);
                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    value = GetDefaultValueFromSettingsFile("Humidity", "Minimum", "% ", iLanguages.GetString("MinCoordinateSystem") + " ");
                    SetValue(HumidityMinProperty, value);
                    return;
                }

                // Floor of 0. With a maximum of 70, entries 0 through 68 are saved.
                if (!String.IsNullOrEmpty(value) && enteredValue <= (maximumValue - 2) && enteredValue >= 0)
                {
                    SettingsFileService.ChangeDatabaseSetting("Values", "Humidity", "Minimum", value);
                    SetValue(HumidityMinProperty, value);
                }

                HumidityDiagram.IsValuesChanged = true;
            }
        }


        #endregion

        #region Third Diagram

        /// <summary>
        /// Diagram behind the fluid temperature range.
        /// </summary>
        public static readonly PropertyData FluidTemperatureDiagramProperty = RegisterProperty("FluidTemperatureDiagram", typeof(Diagram),
            () => new Diagram());
        [Model]
        public Diagram FluidTemperatureDiagram
        {
            get { return GetValue<Diagram>(FluidTemperatureDiagramProperty); }
            set { SetValue(FluidTemperatureDiagramProperty, value); }
        }

        /// <summary>
        /// Same scheme as the air maximum, but with its own settings key and a higher ceiling.
        /// </summary>
        public static readonly PropertyData FluidTemperatureMaxProperty = RegisterProperty("FluidTemperatureMax", typeof(string), null);
        public string FluidTemperatureMax
        {
            get
            {
                // Adds ° C or ° F by the thermometer flag without converting the saved number.
                if (Thermometer.IsCelsiusSelected)
                    return GetDefaultValueFromSettingsFile("FluidTemperature", "Maximum", "° C", iLanguages.GetString("MaxCoordinateSystem") + " ");
                else
                    return GetDefaultValueFromSettingsFile("FluidTemperature", "Maximum", "° F", iLanguages.GetString("MaxCoordinateSystem") + " ");
            }
            set
            {
                // The paired minimum is taken from the settings-based FluidTemperatureMin label.
                double minimumValue = GetValueFromDiagramTextBox(FluidTemperatureMin);
                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    if (Thermometer.IsCelsiusSelected)
                        value = GetDefaultValueFromSettingsFile("FluidTemperature", "Maximum", "° C", iLanguages.GetString("MaxCoordinateSystem") + " ");
                    else
                        value = GetDefaultValueFromSettingsFile("FluidTemperature", "Maximum", "° F", iLanguages.GetString("MaxCoordinateSystem") + " ");

                    SetValue(FluidTemperatureMaxProperty, value);
                    return;
                }

                // Ceiling of 80 in Celsius, converted for Fahrenheit. With a minimum of 5, entries
                // 7 through 80 pass.
                double englishMaximumCoordinateSystem = 80;

                if (Thermometer.IsFahrenheitSelected)
                    englishMaximumCoordinateSystem = CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(englishMaximumCoordinateSystem);

                if (!String.IsNullOrEmpty(value) && enteredValue >= (minimumValue + 2) && enteredValue <= englishMaximumCoordinateSystem)
                {
                    SettingsFileService.ChangeDatabaseSetting("Values", "FluidTemperature", "Maximum", value);
                    SetValue(FluidTemperatureMaxProperty, value);
                }

                // Flags the fluid diagram after any input that parsed, whether or not it was
                // accepted.
                FluidTemperatureDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData FluidTemperatureMinProperty = RegisterProperty("FluidTemperatureMin", typeof(string), null);
        public string FluidTemperatureMin
        {
            get
            {
                if (Thermometer.IsCelsiusSelected)
                    return GetDefaultValueFromSettingsFile("FluidTemperature", "Minimum", "° C", iLanguages.GetString("MinCoordinateSystem") + " ");
                else
                    return GetDefaultValueFromSettingsFile("FluidTemperature", "Minimum", "° F", iLanguages.GetString("MinCoordinateSystem") + " ");
            }
            set
            {
                // The paired maximum is taken from the FluidTemperatureMax label.
                double maximumValue = GetValueFromDiagramTextBox(FluidTemperatureMax);
                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    if (Thermometer.IsCelsiusSelected)
                        value = GetDefaultValueFromSettingsFile("FluidTemperature", "Minimum", "° C", iLanguages.GetString("MinCoordinateSystem") + " ");
                    else
                        value = GetDefaultValueFromSettingsFile("FluidTemperature", "Minimum", "° F", iLanguages.GetString("MinCoordinateSystem") + " ");

                    SetValue(FluidTemperatureMinProperty, value);
                    return;
                }

                // Floor of -30 in Celsius, converted for Fahrenheit. With a maximum of 50, entries
                // -30 through 48 pass.
                double englishMinimumCoordinateSystem = -30;

                if (Thermometer.IsFahrenheitSelected)
                    englishMinimumCoordinateSystem = CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(englishMinimumCoordinateSystem);

                if (!String.IsNullOrEmpty(value) && enteredValue <= (maximumValue - 2) && enteredValue >= englishMinimumCoordinateSystem)
                {
                    SettingsFileService.ChangeDatabaseSetting("Values", "FluidTemperature", "Minimum", value);
                    SetValue(FluidTemperatureMinProperty, value);
                }

                FluidTemperatureDiagram.IsValuesChanged = true;
            }
        }

        #endregion

        #region Fourth Diagram

        /// <summary>
        /// Diagram behind the light range.
        /// </summary>
        public static readonly PropertyData LightDiagramProperty = RegisterProperty("LightDiagram", typeof(Diagram),
            () => new Diagram());
        [Model]
        public Diagram LightDiagram
        {
            get { return GetValue<Diagram>(LightDiagramProperty); }
            set { SetValue(LightDiagramProperty, value); }
        }

        /// <summary>
        /// Percent range like humidity, but saved under the Light key.
        /// </summary>
        public static readonly PropertyData LightMaxProperty = RegisterProperty("LightMax", typeof(string), null);
        public string LightMax
        {
            get
            {
                return GetDefaultValueFromSettingsFile("Light", "Maximum", "% ", iLanguages.GetString("MaxCoordinateSystem") + " ");
            }
            set
            {
                // The minimum comes from the LightMin label built from the settings.
                double minimumValue = GetValueFromDiagramTextBox(LightMin);
                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    value = GetDefaultValueFromSettingsFile("Light", "Maximum", "% ", iLanguages.GetString("MaxCoordinateSystem") + " ");
                    SetValue(LightMaxProperty, value);
                    return;
                }

                // Range 0 to 100 with the 2-point gap. With a minimum of 10, entries 12 through
                // 100 are saved.
                if (!String.IsNullOrEmpty(value) && enteredValue >= (minimumValue + 2) && enteredValue <= 100)
                {
                    SettingsFileService.ChangeDatabaseSetting("Values", "Light", "Maximum", value);
                    SetValue(LightMaxProperty, value);
                }

                LightDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData LightMinProperty = RegisterProperty("LightMin", typeof(string), null);
        public string LightMin
        {
            get
            {
                return GetDefaultValueFromSettingsFile("Light", "Minimum", "% ", iLanguages.GetString("MinCoordinateSystem") + " ");
            }
            set
            {
                // The maximum comes from the LightMax label built from the settings.
                double maximumValue = GetValueFromDiagramTextBox(LightMax);
                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    value = GetDefaultValueFromSettingsFile("Light", "Minimum", "% ", iLanguages.GetString("MinCoordinateSystem") + " ");
                    SetValue(LightMinProperty, value);
                    return;
                }

                // With a maximum of 90, entries 0 through 88 are saved.
                if (!String.IsNullOrEmpty(value) && enteredValue <= (maximumValue - 2) && enteredValue >= 0)
                {
                    SettingsFileService.ChangeDatabaseSetting("Values", "Light", "Minimum", value);
                    SetValue(LightMinProperty, value);
                }

                LightDiagram.IsValuesChanged = true;
            }
        }

        #endregion

        #region First Amplifier

        /// <summary>
        /// Diagram for the ExitOne ranges. Unlike the sensor diagrams, it has no grid command and
        /// gets no starting grid icon here.
        /// </summary>
        public static readonly PropertyData ExitOneDiagramProperty = RegisterProperty("ExitOneDiagram", typeof(Diagram),
            () => new Diagram());
        [Model]
        public Diagram ExitOneDiagram
        {
            get { return GetValue<Diagram>(ExitOneDiagramProperty); }
            set { SetValue(ExitOneDiagramProperty, value); }
        }

        /// <summary>
        /// Unlike the sensor ranges, this label lives only in the property store and is never
        /// written to the settings file.
        /// </summary>
        public static readonly PropertyData ExitOnePercentMaxProperty = RegisterProperty("ExitOnePercentMax", typeof(string), null);
        public string ExitOnePercentMax
        {
            get
            {
                // Returns the stored label. Both setter branches store it in word, number and "% "
                // form.
                return GetValue<string>(ExitOnePercentMaxProperty);
            }
            set
            {
                double minimumValue = 0;

                // A null minimum occurs only before the constructor seeds ExitOnePercentMin. The 0
                // used here lets entries 2 through 100 pass.
                if (ExitOnePercentMin == null)
                    minimumValue = 0;
                else
                    minimumValue = GetValueFromDiagramTextBox(ExitOnePercentMin);

                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                   // On bad input, an empty property takes the humidity maximum from the settings.
                   // Otherwise the current label is re-parsed and rebuilt, reusing minimumValue to
                   // hold that number, so a partly edited label is normalized.
                   if (String.IsNullOrWhiteSpace(ExitOnePercentMax))
                        value = GetDefaultValueFromSettingsFile("Humidity", "Maximum", "% ", iLanguages.GetString("MaxCoordinateSystem") + " ");
                   else
                   {
                       minimumValue = GetValueFromDiagramTextBox(ExitOnePercentMax);
                       value = iLanguages.GetString("MaxCoordinateSystem") + " " + minimumValue + "% ";
                   }

                    SetValue(ExitOnePercentMaxProperty, value);
                    return;
                }

                // The typed text is a bare number, and the word and "% " are added before storing.
                // For a word W, an entry of 75 with a minimum of 20 becomes "W 75% ".
                if (!String.IsNullOrWhiteSpace(value) && enteredValue >= (minimumValue + 2) && enteredValue <= 100)
                {
                    value = iLanguages.GetString("MaxCoordinateSystem") + " " + value + "% ";
                    SetValue(ExitOnePercentMaxProperty, value);
                }

                // Flags the ExitOne diagram whenever the input parsed.
                ExitOneDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData ExitOnePercentMinProperty = RegisterProperty("ExitOnePercentMin", typeof(string), null);
        public string ExitOnePercentMin
        {
            get
            {
                return GetValue<string>(ExitOnePercentMinProperty);
            }
            set
            {
                double maximumValue = 0;

                // With no maximum yet, 100 is used, so entries 0 through 98 pass.
                if (ExitOnePercentMax == null)
                    maximumValue = 100;
                else
                    maximumValue = GetValueFromDiagramTextBox(ExitOnePercentMax);

                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    // A failed parse either takes the humidity minimum from the settings or
                    // rebuilds the current label from its own number, reusing maximumValue for it.
                    if (String.IsNullOrWhiteSpace(ExitOnePercentMin))
                        value = GetDefaultValueFromSettingsFile("Humidity", "Minimum", "% ", iLanguages.GetString("MinCoordinateSystem") + " ");
                    else
                    {
                        maximumValue = GetValueFromDiagramTextBox(ExitOnePercentMin);
                        value = iLanguages.GetString("MinCoordinateSystem") + " " + maximumValue + "% ";
                    }

                    SetValue(ExitOnePercentMinProperty, value);
                    return;
                }

                // With a maximum of 80, entries 0 through 78 are stored as "W n% " labels.
                if (!String.IsNullOrWhiteSpace(value) && enteredValue <= (maximumValue - 2) && enteredValue >= 0)
                {
                    value = iLanguages.GetString("MinCoordinateSystem") + " " + value + "% ";
                    SetValue(ExitOnePercentMinProperty, value);
                }

                ExitOneDiagram.IsValuesChanged = true;
            }
        }

        /// <summary>
        /// Degree labels end in "° " with no C or F letter. This keeps the one-character unit that
        /// GetValueFromDiagramTextBox expects.
        /// </summary>
        public static readonly PropertyData ExitOneDegreeMaxProperty = RegisterProperty("ExitOneDegreeMax", typeof(string), null);
        public string ExitOneDegreeMax
        {
            get
            {
                return GetValue<string>(ExitOneDegreeMaxProperty);
            }
            set
            {
                double minimumValue = 0;

                // With no minimum yet, 60 is used, so an entry must be at least 62.
                if (ExitOneDegreeMin == null)
                    minimumValue = 60;
                else
                    minimumValue = GetValueFromDiagramTextBox(ExitOneDegreeMin);

                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    // An empty property falls back to maximumDegree, the wider of the air and
                    // fluid maxima chosen in the constructor.
                    if (String.IsNullOrWhiteSpace(ExitOneDegreeMax))
                        value = maximumDegree;
                    else
                    {
                        minimumValue = GetValueFromDiagramTextBox(ExitOneDegreeMax);
                        value = iLanguages.GetString("MaxCoordinateSystem") + " " + minimumValue + "° ";
                    }

                    SetValue(ExitOneDegreeMaxProperty, value);
                    return;
                }

                // Ceiling of 60 in Celsius, converted for Fahrenheit. With a minimum of 20,
                // entries 22 through 60 are accepted.
                double englishMaximumCoordinateSystem = 60;

                if (Thermometer.IsFahrenheitSelected)
                    englishMaximumCoordinateSystem = CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(englishMaximumCoordinateSystem);

                if (!String.IsNullOrWhiteSpace(value) && enteredValue >= (minimumValue + 2) && enteredValue <= englishMaximumCoordinateSystem)
                {
                    // Wraps the bare number as the word, the number and "° ".
                    value = iLanguages.GetString("MaxCoordinateSystem") + " " + value + "° ";
                    SetValue(ExitOneDegreeMaxProperty, value);
                }

                ExitOneDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData ExitOneDegreeMinProperty = RegisterProperty("ExitOneDegreeMin", typeof(string), null);
        public string ExitOneDegreeMin
        {
            get
            {
                return GetValue<string>(ExitOneDegreeMinProperty);
            }
            set
            {
                double maximumValue = 0;

                // With no maximum yet, 0 is used, so an entry must be at most -2.
                if (ExitOneDegreeMax == null)
                    maximumValue = 0;
                else
                    maximumValue = GetValueFromDiagramTextBox(ExitOneDegreeMax);

                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    // An empty property falls back to minimumDegree. Otherwise the label is
                    // rebuilt from its own number.
                    if (String.IsNullOrWhiteSpace(ExitOneDegreeMin))
                        value = minimumDegree;
                    else
                    {
                        maximumValue = GetValueFromDiagramTextBox(ExitOneDegreeMin);
                        value = iLanguages.GetString("MinCoordinateSystem") + " " + maximumValue + "° ";
                    }

                    SetValue(ExitOneDegreeMinProperty, value);
                    return;
                }

                // Floor of 0 in Celsius, converted for Fahrenheit. With a maximum of 30, entries 0
                // through 28 pass.
                double englishMinimumCoordinateSystem = 0;

                if (Thermometer.IsFahrenheitSelected)
                    englishMinimumCoordinateSystem = CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(englishMinimumCoordinateSystem);

                if (!String.IsNullOrWhiteSpace(value) && enteredValue <= (maximumValue - 2) && enteredValue >= englishMinimumCoordinateSystem)
                {
                    value = iLanguages.GetString("MinCoordinateSystem") + " " + value + "° ";
                    SetValue(ExitOneDegreeMinProperty, value);
                }

                ExitOneDiagram.IsValuesChanged = true;
            }
        }

        #endregion

        #region Second Amplifier

        /// <summary>
        /// Diagram for the ExitTwo ranges. Its four labels follow the same rules as the ExitOne
        /// ones, with their own keys and diagram flag.
        /// </summary>
        public static readonly PropertyData ExitTwoDiagramProperty = RegisterProperty("ExitTwoDiagram", typeof(Diagram),
            () => new Diagram());
        [Model]
        public Diagram ExitTwoDiagram
        {
            get { return GetValue<Diagram>(ExitTwoDiagramProperty); }
            set { SetValue(ExitTwoDiagramProperty, value); }
        }

        public static readonly PropertyData ExitTwoPercentMaxProperty = RegisterProperty("ExitTwoPercentMax", typeof(string), null);
        public string ExitTwoPercentMax
        {
            get
            {
                return GetValue<string>(ExitTwoPercentMaxProperty);
            }
            set
            {
                double minimumValue = 0;

                // A null minimum is treated as 0, as in the ExitOne setter.
                if (ExitTwoPercentMin == null)
                    minimumValue = 0;
                else
                    minimumValue = GetValueFromDiagramTextBox(ExitTwoPercentMin);

                double enteredValue = 0;
                     
                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    // Bad input restores either the humidity default or a rebuilt copy of the
                    // current label.
                    if (String.IsNullOrWhiteSpace(ExitTwoPercentMax))
                        value = GetDefaultValueFromSettingsFile("Humidity", "Maximum", "% ", iLanguages.GetString("MaxCoordinateSystem") + " ");
                    else
                    {
                        minimumValue = GetValueFromDiagramTextBox(ExitTwoPercentMax);
                        value = iLanguages.GetString("MaxCoordinateSystem") + " " + minimumValue + "% ";
                    }

                    SetValue(ExitTwoPercentMaxProperty, value);
                    return;
                }

                // Accepts entries from 2 above the minimum up to 100 and stores them as "W n% ".
                if (!String.IsNullOrWhiteSpace(value) && enteredValue >= (minimumValue + 2) && enteredValue <= 100)
                {
                    value = iLanguages.GetString("MaxCoordinateSystem") + " " + value + "% ";
                    SetValue(ExitTwoPercentMaxProperty, value);
                }

                ExitTwoDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData ExitTwoPercentMinProperty = RegisterProperty("ExitTwoPercentMin", typeof(string), null);
        public string ExitTwoPercentMin
        {
            get
            {
                return GetValue<string>(ExitTwoPercentMinProperty);
            }
            set
            {
                double maximumValue = 0;

                // With no maximum yet, 100 is used as the upper bound.
                if (ExitTwoPercentMax == null)
                    maximumValue = 100;
                else
                    maximumValue = GetValueFromDiagramTextBox(ExitTwoPercentMax);

                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    if (String.IsNullOrWhiteSpace(ExitTwoPercentMin))
                        value = GetDefaultValueFromSettingsFile("Humidity", "Minimum", "% ", iLanguages.GetString("MinCoordinateSystem") + " ");
                    else
                    {
                        maximumValue = GetValueFromDiagramTextBox(ExitTwoPercentMin);
                        value = iLanguages.GetString("MinCoordinateSystem") + " " + maximumValue + "% ";
                    }

                    SetValue(ExitTwoPercentMinProperty, value);
                    return;
                }

                // Entries from 0 up to 2 below the maximum are stored as labels.
                if (!String.IsNullOrWhiteSpace(value) && enteredValue <= (maximumValue - 2) && enteredValue >= 0)
                {
                    value = iLanguages.GetString("MinCoordinateSystem") + " " + value + "% ";
                    SetValue(ExitTwoPercentMinProperty, value);
                }

                ExitTwoDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData ExitTwoDegreeMaxProperty = RegisterProperty("ExitTwoDegreeMax", typeof(string), null);
        public string ExitTwoDegreeMax
        {
            get
            {
                return GetValue<string>(ExitTwoDegreeMaxProperty);
            }
            set
            {
                double minimumValue = 0;

                // With no minimum yet, 60 is used, so an entry must be at least 62.
                if (ExitTwoDegreeMin == null)
                    minimumValue = 60;
                else
                    minimumValue = GetValueFromDiagramTextBox(ExitTwoDegreeMin);

                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    // An empty property falls back to the shared maximumDegree label.
                    if (String.IsNullOrWhiteSpace(ExitTwoDegreeMax))
                        value = maximumDegree;
                    else
                    {
                        minimumValue = GetValueFromDiagramTextBox(ExitTwoDegreeMax);
                        value = iLanguages.GetString("MaxCoordinateSystem") + " " + minimumValue + "° ";
                    }

                    SetValue(ExitTwoDegreeMaxProperty, value);
                    return;
                }

                // Ceiling of 60 in Celsius, converted when Fahrenheit is shown.
                double englishMaximumCoordinateSystem = 60;

                if (Thermometer.IsFahrenheitSelected)
                    englishMaximumCoordinateSystem = CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(englishMaximumCoordinateSystem);

                if (!String.IsNullOrWhiteSpace(value) && enteredValue >= (minimumValue + 2) && enteredValue <= englishMaximumCoordinateSystem)
                {
                    value = iLanguages.GetString("MaxCoordinateSystem") + " " + value + "° ";
                    SetValue(ExitTwoDegreeMaxProperty, value);
                }

                ExitTwoDiagram.IsValuesChanged = true;
            }
        }

        public static readonly PropertyData ExitTwoDegreeMinProperty = RegisterProperty("ExitTwoDegreeMin", typeof(string), null);
        public string ExitTwoDegreeMin
        {
            get
            {
                return GetValue<string>(ExitTwoDegreeMinProperty);
            }
            set
            {
                // Holds the number read from ExitTwoDegreeMax, or 0 while that label is still
                // null.
                double maximum = 0;

                if (ExitTwoDegreeMax == null)
                    maximum = 0;
                else
                    maximum = GetValueFromDiagramTextBox(ExitTwoDegreeMax);

                double enteredValue = 0;

                try
                {
                    enteredValue = StringToDoubleConverter.ParseStringToDouble(value);
                }
                catch (FormatException)
                {
                    // An empty property falls back to minimumDegree; otherwise the current label
                    // is rebuilt from its number.
                    if (String.IsNullOrWhiteSpace(ExitTwoDegreeMin))
                        value = minimumDegree;
                    else
                    {
                        maximum = GetValueFromDiagramTextBox(ExitTwoDegreeMin);
                        value = iLanguages.GetString("MinCoordinateSystem") + " " + maximum + "° ";
                    }

                    SetValue(ExitTwoDegreeMinProperty, value);
                    return;
                }

                // Floor of 0 in Celsius. With a maximum of 25, entries 0 through 23 pass.
                double englishMinimumCoordinateSystem = 0;

                if(Thermometer.IsFahrenheitSelected)
                    englishMinimumCoordinateSystem = CelsiusFarenheitConverter.ConvertFromCelsiusToFarenheit(englishMinimumCoordinateSystem);

                if (!String.IsNullOrWhiteSpace(value) && enteredValue <= (maximum - 2) && enteredValue >= englishMinimumCoordinateSystem)
                {
                    value = iLanguages.GetString("MinCoordinateSystem") + " " + value + "° ";
                    SetValue(ExitTwoDegreeMinProperty, value);
                }

                // Flags the ExitTwo diagram whenever the input parsed.
                ExitTwoDiagram.IsValuesChanged = true;
            }
        }

        #endregion

        #endregion

        #region Commands

        /// <summary>
        /// Bound to the view; each command is created once in the constructor.
        /// </summary>
        public Command SelectRangeTime { get; private set; }

        public Command AirTemperatureGridX { get; private set; }
        public Command AirTemperatureGridY { get; private set; }

        public Command HumidityGridX { get; private set; }
        public Command HumidityGridY { get; private set; }

        public Command FluidTemperatureGridX { get; private set; }
        public Command FluidTemperatureGridY { get; private set; }

        public Command LightGridX { get; private set; }
        public Command LightGridY { get; private set; }

        /// <summary>
        /// Lets the date picker compute a new start time, then publishes the selection only when
        /// the start time or the day count changed.
        /// </summary>
        private void HandleSelectRangeTime()
        {
            // Saves the current culture so it can be restored after the en-US section.
            var culture = Thread.CurrentThread.CurrentCulture;
            // Forces en-US so that DateTime.Parse reads the saved StartMeasureTime, and the picker
            // computes its date, in one fixed format whatever the user's culture is.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            // Reads the saved start time of the active database, which the new selection is
            // compared against.
            DateTime previousSelectedDateTime = DateTime.Parse(SettingsFileService.ReadDatabaseSetting("Databases", "Database", "StartMeasureTime", Database));

            // Runs while the culture is still en-US, before the saved culture is put back.
            DateTimePicker.CalculateTheNewDateTime();
            Thread.CurrentThread.CurrentCulture = culture;

            // Publishes when either the date or the day count differs. After that, the stored day
            // count matches the last published selection.
            if (DateTimePicker.SelectDateTime != previousSelectedDateTime || DateTimePicker.DaysLength != previousDaysLength)
            {
                previousDaysLength = DateTimePicker.DaysLength;
                // Shares the selected start time with other parts of the application through the
                // WPF application property bag, under the key "dateTime".
                Application.Current.Properties["dateTime"] = DateTimePicker.SelectDateTime;
            }
        }

        /// <summary>
        /// Builds a label as the prefix word, the saved value and then the unit. Callers pass the
        /// word with its trailing space, so the word W, a saved 45 and the symbol "° C" give "W 45°
        /// C".
        /// </summary>
        private string GetDefaultValueFromSettingsFile(string sensor, string type, string symbol, string firstWord)
        {
            string value = SettingsFileService.ReadDatabaseSetting("Values", sensor, type, null);
            return firstWord + value + symbol;
        }

        /// <summary>
        /// Extracts the number from a label shaped as word, space, number, one-character unit,
        /// space. For "W 45° C", the first space at index 1 gives a start of 2, and the next space
        /// at 5 gives an end of 4, so Substring(2, 2) returns "45".
        /// </summary>
        internal double GetValueFromDiagramTextBox(string value)
        {
            // The word must contain no space, or the number would start inside it.
            int indexOfMinWord = value.IndexOf(" ") + 1;
            // The -1 drops the one-character unit. If no space follows the number, IndexOf returns
            // -1, the length becomes negative and Substring throws.
            int indexOfSymbol = (value.IndexOf(" ", indexOfMinWord)) - 1;

            return StringToDoubleConverter.ParseStringToDouble(value.Substring(indexOfMinWord, indexOfSymbol - indexOfMinWord));
        }

        /// <summary>
        /// Toggles the Y grid of the light diagram and keeps its icon in step with the flag.
        /// </summary>
        private void HandleLightGridYCommand()
        {
            if (LightDiagram.Network.IsYGridChecked)
            {
                LightDiagram.Network.IsYGridChecked = false;
                LightDiagram.Network.YGridImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                LightDiagram.Network.IsYGridChecked = true;
                LightDiagram.Network.YGridImage = PATH_TO_CHECKED_IMAGE;
            }

            // Set on every toggle, in either direction, so the reader of the flag can tell that a
            // change happened.
            LightDiagram.Network.IsYGridChanged = true;
        }

        /// <summary>
        /// Toggles the X grid of the light diagram and updates its icon to match.
        /// </summary>
        private void HandleLightGridXCommand()
        {
            if (LightDiagram.Network.IsXGridChecked)
            {
                LightDiagram.Network.IsXGridChecked = false;
                LightDiagram.Network.XGridImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                LightDiagram.Network.IsXGridChecked = true;
                LightDiagram.Network.XGridImage = PATH_TO_CHECKED_IMAGE;
            }

            // Marks the X grid as changed after either an on or an off switch.
            LightDiagram.Network.IsXGridChanged = true;
        }

        /// <summary>
        /// Toggles the Y grid of the humidity diagram together with its icon.
        /// </summary>
        private void HandleHumidityGridYCommand()
        {
            if (HumidityDiagram.Network.IsYGridChecked)
            {
                HumidityDiagram.Network.IsYGridChecked = false;
                HumidityDiagram.Network.YGridImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                HumidityDiagram.Network.IsYGridChecked = true;
                HumidityDiagram.Network.YGridImage = PATH_TO_CHECKED_IMAGE;
            }

            // Marks the humidity Y grid as changed whichever way it flipped.
            HumidityDiagram.Network.IsYGridChanged = true;
        }

        /// <summary>
        /// Toggles the X grid of the humidity diagram together with its icon.
        /// </summary>
        private void HandleHumidityGridXCommand()
        {
            if (HumidityDiagram.Network.IsXGridChecked)
            {
                HumidityDiagram.Network.IsXGridChecked = false;
                HumidityDiagram.Network.XGridImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                HumidityDiagram.Network.IsXGridChecked = true;
                HumidityDiagram.Network.XGridImage = PATH_TO_CHECKED_IMAGE;
            }

            // Marks the humidity X grid as changed after every toggle.
            HumidityDiagram.Network.IsXGridChanged = true;
        }

        /// <summary>
        /// Toggles the Y grid of the fluid temperature diagram and swaps its icon.
        /// </summary>
        private void HandleFluidTemperatureGridYCommand()
        {
            if (FluidTemperatureDiagram.Network.IsYGridChecked)
            {
                FluidTemperatureDiagram.Network.IsYGridChecked = false;
                FluidTemperatureDiagram.Network.YGridImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                FluidTemperatureDiagram.Network.IsYGridChecked = true;
                FluidTemperatureDiagram.Network.YGridImage = PATH_TO_CHECKED_IMAGE;
            }

            // Marks the fluid temperature Y grid as changed.
            FluidTemperatureDiagram.Network.IsYGridChanged = true;
        }

        /// <summary>
        /// Toggles the X grid of the fluid temperature diagram and swaps its icon.
        /// </summary>
        private void HandleFluidTemperatureGridXCommand()
        {
            if (FluidTemperatureDiagram.Network.IsXGridChecked)
            {
                FluidTemperatureDiagram.Network.IsXGridChecked = false;
                FluidTemperatureDiagram.Network.XGridImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                FluidTemperatureDiagram.Network.IsXGridChecked = true;
                FluidTemperatureDiagram.Network.XGridImage = PATH_TO_CHECKED_IMAGE;
            }

            // Marks the fluid temperature X grid as changed.
            FluidTemperatureDiagram.Network.IsXGridChanged = true;
        }

        /// <summary>
        /// Toggles the Y grid of the air temperature diagram and swaps its icon.
        /// </summary>
        private void HandleAirTemperatureGridYCommand()
        {
            if (AirTemperatureDiagram.Network.IsYGridChecked)
            {
                AirTemperatureDiagram.Network.IsYGridChecked = false;
                AirTemperatureDiagram.Network.YGridImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                AirTemperatureDiagram.Network.IsYGridChecked = true;
                AirTemperatureDiagram.Network.YGridImage = PATH_TO_CHECKED_IMAGE;
            }

            // Marks the air temperature Y grid as changed.
            AirTemperatureDiagram.Network.IsYGridChanged = true;
        }

        /// <summary>
        /// Toggles the X grid of the air temperature diagram and swaps its icon.
        /// </summary>
        private void HandleAirTemperatureGridXCommand()
        {
            if (AirTemperatureDiagram.Network.IsXGridChecked)
            {
                AirTemperatureDiagram.Network.IsXGridChecked = false;
                AirTemperatureDiagram.Network.XGridImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                AirTemperatureDiagram.Network.IsXGridChecked = true;
                AirTemperatureDiagram.Network.XGridImage = PATH_TO_CHECKED_IMAGE;
            }

            // Marks the air temperature X grid as changed.
            AirTemperatureDiagram.Network.IsXGridChanged = true;
        }

        /// <summary>
        /// Gives the four sensor diagrams their unchecked icons at start-up. Only the icons are
        /// set; the IsXGridChecked and IsYGridChecked flags keep whatever value each Diagram starts
        /// with.
        /// </summary>
        private void SetTheGridImages()
        {
            AirTemperatureDiagram.Network.XGridImage = PATH_TO_UNCHECKED_IMAGE;
            AirTemperatureDiagram.Network.YGridImage = PATH_TO_UNCHECKED_IMAGE;

            HumidityDiagram.Network.XGridImage = PATH_TO_UNCHECKED_IMAGE;
            HumidityDiagram.Network.YGridImage = PATH_TO_UNCHECKED_IMAGE;

            FluidTemperatureDiagram.Network.XGridImage = PATH_TO_UNCHECKED_IMAGE;
            FluidTemperatureDiagram.Network.YGridImage = PATH_TO_UNCHECKED_IMAGE;

            LightDiagram.Network.XGridImage = PATH_TO_UNCHECKED_IMAGE;
            LightDiagram.Network.YGridImage = PATH_TO_UNCHECKED_IMAGE;
        }

        #endregion

        /// <summary>
        /// Only forwards to Catel's base initialization, since the constructor has already done all
        /// the set-up.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        /// <summary>
        /// Only forwards to the base close; settings are written by the range setters as values are
        /// accepted, not here.
        /// </summary>
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }
    }
}
