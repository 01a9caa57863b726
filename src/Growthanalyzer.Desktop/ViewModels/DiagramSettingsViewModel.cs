/*
 * Holds the checkbox states that choose which diagram lines are on, in five groups: air
 * temperature, humidity, fluid temperature, light and two exits. The constructor creates one Catel
 * command per checkbox, then loads line colors, line states and caption texts through
 * SettingsFileService. Each click handler flips a flag and swaps a checked or unchecked image on
 * the shared DiagramLines model. The four sensor groups also write the new state at once as "True"
 * or "False" under "DiagramSettings", while the exit groups keep theirs only in memory. Every
 * accepted click raises IsDiagramChanged and a per-group change flag on DiagramLines.
 */
using Catel.Data;
using Catel.MVVM;
using Growthanalyzer.Data.Models;
using Growthanalyzer.Desktop.Models;
using Growthanalyzer.Service;
using Growthanalyzer.Service.Settings;
using System.Threading.Tasks;
using System.Windows;

namespace Growthanalyzer.Desktop.ViewModels
{
    /// <summary>
    /// State lives in three places that the handlers keep in step by hand. The Full flags and their
    /// images sit on this class, the per-line flags and images sit on DiagramLines, and the
    /// sensor-line values are stored behind SettingsFileService. No handler reads the stored values
    /// back after construction, so the in-memory flags are what every later click branches on.
    /// </summary>
    public class DiagramSettingsViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// пути к файлам для картинок снаков чекбокса
        /// </summary>
        private const string PATH_TO_CHECKED_IMAGE = "./../Resources/Images/Icons/Settings/Checked Checkbox.png";

        /// <summary>
        /// Every image property this class assigns, on itself or on DiagramLines, gets one of these
        /// two relative paths. The Is*Checked flags carry the same on/off information, and the
        /// handlers branch on those flags, never on the image strings.
        /// </summary>
        private const string PATH_TO_UNCHECKED_IMAGE = "./../Resources/Images/Icons/Settings/Checkbox.png";

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Loading is eager and runs in a fixed order: commands, then exit checkboxes forced off,
        /// then colors, then stored line states, then captions. The steps that use DiagramLines and
        /// AllColors rely on the default-value factories registered for those properties having
        /// already created both instances; a null there would throw here. An exception from any
        /// settings read or from the color step escapes the constructor, so no instance is
        /// produced.
        /// </summary>
        public DiagramSettingsViewModel()
        {
            #region Initialize all commands

            // Each Command wraps a parameterless handler and has no can-execute check, so every
            // checkbox stays clickable. Where a click must be ignored, as for the exit sub-lines
            // while their block is off, the handler tests the state itself and returns without any
            // change.
            AirTemperatureAlarmMax = new Command(HandleAirTemperatureAlarmMaxCommand);
            AirTemperatureAlarmMin = new Command(HandleAirTemperatureAlarmMinCommand);
            AirTemperatureFull = new Command(HandleAirTemperatureFullCommand);
            AirTemperatureHysteresis = new Command(HandleAirTemperatureHysteresisCommand);
            AirTemperatureSetFan = new Command(HandleAirTemperatureSetFanCommand);
            AirTemperatureValue = new Command(HandleAirTemperatureValueCommand);
            
            HumidityAlarmMax = new Command(HandleHumidityAlarmMaxCommand);
            HumidityAlarmMin = new Command(HandleHumidityAlarmMinCommand);
            HumidityFull = new Command(HandleHumidityFullCommand);
            HumidityHysteresis = new Command(HandleHumidityHysteresisCommand);
            HumiditySetFan = new Command(HandleHumiditySetFanCommand);
            HumidityValue = new Command(HandleHumidityValueCommand);
            
            // Fluid temperature gets four commands rather than six: Value, AlarmMax, AlarmMin and
            // its Full block, with no hysteresis or fan line.
            FluidTemperatureAlarmMax = new Command(HandleFluidTemperatureAlarmMaxCommand);
            FluidTemperatureAlarmMin = new Command(HandleFluidTemperatureAlarmMinCommand);
            FluidTemperatureFull = new Command(HandleFluidTemperatureFullCommand);
            FluidTemperatureValue = new Command(HandleFluidTemperatureValueCommand);

            // Light has only three commands: Value, SwitchLevel and the Full block.
            LightFull = new Command(HandleLightFullCommand);
            LightSwitchLevel = new Command(HandleLightSwitchLevelCommand);
            LightValue = new Command(HandleLightValueCommand);

            // The two exit block commands cascade to three sub-lines each, as the sensor Full
            // commands do. Unlike those, they never call SettingsFileService.
            ExitOneDiagram = new Command(HandleExitOneDiagramCommand);
            ExitTwoDiagram = new Command(HandleExitTwoDiagramCommand);

            // IsExitOneFull and IsExitTwoFull start at the bool default false and are never read
            // from settings. The block images are set to match, so every new instance shows both
            // exits off, whatever was chosen before.
            ExitOneImage = PATH_TO_UNCHECKED_IMAGE;
            ExitTwoImage = PATH_TO_UNCHECKED_IMAGE;

            // Each exit has three sub-line commands. Their handlers act only while the matching
            // block flag is true.
            ExitOneValue = new Command(HandleExitOneValueCommand);
            ExitOneSet = new Command(HandleExitOneSetCommand);
            ExitOneHysteresis = new Command(HandleExitOneHysteresisCommand);

            ExitTwoValue = new Command(HandleExitTwoValueCommand);
            ExitTwoSet = new Command(HandleExitTwoSetCommand);
            ExitTwoHysteresis = new Command(HandleExitTwoHysteresisCommand);

            #endregion Initialize all commands

            #region The images has set on the setting blocks

            // The six exit sub-line images are forced to unchecked to match the blocks being off.
            // The matching Is*Checked flags on DiagramLines are not assigned here, so they keep
            // whatever DiagramLineInspector starts with until an exit block is first toggled.
            DiagramLines.ExitOneValueImage = PATH_TO_UNCHECKED_IMAGE;
            DiagramLines.ExitOneSetImage = PATH_TO_UNCHECKED_IMAGE;
            DiagramLines.ExitOneHysteresisImage = PATH_TO_UNCHECKED_IMAGE;

            DiagramLines.ExitTwoValueImage = PATH_TO_UNCHECKED_IMAGE;
            DiagramLines.ExitTwoSetImage = PATH_TO_UNCHECKED_IMAGE;
            DiagramLines.ExitTwoHysteresisImage = PATH_TO_UNCHECKED_IMAGE;

            #endregion The images has set on the setting blocks

            // Nothing below depends on the colors. This step can still throw if the stored day
            // color is too short (see SetColorOnSettingBlocks), which stops construction before
            // any checkbox state is loaded.
            SetColorOnSettingBlocks();

            // Restores the fifteen stored sensor line states and their images. It turns a group's
            // Full flag on when all of that group's lines are on, and it leaves the exit groups as
            // set above.
            SetDefaultImageOnSettingBlocks();

            #region The descriptions has set of the checkboxes

            // Captions share no state with the line flags, so their position here matters only in
            // that a throw in an earlier step prevents them from loading.
            ReadDescriptions();

            #endregion The descriptions has set of the checkboxes

        }

        #endregion Constructor

        /// <summary>
        /// Checkbox captions come from the "Descriptions" section through the two-argument read:
        /// here and again when the Description screen has changed them. This view model never
        /// writes them back.
        /// </summary>
        internal void ReadDescriptions()
        {
            // Seven independent two-argument reads from the "Descriptions" section, each assigned
            // straight to a registered property, so each changed caption raises its own
            // property-changed notification. The returned string is used as is, with no fallback
            // for a missing key. The "SetFan" key here is a caption key and is separate from the
            // "Set" key used for the matching color.
            ValueDescription = SettingsFileService.ReadDatabaseSetting("Descriptions", "Value");
            SetFanDescription = SettingsFileService.ReadDatabaseSetting("Descriptions", "SetFan");
            HysteresisDescription = SettingsFileService.ReadDatabaseSetting("Descriptions", "Hysteresis");
            AlarmMinDescription = SettingsFileService.ReadDatabaseSetting("Descriptions", "AlarmMin");
            AlarmMaxDescription = SettingsFileService.ReadDatabaseSetting("Descriptions", "AlarmMax");
            SwitchLevelDescription = SettingsFileService.ReadDatabaseSetting("Descriptions", "SwitchLevel");
            SetExitDescription = SettingsFileService.ReadDatabaseSetting("Descriptions", "SetExit");
        }

        #region Properties

        #region Descriptions

        /// <summary>
        /// описание для set выхода
        /// </summary>
        public string SetExitDescription
        {
            // This caption property and the six after it are plain Catel-backed strings. Within
            // this class they are written only by ReadDescriptions and carry no logic of their
            // own.
            get { return GetValue<string>(SetExitDescriptionProperty); }
            set { SetValue(SetExitDescriptionProperty, value); }
        }

        /// <summary>Register the SetExitDescriptionProperty property so it is known in the class.</summary>
        public static readonly PropertyData SetExitDescriptionProperty =
                     RegisterProperty("SetExitDescription", typeof(string));

        /// <summary>
        /// описание для value
        /// </summary>
        public string ValueDescription
        {
            get { return GetValue<string>(ValueDescriptionProperty); }
            set { SetValue(ValueDescriptionProperty, value); }
        }

        /// <summary>Register the ValueDescriptionProperty property so it is known in the class.</summary>
        public static readonly PropertyData ValueDescriptionProperty =
                     RegisterProperty("ValueDescription", typeof(string));

        /// <summary>
        /// описание для установленного вентилятора
        /// </summary>
        public string SetFanDescription
        {
            get { return GetValue<string>(SetFanDescriptionProperty); }
            set { SetValue(SetFanDescriptionProperty, value); }
        }

        /// <summary>Register the SetFanDescriptionProperty property so it is known in the class.</summary>
        public static readonly PropertyData SetFanDescriptionProperty =
                     RegisterProperty("SetFanDescription", typeof(string));

        /// <summary>
        /// описание для гистерезиса
        /// </summary>
        public string HysteresisDescription
        {
            get { return GetValue<string>(HysteresisDescriptionProperty); }
            set { SetValue(HysteresisDescriptionProperty, value); }
        }

        /// <summary>Register the HysteresisDescriptionProperty property so it is known in the class.</summary>
        public static readonly PropertyData HysteresisDescriptionProperty =
                     RegisterProperty("HysteresisDescription", typeof(string));

        /// <summary>
        /// описание для минимальной тревоги
        /// </summary>
        public string AlarmMinDescription
        {
            get { return GetValue<string>(AlarmMinDescriptionProperty); }
            set { SetValue(AlarmMinDescriptionProperty, value); }
        }

        /// <summary>Register the AlarmMinDescriptionProperty property so it is known in the class.</summary>
        public static readonly PropertyData AlarmMinDescriptionProperty =
                     RegisterProperty("AlarmMinDescription", typeof(string));

        /// <summary>
        /// описание для максимальной тревоги
        /// </summary>
        public string AlarmMaxDescription
        {
            get { return GetValue<string>(AlarmMaxDescriptionProperty); }
            set { SetValue(AlarmMaxDescriptionProperty, value); }
        }

        /// <summary>Register the AlarmMaxDescriptionProperty property so it is known in the class.</summary>
        public static readonly PropertyData AlarmMaxDescriptionProperty =
                     RegisterProperty("AlarmMaxDescription", typeof(string));

        /// <summary>
        /// описание для свтлового уровня
        /// </summary>
        public string SwitchLevelDescription
        {
            get { return GetValue<string>(SwitchLevelDescriptionProperty); }
            set { SetValue(SwitchLevelDescriptionProperty, value); }
        }

        /// <summary>Register the SwitchLevelDescriptionProperty property so it is known in the class.</summary>
        public static readonly PropertyData SwitchLevelDescriptionProperty =
                     RegisterProperty(nameof(SwitchLevelDescription), typeof(string));

        #endregion Descriptions

        /// <summary>
        /// Модель с информацией о линиях, которые нужно скрыть/показать
        /// </summary>
        public DiagramLineInspector DiagramLines
        {
            // The shared line-state model. For each diagram line it holds an Is*Checked flag and
            // an *Image path, plus one Is*Changed flag per group that the handlers raise. The
            // registered factory creates an instance for each view model, and the constructor and
            // every handler use it directly. Replacing it through this setter after construction
            // would drop the loaded state, and nothing re-reads settings into the new instance.
            get { return GetValue<DiagramLineInspector>(DiagramLinesProperty); }
            set { SetValue(DiagramLinesProperty, value); }
        }

        /// <summary>Register the DiagramLinesProperty property so it is known in the class.</summary>
        public static readonly PropertyData DiagramLinesProperty =
                     RegisterProperty("DiagramLines", typeof(DiagramLineInspector), () => new DiagramLineInspector());

        /// <summary>
        /// Line colors are read once in the constructor from the "Colors" section. The four exit
        /// color entries are not read separately; they are copied from the shared Set and
        /// Hysteresis colors. ReverseColor is derived from Day.
        /// </summary>
        public Colors AllColors
        {
            get { return GetValue<Colors>(AllColorsProperty); }
            set { SetValue(AllColorsProperty, value); }
        }

        /// <summary>Register the AllColorsProperty property so it is known in the class.</summary>
        public static readonly PropertyData AllColorsProperty =
                     RegisterProperty("AllColors", typeof(Colors), () => new Colors());

        /// <summary>
        /// показывать ли все блоки температуры воздуха
        /// </summary>
        public bool IsAirTemperatureFull
        {
            get { return GetValue<bool>(IsAirTemperatureFullProperty); }
            set
            {
                // Assigning this flag first writes the five air temperature Is*Checked flags on
                // DiagramLines to the same value, then stores the flag itself. The cascade runs
                // even when the value does not change. It updates no image and no stored setting,
                // so callers such as HandleAirTemperatureFullCommand must set those themselves.
                if (value)
                {
                    DiagramLines.IsAirTemperatureAlarmMaxChecked = true;
                    DiagramLines.IsAirTemperatureAlarmMinChecked = true;
                    DiagramLines.IsAirTemperatureHysteresisChecked = true;
                    DiagramLines.IsAirTemperatureSetFanChecked = true;
                    DiagramLines.IsAirTemperatureValueChecked = true;
                }
                else
                {
                    DiagramLines.IsAirTemperatureAlarmMaxChecked = false;
                    DiagramLines.IsAirTemperatureAlarmMinChecked = false;
                    DiagramLines.IsAirTemperatureHysteresisChecked = false;
                    DiagramLines.IsAirTemperatureSetFanChecked = false;
                    DiagramLines.IsAirTemperatureValueChecked = false;
                }

                // Stored after the children, so the child flags already match when this property
                // raises its change notification.
                SetValue(IsAirTemperatureFullProperty, value);
            }
        }

        /// <summary>Register the IsAirTemperatureFullProperty property so it is known in the class.</summary>
        public static readonly PropertyData IsAirTemperatureFullProperty =
                     RegisterProperty("IsAirTemperatureFull", typeof(bool));

        /// <summary>
        /// картинка для блока температуры воздуха (full)
        /// </summary>
        public string AirTemperatureFullImage
        {
            get { return GetValue<string>(AirTemperatureFullImageProperty); }
            set { SetValue(AirTemperatureFullImageProperty, value); }
        }

        /// <summary>Register the AirTemperatureFullImageProperty property so it is known in the class.</summary>
        public static readonly PropertyData AirTemperatureFullImageProperty =
                     RegisterProperty("AirTemperatureFullImage", typeof(string));

        /// <summary>
        /// показывать ли на diagram все линии влажности
        /// </summary>
        public bool IsHumidityFull
        {
            get { return GetValue<bool>(IsHumidityFullProperty); }
            set
            {
                // Same cascade as IsAirTemperatureFull, over the five humidity flags. Images and
                // stored values are left to the caller.
                if (value)
                {
                    DiagramLines.IsHumidityAlarmMaxChecked = true;
                    DiagramLines.IsHumidityAlarmMinChecked = true;
                    DiagramLines.IsHumidityHysteresisChecked = true;
                    DiagramLines.IsHumiditySetFanChecked = true;
                    DiagramLines.IsHumidityValueChecked = true;
                }
                else
                {
                    DiagramLines.IsHumidityAlarmMaxChecked = false;
                    DiagramLines.IsHumidityAlarmMinChecked = false;
                    DiagramLines.IsHumidityHysteresisChecked = false;
                    DiagramLines.IsHumiditySetFanChecked = false;
                    DiagramLines.IsHumidityValueChecked = false;
                }

                SetValue(IsHumidityFullProperty, value);
            }
        }

        /// <summary>Register the IsHumidityFullProperty property so it is known in the class.</summary>
        public static readonly PropertyData IsHumidityFullProperty =
                     RegisterProperty("IsHumidityFull", typeof(bool));

        /// <summary>
        /// Картинка для блока full humidity
        /// </summary>
        public string HumidityFullImage
        {
            get { return GetValue<string>(HumidityFullImageProperty); }
            set { SetValue(HumidityFullImageProperty, value); }
        }

        /// <summary>Register the HumidityFullImageProperty property so it is known in the class.</summary>
        public static readonly PropertyData HumidityFullImageProperty =
                     RegisterProperty("HumidityFullImage", typeof(string));

        /// <summary>
        /// показывать ли на diagram все параметры температуры жидкости
        /// </summary>
        public bool IsFluidTemperatureFull
        {
            get { return GetValue<bool>(IsFluidTemperatureFullProperty); }
            set
            {
                // Cascades to only three fluid temperature flags: Value, AlarmMax and AlarmMin.
                // This group has no hysteresis or SetFan flag here.
                if (value)
                {
                    DiagramLines.IsFluidTemperatureAlarmMaxChecked = true;
                    DiagramLines.IsFluidTemperatureAlarmMinChecked = true;
                    DiagramLines.IsFluidTemperatureValueChecked = true;
                }
                else
                {
                    DiagramLines.IsFluidTemperatureAlarmMaxChecked = false;
                    DiagramLines.IsFluidTemperatureAlarmMinChecked = false;
                    DiagramLines.IsFluidTemperatureValueChecked = false;
                }

                SetValue(IsFluidTemperatureFullProperty, value);
            }
        }

        /// <summary>Register the IsFluidTemperatureFullProperty property so it is known in the class.</summary>
        public static readonly PropertyData IsFluidTemperatureFullProperty =
                     RegisterProperty(nameof(IsFluidTemperatureFull), typeof(bool));

        /// <summary>
        /// Картинка для FluidTemperatureFull блока
        /// </summary>
        public string FluidTemperatureImage
        {
            get { return GetValue<string>(FluidTemperatureImageProperty); }
            set { SetValue(FluidTemperatureImageProperty, value); }
        }

        /// <summary>Register the FluidTemperatureImageProperty property so it is known in the class.</summary>
        public static readonly PropertyData FluidTemperatureImageProperty =
                     RegisterProperty(nameof(FluidTemperatureImage), typeof(string));

        /// <summary>
        /// показывать ли все блоки света
        /// </summary>
        public bool IsLightFull
        {
            get { return GetValue<bool>(IsLightFullProperty); }
            set
            {
                // Cascades to the two light flags, Value and SwitchLevel, with the same limits: no
                // images and no stored values.
                if (value)
                {
                    DiagramLines.IsLightValueChecked = true;
                    DiagramLines.IsSwitchLevelChecked = true;
                }
                else
                {
                    DiagramLines.IsLightValueChecked = false;
                    DiagramLines.IsSwitchLevelChecked = false;
                }

                SetValue(IsLightFullProperty, value);
            }
        }

        /// <summary>Register the IsLightFullProperty property so it is known in the class.</summary>
        public static readonly PropertyData IsLightFullProperty =
                     RegisterProperty("IsLightFull", typeof(bool));

        /// <summary>
        /// картинка для блока света
        /// </summary>
        public string LightFullImage
        {
            get { return GetValue<string>(LightFullImageProperty); }
            set { SetValue(LightFullImageProperty, value); }
        }

        /// <summary>Register the LightFullImageProperty property so it is known in the class.</summary>
        public static readonly PropertyData LightFullImageProperty =
                     RegisterProperty("LightFullImage", typeof(string));

        /// <summary>
        /// показывать ли блок выхода 1 в диаграмме
        /// </summary>
        public bool IsExitOneFull
        {
            // Unlike the four sensor Full flags, this setter has no cascade;
            // HandleExitOneDiagramCommand does the cascade by hand. The flag is never stored, and
            // the three exit-one sub-line handlers use it as a gate: while it is false, their
            // clicks are ignored.
            get { return GetValue<bool>(IsExitOneFullProperty); }
            set { SetValue(IsExitOneFullProperty, value); }
        }

        /// <summary>Register the IsExitOneFullProperty property so it is known in the class.</summary>
        public static readonly PropertyData IsExitOneFullProperty =
                     RegisterProperty("IsExitOneFull", typeof(bool));

        /// <summary>
        /// картинка chekcbox для блока выхода 1
        /// </summary>
        public string ExitOneImage
        {
            get { return GetValue<string>(ExitOneImageProperty); }
            set { SetValue(ExitOneImageProperty, value); }
        }

        /// <summary>Register the ExitOneImageProperty property so it is known in the class.</summary>
        public static readonly PropertyData ExitOneImageProperty =
                     RegisterProperty("ExitOneImage", typeof(string));

        /// <summary>
        /// показывать ли блок выхода 2 в диаграмме
        /// </summary>
        public bool IsExitTwoFull
        {
            // Same role for exit two: no cascade in the setter, not stored, and gating the three
            // exit-two sub-line handlers.
            get { return GetValue<bool>(IsExitTwoFullProperty); }
            set { SetValue(IsExitTwoFullProperty, value); }
        }

        /// <summary>Register the IsExitTwoFullProperty property so it is known in the class.</summary>
        public static readonly PropertyData IsExitTwoFullProperty =
                     RegisterProperty("IsExitTwoFull", typeof(bool));

        /// <summary>
        /// картинка chekcbox для блока выхода 2
        /// </summary>
        public string ExitTwoImage
        {
            get { return GetValue<string>(ExitTwoImageProperty); }
            set { SetValue(ExitTwoImageProperty, value); }
        }

        /// <summary>Register the ExitTwoImageProperty property so it is known in the class.</summary>
        public static readonly PropertyData ExitTwoImageProperty =
                     RegisterProperty("ExitTwoImage", typeof(string));

        /// <summary>
        /// Были ли изменены настройки диаграммы
        /// </summary>
        public bool IsDiagramChanged
        {
            // Set to true by every handler that accepts a click and never set back to false in
            // this class. It therefore means "something was clicked since construction", not
            // "differs from the stored state": switching a line on and off again still leaves it
            // true.
            get { return GetValue<bool>(IsDiagramChangedProperty); }
            set { SetValue(IsDiagramChangedProperty, value); }
        }

        /// <summary>Register the IsDiagramChangedProperty property so it is known in the class.</summary>
        public static readonly PropertyData IsDiagramChangedProperty =
                     RegisterProperty("IsDiagramChanged", typeof(bool));

        #endregion Properties

        #region Commands

        /// <summary>
        /// показывать ли все блоки температуры воздуха
        /// </summary>
        public Command AirTemperatureFull { get; private set; }

        /// <summary>
        /// показывать ли линию значение температуры воздуха
        /// </summary>
        public Command AirTemperatureValue { get; private set; }

        /// <summary>
        /// показывать ли линию значение SET температуры воздуха
        /// </summary>
        public Command AirTemperatureSetFan { get; private set; }

        /// <summary>
        /// показывать ли линию значение hysteresis температуры воздуха
        /// </summary>
        public Command AirTemperatureHysteresis { get; private set; }

        /// <summary>
        /// показывать ли линию значения AlarmMin температуры воздуха
        /// </summary>
        public Command AirTemperatureAlarmMin { get; private set; }

        /// <summary>
        /// показывать ли линию значения AlarmMax температуры воздуха
        /// </summary>
        public Command AirTemperatureAlarmMax { get; private set; }

        #region Humidity

        /// <summary>
        /// Показывать ли все блоки humidity
        /// </summary>
        public Command HumidityFull { get; private set; }

        /// <summary>
        /// показывать ли линию значения humidity
        /// </summary>
        public Command HumidityValue { get; private set; }

        /// <summary>
        /// показывать ли линию SetFan humidity
        /// </summary>
        public Command HumiditySetFan { get; private set; }

        /// <summary>
        /// показывать ли линию hysteresis humidity
        /// </summary>
        public Command HumidityHysteresis { get; private set; }

        /// <summary>
        /// показывать ли линии minimum humidity
        /// </summary>
        public Command HumidityAlarmMin { get; private set; }

        /// <summary>
        /// показывать ли линии максимальной влажности
        /// </summary>
        public Command HumidityAlarmMax { get; private set; }

        #endregion Humidity

        #region Fluid Temperature

        /// <summary>
        /// показывать ли все параметры температуры жидкости
        /// </summary>
        public Command FluidTemperatureFull { get; private set; }

        /// <summary>
        /// показывать ли линию температуры
        /// </summary>
        public Command FluidTemperatureValue { get; private set; }

        /// <summary>
        /// Показывать ли линии минимума температуры жидкости
        /// </summary>
        public Command FluidTemperatureAlarmMin { get; private set; }

        /// <summary>
        /// Показывать ли линия максимума температуры жидкости
        /// </summary>
        public Command FluidTemperatureAlarmMax { get; private set; }

        #endregion Fluid Temperature

        #region Light

        /// <summary>
        /// показывать ли блок Light
        /// </summary>
        public Command LightFull { get; private set; }

        /// <summary>
        /// показывать ли линию value у блок LightFull
        /// </summary>
        public Command LightValue { get; private set; }

        /// <summary>
        /// Показывать ли линия интенсивности света по времени в течение дня
        /// </summary>
        public Command LightSwitchLevel { get; private set; }

        #endregion Light

        #region Exits

        /// <summary>
        /// пояазать ли блок выхода 1
        /// </summary>
        public Command ExitOneDiagram { get; private set; }

        /// <summary>
        /// пояазать ли блок выхода 2
        /// </summary>
        public Command ExitTwoDiagram { get; private set; }

        /// <summary>
        /// показать ли блок Value выхода 1
        /// </summary>
        public Command ExitOneValue { get; private set; }

        /// <summary>
        /// пояазать ли блок SET выхода 1
        /// </summary>
        public Command ExitOneSet { get; private set; }

        /// <summary>
        /// пояазать ли блок hysteresis выхода 1
        /// </summary>
        public Command ExitOneHysteresis { get; private set; }

        /// <summary>
        /// показать ли блок value выхода 2
        /// </summary>
        public Command ExitTwoValue { get; private set; }

        /// <summary>
        /// показать ли блок SET выхода 2
        /// </summary>
        public Command ExitTwoSet { get; private set; }

        /// <summary>
        /// Пояазать ли блок hysteresis выхода 2
        /// </summary>
        public Command ExitTwoHysteresis { get; private set; }

        /// <summary>
        /// обрабатывает нажатие на checkBox exit 2 diagram
        /// </summary>
        private void HandleExitTwoDiagramCommand()
        {
            // Toggles the whole exit-two block from IsExitTwoFull alone. Turning it on checks all
            // three sub-lines, and turning it off clears all three, overwriting any choices made
            // one by one in between. Example: the block is on and Set was unchecked by hand. One
            // click here clears Value, Set and Hysteresis, and the next click checks all three
            // again. Nothing is written to settings.
            if (IsExitTwoFull)
            {
                // The block flag and its image change together, so the image always matches the
                // gate that the sub-line handlers test.
                IsExitTwoFull = false;
                ExitTwoImage = PATH_TO_UNCHECKED_IMAGE;

                DiagramLines.IsExitTwoValueChecked = false;
                DiagramLines.IsExitTwoSetChecked = false;
                DiagramLines.IsExitTwoHysteresisChecked = false;

                DiagramLines.ExitTwoValueImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.ExitTwoSetImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.ExitTwoHysteresisImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                IsExitTwoFull = true;
                ExitTwoImage = PATH_TO_CHECKED_IMAGE;

                DiagramLines.IsExitTwoValueChecked = true;
                DiagramLines.IsExitTwoSetChecked = true;
                DiagramLines.IsExitTwoHysteresisChecked = true;

                DiagramLines.ExitTwoValueImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.ExitTwoSetImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.ExitTwoHysteresisImage = PATH_TO_CHECKED_IMAGE;
            }

            // Both branches end here, so every block click marks the diagram and exit two as
            // changed.
            IsDiagramChanged = true;
            DiagramLines.IsExitTwoChanged = true;
        }

        /// <summary>
        /// обрабатывает нажатие на checkBox exit2 - hysteresis
        /// </summary>
        private void HandleExitTwoHysteresisCommand()
        {
            // Gate: while the exit-two block is off, the click is dropped entirely, with no toggle
            // and no change flags. While the block is on, this sub-line flips independently of the
            // other two. Unchecking all three still leaves IsExitTwoFull true.
            if (IsExitTwoFull)
            {
                if (DiagramLines.IsExitTwoHysteresisChecked)
                {
                    DiagramLines.IsExitTwoHysteresisChecked = false;
                    DiagramLines.ExitTwoHysteresisImage = PATH_TO_UNCHECKED_IMAGE;
                }
                else
                {
                    DiagramLines.IsExitTwoHysteresisChecked = true;
                    DiagramLines.ExitTwoHysteresisImage = PATH_TO_CHECKED_IMAGE;
                }

                IsDiagramChanged = true;
                DiagramLines.IsExitTwoChanged = true;
            }
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Exit2 SET выход in the diagram
        /// </summary>
        private void HandleExitTwoSetCommand()
        {
            // Same gated toggle as the hysteresis handler, for the exit-two Set sub-line.
            if (IsExitTwoFull)
            {
                if (DiagramLines.IsExitTwoSetChecked)
                {
                    DiagramLines.IsExitTwoSetChecked = false;
                    DiagramLines.ExitTwoSetImage = PATH_TO_UNCHECKED_IMAGE;
                }
                else
                {
                    DiagramLines.IsExitTwoSetChecked = true;
                    DiagramLines.ExitTwoSetImage = PATH_TO_CHECKED_IMAGE;
                }

                IsDiagramChanged = true;
                DiagramLines.IsExitTwoChanged = true;
            }
        }

        /// <summary>
        /// обрабатывает нажатие на checkbox Exit 2 - value
        /// </summary>
        private void HandleExitTwoValueCommand()
        {
            // Same gated toggle for the exit-two Value sub-line. Flag and image are always written
            // as a pair.
            if (IsExitTwoFull)
            {
                if (DiagramLines.IsExitTwoValueChecked)
                {
                    DiagramLines.IsExitTwoValueChecked = false;
                    DiagramLines.ExitTwoValueImage = PATH_TO_UNCHECKED_IMAGE;
                }
                else
                {
                    DiagramLines.IsExitTwoValueChecked = true;
                    DiagramLines.ExitTwoValueImage = PATH_TO_CHECKED_IMAGE;
                }

                IsDiagramChanged = true;
                DiagramLines.IsExitTwoChanged = true;
            }
        }

        /// <summary>
        /// Обрабатывает нажатие на CheckBox Exit 1 Diagram
        /// </summary>
        private void HandleExitOneDiagramCommand()
        {
            // Mirror of HandleExitTwoDiagramCommand for exit one, writing each sub-line's flag and
            // image side by side. Again nothing is stored, so the choice lasts only as long as
            // this instance.
            if (IsExitOneFull)
            {
                IsExitOneFull = false;
                ExitOneImage = PATH_TO_UNCHECKED_IMAGE;

                DiagramLines.IsExitOneValueCheched = false;
                DiagramLines.ExitOneValueImage = PATH_TO_UNCHECKED_IMAGE;

                DiagramLines.IsExitOneSetChecked = false;
                DiagramLines.ExitOneSetImage = PATH_TO_UNCHECKED_IMAGE;

                DiagramLines.IsExitOneHysteresisChecked = false;
                DiagramLines.ExitOneHysteresisImage = PATH_TO_UNCHECKED_IMAGE;
            }
            else
            {
                IsExitOneFull = true;
                ExitOneImage = PATH_TO_CHECKED_IMAGE;

                DiagramLines.IsExitOneValueCheched = true;
                DiagramLines.ExitOneValueImage = PATH_TO_CHECKED_IMAGE;

                DiagramLines.IsExitOneSetChecked = true;
                DiagramLines.ExitOneSetImage = PATH_TO_CHECKED_IMAGE;

                DiagramLines.IsExitOneHysteresisChecked = true;
                DiagramLines.ExitOneHysteresisImage = PATH_TO_CHECKED_IMAGE;

            }

            // Marks exit one, not exit two, as changed; each exit has its own change flag on
            // DiagramLines.
            IsDiagramChanged = true;
            DiagramLines.IsExitOneChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на chechbox Exit 1 -hysteresis
        /// </summary>
        private void HandleExitOneHysteresisCommand()
        {
            // Ignored unless IsExitOneFull is true. Example: right after construction the block is
            // off, so clicking Hysteresis does nothing. After one click on the exit-one block, all
            // three sub-lines are checked; a click here then unchecks Hysteresis and raises both
            // change flags.
            if (IsExitOneFull)
            {
                if (DiagramLines.IsExitOneHysteresisChecked)
                {
                    DiagramLines.IsExitOneHysteresisChecked = false;
                    DiagramLines.ExitOneHysteresisImage = PATH_TO_UNCHECKED_IMAGE;
                }
                else
                {
                    DiagramLines.IsExitOneHysteresisChecked = true;
                    DiagramLines.ExitOneHysteresisImage = PATH_TO_CHECKED_IMAGE;
                }

                IsDiagramChanged = true;
                DiagramLines.IsExitOneChanged = true;
            }
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Exit 1 - Set
        /// </summary>
        private void HandleExitOneSetCommand()
        {
            // Gated toggle for the exit-one Set sub-line, following the same rules as the
            // hysteresis handler.
            if (IsExitOneFull)
            {
                if (DiagramLines.IsExitOneSetChecked)
                {
                    DiagramLines.IsExitOneSetChecked = false;
                    DiagramLines.ExitOneSetImage = PATH_TO_UNCHECKED_IMAGE;
                }
                else
                {
                    DiagramLines.IsExitOneSetChecked = true;
                    DiagramLines.ExitOneSetImage = PATH_TO_CHECKED_IMAGE;
                }

                IsDiagramChanged = true;
                DiagramLines.IsExitOneChanged = true;
            }
        }

        /// <summary>
        /// обрабатывает нажатие на checkBox exit 1 - value
        /// </summary>
        private void HandleExitOneValueCommand()
        {
            // Gated toggle for the exit-one Value sub-line, following the same rules.
            if (IsExitOneFull)
            {
                if (DiagramLines.IsExitOneValueCheched)
                {
                    DiagramLines.IsExitOneValueCheched = false;
                    DiagramLines.ExitOneValueImage = PATH_TO_UNCHECKED_IMAGE;
                }
                else
                {
                    DiagramLines.IsExitOneValueCheched = true;
                    DiagramLines.ExitOneValueImage = PATH_TO_CHECKED_IMAGE;
                }

                IsDiagramChanged = true;
                DiagramLines.IsExitOneChanged = true;
            }
        }

        #endregion Exits

        #region Light

        /// <summary>
        /// Обрабтывает нажатие на checkox Light - Value
        /// </summary>
        private void HandleLightValueCommand()
        {
            // Ungated toggle: a sensor sub-line can be flipped whatever its Full flag says. Each
            // branch flips the flag, swaps the image and writes the new state at once to the
            // "DiagramSettings" section under group "Light" and key "Value". SetDefaultLightImages
            // reads it back on the next construction. IsLightFull and LightFullImage are left as
            // they are.
            if (DiagramLines.IsLightValueChecked)
            {
                DiagramLines.IsLightValueChecked = false;
                DiagramLines.LightValueImage = PATH_TO_UNCHECKED_IMAGE;

                // false.ToString() gives "False" and true.ToString() gives "True". The loaders
                // compare against true.ToString(), so these exact strings are what round-trip.
                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "Light",
                    "Value",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsLightValueChecked = true;
                DiagramLines.LightValueImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "Light",
                    "Value",
                    true.ToString());
            }

            // The change flags are raised after the write. If ChangeDatabaseSetting throws, the
            // flag and image above have already flipped, but neither change flag is raised.
            IsDiagramChanged = true;
            DiagramLines.IsLightChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox SwitchLevel в блоке Light
        /// </summary>
        private void HandleLightSwitchLevelCommand()
        {
            // Same ungated, stored toggle for the light SwitchLevel line, kept under key
            // "SwitchLevel" in the "Light" group.
            if (DiagramLines.IsSwitchLevelChecked)
            {
                DiagramLines.IsSwitchLevelChecked = false;
                DiagramLines.SwitchLevelImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "Light",
                    "SwitchLevel",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsSwitchLevelChecked = true;
                DiagramLines.SwitchLevelImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "Light",
                    "SwitchLevel",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsLightChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox LightFull (весь блок light) in diagram
        /// </summary>
        private void HandleLightFullCommand()
        {
            // The direction comes from IsLightFull, not from the two sub-lines: if IsLightFull is
            // off, both lines are checked even when one already was. Assigning IsLightFull first
            // already sets both line flags through its setter, so the flag writes that follow
            // repeat that. What they add is the images and the two ChangeDatabaseSetting calls,
            // SwitchLevel before Value.
            if (IsLightFull)
            {
                IsLightFull = false;
                LightFullImage = PATH_TO_UNCHECKED_IMAGE;

                DiagramLines.IsSwitchLevelChecked = false;
                DiagramLines.SwitchLevelImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                   "DiagramSettings",
                   "Light",
                   "SwitchLevel",
                   false.ToString());

                DiagramLines.IsLightValueChecked = false;
                DiagramLines.LightValueImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                   "DiagramSettings",
                   "Light",
                   "Value",
                   false.ToString());
            }
            else
            {
                IsLightFull = true;
                LightFullImage = PATH_TO_CHECKED_IMAGE;

                DiagramLines.IsSwitchLevelChecked = true;
                DiagramLines.SwitchLevelImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                   "DiagramSettings",
                   "Light",
                   "SwitchLevel",
                   true.ToString());

                DiagramLines.IsLightValueChecked = true;
                DiagramLines.LightValueImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                   "DiagramSettings",
                   "Light",
                   "Value",
                   true.ToString());
            }

            // Both branches raise the diagram and light change flags.
            IsDiagramChanged = true;
            DiagramLines.IsLightChanged = true;
        }

        #endregion Light

        #region Fluid Temperature

        /// <summary>
        /// Обрабатывает нажатие на checkBox Value (Fluid Temperature) in the diagram
        /// </summary>
        private void HandleFluidTemperatureValueCommand()
        {
            // Stored toggle for the fluid temperature Value line under group "FluidTemperature";
            // it does not depend on IsFluidTemperatureFull.
            if (DiagramLines.IsFluidTemperatureValueChecked)
            {
                DiagramLines.IsFluidTemperatureValueChecked = false;
                DiagramLines.FluidTemperatureValueImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "FluidTemperature",
                    "Value",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsFluidTemperatureValueChecked = true;
                DiagramLines.FluidTemperatureValueImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "FluidTemperature",
                    "Value",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsFluidTemperatureChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Fluid Temperature View in the diagram 
        /// </summary>
        private void HandleFluidTemperatureFullCommand()
        {
            // Toggles all three fluid temperature lines from the state of IsFluidTemperatureFull,
            // writing three settings per click: Value, AlarmMax, AlarmMin. The Full state itself
            // is not stored; on load it is rebuilt from the three line values.
            if (IsFluidTemperatureFull)
            {
                // This assignment already clears the three line flags through the property setter.
                // The explicit flag writes below repeat that beside each line's image and stored
                // value, which the setter does not update.
                IsFluidTemperatureFull = false;
                FluidTemperatureImage = PATH_TO_UNCHECKED_IMAGE;

                DiagramLines.IsFluidTemperatureValueChecked = false;
                DiagramLines.FluidTemperatureValueImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "Value",
                    false.ToString());

                DiagramLines.IsFluidTemperatureAlarmMaxChecked = false;
                DiagramLines.FluidTemperatureAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "AlarmMax",
                    false.ToString());

                DiagramLines.IsFluidTemperatureAlarmMinChecked = false;
                DiagramLines.FluidTemperatureAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "AlarmMin",
                    false.ToString());
            }
            else
            {
                IsFluidTemperatureFull = true;
                FluidTemperatureImage = PATH_TO_CHECKED_IMAGE;

                DiagramLines.IsFluidTemperatureValueChecked = true;
                DiagramLines.FluidTemperatureValueImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "Value",
                    true.ToString());

                DiagramLines.IsFluidTemperatureAlarmMaxChecked = true;
                DiagramLines.FluidTemperatureAlarmMaxImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "AlarmMax",
                    true.ToString());

                DiagramLines.IsFluidTemperatureAlarmMinChecked = true;
                DiagramLines.FluidTemperatureAlarmMinImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "AlarmMin",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsFluidTemperatureChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Fluid Temperature AlarmMin in the diagram
        /// </summary>
        private void HandleFluidTemperatureAlarmMinCommand()
        {
            // Stored toggle for the fluid AlarmMin line. Like every sensor sub-line handler, it
            // writes exactly one setting per click.
            if (DiagramLines.IsFluidTemperatureAlarmMinChecked)
            {
                DiagramLines.IsFluidTemperatureAlarmMinChecked = false;
                DiagramLines.FluidTemperatureAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "AlarmMin",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsFluidTemperatureAlarmMinChecked = true;
                DiagramLines.FluidTemperatureAlarmMinImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "AlarmMin",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsFluidTemperatureChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Fluid Temperature AlarmMax in the diagram
        /// </summary>
        private void HandleFluidTemperatureAlarmMaxCommand()
        {
            // Stored toggle for the fluid AlarmMax line, mirroring the AlarmMin handler.
            if (DiagramLines.IsFluidTemperatureAlarmMaxChecked)
            {
                DiagramLines.IsFluidTemperatureAlarmMaxChecked = false;
                DiagramLines.FluidTemperatureAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "AlarmMax",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsFluidTemperatureAlarmMaxChecked = true;
                DiagramLines.FluidTemperatureAlarmMaxImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting(
                    "DiagramSettings",
                    "FluidTemperature",
                    "AlarmMax",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsFluidTemperatureChanged = true;
        }
        #endregion Fluid Temperature

        #region Humidity

        /// <summary>
        /// обрабатывает нажатие на checkbox Humidity Value
        /// </summary>
        private void HandleHumidityValueCommand()
        {
            // Stored toggle for the humidity Value line under group "Humidity". The group and key
            // strings written here are the ones SetDefaultHumidityImages reads, so they must stay
            // identical for the choice to reload.
            if (DiagramLines.IsHumidityValueChecked)
            {
                DiagramLines.IsHumidityValueChecked = false;
                DiagramLines.HumidityValueImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "Value",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsHumidityValueChecked = true;
                DiagramLines.HumidityValueImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "Value",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsHumidityChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Humidity SetFan
        /// </summary>
        private void HandleHumiditySetFanCommand()
        {
            // Stored toggle for the humidity SetFan line, key "SetFan".
            if (DiagramLines.IsHumiditySetFanChecked)
            {
                DiagramLines.IsHumiditySetFanChecked = false;
                DiagramLines.HumiditySetFanImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "SetFan",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsHumiditySetFanChecked = true;
                DiagramLines.HumiditySetFanImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "SetFan",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsHumidityChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Humidity Hysteresis
        /// </summary>
        private void HandleHumidityHysteresisCommand()
        {
            // Stored toggle for the humidity Hysteresis line.
            if (DiagramLines.IsHumidityHysteresisChecked)
            {
                DiagramLines.IsHumidityHysteresisChecked = false;
                DiagramLines.HumidityHysteresisImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "Hysteresis",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsHumidityHysteresisChecked = true;
                DiagramLines.HumidityHysteresisImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "Hysteresis",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsHumidityChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Humidity HumidityFull в the diagram
        /// </summary>
        private void HandleHumidityFullCommand()
        {
            // Toggles all five humidity lines from IsHumidityFull, with five writes per click in
            // the order AlarmMax, AlarmMin, Hysteresis, SetFan, Value. Example: four lines were
            // stored as "True" and Hysteresis as "False", so IsHumidityFull stayed false at load.
            // One click here takes the else branch and sets and stores all five as "True"; the
            // next click stores all five as "False".
            if (IsHumidityFull)
            {
                // The setter cascade clears the five flags. The lines below add the images and the
                // stored values.
                IsHumidityFull = false;
                HumidityFullImage = PATH_TO_UNCHECKED_IMAGE;

                DiagramLines.IsHumidityAlarmMaxChecked = false;
                DiagramLines.HumidityAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "AlarmMax",
                    false.ToString());

                DiagramLines.IsHumidityAlarmMinChecked = false;
                DiagramLines.HumidityAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "AlarmMin",
                    false.ToString());

                DiagramLines.IsHumidityHysteresisChecked = false;
                DiagramLines.HumidityHysteresisImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "Hysteresis",
                    false.ToString());

                DiagramLines.IsHumiditySetFanChecked = false;
                DiagramLines.HumiditySetFanImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "SetFan",
                    false.ToString());

                DiagramLines.IsHumidityValueChecked = false;
                DiagramLines.HumidityValueImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "Value",
                    false.ToString());
            }
            else
            {
                IsHumidityFull = true;
                HumidityFullImage = PATH_TO_CHECKED_IMAGE;

                DiagramLines.IsHumidityAlarmMaxChecked = true;
                DiagramLines.HumidityAlarmMaxImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "AlarmMax",
                    true.ToString());

                DiagramLines.IsHumidityAlarmMinChecked = true;
                DiagramLines.HumidityAlarmMinImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "AlarmMin",
                    true.ToString());

                DiagramLines.IsHumidityHysteresisChecked = true;
                DiagramLines.HumidityHysteresisImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "Hysteresis",
                    true.ToString());

                DiagramLines.IsHumiditySetFanChecked = true;
                DiagramLines.HumiditySetFanImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "SetFan",
                    true.ToString());

                DiagramLines.IsHumidityValueChecked = true;
                DiagramLines.HumidityValueImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "Value",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsHumidityChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Humidity AlarmMin in the diagram
        /// </summary>
        private void HandleHumidityAlarmMinCommand()
        {
            // Stored toggle for the humidity AlarmMin line.
            if (DiagramLines.IsHumidityAlarmMinChecked)
            {
                DiagramLines.IsHumidityAlarmMinChecked = false;
                DiagramLines.HumidityAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "AlarmMin",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsHumidityAlarmMinChecked = true;
                DiagramLines.HumidityAlarmMinImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "AlarmMin",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsHumidityChanged = true;
        }

        /// <summary>
        /// Обрабатывает нажатие на checkbox Humidity AlarmMax
        /// </summary>
        private void HandleHumidityAlarmMaxCommand()
        {
            // Stored toggle for the humidity AlarmMax line.
            if (DiagramLines.IsHumidityAlarmMaxChecked)
            {
                DiagramLines.IsHumidityAlarmMaxChecked = false;
                DiagramLines.HumidityAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "AlarmMax",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsHumidityAlarmMaxChecked = true;
                DiagramLines.HumidityAlarmMaxImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "Humidity",
                    "AlarmMax",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsHumidityChanged = true;
        }

        #endregion Humidity

        #region Air Temperature

        /// <summary>
        /// обрабатывает нажатие на checkbox air temperature value
        /// </summary>
        private void HandleAirTemperatureValueCommand()
        {
            // Stored toggle for the air temperature Value line under group "AirTemperature".
            if (DiagramLines.IsAirTemperatureValueChecked)
            {
                DiagramLines.IsAirTemperatureValueChecked = false;
                DiagramLines.AirTemperatureValueImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "Value",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsAirTemperatureValueChecked = true;
                DiagramLines.AirTemperatureValueImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "Value",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsAirTemperatureChanged = true;
        }

        /// <summary>
        /// обрабатывает нажатие на checkbox air temperature SetFan
        /// </summary>
        private void HandleAirTemperatureSetFanCommand()
        {
            // Stored toggle for the air temperature SetFan line.
            if (DiagramLines.IsAirTemperatureSetFanChecked)
            {
                DiagramLines.IsAirTemperatureSetFanChecked = false;
                DiagramLines.AirTemperatureSetFanImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "SetFan",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsAirTemperatureSetFanChecked = true;
                DiagramLines.AirTemperatureSetFanImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "SetFan",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsAirTemperatureChanged = true;
        }

        /// <summary>
        /// обрабатывает нажатие на checkbox  air temperature hysteresis
        /// </summary>
        private void HandleAirTemperatureHysteresisCommand()
        {
            // Stored toggle for the air temperature Hysteresis line.
            if (DiagramLines.IsAirTemperatureHysteresisChecked)
            {
                DiagramLines.IsAirTemperatureHysteresisChecked = false;
                DiagramLines.AirTemperatureHysteresisImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "Hysteresis",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsAirTemperatureHysteresisChecked = true;
                DiagramLines.AirTemperatureHysteresisImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "Hysteresis",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsAirTemperatureChanged = true;
        }

        /// <summary>
        /// обрабатывает нажатие на checkbox air temperature Full
        /// </summary>
        private void HandleAirTemperatureFullCommand()
        {
            // Same all-or-nothing toggle as the humidity block, over the five air temperature
            // lines and driven only by IsAirTemperatureFull. A single line can be changed on its
            // own without updating IsAirTemperatureFull, so the flag and the lines may differ.
            // This click then forces all five lines to the new value whatever each one currently
            // is.
            if (IsAirTemperatureFull)
            {
                // The setter cascade clears the five line flags here. The repeated writes below
                // also set each image and store each value.
                IsAirTemperatureFull = false;
                AirTemperatureFullImage = PATH_TO_UNCHECKED_IMAGE;

                DiagramLines.IsAirTemperatureAlarmMaxChecked = false;
                DiagramLines.AirTemperatureAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "AlarmMax",
                    false.ToString());

                DiagramLines.IsAirTemperatureAlarmMinChecked = false;
                DiagramLines.AirTemperatureAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "AlarmMin",
                    false.ToString());

                DiagramLines.IsAirTemperatureHysteresisChecked = false;
                DiagramLines.AirTemperatureHysteresisImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "Hysteresis",
                    false.ToString());

                DiagramLines.IsAirTemperatureSetFanChecked = false;
                DiagramLines.AirTemperatureSetFanImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "SetFan",
                    false.ToString());

                DiagramLines.IsAirTemperatureValueChecked = false;
                DiagramLines.AirTemperatureValueImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "Value",
                    false.ToString());
            }
            else
            {
                IsAirTemperatureFull = true;
                AirTemperatureFullImage = PATH_TO_CHECKED_IMAGE;

                DiagramLines.IsAirTemperatureAlarmMaxChecked = true;
                DiagramLines.AirTemperatureAlarmMaxImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "AlarmMax",
                    true.ToString());

                DiagramLines.IsAirTemperatureAlarmMinChecked = true;
                DiagramLines.AirTemperatureAlarmMinImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "AlarmMin",
                    true.ToString());

                DiagramLines.IsAirTemperatureHysteresisChecked = true;
                DiagramLines.AirTemperatureHysteresisImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "Hysteresis",
                    true.ToString());

                DiagramLines.IsAirTemperatureSetFanChecked = true;
                DiagramLines.AirTemperatureSetFanImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "SetFan",
                    true.ToString());

                DiagramLines.IsAirTemperatureValueChecked = true;
                DiagramLines.AirTemperatureValueImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "Value",
                    true.ToString());
            }

            // Marks the diagram and the air temperature group as changed after all five writes
            // have been made.
            IsDiagramChanged = true;
            DiagramLines.IsAirTemperatureChanged = true;
        }

        /// <summary>
        /// обрабатывает нажатие на checkbox air temperature AlarmMin
        /// </summary>
        private void HandleAirTemperatureAlarmMinCommand()
        {
            // Stored toggle for the air temperature AlarmMin line.
            if (DiagramLines.IsAirTemperatureAlarmMinChecked)
            {
                DiagramLines.IsAirTemperatureAlarmMinChecked = false;
                DiagramLines.AirTemperatureAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "AlarmMin",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsAirTemperatureAlarmMinChecked = true;
                DiagramLines.AirTemperatureAlarmMinImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "AlarmMin",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsAirTemperatureChanged = true;
        }

        /// <summary>
        /// обрабатывает нажатие на checkbox air temperature AlarmMax
        /// </summary>
        private void HandleAirTemperatureAlarmMaxCommand()
        {
            // Stored toggle for the air temperature AlarmMax line.
            if (DiagramLines.IsAirTemperatureAlarmMaxChecked)
            {
                DiagramLines.IsAirTemperatureAlarmMaxChecked = false;
                DiagramLines.AirTemperatureAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "AlarmMax",
                    false.ToString());
            }
            else
            {
                DiagramLines.IsAirTemperatureAlarmMaxChecked = true;
                DiagramLines.AirTemperatureAlarmMaxImage = PATH_TO_CHECKED_IMAGE;

                SettingsFileService.ChangeDatabaseSetting("DiagramSettings",
                    "AirTemperature",
                    "AlarmMax",
                    true.ToString());
            }

            IsDiagramChanged = true;
            DiagramLines.IsAirTemperatureChanged = true;
        }
        #endregion Air Temperature

        #region Set images

        /// <summary>
        /// Устанавливает картинки чекбоксов
        /// </summary>
        private void SetDefaultImageOnSettingBlocks()
        {
            // Loads the four sensor groups in turn. Each loader touches only its own DiagramLines
            // fields and Full flag, so their order does not matter. The exit groups are not loaded
            // here.
            SetDefaultAirTemperatureImages();
            SetDefaultHumidityImages();
            SetDefaultFluidTemperatureImages();
            SetDefaultLightImages();
        }

        /// <summary>
        /// Устанавливает картинки для деталей Light
        /// </summary>
        private void SetDefaultLightImages()
        {
            // A line counts as on only when the stored string equals "True" exactly. String
            // equality is ordinal and case-sensitive, so "true", an empty value or null all load
            // as off without throwing.
            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "Light",
                "Value") == true.ToString())
            {
                DiagramLines.LightValueImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsLightValueChecked = true;
            }
            else
            {
                DiagramLines.LightValueImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsLightValueChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "Light",
                "SwitchLevel") == true.ToString())
            {
                DiagramLines.SwitchLevelImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsSwitchLevelChecked = true;
            }
            else
            {
                DiagramLines.SwitchLevelImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsSwitchLevelChecked = false;
            }

            // Derives the block state: both lines on turns IsLightFull on, and its setter re-sets
            // the two flags that are already true. Example: Value "True" and SwitchLevel "False"
            // give an unchecked block image.
            if (DiagramLines.IsSwitchLevelChecked && DiagramLines.IsLightValueChecked)
            {
                LightFullImage = PATH_TO_CHECKED_IMAGE;
                IsLightFull = true;
            }
            else
            {
                // IsLightFull is not assigned here. Assigning false would run the setter and clear
                // both line flags just loaded, so it keeps its default false instead.
                LightFullImage = PATH_TO_UNCHECKED_IMAGE;
            }
        }

        /// <summary>
        /// Устанавливает картинки для деталей Fluid Temperature
        /// </summary>
        private void SetDefaultFluidTemperatureImages()
        {
            // Same exact "True" test for the three fluid lines. The group key "FluidTemperature"
            // matches the one the handlers write.
            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                 "FluidTemperature",
                "Value") == true.ToString())
            {
                DiagramLines.FluidTemperatureValueImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsFluidTemperatureValueChecked = true;
            }
            else
            {
                DiagramLines.FluidTemperatureValueImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsFluidTemperatureValueChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                 "FluidTemperature",
                "AlarmMax") == true.ToString())
            {
                DiagramLines.FluidTemperatureAlarmMaxImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsFluidTemperatureAlarmMaxChecked = true;
            }
            else
            {
                DiagramLines.FluidTemperatureAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsFluidTemperatureAlarmMaxChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                 "FluidTemperature",
                "AlarmMin") == true.ToString())
            {
                DiagramLines.FluidTemperatureAlarmMinImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsFluidTemperatureAlarmMinChecked = true;
            }
            else
            {
                DiagramLines.FluidTemperatureAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsFluidTemperatureAlarmMinChecked = false;
            }

            // The block loads as on only when all three fluid lines loaded as on. One line off
            // leaves IsFluidTemperatureFull false and its image unchecked.
            if (DiagramLines.IsFluidTemperatureAlarmMaxChecked
                && DiagramLines.IsFluidTemperatureAlarmMinChecked
                && DiagramLines.IsFluidTemperatureValueChecked)
            {
                FluidTemperatureImage = PATH_TO_CHECKED_IMAGE;
                IsFluidTemperatureFull = true;
            }
            else
            {
                // As in the light loader, the Full flag stays at its default rather than being set
                // to false, which would clear the three loaded line flags through the setter.
                FluidTemperatureImage = PATH_TO_UNCHECKED_IMAGE;
            }
        }

        /// <summary>
        /// Устанавливает картинки humidity по значениям из настроек
        /// </summary>
        private void SetDefaultHumidityImages()
        {
            // Loads the five humidity lines, each with the exact "True" test. Flag and image are
            // assigned together, so they agree after load.
            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "Humidity",
                "Value") == true.ToString())
            {
                DiagramLines.HumidityValueImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsHumidityValueChecked = true;
            }
            else
            {
                DiagramLines.HumidityValueImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsHumidityValueChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "Humidity",
                "SetFan") == true.ToString())
            {
                DiagramLines.HumiditySetFanImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsHumiditySetFanChecked = true;
            }
            else
            {
                DiagramLines.HumiditySetFanImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsHumiditySetFanChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "Humidity",
                "Hysteresis") == true.ToString())
            {
                DiagramLines.HumidityHysteresisImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsHumidityHysteresisChecked = true;
            }
            else
            {
                DiagramLines.HumidityHysteresisImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsHumidityHysteresisChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "Humidity",
                "AlarmMax") == true.ToString())
            {
                DiagramLines.HumidityAlarmMaxImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsHumidityAlarmMaxChecked = true;
            }
            else
            {
                DiagramLines.HumidityAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsHumidityAlarmMaxChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "Humidity",
                "AlarmMin") == true.ToString())
            {
                DiagramLines.HumidityAlarmMinImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsHumidityAlarmMinChecked = true;
            }
            else
            {
                DiagramLines.HumidityAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsHumidityAlarmMinChecked = false;
            }

            #region set full checked if all checkboxes are checked

            // All five must be on for the block to load as on. The setter then writes the same
            // true values to the five flags again.
            if (DiagramLines.IsHumidityAlarmMaxChecked
                && DiagramLines.IsHumidityAlarmMinChecked
                && DiagramLines.IsHumidityHysteresisChecked
                && DiagramLines.IsHumiditySetFanChecked
                && DiagramLines.IsHumidityValueChecked)
            {
                HumidityFullImage = PATH_TO_CHECKED_IMAGE;
                IsHumidityFull = true;
            }
            else
            {
                // Only the image is reset. Assigning false to IsHumidityFull here would wipe the
                // line flags just read.
                HumidityFullImage = PATH_TO_UNCHECKED_IMAGE;
            }

            #endregion set full checked if all checkboxes are checked
        }

        /// <summary>
        /// Устанавливает картинки для checkbox as default
        /// </summary>
        private void SetDefaultAirTemperatureImages()
        {
            // Loads the five air temperature lines the same way, in the order Value, SetFan,
            // Hysteresis, AlarmMax, AlarmMin.
            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "AirTemperature",
                "Value") == true.ToString())
            {
                DiagramLines.AirTemperatureValueImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsAirTemperatureValueChecked = true;
            }
            else
            {
                DiagramLines.AirTemperatureValueImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsAirTemperatureValueChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "AirTemperature",
                "SetFan") == true.ToString())
            {
                DiagramLines.AirTemperatureSetFanImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsAirTemperatureSetFanChecked = true;
            }
            else
            {
                DiagramLines.AirTemperatureSetFanImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsAirTemperatureSetFanChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "AirTemperature",
                "Hysteresis") == true.ToString())
            {
                DiagramLines.AirTemperatureHysteresisImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsAirTemperatureHysteresisChecked = true;
            }
            else
            {
                DiagramLines.AirTemperatureHysteresisImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsAirTemperatureHysteresisChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "AirTemperature",
                "AlarmMax") == true.ToString())
            {
                DiagramLines.AirTemperatureAlarmMaxImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsAirTemperatureAlarmMaxChecked = true;
            }
            else
            {
                DiagramLines.AirTemperatureAlarmMaxImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsAirTemperatureAlarmMaxChecked = false;
            }

            if (SettingsFileService.ReadDatabaseSetting("DiagramSettings",
                "AirTemperature",
                "AlarmMin") == true.ToString())
            {
                DiagramLines.AirTemperatureAlarmMinImage = PATH_TO_CHECKED_IMAGE;
                DiagramLines.IsAirTemperatureAlarmMinChecked = true;
            }
            else
            {
                DiagramLines.AirTemperatureAlarmMinImage = PATH_TO_UNCHECKED_IMAGE;
                DiagramLines.IsAirTemperatureAlarmMinChecked = false;
            }


            #region set full checked if all checkboxes are checked

            // Same all-five rule. Here the flag is assigned before the image, which makes no
            // difference because the setter never touches the image.
            if (DiagramLines.IsAirTemperatureAlarmMaxChecked
                && DiagramLines.IsAirTemperatureAlarmMinChecked
                && DiagramLines.IsAirTemperatureHysteresisChecked
                && DiagramLines.IsAirTemperatureSetFanChecked
                && DiagramLines.IsAirTemperatureValueChecked)
            {
                IsAirTemperatureFull = true;
                AirTemperatureFullImage = PATH_TO_CHECKED_IMAGE;
            }
            else
            {
                // Leaves IsAirTemperatureFull at false without assigning it, for the same reason
                // as in the other loaders.
                AirTemperatureFullImage = PATH_TO_UNCHECKED_IMAGE;
            }

            #endregion set full checked if all checkboxes are checked
        }

        /// <summary>
        /// Устанавливает цвета линий диаграмм по значениям из настроек и обратный цвет дня
        /// </summary>
        private void SetColorOnSettingBlocks()
        {
            // Seven reads from the "Colors" section, stored unchanged as strings on AllColors.
            // Nothing here checks their format except the Substring call below.
            AllColors.Value = SettingsFileService.ReadDatabaseSetting("Colors", "Value");
            AllColors.AlarmMax = SettingsFileService.ReadDatabaseSetting("Colors", "AlarmMax");
            AllColors.AlarmMin = SettingsFileService.ReadDatabaseSetting("Colors", "AlarmMin");
            AllColors.Day = SettingsFileService.ReadDatabaseSetting("Colors", "Day");
            AllColors.Hysteresis = SettingsFileService.ReadDatabaseSetting("Colors", "Hysteresis");
            // The SetFan color is read from key "Set", not "SetFan".
            AllColors.SetFan = SettingsFileService.ReadDatabaseSetting("Colors", "Set");
            AllColors.SwitchLevel = SettingsFileService.ReadDatabaseSetting("Colors", "SwitchLevel");
            // Takes six characters starting at index 3 of the day color and passes them to
            // ColorReverserService. Example: a stored "#FF336699" yields "336699". A day color
            // shorter than nine characters makes Substring throw ArgumentOutOfRangeException, and
            // a null one throws NullReferenceException; either escapes the constructor.
            AllColors.ReverseColor = ColorReverserService.ReverseFromColorToColor(AllColors.Day
                .Substring(3, 6));
            // Both exits reuse the shared Set and Hysteresis colors. These copies must come after
            // SetFan and Hysteresis are assigned above, and they are not refreshed if those two
            // change later.
            AllColors.ExitOneSet = AllColors.SetFan;
            AllColors.ExitTwoSet = AllColors.SetFan;
            AllColors.ExitOneHysteresis = AllColors.Hysteresis;
            AllColors.ExitTwoHysteresis = AllColors.Hysteresis;
        }

        #endregion Set images

        /// <summary>
        /// Only awaits the base implementation. All settings are loaded in the constructor, so
        /// nothing is re-read when Catel initializes the view model.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        /// <summary>
        /// Only awaits the base implementation. Nothing is saved on close: every sensor click has
        /// already been written through SettingsFileService, and exit choices are held only in
        /// memory.
        /// </summary>
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }

        #endregion Commands
    }
}
