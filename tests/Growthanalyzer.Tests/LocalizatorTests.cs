using Catel.IoC;
using Catel.Services;
using Growthanalyzer.Service;
using Growthanalyzer.Service.Settings;
using Xunit;

namespace Growthanalyzer.Tests
{
    // The translations are read from the Growthanalyzer assembly (Growthanalyzer.Desktop) and its
    // culture folders, which the build copies beside the tests.
    public class LocalizatorTests : WorkingDirectory
    {
        // As the program's start registers it.
        public LocalizatorTests()
        {
            ServiceLocator.Default.RegisterType<ILanguageService, LanguageService>();
        }

        // The template stores the system's regional culture, such as de-AT, as ISO.
        [Fact]
        public void AnOfferedLanguageGivesItsTranslationInEachOfItsCultures()
        {
            SettingsFileTemplateService.CreateSettingsFile();
            SettingsFileService.ChangeDatabaseSetting(null, "Language", "German");
            SettingsFileService.ChangeDatabaseSetting(null, "ISO", "de-AT");

            new LocalizatorService().SetApplicationLanguage();

            Assert.Equal("Fehler", ServiceLocator.Default.Resolve<ILanguageService>().GetString("ErrorMessage"));
        }

        [Fact]
        public void ALanguageNotOfferedFallsBackToEnglishAndTheNeutralText()
        {
            SettingsFileTemplateService.CreateSettingsFile();
            SettingsFileService.ChangeDatabaseSetting(null, "Language", "Klingon");
            SettingsFileService.ChangeDatabaseSetting(null, "ISO", "de-DE");

            new LocalizatorService().SetApplicationLanguage();

            Assert.Equal("en-US", SettingsFileService.ReadDatabaseSetting(null, "ISO"));
            Assert.Equal("Error", ServiceLocator.Default.Resolve<ILanguageService>().GetString("ErrorMessage"));
        }
    }
}
