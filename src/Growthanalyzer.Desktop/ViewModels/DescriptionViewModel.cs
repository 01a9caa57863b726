/*
 * Lets the user edit seven description strings kept in the "Descriptions" section of the settings
 * and save them back. The constructor reads each stored value through SettingsFileService into a
 * label property, then copies it into an editable description property that the view binds to. The
 * Apply command collects the seven editable values and refuses to save unless all of them are
 * distinct. On success it writes them back under the same keys, sets an application-wide
 * "descriptions" flag and closes the view model. All values live in Catel registered properties
 * whose PropertyData fields are declared at the bottom of the class.
 */
namespace Growthanalyzer.Desktop.ViewModels
{
    using Catel;
    using Catel.Data;
    using Catel.MVVM;
    using Catel.Services;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows;
    using Growthanalyzer.Service.Settings;

    /// <summary>
    /// DescriptionView view model.
    /// </summary>
    public class DescriptionViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The "please wait service" service.
        /// </summary>
        private readonly IPleaseWaitService iPleaseWait;

        /// <summary>
        /// The "message" service.
        /// </summary>
        private readonly IMessageService iMessage;

        /// <summary>
        /// The "language" service.
        /// </summary>
        private readonly ILanguageService iLanguage;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DescriptionViewModel"/> class.
        /// </summary>
        /// <param name="iPleaseWaitService">The "Please Wait" service.</param>
        /// <param name="iMessageService">The "Message" service.</param>
        /// <param name="iLanguageService">The "Language" service.</param>
        public DescriptionViewModel(IPleaseWaitService iPleaseWaitService, IMessageService iMessageService, ILanguageService iLanguageService)
        {
            // Each service is checked before it is stored, and Catel's Argument helper throws on a
            // null one, so the view model is never built with a missing service.
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iMessageService);
            Argument.IsNotNull(() => iLanguageService);

            iPleaseWait = iPleaseWaitService;
            iMessage = iMessageService;
            iLanguage = iLanguageService;

            // Command binding
            Apply = new Command(HandleApplyCommand);

            // Sets the default values from the settings.
            SetTheDefaultDescriptions();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Created once in the constructor and bound to HandleApplyCommand; the private setter
        /// keeps the view from replacing it.
        /// </summary>
        public Command Apply { get; private set; }

        public Command CloseTheWindow
        {
            get
            {
                // Each read of this property builds a new Command. Running it starts closing the
                // view model with result true, does not await the returned task and writes nothing
                // to the settings.
                return new Command(() => { CloseViewModelAsync(true); });
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string ValueDescriptionLabel
        {
            // Label properties hold the text last read from the settings. Unlike the editable
            // description properties, their setters store any value, including null or whitespace.
            get { return GetValue<string>(ValueDescriptionLabelProperty); }
            set { SetValue(ValueDescriptionLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string ValueDescription
        {
            get { return GetValue<string>(ValueDescriptionProperty); }
            set
            {
                // Null, empty or whitespace input is dropped silently, so the property keeps its
                // previous value. If the user clears the text box, Apply later saves the old
                // description rather than an empty one.
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SetValue(ValueDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string SetFanDescriptionLabel
        {
            get { return GetValue<string>(SetFanDescriptionLabelProperty); }
            set { SetValue(SetFanDescriptionLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string SetFanDescription
        {
            get { return GetValue<string>(SetFanDescriptionProperty); }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SetValue(SetFanDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string HysteresisDescriptionLabel
        {
            get { return GetValue<string>(HysteresisDescriptionLabelProperty); }
            set { SetValue(HysteresisDescriptionLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string HysteresisDescription
        {
            get { return GetValue<string>(HysteresisDescriptionProperty); }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SetValue(HysteresisDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string AlarmMinDescriptionLabel
        {
            get { return GetValue<string>(AlarmMinDescriptionLabelProperty); }
            set { SetValue(AlarmMinDescriptionLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string AlarmMinDescription
        {
            get { return GetValue<string>(AlarmMinDescriptionProperty); }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SetValue(AlarmMinDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string AlarmMaxDescriptionLabel
        {
            get { return GetValue<string>(AlarmMaxDescriptionLabelProperty); }
            set { SetValue(AlarmMaxDescriptionLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string AlarmMaxDescription
        {
            get { return GetValue<string>(AlarmMaxDescriptionProperty); }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SetValue(AlarmMaxDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string SwitchLevelDescriptionLabel
        {
            get { return GetValue<string>(SwitchLevelDescriptionLabelProperty); }
            set { SetValue(SwitchLevelDescriptionLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string SwitchLevelDescription
        {
            get { return GetValue<string>(SwitchLevelDescriptionProperty); }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SetValue(SwitchLevelDescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string SetExitDescriptionLabel
        {
            get { return GetValue<string>(SetExitDescriptionLabelProperty); }
            set { SetValue(SetExitDescriptionLabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets the property value.
        /// </summary>
        public string SetExitDescription
        {
            get { return GetValue<string>(SetExitDescriptionProperty); }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SetValue(SetExitDescriptionProperty, value);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Saves the edited descriptions only when they are pairwise distinct. The label properties
        /// are not refreshed here, because the view model closes right after the writes.
        /// </summary>
        private void HandleApplyCommand()
        {
            // The HashSet uses the default case-sensitive ordinal comparison, so "Fan" and "fan"
            // count as different entries. Equal strings collapse into one entry, and so do null
            // values.
            HashSet<string> descriptionsSet = new HashSet<string>()
            {
                ValueDescription,
                SetFanDescription,
                HysteresisDescription,
                AlarmMinDescription,
                AlarmMaxDescription,
                SwitchLevelDescription,
                SetExitDescription
            };

            // Seven is the number of description properties added above. If AlarmMin and AlarmMax
            // are both "Limit", the set holds six entries and the save is refused. A new
            // description property must be added to both the set and this count.
            if (descriptionsSet.Count != 7)
            {
                // The message text and caption are looked up by resource key through the language
                // service. ShowAsync is not awaited, so the method returns at once and the view
                // stays open with no setting changed.
                iMessage.ShowAsync(iLanguage.GetString("WrongElementsMessage"), iLanguage.GetString("ErrorMessage"), MessageButton.OK, MessageImage.Error);
                return;
            }

            // Changes the data in the settings.
            SettingsFileService.ChangeDatabaseSetting("Descriptions", "Value", ValueDescription);
            // Each value is written to the "Descriptions" section under the same key
            // SetTheDefaultDescriptions reads it from, so the next opening of this view shows the
            // saved text.
            SettingsFileService.ChangeDatabaseSetting("Descriptions", "SetFan", SetFanDescription);
            SettingsFileService.ChangeDatabaseSetting("Descriptions", "Hysteresis", HysteresisDescription);
            SettingsFileService.ChangeDatabaseSetting("Descriptions", "AlarmMin", AlarmMinDescription);
            SettingsFileService.ChangeDatabaseSetting("Descriptions", "AlarmMax", AlarmMaxDescription);
            SettingsFileService.ChangeDatabaseSetting("Descriptions", "SwitchLevel", SwitchLevelDescription);
            SettingsFileService.ChangeDatabaseSetting("Descriptions", "SetExit", SetExitDescription);

            // Stores a string flag in the application-wide property bag after all seven writes
            // have been issued. It is set only on this successful path, never when the duplicate
            // check fails.
            Application.Current.Properties["descriptions"] = "True";

            // Closes with result true; the returned task is not awaited, so the method ends before
            // closing completes.
            CloseViewModelAsync(true);
        }

        /// <summary>
        /// Method to invoke when initializing the view model.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            // Only awaits the base implementation, keeping Catel's initialization handling
            // unchanged; this is the place to add setup work.
            await base.InitializeAsync();
        }

        /// <summary>
        /// Method to invoke when the view model gets closed.
        /// </summary>
        protected override async Task CloseAsync()
        {
            // Only awaits the base implementation, keeping Catel's close handling unchanged; this
            // is the place to add teardown work.
            await base.CloseAsync();
        }

        /// <summary>
        /// Runs from the constructor, so the properties are filled before the view binds to them.
        /// </summary>
        private void SetTheDefaultDescriptions()
        {
            // Each label receives the raw stored value for its key in the "Descriptions" section,
            // whatever ReadDatabaseSetting returns.
            ValueDescriptionLabel = SettingsFileService.ReadDatabaseSetting("Descriptions", "Value");
            SetFanDescriptionLabel = SettingsFileService.ReadDatabaseSetting("Descriptions", "SetFan");
            HysteresisDescriptionLabel = SettingsFileService.ReadDatabaseSetting("Descriptions", "Hysteresis");
            AlarmMinDescriptionLabel = SettingsFileService.ReadDatabaseSetting("Descriptions", "AlarmMin");
            AlarmMaxDescriptionLabel = SettingsFileService.ReadDatabaseSetting("Descriptions", "AlarmMax");
            SwitchLevelDescriptionLabel = SettingsFileService.ReadDatabaseSetting("Descriptions", "SwitchLevel");
            SetExitDescriptionLabel = SettingsFileService.ReadDatabaseSetting("Descriptions", "SetExit");

            // These copies go through the guarded setters. A stored value that is null, empty or
            // whitespace therefore leaves the editable description at its registered default of
            // null, while the label keeps the raw value.
            ValueDescription = ValueDescriptionLabel;
            SetFanDescription = SetFanDescriptionLabel;
            HysteresisDescription = HysteresisDescriptionLabel;
            AlarmMinDescription = AlarmMinDescriptionLabel;
            AlarmMaxDescription = AlarmMaxDescriptionLabel;
            SwitchLevelDescription = SwitchLevelDescriptionLabel;
            SetExitDescription = SetExitDescriptionLabel;
        }

        #endregion Methods

        #region Register Properties

        /// <summary>
        /// Each pair registers a label property and an editable property as string with a default
        /// of null. The name string is the one Catel reports in change notifications, so it must
        /// match the CLR property name used in bindings. These static fields are initialized before
        /// any constructor runs, so SetTheDefaultDescriptions can rely on them.
        /// </summary>
        public static readonly PropertyData ValueDescriptionLabelProperty = RegisterProperty("ValueDescriptionLabel", typeof(string), null);
        public static readonly PropertyData ValueDescriptionProperty = RegisterProperty("ValueDescription", typeof(string), null);

        public static readonly PropertyData SetFanDescriptionLabelProperty = RegisterProperty("SetFanDescriptionLabel", typeof(string), null);
        public static readonly PropertyData SetFanDescriptionProperty = RegisterProperty("SetFanDescription", typeof(string), null);

        public static readonly PropertyData HysteresisDescriptionLabelProperty = RegisterProperty("HysteresisDescriptionLabel", typeof(string), null);
        public static readonly PropertyData HysteresisDescriptionProperty = RegisterProperty("HysteresisDescription", typeof(string), null);

        public static readonly PropertyData AlarmMinDescriptionLabelProperty = RegisterProperty("AlarmMinDescriptionLabel", typeof(string), null);
        public static readonly PropertyData AlarmMinDescriptionProperty = RegisterProperty("AlarmMinDescription", typeof(string), null);

        public static readonly PropertyData AlarmMaxDescriptionLabelProperty = RegisterProperty("AlarmMaxDescriptionLabel", typeof(string), null);
        public static readonly PropertyData AlarmMaxDescriptionProperty = RegisterProperty("AlarmMaxDescription", typeof(string), null);

        public static readonly PropertyData SwitchLevelDescriptionLabelProperty = RegisterProperty("SwitchLevelDescriptionLabel", typeof(string), null);
        public static readonly PropertyData SwitchLevelDescriptionProperty = RegisterProperty("SwitchLevelDescription", typeof(string), null);

        public static readonly PropertyData SetExitDescriptionLabelProperty = RegisterProperty("SetExitDescriptionLabel", typeof(string), null);
        public static readonly PropertyData SetExitDescriptionProperty = RegisterProperty("SetExitDescription", typeof(string), null);

        #endregion Register Properties
    }
}
