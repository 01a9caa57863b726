using Catel.IoC;
using Catel.Services;
using Growthanalyzer.Desktop.Views;
using Growthanalyzer.Service;
using System.Windows;

namespace Growthanalyzer.Desktop
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Registers the services the view models take, sets the language (writing the settings
        /// file on first start) and shows the main window, whose view model the window makes.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var serviceLocator = ServiceLocator.Default;
            serviceLocator.RegisterType<IUIVisualizerService, UIVisualizerService>();
            serviceLocator.RegisterType<IPleaseWaitService, PleaseWaitService>();
            serviceLocator.RegisterType<IMessageService, MessageService>();
            serviceLocator.RegisterType<IOpenFileService, OpenFileService>();
            serviceLocator.RegisterType<ILanguageService, LanguageService>();
            serviceLocator.RegisterType<ISelectDirectoryService, SelectDirectoryService>();

            new LocalizatorService().SetApplicationLanguage();

            new MainWindow().Show();
        }
    }
}
