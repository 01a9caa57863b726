/*
 * A Catel model describing a database entry: a name, four measurement timestamps and an IsOk flag.
 * The flag is computed during field validation. ValidateFields rejects a Name that already appears
 * among the names returned by SettingsFileService. It also rejects a Name that matches a CSV file
 * in the Databases folder under C:\Growthanalyzer, and creates that folder if it is missing. Only
 * after both checks pass does it reject a blank Name. The results are reported through Catel's
 * validation list and mirrored into IsOk, so callers can read IsOk after validation runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Catel.Data;

namespace Growthanalyzer.Desktop.Models
{
    using System.Data;
    using System.IO;

    using Catel.IoC;
    using Catel.Services;

    using Growthanalyzer.Service.Settings;
    

    public class Database: ModelBase
    {
        /// <summary>
        /// Set only inside ValidateFields. It is true only when the last validation found no
        /// duplicate and a non-blank Name.
        /// </summary>
        public static readonly PropertyData IsOkProperty = RegisterProperty("IsOk", typeof(bool));
        public static readonly PropertyData NameProperty = RegisterProperty("Name", typeof(string));
        public static readonly PropertyData FirstMeasureTimeProperty = RegisterProperty("FirstMeasureTime", typeof(DateTime));
        public static readonly PropertyData LastMeasureTimeProperty = RegisterProperty("LastMeasureTime", typeof(DateTime));
        public static readonly PropertyData StartMeasureTimeProperty = RegisterProperty("StartMeasureTime", typeof(DateTime));
        public static readonly PropertyData FinishMeasureTimeProperty = RegisterProperty("FinishMeasureTime", typeof(DateTime));

        public bool IsOk
        {
            get { return GetValue<bool>(IsOkProperty); }
            set { SetValue(IsOkProperty, value);}
        }

        public string Name
        {
            get { return GetValue<string>(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public DateTime FirstMeasureTime
        {
            get { return GetValue<DateTime>(FirstMeasureTimeProperty); }
            set { SetValue(FirstMeasureTimeProperty, value); }
        }

        public DateTime LastMeasureTime
        {
            get { return GetValue<DateTime>(LastMeasureTimeProperty); }
            set { SetValue(LastMeasureTimeProperty, value); }
        }

        public DateTime StartMeasureTime
        {
            get { return GetValue<DateTime>(StartMeasureTimeProperty); }
            set { SetValue(StartMeasureTimeProperty, value); }
        }

        public DateTime FinishMeasureTime
        {
            get { return GetValue<DateTime>(FinishMeasureTimeProperty); }
            set { SetValue(FinishMeasureTimeProperty, value); }
        }

        /// <summary>
        /// The checks run in a fixed order, and each duplicate error returns early. As a result, at
        /// most one error is added per run.
        /// </summary>
        protected override void ValidateFields(List<IFieldValidationResult> validationResults)
        {
            // Names already registered in settings are collected into a HashSet, so the lookup
            // below is an exact, case-sensitive match.
            HashSet<string> DatabaseList = SettingsFileService.ReadFewSameDatabaseSettings(
                "Databases", "Database", "Value");

            // Resolved through the dependency resolver on every validation, so the error texts
            // come from the current localization keys.
            ILanguageService iLanguage = this.GetDependencyResolver().Resolve<ILanguageService>();

            if (DatabaseList.Contains(Name))
            {
                validationResults.Add(FieldValidationResult.CreateError(NameProperty, iLanguage.GetString("HaveDatabaseRecordWarning")));

                IsOk = false;
                return;
            }
            else if (!Directory.Exists("C:" + Path.DirectorySeparatorChar + "Growthanalyzer" + Path.DirectorySeparatorChar + "Databases" + Path.DirectorySeparatorChar))
            {
                // Reached only when no settings entry matched and the folder does not exist. After
                // creating the folder, the file scan is skipped because the new folder has nothing
                // in it.
                Directory.CreateDirectory("C:" + Path.DirectorySeparatorChar + "Growthanalyzer" + Path.DirectorySeparatorChar + "Databases" + Path.DirectorySeparatorChar);
            }
            else
            {
                // Only CSV files directly in the folder are checked. Subfolders and other
                // extensions cannot trigger a duplicate error.
                string[] filePaths = Directory.GetFiles("C:" + Path.DirectorySeparatorChar + "Growthanalyzer" + Path.DirectorySeparatorChar + "Databases" + Path.DirectorySeparatorChar, "*.CSV", System.IO.SearchOption.TopDirectoryOnly);
                foreach (string file in filePaths)
                {
                    // The extension is stripped before comparing. For example, a file named
                    // Trial1.CSV blocks the Name "Trial1", but not "Trial1.CSV" or "trial1".
                    if (Path.GetFileNameWithoutExtension(file) == Name)
                    {
                        validationResults.Add(FieldValidationResult.CreateError(NameProperty, iLanguage.GetString("HaveDatabaseFileWarning")));
                        IsOk = false;
                        return;
                    }
                }
            }

            // Reached after both duplicate checks pass, including the branch that just created the
            // folder. A null, empty or whitespace-only Name fails here.
            if (string.IsNullOrWhiteSpace(Name))
            {
                validationResults.Add(FieldValidationResult.CreateError(NameProperty, iLanguage.GetString("EmptyDatabaseNameError")));
                IsOk = false;
            }
            else
            {
                // This is the only place that sets IsOk to true.
                IsOk = true;
            }
        }
    }
}
