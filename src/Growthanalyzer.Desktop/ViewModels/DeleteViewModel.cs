/*
 * Removes a stored dataset: its CSV files, its settings record and, when it was archived, the
 * archived copies and the archive record. The dataset to remove starts as the active one from the
 * settings. The list to choose from is read fresh from the settings on each access. The delete
 * command only opens a confirmation dialog. The removal itself is DeleteTheOldDatabase, which
 * restarts the application when the removed dataset was the active one.
 */
using System;
using System.Collections.ObjectModel;
using Catel;
using Catel.MVVM;
using Catel.Data;
using Catel.Services;
using Growthanalyzer.Service.Settings;
using System.IO;
using System.Threading.Tasks;
using System.Diagnostics;

namespace Growthanalyzer.Desktop.ViewModels
{
    public class DeleteViewModel : ViewModelBase
    {
       #region Variables

        public static readonly PropertyData DatabaseProperty = RegisterProperty("Database", typeof(string));
        /// <summary>
        /// Registered with an empty collection as its default, though the getter below builds its
        /// own list.
        /// </summary>
        public static readonly PropertyData DatabasesProperty = RegisterProperty("Databases", typeof(ObservableCollection<string>), () => new ObservableCollection<string>());

       #endregion

       #region DependencyInjection

        private readonly IPleaseWaitService iPleaseWait;
        private readonly ILanguageService iLanguage;
        private readonly IUIVisualizerService iUIVisualizer;

        public DeleteViewModel(IPleaseWaitService iPleaseWaitService,
                               ILanguageService iLanguageService, IUIVisualizerService iUIVisualizerService)
        {
            Argument.IsNotNull(() => iPleaseWaitService);
            Argument.IsNotNull(() => iLanguageService);
            Argument.IsNotNull(() => iUIVisualizerService);

            iPleaseWait = iPleaseWaitService;
            iLanguage = iLanguageService;
            iUIVisualizer = iUIVisualizerService;

            DeleteDatabase = new Command(HandleDeleteDatabaseCommand);

            // Preselects the active dataset, so by default the one in use is offered for deletion.
            Database = SettingsFileService.ReadDatabaseSetting(null,
                                                               "ActiveDatabase");                                            
        }
       #endregion 

       #region Properties

        public string Database
        {
            get 
            { 
                return GetValue<string>(DatabaseProperty); 
            }

            set 
            {
                SetValue(DatabaseProperty, value); 
            }
        }

        public ObservableCollection<string> Databases
        {
            get
            {
                // Each read returns a new collection of the Value entries of every Database
                // record, so it reflects the settings at that moment.
                var getDatabases = SettingsFileService.ReadFewSameDatabaseSettings("Databases",
                                                                                   "Database",
                                                                                   "Value");

                return new ObservableCollection<string>(getDatabases);
            }

            set
            {
                SetValue(DatabasesProperty, value);
            }
        }

        public Command CloseTheWindow
        {
            get
            {
                // A new command is created on every read of this property.
                return new Command(() => 
                    {
                        this.CloseViewModelAsync(true); // Close the dialog
                    });
            }  
        }

        public Command DeleteDatabase
        {
            get;
            private set;
        }
       #endregion

       #region MethodsAndEvents

        internal void DeleteTheOldDatabase()
        {
            // A blank name leaves every file and setting untouched.
            if (!String.IsNullOrWhiteSpace(Database))
            {
                #region Delete CSV and Exit Files, and the settings

                // Paths are fixed under C:\Growthanalyzer\Databases, where each dataset has a data
                // CSV and a second CSV with an Exit prefix. File.Delete raises no error for a file
                // that is already gone.
                File.Delete(@"C:\Growthanalyzer\Databases\" + Database + ".CSV");

                File.Delete(@"C:\Growthanalyzer\Databases\Exit" + Database + ".CSV");

                SettingsFileService.DeleteSettingRecord("Databases",
                                                        "Database",
                                                        Database);

                // The archive record and the archived files are removed only when the archived
                // data CSV exists.
                if (File.Exists(@"C:\Growthanalyzer\Databases\Archive\" + Database + ".CSV"))
                {
                    SettingsFileService.DeleteSettingRecord("Archives",
                                                            "Archive",
                                                            Database);

                    File.Delete(@"C:\Growthanalyzer\Databases\Archive\" + Database + ".CSV");

                    File.Delete(@"C:\Growthanalyzer\Databases\Archive\Exit" + Database + ".CSV");
                }

                #endregion 

                // The active setting is read again here. When it names the removed dataset, it is
                // cleared and the application restarts with no active dataset.
                if (Database == SettingsFileService.ReadDatabaseSetting(null,
                                                                        "ActiveDatabase"))
                {
                    #region If const Database == Variable Database

                    SettingsFileService.ChangeDatabaseSetting(null,
                                                              "ActiveDatabase",
                                                              "");

                    #endregion

                    #region Restart Application

                    Process.Start(System.Environment.ProcessPath);

                    System.Windows.Application.Current.Shutdown();

                    #endregion
                }
            }
        }

        private void HandleDeleteDatabaseCommand()
        {
            #region Message

            // ShowDialog opens the message modally; this handler deletes nothing itself.
            iUIVisualizer.ShowDialog(new MessageViewModel(iLanguage.GetString("DeleteDatabaseMessage")));

            #endregion
        }
       #endregion

       #region Tasks

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
        }

        protected override async Task CloseAsync()
        {
            await base.CloseAsync();
        }
       #endregion
    }
}
