using Catel.MVVM;
using Catel.Services;
using System.Threading.Tasks;
using Growthanalyzer.Desktop.Models;
using Catel.Data;
using System;
using System.Windows;
using Growthanalyzer.Service;
using System.Collections.Generic;
using Growthanalyzer.Service.Settings;
using Catel;

namespace Growthanalyzer.Desktop.ViewModels
{
    /// <summary>
    /// EditColorWindow view model handles the editing of color settings.
    /// </summary>
    public class EditColorViewModel : ViewModelBase
    {
        /// <summary>
        /// Register the AllColors property so it is known in the class.
        /// </summary>
        public static readonly PropertyData AllColorsProperty = RegisterProperty("AllColors", typeof(Colors), () => new Colors());

        /// <summary>
        /// Register the IsHysteresisPicked property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsHysteresisPickedProperty = RegisterProperty("IsHysteresisPicked", typeof(string));

        /// <summary>
        /// Register the IsSetFanPicked property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsSetFanPickedProperty = RegisterProperty("IsSetFanPicked", typeof(string));

        /// <summary>
        /// Register the IsValuePicked property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsValuePickedProperty = RegisterProperty("IsValuePicked", typeof(string));

        /// <summary>
        /// Register the IsSwitchLevelPicked property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsSwitchLevelPickedProperty = RegisterProperty("IsSwitchLevelPicked", typeof(string));

        /// <summary>
        /// Register the IsAlarmMaxPicked property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsAlarmMaxPickedProperty = RegisterProperty("IsAlarmMaxPicked", typeof(string));

        /// <summary>
        /// Register the IsAlarmMinPicked property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsAlarmMinPickedProperty = RegisterProperty("IsAlarmMinPicked", typeof(string));

        /// <summary>
        /// Register the IsFigurePicked property so it is known in the class.
        /// </summary>
        public static readonly PropertyData IsFigurePickedProperty = RegisterProperty("IsFigurePicked", typeof(string));

        /// <summary>
        /// Register the SelectedColor property so it is known in the class.
        /// </summary>
        public static readonly PropertyData SelectedColorProperty = RegisterProperty("SelectedColor", typeof(string));

        /// <summary>
        /// Boolean variables are used to check which element color has been chosen to edit.
        /// </summary>
        private bool isFigureChecked;
        /// <summary>
        /// At most one of these flags is true at a time; each pick handler sets its own flag and
        /// clears the other six. All are false at construction and after Reset, which makes
        /// HandleAddColorCommand a no-op until an element is picked.
        /// </summary>
        private bool isSwitchLevelChecked;
        private bool isValueChecked;
        private bool isAlarmMinChecked;
        private bool isSetFanChecked;
        private bool isAlarmMaxChecked;
        private bool isHysteresisChecked;

        /// <summary>
        /// PleaseWaitService is used to show please wait message.
        /// </summary>
        private readonly IPleaseWaitService iPleaseWait;

        /// <summary>
        /// MessageService is used to show information, error, or question message box.
        /// </summary>
        private readonly IMessageService iMessage;

        /// <summary>
        /// LanguageService is used to get localization strings from the specified language.
        /// </summary>
        private readonly ILanguageService iLanguage;

        /// <summary>
        /// The PICKED_COLOR is the color code which is applied if element is chosen to edit.
        /// </summary>
        private const string PICKED_COLOR = "#5ca1d6";

        /// <summary>
        /// The UNPICKED_COLOR is the color code which is applied if element is not selected to edit.
        /// </summary>
        private const string UNPICKED_COLOR = "Transparent";

        /// <summary>
        /// The default constructor for the EditColorViewModel.
        /// </summary>
        /// <param name="iPleaseWaitService">The service used to show please wait message.</param>
        /// <param name="iMessageService">The service used to show message box.</param>
        /// <param name="iLanguageService">The service used to handle language in the whole service.</param>
        public EditColorViewModel(IPleaseWaitService iPleaseWaitService, IMessageService iMessageService, ILanguageService iLanguageService)
        {
            // Disallow null values.
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iMessageService);
            Argument.IsNotNull(() => iLanguageService);

            // Set servies.
            this.iPleaseWait = iPleaseWaitService;
            this.iMessage = iMessageService;
            this.iLanguage = iLanguageService;

            // Set current values to color settings to view model.
            SetDefaultValues();

            // Create a reverse color of chamber color.
            AllColors.ReverseColor = ColorReverserService.ReverseFromColorToColor(AllColors.Day.Substring(3, 6));

            // Create commands to view model.
            Hysteresis = new Command(HandleHysteresisCommand);
            SetFan = new Command(HandleSetFanCommand);
            Value = new Command(HandleValueCommand);
            SwitchLevel = new Command(HandleSwitchLevelCommand);
            AlarmMax = new Command(HandleAlarmMaxCommand);
            AlarmMin = new Command(HandleAlarmMinCommand);
            Figure = new Command(HandleFigureCommand);
            AddColor = new Command(HandleAddColorCommand);
            OKButton = new Command(HandleOKCommand);
            CancelButton = new Command(HandleCancelCommand);
            ResetButton = new Command(HandleResetCommand);
        }

        /// <summary>
        /// Gets or sets the AllColours property value.
        /// </summary>
        public Colors AllColors
        {
            // The registration supplies a new Colors instance as the default, so AllColors is not
            // null when the constructor calls SetDefaultValues on it.
            get { return GetValue<Colors>(AllColorsProperty); }
            set { SetValue(AllColorsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the IsHysteresisPicked property value.
        /// </summary>
        public string IsHysteresisPicked
        {
            // Each Is...Picked property holds either PICKED_COLOR or UNPICKED_COLOR and is used as
            // a highlight color, not as a bool. It stays null until the first pick or Reset,
            // because no default is registered.
            get { return GetValue<string>(IsHysteresisPickedProperty); }
            set { SetValue(IsHysteresisPickedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the IsSetFanPicked property value.
        /// </summary>
        public string IsSetFanPicked
        {
            get { return GetValue<string>(IsSetFanPickedProperty); }
            set { SetValue(IsSetFanPickedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the IsValuePicked property value.
        /// </summary>
        public string IsValuePicked
        {
            get { return GetValue<string>(IsValuePickedProperty); }
            set { SetValue(IsValuePickedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the IsSwitchLevelPicked property value.
        /// </summary>
        public string IsSwitchLevelPicked
        {
           get { return GetValue<string>(IsSwitchLevelPickedProperty); }
            set { SetValue(IsSwitchLevelPickedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the IsAlarmMaxPicked property value.
        /// </summary>
        public string IsAlarmMaxPicked
        {
            get { return GetValue<string>(IsAlarmMaxPickedProperty); }
            set { SetValue(IsAlarmMaxPickedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the IsAlarmMinPicked property value.
        /// </summary>
        public string IsAlarmMinPicked
        {
            get { return GetValue<string>(IsAlarmMinPickedProperty); }
            set { SetValue(IsAlarmMinPickedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the IsFigurePicked property value.
        /// </summary>
        public string IsFigurePicked
        {
            get { return GetValue<string>(IsFigurePickedProperty); }
            set { SetValue(IsFigurePickedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SelectedColor property value.
        /// </summary>
        public string SelectedColor
        {
            // SelectedColor is only an edit buffer. Changing it does not touch AllColors until the
            // AddColor command copies it into the picked element.
            get { return GetValue<string>(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <summary>
        /// Gets the OK Button command.
        /// </summary>
        public Command OKButton { get; private set; }

        /// <summary>
        /// Gets the Cancel Button command.
        /// </summary>
        public Command CancelButton { get; private set; }

        /// <summary>
        /// Gets the Reset Button command.
        /// </summary>
        public Command ResetButton { get; private set; }

        /// <summary>
        /// Gets the CloseTheWindow command.
        /// </summary>
        public Command CloseTheWindow
        {
            get
            {
                // A new Command is built on every read of this property. Closing this way writes
                // nothing to the settings.
                return new Command(() => CloseViewModelAsync(true));
            }
        }

        /// <summary>
        /// Gets the AddColor command.
        /// </summary>
        public Command AddColor { get; private set; }

        /// <summary>
        /// Gets the Figure command.
        /// </summary>
        public Command Figure { get; private set; }

        /// <summary>
        /// Gets the AlarmMin command.
        /// </summary>
        public Command AlarmMin { get; private set; }

        /// <summary>
        /// Gets the AlarmMax command.
        /// </summary>
        public Command AlarmMax { get; private set; }

        /// <summary>
        /// Gets the SwitchLevel command.
        /// </summary>
        public Command SwitchLevel { get; private set; }

        /// <summary>
        /// Gets the Value command.
        /// </summary>
        public Command Value { get; private set; }

        /// <summary>
        /// Gets the SetFan command.
        /// </summary>
        public Command SetFan { get; private set; }

        /// <summary>
        /// Gets the Hysteresis command.
        /// </summary>
        public Command Hysteresis { get; private set; }

        /// <summary>
        /// Initialize method is called when view model is shown on dialog window.
        /// </summary>
        /// <returns>Task.</returns>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        /// <summary>
        /// Closeasync is used to close viewmodel.
        /// </summary>
        /// <returns>Task.</returns>
        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }

        /// <summary>
        /// Addcolor is used to save edited color in AllColors model.
        /// </summary>
        private void HandleAddColorCommand()
        {
            // Change proper color of element.
            if (isAlarmMaxChecked)
            {
                // Only the element whose flag is set is updated. If none is set, which is the case
                // before the first pick and after Reset, this command changes nothing.
                // SelectedColor is copied as typed, with no format check. The seven branches are
                // tested in a fixed order, so if two flags were ever true, only the first match
                // would be updated.
                AllColors.AlarmMax = SelectedColor;
            }
            else if (isAlarmMinChecked)
            {
                AllColors.AlarmMin = SelectedColor;
            }
            else if (isFigureChecked)
            {
                AllColors.Figure = SelectedColor;
            }
            else if (isHysteresisChecked)
            {
                AllColors.Hysteresis = SelectedColor;
            }
            else if (isSetFanChecked)
            {
                AllColors.SetFan = SelectedColor;
            }
            else if (isSwitchLevelChecked)
            {
                AllColors.SwitchLevel = SelectedColor;
            }
            else if (isValueChecked)
            {
                AllColors.Value = SelectedColor;
            }
        }

        /// <summary>
        /// Figure is used to pick the element, which color is changed.
        /// </summary>
        private void HandleFigureCommand()
        {
            // Set the picked or unpicked states.
            IsFigurePicked = PICKED_COLOR;
            // Exactly one element is highlighted at a time; every pick handler writes all seven
            // highlight properties so that a previous highlight is cleared.
            IsAlarmMaxPicked = UNPICKED_COLOR;
            IsAlarmMinPicked = UNPICKED_COLOR;
            IsHysteresisPicked = UNPICKED_COLOR;
            IsSetFanPicked = UNPICKED_COLOR;
            IsSwitchLevelPicked = UNPICKED_COLOR;
            IsValuePicked = UNPICKED_COLOR;

            // Show proper color in selected color text box.
            SelectedColor = AllColors.Figure;

            // Set element identification boolean to false or true.
            isSwitchLevelChecked = false;
            // These seven assignments must agree with the highlight above. HandleAddColorCommand
            // reads only these flags, so a mismatch would write the color to an element other than
            // the highlighted one.
            isAlarmMaxChecked = false;
            isAlarmMinChecked = false;
            isFigureChecked = true;
            isHysteresisChecked = false;
            isSetFanChecked = false;
            isValueChecked = false;
        }

        /// <summary>
        /// Alarmmin is used to pick the element, which color is changed.
        /// </summary>
        private void HandleAlarmMinCommand()
        {
            // Set the picked or unpicked states.
            IsFigurePicked = UNPICKED_COLOR;
            IsAlarmMaxPicked = UNPICKED_COLOR;
            IsAlarmMinPicked = PICKED_COLOR;
            IsHysteresisPicked = UNPICKED_COLOR;
            IsSetFanPicked = UNPICKED_COLOR;
            IsSwitchLevelPicked = UNPICKED_COLOR;
            IsValuePicked = UNPICKED_COLOR;

            // Show proper color in selected color text box.
            SelectedColor = AllColors.AlarmMin;

            // Set element identification boolean to false or true.
            isSwitchLevelChecked = false;
            isAlarmMaxChecked = false;
            isAlarmMinChecked = true;
            isFigureChecked = false;
            isHysteresisChecked = false;
            isSetFanChecked = false;
            isValueChecked = false;
        }

        /// <summary>
        /// Alarmmax is used to pick the element, which color is changed.
        /// </summary>
        private void HandleAlarmMaxCommand()
        {
            // Set the picked or unpicked states.
            IsFigurePicked = UNPICKED_COLOR;
            IsAlarmMaxPicked = PICKED_COLOR;
            IsAlarmMinPicked = UNPICKED_COLOR;
            IsHysteresisPicked = UNPICKED_COLOR;
            IsSetFanPicked = UNPICKED_COLOR;
            IsSwitchLevelPicked = UNPICKED_COLOR;
            IsValuePicked = UNPICKED_COLOR;

            // Show proper color in selected color text box.
            SelectedColor = AllColors.AlarmMax;

            // Set element identification boolean to false or true.
            isSwitchLevelChecked = false;
            isAlarmMaxChecked = true;
            isAlarmMinChecked = false;
            isFigureChecked = false;
            isHysteresisChecked = false;
            isSetFanChecked = false;
            isValueChecked = false;
        }

        /// <summary>
        /// Cancel command closes the window when user presses Cancel button.
        /// </summary>
        private void HandleCancelCommand()
        {
            // Cancel writes nothing to the settings. Edits kept only in AllColors are not saved.
            CloseViewModelAsync(true);
        }

        /// <summary>
        /// Value is used to pick the element, which color is changed.
        /// </summary>
        private void HandleValueCommand()
        {
            // Set the picked or unpicked states.
            IsFigurePicked = UNPICKED_COLOR;
            IsAlarmMaxPicked = UNPICKED_COLOR;
            IsAlarmMinPicked = UNPICKED_COLOR;
            IsHysteresisPicked = UNPICKED_COLOR;
            IsSetFanPicked = UNPICKED_COLOR;
            IsSwitchLevelPicked = UNPICKED_COLOR;
            IsValuePicked = PICKED_COLOR;

            // Show proper color in selected color text box.
            SelectedColor = AllColors.Value;

            // Set element identification boolean to false or true.
            isSwitchLevelChecked = false;
            isAlarmMaxChecked = false;
            isAlarmMinChecked = false;
            isFigureChecked = false;
            isHysteresisChecked = false;
            isSetFanChecked = false;
            isValueChecked = true;
        }

        /// <summary>
        /// Setfan is used to pick the element, which color is changed.
        /// </summary>
        private void HandleSetFanCommand()
        {
            // Set the picked or unpicked states.
            IsFigurePicked = UNPICKED_COLOR;
            IsAlarmMaxPicked = UNPICKED_COLOR;
            IsAlarmMinPicked = UNPICKED_COLOR;
            IsHysteresisPicked = UNPICKED_COLOR;
            IsSetFanPicked = PICKED_COLOR;
            IsSwitchLevelPicked = UNPICKED_COLOR;
            IsValuePicked = UNPICKED_COLOR;

            // Show proper color in selected color text box.
            SelectedColor = AllColors.SetFan;

            // Set element identification boolean to false or true.
            isSwitchLevelChecked = false;
            isAlarmMaxChecked = false;
            isAlarmMinChecked = false;
            isFigureChecked = false;
            isHysteresisChecked = false;
            isSetFanChecked = true;
            isValueChecked = false;
        }

        /// <summary>
        /// Hysteresis method picks the element, which color is changed.
        /// </summary>
        private void HandleHysteresisCommand()
        {
            // Set the picked or unpicked states.
            IsFigurePicked = UNPICKED_COLOR;
            IsAlarmMaxPicked = UNPICKED_COLOR;
            IsAlarmMinPicked = UNPICKED_COLOR;
            IsHysteresisPicked = PICKED_COLOR;
            IsSetFanPicked = UNPICKED_COLOR;
            IsSwitchLevelPicked = UNPICKED_COLOR;
            IsValuePicked = UNPICKED_COLOR;

            // Show proper color in selected color text box.
            SelectedColor = AllColors.Hysteresis;

            // Set element identification boolean to false or true.
            isSwitchLevelChecked = false;
            isAlarmMaxChecked = false;
            isAlarmMinChecked = false;
            isFigureChecked = false;
            isHysteresisChecked = true;
            isSetFanChecked = false;
            isValueChecked = false;
        }

        /// <summary>
        /// Switchlevel method picks the element, which color is changed.
        /// </summary>
        private void HandleSwitchLevelCommand()
        {
            // Set the picked or unpicked states.
            IsFigurePicked = UNPICKED_COLOR;
            IsAlarmMaxPicked = UNPICKED_COLOR;
            IsAlarmMinPicked = UNPICKED_COLOR;
            IsHysteresisPicked = UNPICKED_COLOR;
            IsSetFanPicked = UNPICKED_COLOR;
            IsSwitchLevelPicked = PICKED_COLOR;
            IsValuePicked = UNPICKED_COLOR;

            // Show proper color in selected color text box.
            SelectedColor = AllColors.SwitchLevel;
            
            // Set element identification boolean to false or true.
            isSwitchLevelChecked = true;
            isAlarmMaxChecked = false;
            isAlarmMinChecked = false;
            isFigureChecked = false;
            isHysteresisChecked = false;
            isSetFanChecked = false;
            isValueChecked = false;
        }

        /// <summary>
        /// OK method closes window and save all colors in AllColors model if there are no repeting colors.
        /// </summary>
        private void HandleOKCommand()
        {
            // Check that there are no repeting colors.
            HashSet<string> allColorsCheckHash = new HashSet<string>() {
                AllColors.Value, AllColors.SetFan, AllColors.Hysteresis, AllColors.AlarmMin, AllColors.AlarmMax,
                AllColors.SwitchLevel, AllColors.Figure };

            // Show error message if there are repeating colors.
            if (allColorsCheckHash.Count != 7)
            {
                // Duplicates collapse in the HashSet, so fewer than seven entries means two or
                // more elements share a value. The comparison is ordinal and case-sensitive:
                // "#FF0000" and "#ff0000" count as different. Two null or two empty values also
                // collapse. On this path nothing is written and the window stays open, so the user
                // can correct the colors.
                iMessage.ShowAsync(iLanguage.GetString("WrongElementsMessage"), iLanguage.GetString("ErrorMessage"), MessageButton.OKCancel, MessageImage.Asterisk);
            }
            else
            {
                // Save colors if there are no repeating colors.
                SettingsFileService.ChangeDatabaseSetting("Colors", "Value", AllColors.Value);
                // The setting keys differ from the property names here: SetFan is stored under
                // "Set" and Figure under "Outline". These keys must stay identical to the ones
                // read in SetDefaultValues, or saved colors will not be loaded back.
                SettingsFileService.ChangeDatabaseSetting("Colors", "Set", AllColors.SetFan);
                SettingsFileService.ChangeDatabaseSetting("Colors", "Hysteresis", AllColors.Hysteresis);
                SettingsFileService.ChangeDatabaseSetting("Colors", "AlarmMin", AllColors.AlarmMin);
                SettingsFileService.ChangeDatabaseSetting("Colors", "AlarmMax", AllColors.AlarmMax);
                SettingsFileService.ChangeDatabaseSetting("Colors", "SwitchLevel", AllColors.SwitchLevel);
                SettingsFileService.ChangeDatabaseSetting("Colors", "Outline", AllColors.Figure);
                // The flag is set only after all seven values have been written. It is stored as
                // the string "True", not as a bool.
                Application.Current.Properties["colors"] = "True";

                // Close window.
                CloseViewModelAsync(true);
            }
        }

        /// <summary>
        /// Reset method set AllColor values to default values.
        /// </summary>
        private void HandleResetCommand()
        {
            // Clearing every flag means a following AddColor does nothing until an element is
            // picked again. SelectedColor keeps its last text.
            isSwitchLevelChecked = false;
            isAlarmMaxChecked = false;
            isAlarmMinChecked = false;
            isFigureChecked = false;
            isHysteresisChecked = false;
            isSetFanChecked = false;
            isValueChecked = false;
            // All seven highlights are cleared, matching the flags above, so no element appears
            // picked.
            IsFigurePicked = UNPICKED_COLOR;
            IsAlarmMaxPicked = UNPICKED_COLOR;
            IsAlarmMinPicked = UNPICKED_COLOR;
            IsHysteresisPicked = UNPICKED_COLOR;
            IsSetFanPicked = UNPICKED_COLOR;
            IsSwitchLevelPicked = UNPICKED_COLOR;
            IsValuePicked = UNPICKED_COLOR;

            // Get default value from SettingsService.
            SetDefaultValues();
        }

        /// <summary>
        /// Reads the stored color values from the settings into the AllColors model.
        /// </summary>
        public void SetDefaultValues()
        {
            // This reads from storage and overwrites every value in AllColors, discarding any
            // edits not yet saved with OK. Reset calls it but never writes to the settings itself.
            AllColors.Value = SettingsFileService.ReadDatabaseSetting("Colors", "Value");
            AllColors.SetFan = SettingsFileService.ReadDatabaseSetting("Colors", "Set");
            AllColors.Hysteresis = SettingsFileService.ReadDatabaseSetting("Colors", "Hysteresis");
            AllColors.AlarmMax = SettingsFileService.ReadDatabaseSetting("Colors", "AlarmMax");
            AllColors.AlarmMin = SettingsFileService.ReadDatabaseSetting("Colors", "AlarmMin");
            AllColors.SwitchLevel = SettingsFileService.ReadDatabaseSetting("Colors", "SwitchLevel");
            AllColors.Figure = SettingsFileService.ReadDatabaseSetting("Colors", "Outline");
            // Day is not edited in this dialog. The constructor takes Substring(3, 6) of it for
            // ReverseColor, so the stored value must have at least 9 characters or construction
            // throws; for example "#FF112233" gives "112233". Reset reloads Day, but ReverseColor
            // is computed only in the constructor and is not refreshed.
            AllColors.Day = SettingsFileService.ReadDatabaseSetting("Colors", "Day");
        }
    }
}
