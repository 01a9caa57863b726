#region Using

using System;
using System.Threading.Tasks;
using Catel.Data;
using Catel.MVVM;
using System.Windows;
using Growthanalyzer.Service.Settings;

#endregion

namespace Growthanalyzer.Desktop.ViewModels
{
    using Catel.IoC;

    /// <summary>
    ///     TermometerViewModel View Model.
    /// </summary>
    public class TermometerViewModel : ViewModelBase
    {
        #region Constructors

        public TermometerViewModel()
        {
            // Any stored value other than "Celsius", including a missing one, selects Fahrenheit.
            if(SettingsFileService.ReadDatabaseSetting(null, "Thermometer") == "Celsius")
            {
                IsCelsiusSelected = true;
            }
            else
            {
                IsFahrenheitSelected = true;
            }
        }

        #endregion

        #region Properties

        private int count = 0;

        /// <summary>
        /// Method to get and set if Celsius settings is selected.
        /// </summary>
        public bool IsCelsiusSelected
        {
            get { return GetValue<bool>(IsCelsiusSelectedProperty); }
            set {
                // count > 0 skips the constructor's own assignment, so loading the stored choice
                // does not write it back. Once the application-wide "thermometer" key is set,
                // later changes in the same run update only the property and are not saved.
                if(Application.Current.Properties["thermometer"] == null & value && count > 0)
                {
                    Application.Current.Properties["thermometer"] = "Celsius";
                    SettingsFileService.ChangeDatabaseSetting(null, "Thermometer", "Celsius");
                }
                // count is shared by both setters, so any earlier assignment to either one enables
                // saving.
                count++; 
                SetValue(IsCelsiusSelectedProperty, value); }
        }

        /// <summary>
        /// Method to get and set if Fahrenheit settings are selected.
        /// </summary>
        public bool IsFahrenheitSelected
        {
            get { return GetValue<bool>(IsFahrenheitSelectedProperty); }
            set {
                // This follows the same rule as the Celsius setter: the constructor's assignment
                // is skipped and only the first choice per run is saved.
                if(Application.Current.Properties["thermometer"] == null & value && count > 0)
                {
                    Application.Current.Properties["thermometer"] = "Fahrenheit";
                    SettingsFileService.ChangeDatabaseSetting(null, "Thermometer", "Fahrenheit");
                }
                count++; SetValue(IsFahrenheitSelectedProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the IsCelsiusSelected property.
        /// </summary>
        public static readonly PropertyData IsCelsiusSelectedProperty = RegisterProperty("IsCelsiusSelected", typeof(bool));

        /// <summary>
        /// Registers the IsFahrenheitSelected property.
        /// </summary>
        public static readonly PropertyData IsFahrenheitSelectedProperty = RegisterProperty("IsFahrenheitSelected", typeof(bool));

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
