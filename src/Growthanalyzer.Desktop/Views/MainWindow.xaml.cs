using Catel.IoC;
using Catel.Services;
using Catel.Windows;
using Growthanalyzer.Converters;
using Growthanalyzer.DataType.Constants;
using Growthanalyzer.Desktop.ViewModels;
using Growthanalyzer.Service.Settings;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Growthanalyzer.Desktop.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region Fields
        /// <summary>
        /// The selected database shown in the title
        /// </summary>
        private string database;

        /// <summary>
        /// Get the version from the settings
        /// </summary>
        private string version;

        /// <summary>
        /// If he is checked the values or not
        /// </summary>
        private bool isChecked;

        private readonly IMessageService messageService;

        private readonly ILanguageService languageService;
        #endregion
        #region Constructors

        /// <summary>
        /// Sizes the window to the primary screen's maximized area, resolves the services used for
        /// F1 help and starts polling for the selected database.
        /// </summary>
        public MainWindow()
        {
            // Times the work below so the constructor returns no sooner than 3000 ms after this
            // point.
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // Escape never closes the main window.
            CanCloseUsingEscape = false;

            this.InitializeComponent();

            // Read once; every later title uses this value, so a change to the "Name" setting
            // shows only in a new window.
            this.version = SettingsFileService.ReadDatabaseSetting(null, "Name");

            // The maximum is one maximized primary screen, and the minimum is 75% of its height
            // and 60% of its width. For example, a 1000 by 1920 area gives at least 750 by 1152.
            this.MaxHeight = SystemParameters.MaximizedPrimaryScreenHeight;
            this.MaxWidth = SystemParameters.MaximizedPrimaryScreenWidth;
            this.MinHeight = SystemParameters.MaximizedPrimaryScreenHeight * 0.75;
            this.MinWidth = SystemParameters.MaximizedPrimaryScreenWidth * 0.60;
            Height = SystemParameters.MaximizedPrimaryScreenHeight;
            Width = SystemParameters.MaximizedPrimaryScreenWidth;

            // The DatabaseType check in the tick repeats until it succeeds once.
            this.isChecked = false;

            var dependencyResolver = this.GetDependencyResolver();
            languageService = dependencyResolver.Resolve<ILanguageService>();
            messageService = dependencyResolver.Resolve<IMessageService>();

            stopwatch.Stop();
            // For example, 1200 ms elapsed sleeps 1800 ms, and 3000 ms or more sleeps not at all,
            // so the argument is never negative.
            if (stopwatch.ElapsedMilliseconds < CommonConstants.SPLASH_SCREEN_TIME_SAW)
            {
                Thread.Sleep(CommonConstants.SPLASH_SCREEN_TIME_SAW - (int)stopwatch.ElapsedMilliseconds);
            }

            // Ticks every 100 ms for the window's lifetime; it is never stopped here.
            var dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += DispatcherTimerTick;
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            dispatcherTimer.Start();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The method for the DispatcherTimer. Checks if the user has selected some database, because when starts
        /// the program he don't have a database. After the user select a database we show it on the title bar
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        private void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Until a view model is attached, the title waits, and "database" stays set for a
            // later tick.
            var vm = this.ViewModel as MainWindowViewModel;
            // "database" is a handoff slot: other code writes the database name, and this tick
            // consumes it and clears it to null so each name is applied once.
            if (vm != null
                && Application.Current.Properties["database"] != null
                && this.database != Application.Current.Properties["database"].ToString())
            {
                this.database = Application.Current.Properties["database"].ToString();
                // For example, "Growth" becomes "Growth.CSV - " followed by the version; the
                // window title binds to Database.
                vm.Database = this.database + ".CSV" + " - " + this.version;
                Application.Current.Properties["database"] = null;
            }

            // An empty DatabaseType leaves isChecked false, so this check runs on every tick until
            // a type is set. After that it never runs again, so a later type change does not bring
            // the hidden items back.
            if (!this.isChecked && !string.IsNullOrWhiteSpace(SettingsFileService.ReadDatabaseSetting(null, "DatabaseType")))
            {
                // The comparison is exact and case-sensitive; only "SQLite" hides archive, delete
                // and restore.
                if (SettingsFileService.ReadDatabaseSetting(null, "DatabaseType") == "SQLite")
                {
                    this.ArchiveMenuItem.Visibility = Visibility.Collapsed;
                    this.DeleteMenuItem.Visibility = Visibility.Collapsed;
                    this.RestoreDbMenuItem.Visibility = Visibility.Collapsed;
                }

                this.isChecked = true;
            }
        }

        /// <summary>
        /// When the user presses the left button on the title bar drag the window
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void WindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, which this handler guarantees since it
            // runs only on MouseLeftButtonDown.
            this.DragMove();
        }

        /// <summary>
        /// When the user press the Minimize button with the left mouse button change the image
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void MinimizeButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Preview events are used because Button handles the plain mouse-down itself. These
            // handlers only swap icons; the press shows "click", and the release shows "hover"
            // since the pointer is still over the button.
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Minimize click.jpg",
                                                            this.MinimizeIcon);
        }

        /// <summary>
        /// When the user press up the mouse button on the Minimize button  change the image again
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void MinimizeButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Minimize hover.jpg",
                                                            this.MinimizeIcon);
        }

        /// <summary>
        /// When the user hover the Minimize button  change the image
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void MinimizeButtonOnHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Minimize hover.jpg",
                                                            this.MinimizeIcon);
        }

        /// <summary>
        ///  When the user hover out of the Minimize button  change the image again
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void MinimizeButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Minimize normal.jpg",
                                                            this.MinimizeIcon);
        }

        /// <summary>
        /// When the user press on down the mouse button on the Restore/Maximize button change the image
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void RestoreButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Maximize click.jpg",
                                                            this.MaximizeIcon);
        }

        /// <summary>
        /// When the user press up the mouse button on the Restore/Maximize button change the image again
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void RestoreButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Maximize hover.jpg",
                                                            this.MaximizeIcon);
        }

        /// <summary>
        /// When the user hover the Restore/Maximize button change the image
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void RestoreButtonOnHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Maximize hover.jpg",
                                                            this.MaximizeIcon);
        }

        /// <summary>
        /// When the user hover out of the Restore/Maximize button change the image again
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void RestoreButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Maximize normal.jpg",
                                                            this.MaximizeIcon);
        }

        /// <summary>
        /// When the user press up the mouse button on the Close button  change the image again
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void CloseButtonOffMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg",
                                                            this.CloseIcon);
        }

        /// <summary>
        /// When the user press down the mouse button on the Close button change the image
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void CloseButtonOnMouseDown(object sender, MouseButtonEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close click.jpg",
                                                            this.CloseIcon);
        }

        /// <summary>
        /// When the user hover the Close button change the image
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void CloseButtonOnHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close hover.jpg",
                                                            this.CloseIcon);
        }

        /// <summary>
        /// When the user hover out of the Close button change the image again
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void CloseButtonOffHover(object sender, MouseEventArgs e)
        {
            StringImageSourceConverter.StringToImageConvert("./../Resources/Images/Icons/Settings/Close normal.jpg",
                                                            this.CloseIcon);
        }

        /// <summary>
        /// Keeps the update text at 14% of the window width, e.g. 1920 gives 268.8.
        /// </summary>
        private void WindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateTextBlock.Width = Width * 0.14;
        }
        #endregion

        /// <summary>
        /// Only F1 is handled. The help path is relative to the current working directory.
        /// </summary>
        private void OpenHelpPage(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                if (File.Exists("Resources\\help_growthanalyzer.chm"))
                {
                    Process.Start(new ProcessStartInfo("Resources\\help_growthanalyzer.chm") { UseShellExecute = true });
                }
                else
                {
                    // The message is not awaited, so the key handler returns at once.
                    messageService.ShowAsync(languageService.GetString("HelpPageException"));
                }
            }

        }
    }
}
