namespace Growthanalyzer.Service
{
    using System;
    using System.Globalization;

    using Catel.IoC;
    using Catel.Services;
    using Catel.Services.Models;

    using Growthanalyzer.DataType.Enumerations;
    using Growthanalyzer.Service.Settings;

    /// <summary>
    /// Chooses the UI culture from the settings file and registers the translation resources with
    /// Catel.
    /// </summary>
    public class LocalizatorService
    {
        /// <summary>
        /// OVO JE SERVIS KOJI SE POZIVA PRI POKRETANJU PROGRAMA i GETTING CURENT CULTURE
        /// It registrer language source & sets apllications culture
        /// </summary>
        public void SetApplicationLanguage()
        {
            // get the languageService which will register the language resources
            ILanguageService languageService = this.GetDependencyResolver().Resolve<ILanguageService>();

            // check if we Have settings file if we hava do nothings if not
            SettingsFileTemplateService.CreateSettingsFile();
            
            // check languages compatibilities with settings file.
            languageService.PreferredCulture = this.CheckForCurrentCulture();

            // language resource source
            var languageSource = new LanguageResourceSource(
                "Growthanalyzer",
                "Growthanalyzer.Desktop.Resources.Languages",
                "Translate");

            // The culture is set first and the resource source registered after it, using the
            // namespace that holds the Translate resources.
            languageService.RegisterLanguageSource(languageSource);
        }

        /// <summary>
        /// CHECK CULTURE when we start the app set the languages
        /// if we don't have culture registred it will set it based on settings file
        /// </summary>
        private CultureInfo CheckForCurrentCulture()
        {
            // Get language in settings file
            string settingsFileLanguage = SettingsFileService.ReadDatabaseSetting(null, "Language");

            // Going for every single value in the enumerator
            foreach (PossibleLanguagesEnum language in Enum.GetValues(typeof(PossibleLanguagesEnum)))
            {
                // Checking if the given language comes from settings file is in that class
                if (language.ToString() == settingsFileLanguage)
                {
                    // Return that CurrentCulture
                    return new CultureInfo(SettingsFileService.ReadDatabaseSetting(null, "ISO"));
                }
            }

            // If that language isn't in the file, return English
            SettingsFileService.ChangeDatabaseSetting(null, "ISO", "en-US");
            return new CultureInfo("en-Us");
        }
    }
}
